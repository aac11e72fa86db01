// Stands in for the Thrift runtime's TThreadedServer: accepts connections and serves each on its
// own thread, one call after another, until the client goes away.
using System;
using System.Threading;
using Thrift.Protocol;
using Thrift.Transport;

namespace Thrift.Server
{
    /// <summary>
    /// Serves each accepted connection on its own background thread until Process returns false or
    /// the pipe fails; Stop closes the listener, and the Accept failure that follows ends Serve.
    /// </summary>
    public class TThreadedServer
    {
        private readonly TProcessor processor;
        private readonly TServerTransport serverTransport;
        private volatile bool stop;

        public TThreadedServer(TProcessor processor, TServerTransport serverTransport)
        {
            this.processor = processor;
            this.serverTransport = serverTransport;
        }

        public void Serve()
        {
            serverTransport.Listen();
            while (!stop)
            {
                TTransport client;
                try
                {
                    client = serverTransport.Accept();
                }
                catch (TTransportException)
                {
                    if (stop)
                    {
                        break;
                    }
                    throw;
                }
                new Thread(() => ServeClient(client)) { IsBackground = true }.Start();
            }
        }

        public void Stop()
        {
            stop = true;
            serverTransport.Close();
        }

        private void ServeClient(TTransport client)
        {
            var prot = new TBinaryProtocol(client);
            try
            {
                while (processor.Process(prot, prot))
                {
                }
            }
            catch (TTransportException)
            {
                // The client closed the pipe.
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Thrift call failed: {0}", e);
            }
            finally
            {
                client.Close();
            }
        }
    }
}
