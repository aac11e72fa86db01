/*
 * Threshold subtype adding surf time units and a numeric limit, serialized after the base Interval
 * member.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SurfTimeThreshold : Threshold
    {
        [DataMember(Order = 0)]
        public SurfTimeUnits Units { get; set; }

        [DataMember(Order = 1)]
        public double ThresholdValue { get; set; }
    }
}
