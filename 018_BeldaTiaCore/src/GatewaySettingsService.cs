using System;
using System.ComponentModel.Composition;
using System.ServiceModel;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    /// <summary>
    /// Interface for Gateway Settings Services
    /// </summary>
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface IGatewaySettingsService
    {
        /// <summary>
        /// Interface to get Gateway Settings
        /// </summary>
        /// <returns>GatewaySettingsData type</returns>
        [OperationContract]
        GatewaySettingsData GetGatewaySettings();

        /// <summary>
        /// Interface to update Gateway Settigns.
        /// </summary>
        /// <param name="settings">The new values for the Gateway Settings</param>
        [OperationContract]
        void UpdateGatewaySettings(GatewaySettingsData settings);
    }

    /// <summary>
    /// Class implementing the interface of IGatewaySettingsService
    /// </summary>
    [ErrorBehavior(typeof(ErrorHandler))]
    public class GatewaySettingsService : IGatewaySettingsService
    {
        #region Properties
        /// <summary>
        /// Get the GatewaySettings
        /// </summary>
        [Import]
        public IGatewaySettings GatewaySettings { get; set; }

        /// <summary>
        /// The AppEventListener
        /// </summary>
        [Import]
        IAppEventListener AppEventListener { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Creates an instance of the GatewaySettingsService class.
        /// </summary>
        public GatewaySettingsService()
        {
            try
            {
                // Fills both imported properties; an import with no matching export, or with more
                // than one, makes composition throw here.
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception e)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to initialize GatewaySettingsService {0}", e);
                // Rethrown so the service instance is not created with null imports.
                throw;
            }
        } 
        #endregion

        #region Public methods

        /// <summary>
        /// GetGatewaySettings
        /// </summary>
        public GatewaySettingsData GetGatewaySettings()
        {
            using (new ActivityTracerScope(Log.Trace, "Reading transparent proxy settings"))
            {
                try
                {
                    // The trace text refers to transparent proxy settings; these are the same
                    // gateway settings.
                    return GatewaySettings.GetSettings();
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to read transparent proxy settings {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// UpdateGatewaySettings
        /// </summary>
        public void UpdateGatewaySettings(GatewaySettingsData settings)
        {
            using (new ActivityTracerScope(Log.Trace, "Updating transparent proxy settings"))
            {
                try
                {
                    // Settings are saved before the change event is raised, so listeners that read
                    // the settings see the new values.
                    GatewaySettings.UpdateSettings(settings);
                    // If UpdateSettings throws, this event is never raised. If this call throws,
                    // the settings are already saved, yet the client still gets an error.
                    AppEventListener.FireGatewaySettingsChanged(settings);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to update transparent proxy settings {0}", e);
                    // The client sees the failure through the ErrorHandler behavior even when the
                    // save has already succeeded.
                    throw;
                }
            }
        }

        #endregion
    }
}
