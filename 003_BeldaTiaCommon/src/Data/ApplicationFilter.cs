/*
 * Destination filter subtype carrying an Application payload and an IsExcluded flag; Order puts
 * ApplicationData before IsExcluded in serialized output.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ApplicationFilter : DestinationFilter
    {
        [DataMember(Order = 0)]
        public Application ApplicationData { get; set; }
        [DataMember(Order = 1)]
        public bool IsExcluded { get; set; }
    }
}
