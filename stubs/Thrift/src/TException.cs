// Stands in for the Thrift runtime's TException: the base of every Thrift error.
using System;

namespace Thrift
{
    [Serializable]
    public class TException : Exception
    {
        public TException()
        {
        }

        public TException(string message) : base(message)
        {
        }

        public TException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
