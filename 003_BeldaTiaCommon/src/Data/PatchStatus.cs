/*
 * Patch states numbered 0 to 3 in order, so NotApplied is both first and the default value.
 */
namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum PatchStatus
    {
        [EnumMember]
        NotApplied,

        [EnumMember]
        Applied,

        [EnumMember]
        ApplyFailed,

        [EnumMember]
        Downloaded
    }
}
