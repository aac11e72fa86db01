using System;
using System.IO;
using BeldaTia.Common.Data;
using Thrift;
using Thrift.Protocol;
using Thrift.Transport;

namespace BeldaTia.ThriftHelper
{
    /// <summary>
    /// A Thrift client over a named pipe, shared by the filter and the engine channels. The pipe is
    /// opened by the first call that needs it, and again after it broke, so callers need not open
    /// it themselves. A pipe that cannot be reached or breaks gives FilterCommunicationException;
    /// an error the other side reports gives FilterApplicationCommunicationException.
    /// </summary>
    public class ThriftCommunication<TClient> : IDisposable where TClient : class
    {
        private readonly object channelLock = new object();
        private TTransport transport;
        private TClient client;

        public ThriftCommunication(string endpointName)
        {
            EndpointName = endpointName;
        }

        public string EndpointName { get; private set; }

        /// <summary>
        /// How long opening the pipe and each answer may take.
        /// </summary>
        public TimeSpan TimeOut { get; set; }

        public void OpenCommunicationChannel()
        {
            WithClient(c => { });
        }

        public void WithClient(Action<TClient> action)
        {
            WithClient(c =>
            {
                action(c);
                return true;
            });
        }

        public TResult WithClient<TResult>(Func<TClient, TResult> func)
        {
            lock (channelLock)
            {
                try
                {
                    if (transport == null)
                    {
                        Open();
                    }
                    return func(client);
                }
                catch (TTransportException e)
                {
                    CloseChannel();
                    throw new FilterCommunicationException(String.Format("communication with {0} failed: {1}", EndpointName, e.Message), e);
                }
                catch (IOException e)
                {
                    CloseChannel();
                    throw new FilterCommunicationException(String.Format("communication with {0} failed: {1}", EndpointName, e.Message), e);
                }
                catch (TApplicationException e)
                {
                    throw new FilterApplicationCommunicationException(String.Format("{0} reported an error: {1}", EndpointName, e.Message), e);
                }
                catch (TException e)
                {
                    // The answer could not be read, so the pipe is out of step with the other side.
                    CloseChannel();
                    throw new FilterApplicationCommunicationException(String.Format("{0} gave an unreadable answer: {1}", EndpointName, e.Message), e);
                }
            }
        }

        public void CloseChannel()
        {
            lock (channelLock)
            {
                if (transport != null)
                {
                    transport.Close();
                    transport = null;
                    client = null;
                }
            }
        }

        public void Dispose()
        {
            CloseChannel();
        }

        private void Open()
        {
            var pipe = new TNamedPipeClientTransport(EndpointName);
            pipe.Timeout = (int)TimeOut.TotalMilliseconds;
            pipe.Open();
            transport = pipe;
            client = (TClient)Activator.CreateInstance(typeof(TClient), new TBinaryProtocol(pipe));
        }
    }
}
