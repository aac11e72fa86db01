/*
 * What a logging rule targets: a user, a group, one IP, or an IP range.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{ 
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum LoggingEntityType : int
    {
        [EnumMember]
        User = 0,

        [EnumMember]
        Group = 1,

        [EnumMember]
        IP = 2,

        [EnumMember]
        IPRange = 3,
    }
}
