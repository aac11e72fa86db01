// Stands in for the Thrift runtime's TProtocolException: data that breaks the protocol.
using System;

namespace Thrift.Protocol
{
    [Serializable]
    public class TProtocolException : TException
    {
        public const int INVALID_DATA = 1;
        public const int NEGATIVE_SIZE = 2;
        public const int BAD_VERSION = 4;
        public const int DEPTH_LIMIT = 6;

        protected int type_;

        public TProtocolException(int type) : this(type, "protocol error " + type)
        {
        }

        public TProtocolException(int type, string message) : base(message)
        {
            type_ = type;
        }
    }
}
