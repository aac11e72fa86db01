/*
 * A policy's row in the policy list, as plain data: PolicySummary holds its identity and state and
 * groups what it covers into Blocks, AppliesTo, Exceptions, Thresholds and Notify. None of the
 * types has logic or checks, so a new instance has zero counts, false flags and null references
 * until whatever builds it sets them.
 */
using System;
using System.Collections.Generic;

namespace LANDETRO.WebMonitor.UI.Services.Models
{
    /// <summary>
    /// A policy as the policy list shows it: its identity and the counts of what it blocks, whom
    /// it applies to and what it excepts.
    /// </summary>
    public class PolicySummary
    {
        public Guid ID { get; set; }

        public string Name { get; set; }

        public RuleType RuleType { get; set; }

        public FilterAction Action { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Kept apart from Enabled; nothing here ties the two, so a policy can read as enabled and
        /// expired at once.
        /// </summary>
        public bool IsExpired { get; set; }

        public string Description { get; set; }

        public DateTime LastModified { get; set; }

        public Blocks Blocks { get; set; }

        public AppliesTo AppliesTo { get; set; }

        public Exceptions Exceptions { get; set; }

        public Thresholds Thresholds { get; set; }

        /// <summary>
        /// Null unless set; an empty sequence and null are both possible.
        /// </summary>
        public IEnumerable<ScheduleItem> ScheduleIntervals { get; set; }

        public Notify Notify { get; set; }
    }

    public class Blocks
    {
        public int Websites { get; set; }

        public int WebCategories { get; set; }

        public int Apps { get; set; }

        public int AppCategories { get; set; }

        public int Files { get; set; }

        public int CustomFile { get; set; }

        public int FileCategories { get; set; }

        /// <summary>
        /// The three scanning members are on/off flags, unlike the counts above them.
        /// </summary>
        public bool IsAvScanningEnabled { get; set; }

        public bool IsUrlScanningEnabled { get; set; }

        public bool IsRepIndexEnabled { get; set; }
    }

    public class AppliesTo
    {
        public int Ips { get; set; }

        public int Users { get; set; }

        public int Groups { get; set; }
    }

    public class Exceptions
    {
        public int Urls { get; set; }

        public int Apps { get; set; }

        public int Users { get; set; }

        public int Groups { get; set; }

        public int IPs { get; set; }
    }

    public class Thresholds
    {
        /// <summary>
        /// Only whether each threshold is set, not its value or unit.
        /// </summary>
        public bool Bandwidth { get; set; }

        public bool Time { get; set; }
    }

    public class Notify
    {
        public bool Administrator { get; set; }

        public bool User { get; set; }
    }
}
