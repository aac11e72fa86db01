/*
 * Generic rule subtype that adds one route destination, the host and port to route to.
 */
using System.ServiceModel;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace="http://www.landetro.com/WebMonitor/Services/" )]
    public class RoutingRule : GenericRule
    {
        [DataMember]
        public RouteDestination RouteDestination { get; set; }
    }
}
