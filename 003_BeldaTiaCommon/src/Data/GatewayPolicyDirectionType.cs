/*
 * Traffic directions Inbound, Outbound and Both with implicit values 0 to 2, serialized by member
 * name.
 */
namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum GatewayPolicyDirectionType
    {
        [EnumMember]
        Inbound,

        [EnumMember]
        Outbound,

        [EnumMember]
        Both,
    }
}
