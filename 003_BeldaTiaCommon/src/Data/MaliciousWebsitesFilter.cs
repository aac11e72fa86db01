/*
 * Destination filter subtype whose only member is an enabled flag.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class MaliciousWebsitesFilter : DestinationFilter
    {
        [DataMember]
        public bool IsEnabled { get; set; }
    }
}
