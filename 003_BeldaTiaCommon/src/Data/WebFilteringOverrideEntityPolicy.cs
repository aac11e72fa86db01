using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Flex rule of a web filtering policy: an action for requests that carry all of the given
    /// categories.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WebFilteringOverrideEntityPolicy
    {
        [DataMember]
        public IEnumerable<Category> Categories { get; set; }

        [DataMember]
        public WebFilteringPolicyAction PolicyAction { get; set; }

        [DataMember]
        public int Priority { get; set; }
    }
}
