/*
 * Sends a call-home request of the given kind and returns the number the auto check gives back.
 * Both public methods hand off to Call. Call builds the call-home data, then runs the auto check
 * with the proxy settings, then sends the telemetry report together with the same call-home data
 * object. All of this runs inside one trace activity.
 */
using System.ComponentModel.Composition;
using System.Diagnostics;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.CallHome
{
    /// <summary>
    /// Calls home on a licence key change or a buy now: the call-home data goes to the vendor
    /// through the auto check, then the telemetry report goes with it. The licence itself is never
    /// touched here; it stays with the filter and the licence check.
    /// </summary>
    [Export(typeof(ICallHome)), PartCreationPolicy(CreationPolicy.Shared)]
    public class CallHome : ICallHome
    {
        private ICallHomeDataProvider callHomeDataProvider;
        private ICallHomeProxySettingsProvider callHomeProxySettingsProvider;
        private IAutoCheck autoCheck;
        private ITelemetryDataProvider telemetryDataProvider;
        private ITelemetryTransmitter telemetryTransmitter;

        #region Import constructor
        [ImportingConstructor]
        public CallHome(
            ICallHomeDataProvider callHomeDataProvider,
            ICallHomeProxySettingsProvider callHomeProxySettingsProvider,
            IAutoCheck autoCheck,
            ITelemetryDataProvider telemetryDataProvider,
            ITelemetryTransmitter telemetryTransmitter)
        {
            this.callHomeDataProvider = callHomeDataProvider;
            this.callHomeProxySettingsProvider = callHomeProxySettingsProvider;
            this.autoCheck = autoCheck;
            this.telemetryDataProvider = telemetryDataProvider;
            this.telemetryTransmitter = telemetryTransmitter;
        }
        #endregion

        #region ICallHome Members

        public int BuyNow()
        {
            return Call(CallHomeType.BuyNow, null);
        }

        /// <summary>
        /// The old key defaults to null, as BuyNow always passes, and goes to the data provider
        /// unchanged.
        /// </summary>
        public int LicenseKeyChange(string oldLicenseKey = null)
        {
            return Call(CallHomeType.LicenseKeyChange, oldLicenseKey);
        }

        #endregion

        private int Call(CallHomeType type, string oldLicenseKey)
        {
            // Disposal traces Stop and restores the previous activity id, even when a later step
            // throws.
            using (new ActivityTracerScope(Log.Trace, string.Format("Calling home: {0}", type)))
            {
                CallHomeData callHomeData = callHomeDataProvider.GetData(type, oldLicenseKey);
                // If the auto check throws, no telemetry is sent and the exception leaves Call.
                int result = autoCheck.AdvancedAutoCheck(callHomeData, callHomeProxySettingsProvider.GetProxySettings());
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "Call home {0} returned {1}", type, result);

                // Telemetry goes out whatever the auto check returned; the result is only logged
                // and then returned.
                telemetryTransmitter.SendTelemetry(telemetryDataProvider.GetData().ToXmlFormat(), callHomeData);

                return result;
            }
        }
    }
}
