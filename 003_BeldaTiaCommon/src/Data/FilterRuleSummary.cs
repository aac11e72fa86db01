using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Per-rule summary; Order values 0 to 9 fix member order on the wire.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class FilterRuleSummary
    {
        /// <summary>
        /// domain rule info
        /// </summary>
        [DataMember(Order = 0)]
        public RuleInfo RuleInfo { get; set; }

        /// <summary>
        /// the action that should be taken by the traffic engine against the rule
        /// </summary>
        [DataMember(Order = 1)]
        public FinalAction FinalAction { get; set; }

        /// <summary>
        /// Source filter summary info
        /// </summary>
        [DataMember(Order = 2)]
        public SourceFilterSummary SourceFilterSummary { get; set; }

        /// <summary>
        /// Destination filter summary info
        /// </summary>
        [DataMember(Order = 3)]
        public DestinationFilterSummary DestinationFilterSummary { get; set; }

        /// <summary>
        /// FileType Filter Summary Info
        /// </summary>
        [DataMember(Order = 4)]
        public FileTypeFilterSummary FileTypeFilterSummary { get; set; }

        /// <summary>
        /// Members from here on have no summary comments; keep their Order values unchanged.
        /// </summary>
        [DataMember(Order = 5)]
        public ThresholdFilterSummary ThresholdFilterSummary { get; set; }

        [DataMember(Order = 6)]
        public bool IsAvFilterActive { get; set; }

        /// <summary>
        /// Scheduler entries attached to the rule; may be null when unset.
        /// </summary>
        [DataMember(Order = 7)]
        public IEnumerable<SchedulerFilter> Schedule { get; set; }

        [DataMember(Order = 8)]
        public ExecutableActionsSummary ExecutableActionsSummary { get; set; }

        /// <summary>
        /// Appended last so earlier Order values stay stable.
        /// </summary>
        [DataMember(Order = 9)]
        public bool IsExpired { get; set; }
    }
}
