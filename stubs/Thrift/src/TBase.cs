// Stands in for the Thrift runtime's TBase: what every generated struct implements.
using Thrift.Protocol;

namespace Thrift
{
    public interface TBase
    {
        void Read(TProtocol iprot);

        void Write(TProtocol oprot);
    }
}
