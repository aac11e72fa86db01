/*
 * Lets callers erase one named file through the imported IFolderFilesMaintainer, which the
 * constructor fills by composition. EraseCachedFile has no trace scope or try block. A failure
 * there is not logged in this class and goes straight back to the caller.
 */
using System;
using System.ComponentModel.Composition;
using System.ServiceModel;
using BeldaTia.Common;

namespace BeldaTia.Core
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single,
   ConcurrencyMode = ConcurrencyMode.Single)] // Single threaded service
    [ErrorBehaviorAttribute(typeof(ErrorHandler))]
    public class DownloadCacheMaintainerService : IDownloadCacheMaintainerService
    {
        [Import]
        public IFolderFilesMaintainer FolderFilesMaintainer { get; set; }

        public DownloadCacheMaintainerService()
        {
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to initialize DownloadCacheMaintainerService {0}", ex);
                throw;
            }
        }

        public void EraseCachedFile(string file)
        {
            this.FolderFilesMaintainer.Erase(file);
        }
    }
}
