/*
 * Sends update requests as form-encoded HTTP POSTs. DoPost builds the request with
 * CreateHttpWebRequest, writes PostData as ASCII bytes to the license URL and returns the response
 * to the caller. CreateHttpWebRequest sets up an optional proxy and Basic authentication, both
 * through a credential cache and through an Authorization header sent with the first request.
 */
using System.ComponentModel.Composition;
using System.Net;
using System.Text;
using BeldaTia.Common;

namespace BeldaTia.AutoUpdate
{
    [Export(typeof(AutoUpdateInterogator))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    internal class AutoUpdateWebInterogator : AutoUpdateInterogator
    {
        public WebResponse DoPost(DownloadParameters configParams)
        {
            // The request goes to the license URL, not to the Server address.
            var request = this.CreateHttpWebRequest(configParams.ConnectionParameters.LicenseUrl, "POST", configParams);
            var stringToSend = this.GetPostBytes(configParams.PostData);
            // The body length must be set before GetRequestStream, because the request is sent
            // with a fixed Content-Length.
            request.ContentLength = stringToSend.Length;
            try
            {
                using (var requestStream = request.GetRequestStream())
                {
                    requestStream.Write(stringToSend, 0, stringToSend.Length);
                }

                // The caller receives the open WebResponse and must dispose it. Failures are
                // logged and rethrown.
                return request.GetResponse();
            }
            catch (System.Exception e)
            {

                Log.Trace.TraceInformation("Failed to do DoPost: {0}", e);
                throw;
            }
        }
        private byte[] GetPostBytes(PostData postParameters)
        {
            // PostData.ToString() must produce the form-encoded body, and characters outside ASCII
            // become '?'.
            return Encoding.ASCII.GetBytes(postParameters.ToString());
        }

        public HttpWebRequest CreateHttpWebRequest(string url, string httpMethod, DownloadParameters configParams)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.ContentType = "application/x-www-form-urlencoded";
            request.Method = httpMethod;

            if (configParams.ConnectionParameters.ProxyServerAddress != null)
            {
                // The proxy URI is built as "address:port". For example, "proxy.local" with port
                // 8080 gives "proxy.local:8080".
                WebProxy proxyObject = new WebProxy(configParams.ConnectionParameters.ProxyServerAddress + ":" + configParams.ConnectionParameters.ProxyServerPort);
                if (!string.IsNullOrWhiteSpace(configParams.ConnectionParameters.ProxyUsername))
                {
                    NetworkCredential proxyCredentials = new NetworkCredential(configParams.ConnectionParameters.ProxyUsername, configParams.ConnectionParameters.ProxyPassword, "");
                    proxyObject.Credentials = proxyCredentials;
                }
                else
                {
                    // When no proxy user name is set, the proxy is given the process's default
                    // credentials.
                    proxyObject.Credentials = CredentialCache.DefaultCredentials;
                }

                request.Proxy = proxyObject;
            }

            CredentialCache myCache = new CredentialCache();
            // Basic credentials are registered for both the request URL and the configured Server
            // address.
            myCache.Add(new System.Uri(url), "Basic", new NetworkCredential("<UPDATE_USER>", "<UPDATE_PASSWORD>"));
            myCache.Add(new System.Uri(configParams.ConnectionParameters.Server), "Basic", new NetworkCredential("<UPDATE_USER>", "<UPDATE_PASSWORD>"));
            request.Credentials = myCache;
            // The header is set directly, together with PreAuthenticate, so credentials go with
            // the first request and not only after a 401 challenge.
            request.Headers["Authorization"] = GetBasicAuthenticationHeaderValue();
            // Turning off Expect: 100-continue sends the body at once, with no wait for an interim
            // server reply.
            request.ServicePoint.Expect100Continue = false;
            request.PreAuthenticate = true;
            return request;
        }

        private string GetBasicAuthenticationHeaderValue()
        {
            string credentials = "<UPDATE_USER>:<UPDATE_PASSWORD>";
            // Encodes "user:password" with the system default code page and then Base64, as the
            // Basic scheme expects.
            var data = Encoding.Default.GetBytes(credentials);
            string encodedCredentials = System.Convert.ToBase64String(data);
            return "Basic " + encodedCredentials;
        }
    }
}
