/*
 * Rule behaviors with explicit values 0 to 8, so reordering the lines keeps their numbers; Regular
 * is 0 and the default. AllowOverride, without EnumMember, is another name for TemporaryAllow's
 * value 4.
 */
namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum RuleBehavior
    {
        [EnumMember]
        Regular = 0,

        [EnumMember]
        Default = 1,

        [EnumMember]
        AlwaysAllow = 2,

        [EnumMember]
        AlwaysBlock = 3,

        [EnumMember]
        TemporaryAllow = 4,

        [EnumMember]
        INTERNAL = 5,

        [EnumMember]
        AllowDefinedActions = 6,

        [EnumMember]
        FullStats = 7,

        [EnumMember]
        BlockPage = 8,
        // Name of the notification center's temporary access rules.
        AllowOverride = TemporaryAllow,
    }
}
