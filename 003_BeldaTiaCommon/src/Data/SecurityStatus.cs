/*
 * Serializable totals of phishing, threat and infection attempts, held as signed 64-bit public
 * fields in default serializer order.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SecurityStatus
    {
        [DataMember]
        public long TotalPhishAttempts;

        [DataMember]
        public long TotalThreatAttempts;

        [DataMember]
        public long TotalInfectionAttempts;
    }
}
