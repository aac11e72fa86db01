using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Download control policy: an action for each file type and custom content type.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class DownloadPolicyData : BasePolicyData
    {
        [DataMember]
        public IEnumerable<DownloadPolicyEntity> EntityPolicyList { get; set; }

        [DataMember]
        public IEnumerable<CustomDownloadPolicyEntity> CustomEntityPolicyList { get; set; }
    }
}
