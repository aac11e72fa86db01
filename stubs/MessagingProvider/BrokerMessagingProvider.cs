// Stands in for MSMQ's queue manager where Mono's RabbitMQ messaging provider falls short: that
// provider knows only the queues made or opened in its own process, so Exists asks the broker
// (a passive declare of the queue) whether the queue is there, as the installer made it. Every
// other call goes on to Mono's RabbitMQ provider. That provider keeps its broker connections in a
// pool for good, and their threads keep the process alive after the service has stopped: closing
// a queue (which Mono's provider leaves empty) closes the connections that no call is using. The
// environment's MONO_MESSAGING_PROVIDER names this class
// ("MessagingProvider.BrokerMessagingProvider, MessagingProvider").
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Mono.Messaging;
using Mono.Messaging.RabbitMQ;
using RabbitMQ.Client;

namespace MessagingProvider
{
    public class BrokerMessagingProvider : IMessagingProvider
    {
        private readonly RabbitMQMessagingProvider provider = new RabbitMQMessagingProvider();

        public bool Exists(QueueReference qRef)
        {
            var factory = new ConnectionFactory();
            factory.Address = qRef.Host;
            using (IConnection connection = factory.CreateConnection())
            using (IModel model = connection.CreateModel())
            {
                try
                {
                    model.QueueDeclare(qRef.Queue, true, false, false, false, false, null);
                    return true;
                }
                catch (RabbitMQ.Client.Exceptions.OperationInterruptedException)
                {
                    return false;
                }
            }
        }

        public IMessageQueue CreateMessageQueue(QueueReference qRef, bool transactional)
        {
            return ClosingQueue.Wrap(provider.CreateMessageQueue(qRef, transactional), CloseIdleConnections);
        }

        public IMessageQueue GetMessageQueue(QueueReference qRef)
        {
            return ClosingQueue.Wrap(provider.GetMessageQueue(qRef), CloseIdleConnections);
        }

        public Mono.Messaging.IMessage CreateMessage()
        {
            return provider.CreateMessage();
        }

        public IMessageQueueTransaction CreateMessageQueueTransaction()
        {
            return provider.CreateMessageQueueTransaction();
        }

        public void DeleteQueue(QueueReference qRef)
        {
            provider.DeleteQueue(qRef);
        }

        public IMessageQueue[] GetPublicQueues()
        {
            return provider.GetPublicQueues();
        }
    
        private void CloseIdleConnections()
        {
            const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
            object pool = typeof(RabbitMQMessagingProvider).GetField("contextPool", field).GetValue(provider);
            var idle = (ConcurrentLinkedQueue<MessagingContext>)typeof(MessagingContextPool).GetField("pool", field).GetValue(pool);
            // a context out of its pool closes its connection when disposed
            for (MessagingContext context = idle.Dequeue(); context != null; context = idle.Dequeue())
            {
                typeof(MessagingContext).GetField("contextPool", field).SetValue(context, null);
                context.Dispose();
            }
        }

        /// <summary>
        /// A queue of Mono's provider that tells when it is closed.
        /// </summary>
        private class ClosingQueue : RealProxy
        {
            private readonly IMessageQueue queue;
            private readonly System.Action closed;

            private ClosingQueue(IMessageQueue queue, System.Action closed) : base(typeof(IMessageQueue))
            {
                this.queue = queue;
                this.closed = closed;
            }

            public static IMessageQueue Wrap(IMessageQueue queue, System.Action closed)
            {
                return (IMessageQueue)new ClosingQueue(queue, closed).GetTransparentProxy();
            }

            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage message)
            {
                var call = (IMethodCallMessage)message;
                try
                {
                    object result = call.MethodBase.Invoke(queue, call.Args);
                    if (call.MethodName == "Close")
                        closed();
                    return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
                }
                catch (TargetInvocationException e)
                {
                    return new ReturnMessage(e.InnerException, call);
                }
            }
        }
    }
}
