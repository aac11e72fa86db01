/*
 * Recipients numbered from 1, so the default value 0 matches no named member.
 */
namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum Recipient
    {
        [EnumMember]
        Administrators = 1,

        [EnumMember]
        Breacher = 2,
    }
}
