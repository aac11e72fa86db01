/*
 * Two network modes, SimpleProxyMode at 0 and GatewayMode at 1, serialized by name.
 */
namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum NetworkConfiguration
    {
        [EnumMember]
        SimpleProxyMode,

        [EnumMember]
        GatewayMode, 
    }
}
