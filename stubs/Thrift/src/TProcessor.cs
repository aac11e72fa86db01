// Stands in for the Thrift runtime's TProcessor: a generated service Processor answers one call
// per Process; false ends the connection.
using Thrift.Protocol;

namespace Thrift
{
    public interface TProcessor
    {
        bool Process(TProtocol iprot, TProtocol oprot);
    }
}
