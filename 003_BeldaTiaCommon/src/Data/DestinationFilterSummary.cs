using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Holds number of urls, applications and categories for the destination filters of a rule
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class DestinationFilterSummary
    {
        /// <summary>
        /// url filters count
        /// </summary>
        [DataMember(Order = 0)]
        public int UrlsCount { get; set; }

        /// <summary>
        /// web category filters count
        /// </summary>
        [DataMember(Order = 1)]
        public int WebCategoriesCount { get; set; }

        /// <summary>
        /// application filters count
        /// </summary>
        [DataMember(Order = 2)]
        public int AppsCount { get; set; }

        /// <summary>
        /// Application category filters count
        /// </summary>
        [DataMember(Order = 3)]
        public int AppCategoriesCount { get; set; }

        /// <summary>
        /// Excluded URLs for Urlfilters
        /// </summary>
        [DataMember(Order = 4)]
        public int ExcludedUrlsCount { get; set; }

        /// <summary>
        /// Excluded Apps for AppFilters
        /// </summary>
        [DataMember(Order = 5)]
        public int ExcludedAppsCount { get; set; }

        /// <summary>
        /// Order 6 and 7 are flags rather than counts; add new members after them.
        /// </summary>
        [DataMember(Order = 6)]
        public bool IsReputationFilterActive { get; set; }

        /// <summary>
        /// The last member in order; keep new members after it so existing data still reads the
        /// same way.
        /// </summary>
        [DataMember(Order = 7)]
        public bool IsMaliciousFilterActive { get; set; }
    }
}
