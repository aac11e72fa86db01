using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Scanning settings of a virus scanning policy for one custom content type.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class CustomSecurityPolicyEntity
    {
        [DataMember]
        public string ContentType { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public PolicyAction PolicyAction { get; set; }

        [DataMember]
        public bool IsScanned { get; set; }

        [DataMember]
        public bool ShowDownloadWindow { get; set; }
    }
}
