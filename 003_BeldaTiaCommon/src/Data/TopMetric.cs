/*
 * Ranking measures ByUsers at 0 and ByBandwidth at 1, serialized by name.
 */
namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum TopMetric
    {
        [EnumMember]
        ByUsers,

        [EnumMember]
        ByBandwidth,
    }
}
