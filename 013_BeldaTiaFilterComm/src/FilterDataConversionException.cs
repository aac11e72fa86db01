/*
 * Exception thrown when filter data cannot be converted, for example an unknown threshold type.
 */
using System;

namespace BeldaTia.FilterComm
{
    [Serializable]
    public class FilterDataConversionException : Exception
    {
        public FilterDataConversionException(){}
        public FilterDataConversionException(string message) : base(message) { }
    }
}
