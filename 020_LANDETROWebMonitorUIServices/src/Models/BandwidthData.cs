/*
 * Bandwidth model filled by GetBandwidthData: byte totals, throughputs, latency in milliseconds,
 * and the reading's timestamp.
 */
using System;

namespace LANDETRO.WebMonitor.UI.Services.Models
{ 
    public class BandwidthData
    {
        public long TotalDownload { get; set; }

        public long TotalUpload { get; set; }

        public long DownloadThroughput { get; set; }

        public long UploadThroughput { get; set; }

        public long LatencyValue { get; set; }

        public DateTime TimeStamp { get; set; }
    }
}
