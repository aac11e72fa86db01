/*
 * Destination filter defined by unsigned Start and End bounds, serialized in that order.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ReputationIndexFilter : DestinationFilter
    {
        [DataMember(Order = 0)]
        public uint Start { get; set; }

        [DataMember(Order = 1)]
        public uint End { get; set; }
    }
}
