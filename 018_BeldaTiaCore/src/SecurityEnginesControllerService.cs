/*
 * Exposes reading and changing of security engine state, the online lookup option and per-engine
 * antivirus settings as an internal service. Most calls go to the imported
 * ISecurityEnginesController. Setting online lookup instead goes to every imported configuration
 * notifier. Storing engine settings is followed by a refresh of existing filter rules. Each method
 * runs in a trace scope, logs a failure with its inputs and rethrows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ServiceModel;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    /// <summary>
    /// One shared instance serves all callers, one call at a time.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single,
   ConcurrencyMode = ConcurrencyMode.Single)] // Single threaded service
    [ErrorBehaviorAttribute(typeof(ErrorHandler))]
    internal class SecurityEnginesControllerService : ISecurityEnginesControllerService
    {
        [Import]
        private ISecurityEnginesController SecurityEnginesController { get; set; }

        /// <summary>
        /// ImportMany gathers every matching export. An empty set is valid, and then setting online
        /// lookup changes nothing.
        /// </summary>
        [ImportMany]
        private IEnumerable<WebGradeConfigurationNotifier> WebgradeConfigurationNotifiers { get; set; }

        [Import]
        private FilterRulesUpdater RulesUpdater { get; set; }

        public SecurityEnginesControllerService()
        {
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to initialize CallHomeService {0}", ex);
                throw;
            }
        }

        /// <summary>
        /// The engine value appears in both the trace scope name and the failure log.
        /// </summary>
        public bool GetSecurityEngineState(EngineType engine)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Getting {0} engine state", engine)))
            {
                try
                {
                    var engineState = SecurityEnginesController.GetAntivirusEngineState(engine);
                    return engineState;
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to retrieve state of engine: {0}, error: {1}", engine, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Only the engine state is forwarded; unlike the antivirus settings setter, this does not
        /// refresh filter rules.
        /// </summary>
        public void SetSecurityEngineState(EngineType engine, bool newState)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Setting {0} engine state", engine)))
            {
                try
                {
                    SecurityEnginesController.SetAntivirusEngineState(engine, newState);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to set state of engine: {0}, error: {1}", engine, ex);
                    throw;
                }
            }
        }

        public void SetWebGradeOnlineLookup(bool isEnabled)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Setting webgrade online lookup: {0}", isEnabled)))
            {
                try
                {
                    // Notifiers are called in turn. If one throws, the rest are skipped, while
                    // those already called keep the new value.
                    foreach (var configurationNotifier in WebgradeConfigurationNotifiers)
                    {
                        configurationNotifier.SetOnlineLookupState(isEnabled);
                    }
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to set webgrade online lookup state {0}, error: {1}", isEnabled, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Reads the state from the controller, not from the notifiers that SetWebGradeOnlineLookup
        /// writes to.
        /// </summary>
        public bool IsWebGradeOnlineLookupEnabled()
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Getting is webgrade online lookup enabled")))
            {
                try
                {
                    return SecurityEnginesController.IsWebGradeOnlineLookupEnabled();
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to get is webgrade online lookup enabled: {0}", ex);
                    throw;
                }
            }
        }

        public void SetKasperskySettings(KasperskySettings newKasperskySettings)
        {
            using (new ActivityTracerScope(Log.Trace, "Settings kaspersky antivirus options"))
            {
                try
                {
                    // Rules are refreshed only after the controller has accepted the settings. If
                    // the refresh fails, the new settings stay stored, and the error is still
                    // logged and rethrown.
                    this.SecurityEnginesController.SetKasperskySettings(newKasperskySettings);
                    this.RulesUpdater.UpdateExistingFilterRules();
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to set kaspersky settings, error: {0}", ex);
                    throw;
                }
            }
        }

        public KasperskySettings GetKasperskySettings()
        {
            using (new ActivityTracerScope(Log.Trace, "Getting kaspersky antivirus options"))
            {
                try
                {
                    // Returns the controller's current settings without change.
                    var newKasperskySettings = this.SecurityEnginesController.GetKasperskySettings();
                    return newKasperskySettings;
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to get kaspersky settings, error: {0}", ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Blocks for as long as the controller's WaitForExtensionStart does, and since calls run
        /// one at a time, other calls to this service wait meanwhile.
        /// </summary>
        public void WaitForExtensionStart(EngineType engine)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Waiting for {0} engine to start", engine)))
            {
                try
                {
                    SecurityEnginesController.WaitForExtensionStart(engine);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to wait for engine start: {0}, error: {1}", engine, ex);
                    throw;
                }
            }
        }
    }
}
