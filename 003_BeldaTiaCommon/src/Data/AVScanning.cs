using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// Explicit Order starts at 0 here; keep the numbering when adding members.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AVScanning
    {
        /// <summary>
        /// the user is using download window when Monitoring the network
        /// </summary>
        [DataMember(Order = 0)]
        public bool ShouldUseDownloadWindow { get; set; }

        /// <summary>
        /// is AV scanning enabled
        /// </summary>
        [DataMember(Order = 1)]
        public bool IsAVScanningEnabled { get; set; }

        /// <summary>
        /// is user AVScan Bitdefender enabled
        /// </summary>
        [DataMember(Order = 2)]
        public bool ShouldUseBitdefender { get; set; }

        /// <summary>
        /// is user AVScan Kaspersky enabled
        /// </summary>
        [DataMember(Order = 3)]
        public bool ShouldUseKaspersky { get; set; }
    }
}
