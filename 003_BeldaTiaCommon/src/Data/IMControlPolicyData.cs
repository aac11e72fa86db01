using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Instant messaging control policy: an action for each file type.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class IMControlPolicyData : BasePolicyData
    {
        [DataMember]
        public IEnumerable<IMControlPolicyEntity> EntityPolicyList { get; set; }
    }
}
