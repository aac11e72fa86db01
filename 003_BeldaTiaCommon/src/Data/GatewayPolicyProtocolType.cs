/*
 * Protocol choices Tcp, Udp and All, implicitly numbered 0 to 2, serialized by member name.
 */
namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum GatewayPolicyProtocolType
    {
        [EnumMember]
        Tcp,

        [EnumMember]
        Udp,

        [EnumMember]
        All,
    }
}
