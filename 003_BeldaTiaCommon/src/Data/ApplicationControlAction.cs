/*
 * Two-member data contract enum: Allow is 0 and Block is 1, serialized by name.
 */
namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum ApplicationControlAction
    {
        [EnumMember]
        Allow,

        [EnumMember]
        Block,
    }
}
