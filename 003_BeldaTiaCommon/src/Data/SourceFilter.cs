/*
 * Empty base type for rule sources; KnownType lets the serializer accept the user, group, IP
 * address and expiry subtypes in its place.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [KnownType(typeof(UserFilter))]
    [KnownType(typeof(GroupFilter))]
    [KnownType(typeof(IPAddressFilter))]
    [KnownType(typeof(SchedulerExpiryFilter))]
    public class SourceFilter
    {
    }
}
