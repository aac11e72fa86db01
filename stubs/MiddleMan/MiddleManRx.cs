// Stands in for the filter's MiddleMan COM server (CLSID AB9FD814-1864-4321-B82A-6B5ED85ED945),
// the receiving side of its message queue: each message is a web access record of the filter, a
// property bag (name and value) that the filter engine stand-in (stubs/FilterEngine) hands out on
// its queue pipe, one per request it was given.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using LANDETRO.ML.MiddleMan;

namespace MiddleMan
{
    [Guid("AB9FD814-1864-4321-B82A-6B5ED85ED945")]
    public class MiddleManRx : IMiddleManRx
    {
        /// <summary>
        /// The queue's name, as the MidManDir property of the reader's property bag names it.
        /// </summary>
        public const string QueuePipeName = "WMonMiddleQueue";

        private volatile bool waiting;

        public void Init(IPropertyBag pBag)
        {
            if (pBag == null)
                throw new ArgumentNullException("pBag");
        }

        /// <summary>
        /// Waits until the filter has a message, or until StopWaitOnQueue, which gives null.
        /// </summary>
        public IMiddleManRxMessage StartWaitOnQueue()
        {
            waiting = true;
            while (waiting)
            {
                var properties = NextMessage();
                if (properties != null)
                    return new RxMessage(properties);
                Thread.Sleep(250);
            }
            return null;
        }

        public void StopWaitOnQueue()
        {
            waiting = false;
        }

        /// <summary>
        /// Asks the filter for its next message: null when it has none or does not answer.
        /// </summary>
        private static List<KeyValuePair<string, string>> NextMessage()
        {
            try
            {
                using (var pipe = new NamedPipeClientStream(".", QueuePipeName, PipeDirection.InOut))
                {
                    pipe.Connect(1000);
                    var writer = new BinaryWriter(pipe, Encoding.UTF8);
                    writer.Write("NextMessage");
                    writer.Write(0);
                    writer.Flush();

                    var reader = new BinaryReader(pipe, Encoding.UTF8);
                    if (!reader.ReadBoolean())
                        return null;
                    reader.ReadString();
                    var properties = new List<KeyValuePair<string, string>>();
                    for (int count = reader.ReadInt32(); count > 0; count--)
                        properties.Add(new KeyValuePair<string, string>(reader.ReadString(), reader.ReadString()));
                    return properties.Count > 0 ? properties : null;
                }
            }
            catch (Exception e) when (e is IOException || e is TimeoutException)
            {
                return null;
            }
        }

        /// <summary>
        /// A received message: its properties in the order the filter wrote them, then an empty
        /// name at the end. The filter has handed the message over already, so nothing goes back
        /// on commit or abort.
        /// </summary>
        private class RxMessage : IMiddleManRxMessage, IMiddleManPropertyBagEnum
        {
            private readonly List<KeyValuePair<string, string>> properties;
            private int next;

            public RxMessage(List<KeyValuePair<string, string>> properties)
            {
                this.properties = properties;
            }

            public void ReceiveTransBegin()
            {
                next = 0;
            }

            public void ReceiveTransCommit()
            {
            }

            public void ReceiveTransAbort(int optAbortAction)
            {
            }

            public void Reset()
            {
                next = 0;
            }

            public void Next(out string pszPropName, out object pVarPropValue)
            {
                pszPropName = next < properties.Count ? properties[next].Key : string.Empty;
                pVarPropValue = next < properties.Count ? properties[next].Value : null;
                next++;
            }
        }
    }
}
