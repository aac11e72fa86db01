/*
 * Owns the connection to the MiddleMan receiver: Open builds the property bag and initialises the
 * receiver, RetreiveMessage blocks until a message arrives and wraps it, and Close stops that
 * wait. If the property bag cannot be created, the receiver stays null and each retrieval returns
 * null.
 */
using System;
using LANDETRO.ML.MiddleMan;
using BeldaTia.Common;

namespace BeldaTia.MessageCollector
{
    public class MiddleManReader : IDisposable
    {
        private IMiddleManRx middleman;

        public MiddleManReader()
        {
            Open();
        }

        public void Dispose()
        {
            Close();
        }

        public void Open()
        {
            IPropertyBag propBag = PropertyHolder.CreatePropertyBag();
            if (propBag != null)
            {
                //the middle man (COM CLSID AB9FD814-1864-4321-B82A-6B5ED85ED945; COM activation aborts Mono, so its class is made by name)
                middleman = (IMiddleManRx)Activator.CreateInstance(Type.GetType("MiddleMan.MiddleManRx, MiddleMan", true));
                middleman.Init(propBag);
            }
        }

        public void Close()
        {
            if (middleman != null)
            {
                middleman.StopWaitOnQueue();
                // From here on RetreiveMessage returns null without waiting, until Open runs
                // again.
                middleman = null;
            }
        }

        public MiddleManMessage RetreiveMessage()
        {
            MiddleManMessage message = null;

            //start waiting on the Middle Man queue for a messages
            if (middleman != null)
            {
                IMiddleManRxMessage middleManMessage = middleman.StartWaitOnQueue();
                if (middleManMessage != null)
                    message = new MiddleManMessage(middleManMessage);
            }

            return message;
        }
    }
}
