/*
 * A hit count paired with the time interval it applies to, sent as a data contract.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
    public class HitsThreshold
    {
        [DataMember]
        public ThresholdTimeInterval Interval;

        [DataMember]
        public int Count;
    }
}
