/*
 * Time intervals from Minute to Month, numbered 0 to 4; a separate type from ThresholdTimeInterval
 * despite identical members.
 */
namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum HitsTimeInterval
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
