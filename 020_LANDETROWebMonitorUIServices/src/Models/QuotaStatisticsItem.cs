namespace LANDETRO.WebMonitor.UI.Services.Models
{
    /// <summary>
    /// Quota Statistics Item
    /// </summary>
    public class QuotaStatisticsItem
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the time.
        /// </summary>
        /// <value>
        /// The time.
        /// </value>
        public int Time { get; set; }

        /// <summary>
        /// Gets or sets the bandwidth.
        /// </summary>
        /// <value>
        /// The bandwidth.
        /// </value>
        public int Bandwidth { get; set; }
    }
}
