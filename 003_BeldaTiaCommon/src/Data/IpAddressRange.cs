/*
 * Serializable IP range with a type and string endpoints; the copy constructor duplicates all
 * three members.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class IpAddressRange
    {
        [DataMember]
        public IpAddressType Type { get; set; }

        [DataMember]
        public string Start { get; set; }

        [DataMember]
        public string End { get; set; }

        public IpAddressRange()
        {
        }

        /// <summary>
        /// Copies member by member; a null original throws NullReferenceException.
        /// </summary>
        public IpAddressRange( IpAddressRange original )
        {
            Type = original.Type;
            Start = original.Start;
            End = original.End;
        }
    }
}
