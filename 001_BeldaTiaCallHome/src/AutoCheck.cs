/*
 * Sends one call-home report to the data's URL as a form-encoded POST and reports the outcome as a
 * number. AdvancedAutoCheck picks the proxy and turns eleven CallHomeData fields into parameters
 * with RequestParameterCreator. It writes those parameters as the body, then reads the response.
 * Web failures are logged to the call-home trace source before their status is taken.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Net;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;

namespace BeldaTia.CallHome
{
    /// <summary>
    /// Posts the call-home data to its URL through the given proxy and returns the HTTP status the
    /// vendor answers with, or -1 when no answer came.
    /// </summary>
    [Export(typeof(IAutoCheck)), PartCreationPolicy(CreationPolicy.Shared)]
    public class AutoCheck : IAutoCheck
    {
        #region IAutoCheck Members

        public int AdvancedAutoCheck(CallHomeData data, ProxySettings proxySettings)
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "Calling home {0} through proxy {1}", data.Type, proxySettings);

            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(data.URL);
                // With no settings or an empty IP, the request keeps the default proxy that
                // WebRequest.Create gave it.
                if (proxySettings != null && !string.IsNullOrEmpty(proxySettings.IP))
                {
                    // The port is held as text; a port that is not an integer makes Int32.Parse
                    // throw FormatException, which the WebException handler does not catch.
                    WebProxy proxy = new WebProxy(proxySettings.IP, Int32.Parse(proxySettings.Port));
                    // Credentials are attached only when a user name is given.
                    if (!string.IsNullOrEmpty(proxySettings.User))
                    {
                        proxy.Credentials = new NetworkCredential(proxySettings.User, proxySettings.Password);
                    }
                    request.Proxy = proxy;
                }

                RequestParameterCreator paramCreator = new RequestParameterCreator();
                // CallHomeData.Key goes out as license, and Value (the previous key or empty) goes
                // out as oldlicense.
                paramCreator.AddParameters("type", data.Type.ToString());
                paramCreator.AddParameters("license", data.Key);
                paramCreator.AddParameters("oldlicense", data.Value);
                paramCreator.AddParameters("eval", data.Eval.ToString());
                paramCreator.AddParameters("evaldays", data.EvalDays.ToString());
                paramCreator.AddParameters("langid", data.LangId);
                paramCreator.AddParameters("email", data.Email);
                paramCreator.AddParameters("prodcode", data.ProductCode);
                paramCreator.AddParameters("prodver", data.ProductVersion);
                paramCreator.AddParameters("build", data.Build);
                paramCreator.AddParameters("installid", data.InstallId);
                byte[] content = paramCreator.ConvertParamsToByteArray();

                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                // ContentLength is set to the exact body size before the stream is opened, and
                // HttpWebRequest requires the bytes written to match it.
                request.ContentLength = content.Length;
                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(content, 0, content.Length);
                }

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    // Success statuses return here; by default HttpWebRequest reports 4xx and 5xx
                    // answers as a WebException instead.
                    return (int)response.StatusCode;
                }
            }
            catch (WebException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to call home {0}", ex);
                // A protocol error carries the server's answer, so a 404 reply returns 404;
                // timeouts and name or connection failures have no response and give -1.
                HttpWebResponse response = ex.Response as HttpWebResponse;
                return response != null ? (int)response.StatusCode : -1;
            }
        }

        #endregion
    }
}
