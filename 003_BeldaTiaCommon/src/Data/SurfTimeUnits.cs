/*
 * Surf time units, Minutes at 0 and Hours at 1, serialized by name.
 */
namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum SurfTimeUnits
    {
        [EnumMember]
        Minutes,

        [EnumMember]
        Hours
    }
}
