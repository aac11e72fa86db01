// Stands in for the Thrift runtime's TNamedPipeServerTransport: the server end of a named pipe
// (on Mono the unix socket <temp folder>/CoreFxPipe_<name>), one pipe instance per connection.
using System;
using System.IO;
using System.IO.Pipes;

namespace Thrift.Transport
{
    public class TNamedPipeServerTransport : TServerTransport
    {
        private readonly string pipeAddress;
        private NamedPipeServerStream listening;
        private NamedPipeServerStream waiting;
        private bool closed;

        public TNamedPipeServerTransport(string pipeAddress)
        {
            this.pipeAddress = pipeAddress;
        }

        /// <summary>
        /// An instance that never connects keeps the pipe listening between connections: on Mono
        /// the pipe's socket closes when no instance of it is left.
        /// </summary>
        public override void Listen()
        {
            closed = false;
            listening = NewInstance();
        }

        public override void Close()
        {
            closed = true;
            if (listening != null)
            {
                listening.Dispose();
                listening = null;
            }
            if (waiting != null)
            {
                waiting.Dispose();
                waiting = null;
            }
        }

        public override TTransport Accept()
        {
            if (closed)
            {
                throw new TTransportException(TTransportException.ExceptionType.NotOpen, "No listening pipe");
            }
            try
            {
                waiting = NewInstance();
                waiting.WaitForConnection();
                var connected = waiting;
                waiting = null;
                return new TStreamTransport(connected);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                throw new TTransportException(TTransportException.ExceptionType.NotOpen, e.Message, e);
            }
        }

        private NamedPipeServerStream NewInstance()
        {
            return new NamedPipeServerStream(pipeAddress, PipeDirection.InOut,
                NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte);
        }
    }
}
