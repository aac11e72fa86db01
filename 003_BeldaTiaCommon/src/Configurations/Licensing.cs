/*
 * Carries one license key string through the data contract serializer and holds no logic.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Configurations
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class Licensing
    {
        [DataMember]
        public string LicenseKey { get; set; }
    }
}
