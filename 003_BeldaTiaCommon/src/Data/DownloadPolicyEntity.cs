using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Action of a download control policy for one file type.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class DownloadPolicyEntity
    {
        [DataMember]
        public FileType FileType { get; set; }

        [DataMember]
        public PolicyAction PolicyAction { get; set; }
    }
}
