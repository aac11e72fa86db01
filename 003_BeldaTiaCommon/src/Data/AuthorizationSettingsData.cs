using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Settings for authorization rules and functionalities
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AuthorizationSettingsData
    {
        #region Public attributes

        /// <summary>
        /// Global enable/disable for authorization module
        /// </summary>
        [DataMember]
        public bool Enabled { get; set; }

        /// <summary>
        /// Authorization rules
        /// </summary>
        [DataMember]
        public IEnumerable<AuthorizationRuleSettings> AuthorizationRulesList { get; set; }

        /// <summary>
        /// Config version
        /// </summary>
        [DataMember]
        public int Version { get; set; }

        #endregion
    }
}
