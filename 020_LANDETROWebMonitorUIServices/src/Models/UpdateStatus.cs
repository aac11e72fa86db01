using System;

namespace LANDETRO.WebMonitor.UI.Services.Models
{
    /// <summary>
    /// Progress and versions of an engine update as the console shows them.
    /// </summary>
    public class UpdateStatus
    {
        public StatusMessage Status { get; set; }

        public bool DownloadCompleted { get; set; }

        public long DownloadedBytes { get; set; }

        public long TotalDownloadSize { get; set; }

        public bool IsUpdateCanceled { get; set; }

        public bool ShouldResume { get; set; }

        public long LastLocalEngineVersion { get; set; }

        public DateTime LastUpdated { get; set; }

        public DateTime NextUpdate { get; set; }
    }
}
