/*
 * Search-related settings: a switch for encrypted Google search, a switch for safe search, and a
 * container that groups them with the search-term monitoring settings and a Version.
 */
using System;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class GoogleEncryptedSearchSettings
    {
        [DataMember]
        public Boolean DisableEncryptedGoogleSearch { get; set; }
    }

    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class SafeSearchSettingsData
    {
        [DataMember]
        public Boolean IsSafeSearchEnabled { get; set; }
    }

    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class SearchTermsSettingsData
    {
        /// <summary>
        /// Each nested object can be null; Order 0 to 3 fixes their sequence, with Version last.
        /// </summary>
        [DataMember( Order = 0 )]
        public GoogleEncryptedSearchSettings GoogleSearchSettings { get; set; }

        [DataMember( Order = 1 )]
        public SafeSearchSettingsData SafeSearchSettings { get; set; }

        [DataMember( Order = 2 )]
        public SearchTermsMonitoringSettings SearchTermsMonitoringSettings { get; set; }

        [DataMember( Order = 3 )]
        public int Version { get; set; }

    }
}
