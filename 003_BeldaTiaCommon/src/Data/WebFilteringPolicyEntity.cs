using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Action of a web filtering policy for one category.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WebFilteringPolicyEntity
    {
        [DataMember]
        public Category Value { get; set; }

        [DataMember]
        public WebFilteringPolicyAction PolicyAction { get; set; }

        /// <summary>
        /// Set when the policy is saved: 0 for a denied category, 1 for other actions, -1 when the
        /// category has the same action as the any category.
        /// </summary>
        [DataMember]
        public int Priority { get; set; }
    }
}
