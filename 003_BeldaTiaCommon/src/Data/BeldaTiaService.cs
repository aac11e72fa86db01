/*
 * Wire-serializable set of four service identifiers, taken by the service starting, stopping and
 * credentials interfaces.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace=EntityData.Namespace)]
    public enum BeldaTiaService
    {
        [EnumMember]
        Core,
        [EnumMember]
        Proxy,
        [EnumMember]
        ISA,
        [EnumMember]
        TMG
    }
}
