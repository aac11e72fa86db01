/*
 * A network entity is either a user, 0, or a group, 1.
 */
using System.Runtime.Serialization;


namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum NetworkEntityType : int
    {
        [EnumMember]
        User = 0,
        [EnumMember]
        Group = 1
    }
}
