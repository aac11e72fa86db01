using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Virus scanning policy: an action and scanning choice for each file type and custom content
    /// type, and the antivirus engines used for scanning.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SecurityPolicyData : BasePolicyData
    {
        [DataMember]
        public IEnumerable<SecurityPolicyEntity> EntityPolicyList { get; set; }

        [DataMember]
        public IEnumerable<CustomSecurityPolicyEntity> CustomEntityPolicyList { get; set; }

        [DataMember]
        public bool UseBitDefender { get; set; }

        [DataMember]
        public bool UseKaspersky { get; set; }

        /// <summary>
        /// Stored in the norman columns of the configuration database.
        /// </summary>
        [DataMember]
        public bool UseVipre { get; set; }
    }
}
