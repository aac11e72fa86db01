using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Numbering starts at 0 here but at 1 in EngineType, so the two enums cannot be cast into each
    /// other.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum AntivirusEngine : int
    {
        [EnumMember] BitDefender= 0,

        [EnumMember] Kaspersky = 1,

        [EnumMember] Vipre = 2,

        // Name read by the call-home telemetry; not on the wire.
        VIPRE = Vipre,
    }
}
