/*
 * Threshold subtype adding a direction, a unit and a numeric limit; the base Interval member
 * serializes first, then Direction, Units and ThresholdValue.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class BandwidthThreshold : Threshold
    {
        [DataMember(Order = 0)]
        public InetDirection Direction { get; set; }

        [DataMember(Order = 1)]
        public BandwithDataUnits Units { get; set; }

        [DataMember(Order = 2)]
        public double ThresholdValue { get; set; }
    }
}
