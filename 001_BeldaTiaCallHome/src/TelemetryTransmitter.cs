/*
 * Encrypts a telemetry XML document with the injected RC4 encryptor under a fixed key,
 * Base64-encodes the ciphertext and posts it through a TelemetryRequest built from the call home
 * data. A proxy is applied when a proxy settings provider was supplied. Network failures are
 * logged as warnings and swallowed, while other exceptions reach the caller.
 */
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Text;
using System.Xml;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;

namespace BeldaTia.CallHome
{
    /// <summary>
    /// MEF exports a single shared instance, created through the importing constructor below.
    /// </summary>
    [Export(typeof(ITelemetryTransmitter)), PartCreationPolicy(CreationPolicy.Shared)]
    public class TelemetryTransmitter : ITelemetryTransmitter
    {
        /// <summary>
        /// May be null; SendTelemetry checks it before use and otherwise sends without an explicit
        /// proxy.
        /// </summary>
        private ICallHomeProxySettingsProvider callHomeProxySettingsProvider;
        private IRC4Encryptor RC4Encryptor;

        #region Import constructor
        [ImportingConstructor]
        public TelemetryTransmitter(
            ICallHomeProxySettingsProvider callHomeProxySettingsProvider,
            IRC4Encryptor RC4Encryptor)
        {
            this.callHomeProxySettingsProvider = callHomeProxySettingsProvider;
            this.RC4Encryptor = RC4Encryptor;
        }
        #endregion
        #region ITelemetryTransmitter Members

        /// <summary>
        /// Encrypts the telemetry document and sends it.
        /// </summary>
        /// <param name="xmlDoc">Telemetry document.</param>
        /// <param name="callHomeData">Call home data used for the request.</param>
        public void SendTelemetry(XmlDocument xmlDoc, CallHomeData callHomeData)
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "Sending telemetry data");

            try
            {
                TelemetryRequest request = new TelemetryRequest(callHomeData);

                // If we have a data provider, request the settings.
                if (callHomeProxySettingsProvider != null)
                {
                    request.SetProxy(callHomeProxySettingsProvider.GetProxySettings());
                }

                // Encoding.Default converts both key and body to bytes, so the receiver must
                // decode with the same code page to recover the XML.
                byte[] encryptedBody = RC4Encryptor.Encrypt(Encoding.Default.GetBytes("TELEMETRY_KEY_PLACEHOLDER"), Encoding.Default.GetBytes(xmlDoc.InnerXml));
                string base64EncodedBody = System.Convert.ToBase64String(encryptedBody);
                // The server's reply is only written to the trace log and is not interpreted.
                string result = request.Send(base64EncodedBody);

                Log.Trace.TraceEvent(TraceEventType.Information, 0, "Telemetry data was sent, result {0}", result);

            }
            catch (System.Net.WebException ex)
            {
                // Only WebException is handled here, so the method returns normally even though
                // nothing was sent.
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to send telemetry data {0}", ex);
                return;
            }
        }

        #endregion
    }
}
