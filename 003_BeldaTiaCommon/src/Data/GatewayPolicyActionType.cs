/*
 * Gateway policy actions Allow, Block and Inspect, implicitly 0, 1 and 2, serialized by name.
 */
namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum GatewayPolicyActionType
    {
        [EnumMember]
        Allow,

        [EnumMember]
        Block,

        [EnumMember]
        Inspect,
    }
}
