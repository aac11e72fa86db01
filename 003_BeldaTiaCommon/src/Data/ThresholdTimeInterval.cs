/*
 * Threshold intervals Minute through Month, numbered 0 to 4, mirroring HitsTimeInterval's members
 * but as a distinct type.
 */
namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum ThresholdTimeInterval
    {
        [EnumMember]
        Minute,

        [EnumMember]
        Hour,

        [EnumMember]
        Day,

        [EnumMember]
        Week,

        [EnumMember]
        Month
    }
}
