/*
 * Picks the database back end; Firebird is 0, so an unset value means Firebird.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum DatabaseType : int
    {
        [EnumMember]
        Firebird = 0,

        [EnumMember]
        MsSql = 1
    }
}
