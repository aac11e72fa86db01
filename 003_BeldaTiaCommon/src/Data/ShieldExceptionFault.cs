/*
 * Serializable message and error code pair, matching the two values a ShieldException holds.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace="http://www.landetro.com/WebMonitor/Services/" )]
    public class ShieldExceptionFault
    {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public int ErrorCode { get; set; }
    }
}
