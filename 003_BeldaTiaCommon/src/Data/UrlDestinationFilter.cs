/*
 * Destination filter holding one name string and an exclusion flag, serialized in that order.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class UrlDestinationFilter : DestinationFilter
    {
        [DataMember(Order = 0)]
        public string Name { get; set; }

        [DataMember(Order = 1)]
        public bool IsExcluded { get; set; }
    }
}
