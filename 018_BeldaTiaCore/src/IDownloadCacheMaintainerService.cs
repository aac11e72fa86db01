/*
 * Declares a single WCF operation that removes a named file from the download cache.
 */
using System.ServiceModel;

namespace BeldaTia.Core
{
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface IDownloadCacheMaintainerService
    {
        [OperationContract]
        void EraseCachedFile(string file);
    }
}
