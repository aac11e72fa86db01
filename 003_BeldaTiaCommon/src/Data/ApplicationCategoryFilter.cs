/*
 * Destination filter subtype carrying one serialized Name string in the shared service data
 * contract namespace.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ApplicationCategoryFilter : DestinationFilter
    {
        [DataMember]
        public string Name { get; set; }
    }
}
