using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// The gateway policies as they are stored together in one file.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class GatewayPolicies
    {
        [DataMember]
        public List<GatewayPolicyData> List { get; set; }
    }
}
