using System.Net;

namespace BeldaTia.AutoUpdate
{
    /// <summary>
    /// Asks the vendor's update server: the POST to the licence URL, whose answer (or the address
    /// it was handed on to) gives the file, and the requests for the files themselves.
    /// </summary>
    public interface AutoUpdateInterogator
    {
        WebResponse DoPost(DownloadParameters configParams);

        HttpWebRequest CreateHttpWebRequest(string url, string httpMethod, DownloadParameters configParams);
    }
}
