// Stands in for the Thrift runtime's TServerTransport: where a server takes its connections from.
namespace Thrift.Transport
{
    public abstract class TServerTransport
    {
        public abstract void Listen();

        public abstract void Close();

        public abstract TTransport Accept();
    }
}
