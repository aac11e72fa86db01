using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Operating system a patch is meant for; All matches any system.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum OS
    {
        [EnumMember]
        All,

        [EnumMember]
        WindowsXP,

        [EnumMember]
        Windows2008
    }
}
