/*
 * Serializable counters for download speed, upload speed and connection count, held as unsigned
 * 64-bit public fields.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class BandwidthUsage
    {
        [DataMember]
        public ulong DownloadSpeed;

        [DataMember]
        public ulong UploadSpeed;

        [DataMember]
        public ulong ConnectionsCount;
    }
}
