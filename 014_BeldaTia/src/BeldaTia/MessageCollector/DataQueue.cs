/*
 * Wraps the private MSMQ queue that carries request messages between the collector services.
 * Construction opens it, or creates it and grants full control to the account group resolved from
 * a SID when it does not exist yet.
 */
using System;
using System.Messaging;
using Log = BeldaTia.Common.Log;
using System.Security.Principal;

namespace BeldaTia.MessageCollector
{
    class DataQueue : IDisposable
    {
        private const string dataQueueName = @".\private$\GFIWMonMidQueue@data";
        private MessageQueue queue;

        public DataQueue()
        {
            Open();
        }

        public void Open()
        {
            if (MessageQueue.Exists(dataQueueName))
            {
                queue = new MessageQueue(dataQueueName);
            }
            else
            {
                // The second argument makes the new queue non-transactional.
                queue = MessageQueue.Create(dataQueueName, false);
                CreateWithRights(queue);
            }
        }

        public void Dispose()
        {
            if (queue != null)
            {
                queue.Dispose();
                queue = null;
            }
        }

        /// <summary>
        /// Close releases the queue's resources but keeps the wrapped object, which Dispose instead
        /// drops.
        /// </summary>
        public void Close()
        {
            queue.Close();
        }

        static void CreateWithRights(MessageQueue queue)
        {
            var domain = new SecurityIdentifier("S-1-5-32-544");
            var admins = (NTAccount)domain.Translate(typeof(NTAccount));
            var trustee = new Trustee(admins.Value);

            var entry = new MessageQueueAccessControlEntry(trustee, MessageQueueAccessRights.FullControl, AccessControlEntryType.Allow);
            queue.SetPermissions(entry);
        }

        public MessageQueue Queue
        {
            get { return queue; }
        }
    }
}
