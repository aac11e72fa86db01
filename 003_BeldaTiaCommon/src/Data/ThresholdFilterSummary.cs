/*
 * Serializable pair of flags reporting whether bandwidth and time thresholds are active, with
 * bandwidth first.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace="http://www.landetro.com/WebMonitor/Services/" )]
    public class ThresholdFilterSummary
    {
        [DataMember(Order = 0)]
        public bool IsBandWidthActive { get; set; }

        [DataMember(Order = 1)]
        public bool IsTimeActive { get; set; }
    }
}
