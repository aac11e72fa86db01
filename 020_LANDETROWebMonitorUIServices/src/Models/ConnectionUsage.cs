/*
 * Holder with public fields for download speed, upload speed and activity.
 */
namespace LANDETRO.WebMonitor.UI.Services.Models
{ 
    public class ConnectionUsage
    {
        public ulong DownloadSpeed;
        public ulong UploadSpeed;
        public ulong Activity;
    }
}
