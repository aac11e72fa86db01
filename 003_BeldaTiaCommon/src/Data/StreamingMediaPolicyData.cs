using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Streaming media policy: an action for each media type, with lists of sites it covers and
    /// sites it leaves out.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class StreamingMediaPolicyData : BasePolicyData
    {
        [DataMember]
        public string Schedule { get; set; }

        [DataMember]
        public IEnumerable<StreamingMediaPolicyEntity> EntityPolicyList { get; set; }

        [DataMember]
        public IEnumerable<string> IncludedWebsites { get; set; }

        [DataMember]
        public IEnumerable<string> ExcludedWebsites { get; set; }
    }
}
