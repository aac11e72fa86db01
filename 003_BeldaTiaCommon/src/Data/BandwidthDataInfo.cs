/*
 * Serializable snapshot of byte totals, per-direction throughput, latency and a timestamp, exposed
 * as public fields so that each field is a data member.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class BandwidthDataInfo
    {
        [DataMember]
        public long TotalDownloadInBytes;

        [DataMember]
        public long TotalUploadInBytes;

        [DataMember]
        public long DownloadThroughputInBytes;

        [DataMember]
        public long UploadThroughputInBytes;

        [DataMember]
        public long LatencyInMilliseconds;

        /// <summary>
        /// These members set no Order, so the data contract serializer emits them alphabetically
        /// rather than in declaration order.
        /// </summary>
        [DataMember]
        public DateTime TimeStamp;
    }
}
