/*
 * Direction filter with All at 0, then Download and Upload, serialized by member name.
 */
namespace BeldaTia.Common.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum InetDirection
    {
        [EnumMember]
        All,

        [EnumMember]
        Download,

        [EnumMember]
        Upload
    }
}
