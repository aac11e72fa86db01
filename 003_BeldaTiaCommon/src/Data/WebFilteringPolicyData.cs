using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Web filtering policy: an action for each web site category, flex rules over several
    /// categories, reputation blocking and lists of blocked and allowed sites.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WebFilteringPolicyData : BasePolicyData
    {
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

        /// <summary>
        /// One entry for each category, the "Unavailable" category standing for any category.
        /// </summary>
        [DataMember]
        public IEnumerable<WebFilteringPolicyEntity> EntityPolicyList { get; set; }

        /// <summary>
        /// Flex rules, in priority order.
        /// </summary>
        [DataMember]
        public IEnumerable<WebFilteringOverrideEntityPolicy> OverrideEntityPolicyList { get; set; }
    }
}
