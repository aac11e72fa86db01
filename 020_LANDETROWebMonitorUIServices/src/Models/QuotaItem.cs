namespace LANDETRO.WebMonitor.UI.Services.Models
{
    /// <summary>
    /// QuotaItem Model
    /// </summary>
    public class QuotaItem
    {
        /// <summary>
        /// Gets or sets the user.
        /// </summary>
        /// <value>
        /// The user.
        /// </value>
        public string User { get; set; }

        /// <summary>
        /// Gets or sets the type of the threshold.
        /// </summary>
        /// <value>
        /// The type of the threshold.
        /// </value>
        public ThresholdType ThresholdType { get; set; }

        /// <summary>
        /// Gets or sets the name of the policy.
        /// </summary>
        /// <value>
        /// The name of the policy.
        /// </value>
        public string PolicyName { get; set; }

        /// <summary>
        /// Gets or sets the policy id.
        /// </summary>
        /// <value>
        /// The policy id.
        /// </value>
        public string PolicyId { get; set; }

        /// <summary>
        /// Gets or sets the current threshold.
        /// </summary>
        /// <value>
        /// The current threshold.
        /// </value>
        public double CurrentThreshold { get; set; }

        /// <summary>
        /// Gets or sets the threshold.
        /// </summary>
        /// <value>
        /// The threshold.
        /// </value>
        public double Threshold { get; set; }

        /// <summary>
        /// Gets or sets the quota statistics tip.
        /// </summary>
        /// <value>
        /// The quota statistics tip.
        /// </value>
        public QuotaStatiscticsMessage QuotaStatisticsTip { get; set; }
    }
}
