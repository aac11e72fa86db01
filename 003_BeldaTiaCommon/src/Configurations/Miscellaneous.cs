/*
 * Groups unrelated setting values into one data contract: mostly strings, two bool display flags
 * and two ints, one of them a Version member.
 */
using System;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Configurations
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Miscellaneous
    {
        [DataMember(Order = 1)]
        public string RemoteFilteringFileVersion { get; set; }
        [DataMember(Order = 2)]
        public string IISExpressProcessInformation { get; set; }

        [DataMember(Order = 3)]
        public int DalUpdateStatus { get; set; }

        [DataMember(Order = 4)]
        public string UserWindowLanguage { get; set; }

        [DataMember(Order = 5)]
        public string GeneralDownloadCacheHours { get; set; }

        /// <summary>
        /// This flag is a string, unlike the two bool flags after it, so the contract does not
        /// check its value.
        /// </summary>
        [DataMember(Order = 6)]
        public string ApprovalNotificationsEnabled { get; set; }

        [DataMember(Order = 7)]
        public bool ShowLicenseOverviewStatisticsAsDefault { get; set; }

        [DataMember(Order = 8)]
        public bool ShowDownloadStatusForBrowsersOnly { get; set; }

        [DataMember(Order = 9)]
        public int Version { get; set; }
    }
}
