using System.Collections.Generic;

namespace LANDETRO.WebMonitor.UI.Services.Models
{
    /// <summary>
    /// LogginOptions Model
    /// </summary>
    public class LoggingOptions
    {
        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        public LoggingStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the excluded users.
        /// </summary>
        /// <value>
        /// The excluded users.
        /// </value>
        public IEnumerable<string> ExcludedEntities { get; set; }

        /// <summary>
        /// Gets or sets the excluded categories.
        /// </summary>
        /// <value>
        /// The excluded categories.
        /// </value>
        public IEnumerable<string> ExcludedCategories { get; set; }

        /// <summary>
        /// Gets or sets the excluded domains.
        /// </summary>
        /// <value>
        /// The excluded domains.
        /// </value>
        public IEnumerable<string> ExcludedDomains { get; set; }

        /// <summary>
        /// Gets or sets the full URL users.
        /// </summary>
        /// <value>
        /// The full URL users.
        /// </value>
        public IEnumerable<string> FullUrlEntities { get; set; }

        /// <summary>
        /// Gets or sets the full URL categories.
        /// </summary>
        /// <value>
        /// The full URL categories.
        /// </value>
        public IEnumerable<string> FullUrlCategories { get; set; }

        /// <summary>
        /// Gets or sets the full URL domains.
        /// </summary>
        /// <value>
        /// The full URL domains.
        /// </value>
        public IEnumerable<string> FullUrlDomains { get; set; }

        /// <summary>
        /// Gets or sets the retention days.
        /// </summary>
        /// <value>
        /// The retention days.
        /// </value>
        public int RetentionDays { get; set; }

        /// <summary>
        /// Gets or sets the detailed retention days.
        /// </summary>
        /// <value>
        /// The detailed retention days.
        /// </value>
        public int DetailedRetentionDays { get; set; }
    }
}
