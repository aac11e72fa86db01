using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Action of a download control policy for one custom content type.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class CustomDownloadPolicyEntity
    {
        [DataMember]
        public string ContentType { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public PolicyAction PolicyAction { get; set; }
    }
}
