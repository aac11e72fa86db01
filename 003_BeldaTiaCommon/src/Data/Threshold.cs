/*
 * Base threshold holding an interval type; KnownType admits the bandwidth and surf time subtypes
 * during serialization.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [KnownType(typeof(BandwidthThreshold))]
    [KnownType(typeof(SurfTimeThreshold))]
    public class Threshold
    {
        [DataMember]
        public TimeIntervalType Interval { get; set; }
    }
}
