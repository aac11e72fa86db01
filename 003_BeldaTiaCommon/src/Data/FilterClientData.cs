/*
 * An IP address range contract and two exception types for communication failures; the exceptions
 * only pass the message and inner exception on to the base Exception.
 */
using System;
using System.Net;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class IPRange
    {
        [DataMember]
        public IPAddress StartAddress;

        [DataMember]
        public IPAddress EndAddress;

        public override string ToString()
        {
            return String.Format( "StartAddress: {0}, EndAddress: {1}", StartAddress, EndAddress );
        }
    }

    [Serializable]
    public class FilterCommunicationException : Exception
    {
        public FilterCommunicationException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// This is the message-only overload; the application exception type below has no such
        /// overload and always takes an inner exception.
        /// </summary>
        public FilterCommunicationException(string message) : base(message) { }
    }

    [Serializable]
    public class FilterApplicationCommunicationException : Exception
    {
        public FilterApplicationCommunicationException(string message, Exception innerException) : base(message, innerException) {}
    }
}
