/*
 * Serializable bundle of four licensing identifiers, namely a license key and device, product and
 * installation ids, all plain strings with no validation.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ExtensionLicensing
    {
        [DataMember]
        public string LicenseKey { get; set; }

        [DataMember]
        public string DeviceId { get; set; }

        [DataMember]
        public string ProductId { get; set; }

        [DataMember]
        public string InstalationId { get; set; }
    }
}
