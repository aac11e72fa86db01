using System;
using System.ComponentModel.Composition;
using System.ServiceModel;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    /// <summary>
    /// Interface for communication with relay
    /// </summary>
    [ServiceContract]
    public interface IRelaySettingsService
    {
        /// <summary>
        /// Interface to retrieve settings from the Relay
        /// </summary>
        /// <returns>RelaySettings structure</returns>
        [OperationContract]
        RelaySettings GetRelaySettings();

        /// <summary>
        /// Interface to set settings in the Relay
        /// </summary>
        /// <param name="relaySettings">The settings to be saved</param>
        [OperationContract]
        void SetRelaySettings(RelaySettings relaySettings);

        /// <summary>
        /// Interface to check a non-saved or already saved relay settings
        /// </summary>
        /// <param name="unsavedRelaySettings">The settings to be checked</param>
        /// <returns>RelayStatus structure</returns>
        [OperationContract]
        RelayStatus CheckRelaySettings(RelaySettings unsavedRelaySettings);

        /// <summary> 
        /// Interface to get the connectivity status and last events on the Relay
        /// </summary>
        /// <returns>RelayStatus</returns>
        [OperationContract]
        RelayStatus GetRelayStatus();
    }

    /// <summary>
    /// Class implementing the interface for communication with relay
    /// </summary>
    [ErrorBehavior(typeof(ErrorHandler))]
    public class RelaySettingsService : IRelaySettingsService
    {
        #region Properties

        /// <summary>
        /// Filled by MEF composition in the constructor; composition fails if no single
        /// IRelaySettingsManager export is available.
        /// </summary>
        [Import(typeof(IRelaySettingsManager))]
        private IRelaySettingsManager RelaySettingsManager { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Created the Relay settings service
        /// </summary>
        public RelaySettingsService()
        {
            try
            {
                // Composition must finish before any operation runs, since every method uses the
                // imported manager.
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception e)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to initialize RelaySettingsService {0}", e);
                // Rethrowing after logging makes a composition failure stop creation of the
                // service instance, rather than leaving an instance whose manager is null.
                throw;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// GetRelaySettings
        /// </summary>
        public RelaySettings GetRelaySettings()
        {
            // The tracer scope groups this call's trace events under one named activity and is
            // closed even when the call throws.
            using (new ActivityTracerScope(Log.Trace, "Read Relay settings"))
            {
                try
                {
                    return RelaySettingsManager.GetRelaySettings();
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to read Relay settings {0}", e);
                    // The exception is logged here and rethrown unchanged, so the ErrorHandler
                    // behavior on the class decides what the client receives.
                    throw;
                }
            }
        }

        /// <summary>
        /// SetRelaySettings
        /// </summary>
        public void SetRelaySettings(RelaySettings relaySettings)
        {
            using (new ActivityTracerScope(Log.Trace, "Set Relay settings"))
            {
                try
                {
                    // The settings are passed through as received; null or invalid values are left
                    // to the manager to handle.
                    RelaySettingsManager.SetRelaySettings(relaySettings);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to set Relay settings {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// CheckRelaySettings
        /// </summary>
        public RelayStatus CheckRelaySettings(RelaySettings unsavedRelaySettings)
        {
            using (new ActivityTracerScope(Log.Trace, "Check Relay settings"))
            {
                try
                {
                    // The given settings are handed to CheckConnectivity without being stored, so
                    // they can be tested before SetRelaySettings is called.
                    return RelaySettingsManager.CheckConnectivity(unsavedRelaySettings);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to Check Relay settings {0}", e);
                    // Same as the other operations: log a warning, then rethrow for the
                    // ErrorHandler behavior.
                    throw;
                }
            }
        }

        /// <summary>
        /// GetRelayStatus
        /// </summary>
        public RelayStatus GetRelayStatus()
        {
            using (new ActivityTracerScope(Log.Trace, "Get Relay status"))
            {
                try
                {
                    // Reads the status straight from the manager, with no caching in this service.
                    return RelaySettingsManager.GetRelayStatus();
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to Get Relay status {0}", e);
                    throw;
                }
            }
        }
        #endregion
    }
}
