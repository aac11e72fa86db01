using System;
using System.Net;
using System.IO;

using BeldaTia.Common.Utils;
using BeldaTia.Common.Data;

namespace BeldaTia.CallHome
{
    class TelemetryRequest
    {
        private HttpWebRequest request =null;
        private CallHomeData callHomeData=null;
        private Uri serverUri = null;

        /// <summary>
        /// The request is created here, so SetProxy and SetCredentials only take effect when called
        /// before Send. An HttpWebRequest is sent once, so each instance serves a single Send.
        /// </summary>
        public TelemetryRequest(CallHomeData callHomeData)
        {
            this.callHomeData = callHomeData;
            this.serverUri = new Uri("http://update.vendor.example/license/product.key");
            this.request = WebRequest.Create(serverUri) as HttpWebRequest;
        }

        /// <summary>
        /// Send the request and get the response
        /// </summary>
        public string Send(string hashData)
        {   
            //if we don't alreay have the credentials set then do it by default
            if (request.Credentials == null)
            {
                // Credentials already set through SetCredentials are kept; the defaults apply only
                // when none were set.
                SetCredentials(GetDefaultCredentials());
            }

            // The body must be written before GetResponse, which sends the request with whatever
            // method and content are set at that point.
            SetPostContent(this.PreapareRequestContent(hashData));
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse()) 
            {
                Stream receiveStream = response.GetResponseStream();
                using (StreamReader readStream = new StreamReader (receiveStream)) 
                {
                    return readStream.ReadToEnd ();
                }
            }
        }

        /// <summary>
        /// Set the proxy for the request
        /// </summary>
        public void SetProxy(ProxySettings proxySettings)
        {
            IWebProxy proxy;

            if (proxySettings.IP != string.Empty)
            {
                // Int32.Parse throws on an empty or non-numeric port; the port is read only when
                // an IP is given.
                proxy = new WebProxy(proxySettings.IP,Int32.Parse(proxySettings.Port));
            }
            else
            {
                //set it to the default proxy
                proxy = WebRequest.GetSystemWebProxy();
            }

            if (proxySettings.User != string.Empty)
            {
                proxy.Credentials = new NetworkCredential(proxySettings.User,proxySettings.Password);
            }
            else
            {
                // With no proxy user, the proxy gets the current process's credentials.
                proxy.Credentials = CredentialCache.DefaultCredentials;
            }

            request.Proxy = proxy;      
        }

        /// <summary>
        /// Set the server credentials
        /// </summary>
        public void SetCredentials(NetworkCredential credentials)
        {
            CredentialCache cache = new CredentialCache();
            cache.Add(serverUri, "BASIC",credentials);
            
            //Also add the server to the cache in case it is different
            //than what has been set in serverURI
            cache.Add(new Uri("http://"+serverUri.Host), "BASIC", credentials);

            request.PreAuthenticate = true;
            request.Credentials = cache;
        }

        /// <summary>
        /// Returns the default username and password
        /// </summary>
        static private NetworkCredential GetDefaultCredentials()
        {
            return new NetworkCredential("<USERNAME>","<PASSWORD>");
        }

        /// <summary>
        /// Set the post content
        /// </summary>
        private void SetPostContent(byte[] content)
        {
            request.ContentType = "application/x-www-form-urlencoded";
            request.Method = "POST";
            // ContentLength must be set before GetRequestStream and must equal the bytes written,
            // or the request fails.
            request.ContentLength = content.Length;

            using(Stream requestStream = request.GetRequestStream()) 
            {
                requestStream.Write(content, 0, content.Length);
            }
        }

        /// <summary>
        /// Prepare the post content.
        /// </summary>
        private byte[] PreapareRequestContent(string hashData)
        {
            RequestParameterCreator paramCreator = new RequestParameterCreator();
            paramCreator.AddParameters("license",this.callHomeData.Key);
            paramCreator.AddParameters("path", "/wg/webgrade_current_revision.txt");
            paramCreator.AddParameters("email", callHomeData.Email);
            paramCreator.AddParameters("prodcode", callHomeData.ProductCode);
            paramCreator.AddParameters("prodver", callHomeData.ProductVersion);
            paramCreator.AddParameters("build", callHomeData.Build);
            paramCreator.AddParameters("installid", callHomeData.InstallId);
            paramCreator.AddParameters("hashdata", hashData);

            return paramCreator.ConvertParamsToByteArray();
        }
    }
}
