/*
 * UI flags for tutorials and warnings, plus a Version, written in the fixed order set by Order 1
 * to 9.
 */
using System;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class InfoModalFlags
    {
        /// <summary>
        /// None of the flags is marked required, so a flag missing from incoming data stays false,
        /// the Boolean default.
        /// </summary>
        [DataMember( Order = 1 )]
        public Boolean ShowCreatePolicyTutorial { get; set; }

        [DataMember( Order = 2 )]
        public Boolean ShowEditPolicyTutorial { get; set; }

        [DataMember( Order = 3 )]
        public Boolean ShowManagePoliciesTutorial { get; set; }

        [DataMember( Order = 4 )]
        public Boolean ShowWarningForDefaultPolicy { get; set; }

        [DataMember( Order = 5 )]
        public Boolean ShowWarningForWhitelist { get; set; }

        [DataMember( Order = 6 )]
        public Boolean ShowWarningForBlacklist { get; set; }

        [DataMember( Order = 7 )]
        public Boolean ShowWarningForProxyAuthOff { get; set; }

        [DataMember( Order = 8 )]
        public Boolean HideDisabledPolicies { get; set; }

        /// <summary>
        /// Version is written last because it has the highest Order.
        /// </summary>
        [DataMember( Order = 9 )]
        public int Version { get; set; }
    }
}
