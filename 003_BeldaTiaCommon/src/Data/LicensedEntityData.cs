/*
 * Serializable record of a licensed entity's name, IP address string and timestamp, held as public
 * fields.
 */
using System;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace="http://www.landetro.com/WebMonitor/Services/" )]
    public class LicensedEntityData
    {
        [DataMember]
        public string Name;

        [DataMember]
        public string IpAddress;

        [DataMember]
        public DateTime TimeStamp;
    }
}
