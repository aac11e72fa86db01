/*
 * Contract for a download by DownloadParameters and for reading version data as type T.
 */
namespace BeldaTia.AutoUpdate
{
    public interface IDownloader
    {
        void Download(DownloadParameters configParams);

        T GetServerEngineVersionInfo<T>(DownloadParameters configParams, bool isAPhVersionInfo = false);
    }
}
