/*
 * Address families Ipv4 and Ipv6, numbered 0 and 1, serialized by name.
 */
namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum IpAddressType
    {
        [EnumMember]
        Ipv4,

        [EnumMember]
        Ipv6,
    }
}
