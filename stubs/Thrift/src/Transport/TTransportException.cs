// Stands in for the Thrift runtime's TTransportException: the channel could not be opened, was
// closed, or did not answer in time.
using System;

namespace Thrift.Transport
{
    [Serializable]
    public class TTransportException : TException
    {
        protected ExceptionType type;

        public TTransportException(ExceptionType type, string message) : base(message)
        {
            this.type = type;
        }

        public TTransportException(ExceptionType type, string message, Exception innerException) : base(message, innerException)
        {
            this.type = type;
        }

        public ExceptionType Type
        {
            get { return type; }
        }

        public enum ExceptionType
        {
            Unknown,
            NotOpen,
            AlreadyOpen,
            TimedOut,
            EndOfFile
        }
    }
}
