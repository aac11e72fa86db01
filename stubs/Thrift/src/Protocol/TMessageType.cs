// Stands in for the Thrift runtime's TMessageType: the kinds of message in a call.
namespace Thrift.Protocol
{
    public enum TMessageType
    {
        Call = 1,
        Reply = 2,
        Exception = 3
    }
}
