using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Web filtering policy for roaming users, turned into agent rules.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class RemoteFilteringPolicyData : BasePolicyData
    {
        /// <summary>
        /// Position of the policy among the remote filtering policies.
        /// </summary>
        [DataMember]
        public int Order { get; set; }

        [DataMember]
        public string Schedule { get; set; }

        [DataMember]
        public WebGradeReputationData WebGradeReputation { get; set; }

        /// <summary>
        /// Sites always blocked by this policy.
        /// </summary>
        [DataMember]
        public IEnumerable<string> IncludedWebsites { get; set; }

        /// <summary>
        /// Sites always allowed by this policy.
        /// </summary>
        [DataMember]
        public IEnumerable<string> ExcludedWebsites { get; set; }

        [DataMember]
        public IEnumerable<RemoteFilteringPolicyEntity> EntityPolicyList { get; set; }
    }
}
