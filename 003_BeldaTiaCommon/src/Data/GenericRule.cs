/*
 * Abstract rule shape shared by the three KnownType subtypes, holding rule info, destination
 * filters, an action, schedules and an access-approval flag, serialized in that order. The
 * KnownType list lets a GenericRule-typed member carry any of those subtypes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace BeldaTia.Common.Data
{
    [DataContract( Namespace="http://www.landetro.com/WebMonitor/Services/" )]
    [KnownType(typeof(Rule))]
    [KnownType(typeof(RemoteRule))]
    [KnownType(typeof(RoutingRule))]
    public abstract class GenericRule
    {
        [DataMember(Order = 0)]
        public RuleInfo RuleInfo { get; set; }

        [DataMember(Order = 1)]
        public List<DestinationFilter> Destination { get; set; }

        [DataMember(Order = 2)]
        public FinalAction Action { get; set; }

        [DataMember(Order = 3)]
        public List<SchedulerFilter> Schedules { get; set; }

        [DataMember(Order = 4)]
        public bool AccessApprovalEnabled { get; set; }
    }
}
