// Stands in for the Thrift runtime's TNamedPipeClientTransport: the client end of a named pipe.
// On Windows that is \\.\pipe\<name>; Mono's System.IO.Pipes makes it the unix socket
// <temp folder>/CoreFxPipe_<name>, which TNamedPipeServerTransport listens on the same way.
using System;
using System.IO;
using System.IO.Pipes;

namespace Thrift.Transport
{
    public class TNamedPipeClientTransport : TStreamTransport
    {
        private readonly string serverName;
        private readonly string pipeName;

        public TNamedPipeClientTransport(string pipe) : this(".", pipe)
        {
        }

        public TNamedPipeClientTransport(string server, string pipe) : base(null)
        {
            serverName = server == null || server == "" ? "." : server;
            pipeName = pipe;
        }

        public override void Open()
        {
            if (IsOpen)
            {
                throw new TTransportException(TTransportException.ExceptionType.AlreadyOpen, "Pipe is already open");
            }
            var client = new NamedPipeClientStream(serverName, pipeName, PipeDirection.InOut);
            try
            {
                // Connect waits at most the timeout for the server (for ever when 0).
                client.Connect(Timeout > 0 ? Timeout : System.Threading.Timeout.Infinite);
            }
            catch (Exception e) when (e is TimeoutException || e is IOException || e is UnauthorizedAccessException)
            {
                client.Dispose();
                throw new TTransportException(TTransportException.ExceptionType.NotOpen,
                    "Cannot connect to pipe " + pipeName + ": " + e.Message, e);
            }
            stream = client;
        }
    }
}
