using System.Collections.Generic;

namespace LANDETRO.WebMonitor.UI.Services.Models
{
    /// <summary>
    /// Quota Statisctics Message
    /// </summary>
    public class QuotaStatiscticsMessage
    {
        /// <summary>
        /// Gets or sets the limit per.
        /// </summary>
        /// <value>
        /// The limit per.
        /// </value>
        public string LimitPer { get; set; }

        /// <summary>
        /// Gets or sets the limited categories.
        /// </summary>
        /// <value>
        /// The limited categories.
        /// </value>
        public IEnumerable<string> LimitedCategories { get; set; }

        /// <summary>
        /// Gets or sets the excluded websites.
        /// </summary>
        /// <value>
        /// The excluded websites.
        /// </value>
        public IEnumerable<string> ExcludedWebsites { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is active.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is active; otherwise, <c>false</c>.
        /// </value>
        public bool isActive { get; set; }

        /// <summary>
        /// Gets or sets the order.
        /// </summary>
        /// <value>
        /// The order.
        /// </value>
        public int Order { get; set; }
    }
}
