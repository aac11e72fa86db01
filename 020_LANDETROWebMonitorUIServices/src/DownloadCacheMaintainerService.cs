/*
 * Removes one file from the download cache by asking the service to erase it through a fresh
 * client. The client is opened, called and closed in turn, and if any step throws it is aborted
 * and the exception is rethrown.
 */
using LANDETRO.WebMonitor.UI.Services.DownloadCacheMaintainer;
using System;

namespace LANDETRO.WebMonitor.UI.Services
{
    public class DownloadCacheMaintainerService
    {
        public void DeleteCachedFile(string filename)
        {
            DownloadCacheMaintainerServiceClient downloadCacheMaintainerServiceClient = new DownloadCacheMaintainerServiceClient();
            
            try
            {
                downloadCacheMaintainerServiceClient.Open();
                downloadCacheMaintainerServiceClient.EraseCachedFile(filename);
                downloadCacheMaintainerServiceClient.Close();
            }
            catch(Exception ex)
            {
                downloadCacheMaintainerServiceClient.Abort();

                throw;
            }
        }
    }
}
