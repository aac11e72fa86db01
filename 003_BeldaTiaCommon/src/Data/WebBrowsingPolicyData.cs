using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Browsing quota policy: a download quota or a browsing time quota for the limited sites and
    /// categories.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WebBrowsingPolicyData : BasePolicyData
    {
        /// <summary>
        /// Download quota; null when the policy limits browsing time instead.
        /// </summary>
        [DataMember]
        public BrowsingPolicyDownloadData DownloadingFilter { get; set; }

        /// <summary>
        /// Browsing time quota; null when the policy limits downloads instead.
        /// </summary>
        [DataMember]
        public BrowsingPolicyFilterData BrowsingFilter { get; set; }

        [DataMember]
        public IEnumerable<string> LimitedSites { get; set; }

        [DataMember]
        public IEnumerable<Category> LimitedCategories { get; set; }

        [DataMember]
        public IEnumerable<string> ExcludedWebsites { get; set; }
    }
}
