/*
 * Bit-flag alert kinds that combine with bitwise OR, so Warning | Critical is 0xC. All is its own
 * bit, 0x400, not the union of the others, and ApprovalRequestEmailAlert shares AccessRequest's
 * value 0x10.
 */
namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    [System.Flags]
    public enum AlertType
    {
        [EnumMember]
        None = 0x0,

        [EnumMember]
        Information = 0x1,

        [EnumMember]
        Success = 0x2,

        [EnumMember]
        Warning = 0x4,

        [EnumMember]
        Critical = 0x8,

        [EnumMember]
        AccessRequest = 0x10,

        [EnumMember]
        All = 0x400,
        // Name read by the notification center.
        ApprovalRequestEmailAlert = AccessRequest,
    }
}
