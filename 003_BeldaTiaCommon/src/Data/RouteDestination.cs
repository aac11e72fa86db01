/*
 * Serializable host and port pair used by routing rules; Order places Host before Port.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class RouteDestination
    {
        [DataMember(Order = 1)]
        public string Host { get; set; }

        [DataMember(Order = 2)]
        public int Port { get; set; }
    }
}
