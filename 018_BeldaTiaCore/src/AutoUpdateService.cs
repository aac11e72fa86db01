/*
 * Exposes auto-update operations for each EngineType as a single-instance service. Each member
 * delegates to one of two imported managers: AutoUpdateManager starts, cancels and reschedules
 * updates, and AutoUpdateSettings reads and writes status, engine data, per-engine settings and
 * three notification flags. Both imports are filled by the composition call in the constructor, so
 * every operation depends on that call having succeeded. On failure each operation logs a warning
 * with the exception and rethrows it unchanged for the ErrorHandler behavior. Saving settings is
 * the only operation that touches both managers: it writes the settings first and then refreshes
 * the engine's scheduled task.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.ServiceModel;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    /// <summary>
    /// InstanceContextMode.Single with ConcurrencyMode.Single means one object serves all clients
    /// and WCF runs only one call on it at a time, so this service never uses the imported managers
    /// from two calls at once.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    [ErrorBehavior(typeof(ErrorHandler))]
    public class AutoUpdateService : IAutoUpdateService
    {
        #region Imports

        /// <summary>
        /// Set by ComposeParts in the constructor and used for the actions that start, cancel or
        /// reschedule updates.
        /// </summary>
        [Import]
        public IAutoUpdateManager AutoUpdateManager
        {
            get;
            set;
        }

        /// <summary>
        /// Also set by ComposeParts; it backs every read and write of status, engine data, settings
        /// and notification flags.
        /// </summary>
        [Import]
        public IAutoUpdateSettingsManager AutoUpdateSettings
        {
            get;
            set;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Composition runs eagerly here, so a missing export makes construction fail: the failure
        /// is logged as a warning and rethrown, and no instance is left with null imports.
        /// </summary>
        public AutoUpdateService()
        {
            try
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, (int)EventLog.EventsIDs.InternalEvent, "Creating new auto update service");

                CatalogManager.Instance.ComposeParts(this);               
            }
            catch (System.Exception ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 
                    (int)EventLog.EventsIDs.InternalEvent, 
                    "Failed to initialize AutoUpdateService {0}", ex);
				// A bare throw rethrows the same exception with its original stack trace.
				throw;
            }
        }

        #endregion Constructors

        public void StartUpdateForEngine(EngineType engineType)
        {
            // The trace scope is opened outside the try, so it is disposed only after the catch
            // has logged and rethrown. The engine type is appended to its message by string
            // concatenation.
            using(new ActivityTracerScope(Log.Trace, "Starting update for engine " + engineType))
            {
            
                try
                {
                    // Any exception from the manager is logged with the engine type and rethrown,
                    // so the caller sees the manager's own exception type.
                    AutoUpdateManager.StartUpdateForEngine(engineType);
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 
                        (int)EventLog.EventsIDs.InternalEvent, 
                        "Failed to start update for engine {0}: {1}", engineType, ex);
					throw;
                }
            }
        }

        /// <summary>
        /// Unlike the other operations, this one opens no trace scope; instead it writes two
        /// Verbose events around the lookup.
        /// </summary>
        public UpdateStatus GetUpdateStatus(EngineType engineType)
        {
            
            try
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 
                    (int)EventLog.EventsIDs.InternalEvent, 
                    "Retrieving the update status for engine {0}", engineType);
                var status = AutoUpdateSettings.GetAutoUpdateStatus(engineType);
                // Reading StatusMessage dereferences the returned status, so a null result from
                // the settings manager becomes a NullReferenceException that the catch below logs
                // and rethrows rather than a null return.
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 
                    (int)EventLog.EventsIDs.InternalEvent, 
                    "The update status for engine {0} is {1}", engineType, status.StatusMessage);
                return status;
            }
            catch (System.Exception ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 
                    (int)EventLog.EventsIDs.InternalEvent, 
                    "Failed to retrieve update status for engine {0}: {1}", engineType, ex);
				throw;
            }
            
        }

        /// <summary>
        /// Mirrors StartUpdateForEngine for cancellation, with the same scope, logging and rethrow,
        /// and the engine type in both messages.
        /// </summary>
        public void CancelUpdateForEngine(EngineType engineType)
        {
            using(new ActivityTracerScope(Log.Trace, "Canceling update for engine: " + engineType))
            {
            
                try
                {
                    AutoUpdateManager.CancelUpdateForEngine(engineType);
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 
                        (int)EventLog.EventsIDs.InternalEvent, 
                        "Failed to cancel update for engine {0}: {1}", engineType, ex);
					throw;
                }
            }
        }

        /// <summary>
        /// Returns the settings manager's data for the engine as is; the failure message carries
        /// only the exception, not the engine type.
        /// </summary>
        public AutoUpdateEngineData GetAutoUpdateEngineData(EngineType engineType)
        {
            using(new ActivityTracerScope(Log.Trace, "Retrieving auto update engine data"))
            {
                try
                {
                    return AutoUpdateSettings.GetAutoUpdateEngineData(engineType);
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 
                        (int)EventLog.EventsIDs.InternalEvent, 
                        "Failed to retrieve auto update data {0}", ex);
					throw;
                }
            }
        }

        /// <summary>
        /// Reads the engine's settings straight from the settings manager without changing them.
        /// </summary>
        public EngineSettings GetAutoUpdateSettings(EngineType engineType)
        {
            using(new ActivityTracerScope(Log.Trace, "Reading auto update settings"))
            {
                try
                {
                   return AutoUpdateSettings.GetAutoUpdateSettings(engineType);
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 
                        (int)EventLog.EventsIDs.InternalEvent, 
                        "Failed to read auto update settings {0}", ex);
					throw;
                }
            }
        }

        public bool SetAutoUpdateSettings(EngineType engineType, EngineSettings settings)
        {
            using(new ActivityTracerScope(Log.Trace, "Saving auto update settings"))
            {
                try
                {
                    // Settings are stored before the scheduled task is refreshed, so if storing
                    // throws, the task is left as it was. If storing succeeds but the refresh
                    // throws, the new settings stay saved while the caller gets the exception
                    // instead of res.
                    var res = AutoUpdateSettings.SetAutoUpdateSettings(engineType, settings);
                    AutoUpdateManager.UpdateScheduledTaskForEngine(engineType);
                    // Returns the store's own result; the refresh call is used as a statement, so
                    // nothing it produces affects this value.
                    return res;
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 
                        (int)EventLog.EventsIDs.InternalEvent, 
                        "Failed to save auto update settings {0}", ex);
					throw;
                }
            }
        }

        /// <summary>
        /// The sec-engine, webgrade and applied-patches flags each have a getter and setter pair
        /// that read or assign one property on the settings manager.
        /// </summary>
        public bool GetNotifySuccessfulUpdatesForSecEngines()
        {
            using (new ActivityTracerScope(Log.Trace, "Get notify successful updates for sec engines"))
            {
                try
                {
                    return AutoUpdateSettings.NotifySuccessfulUpdatesForSecEngines;
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to Get notify successful updates for sec engines {0}", ex);
                    throw;
                }
            }
        }

        public bool SetNotifySuccessfulUpdatesForSecEngines(bool enabled)
        {
            using (new ActivityTracerScope(Log.Trace, "Set notify successful updates for sec engines"))
            {
                try
                {
                    // The setter returns true whenever the assignment completes. A failure never
                    // yields false; it surfaces as the rethrown exception.
                    AutoUpdateSettings.NotifySuccessfulUpdatesForSecEngines = enabled;
                    return true;
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to set notify successful updates for sec engines {0}", ex);
                    throw;
                }
            }
        }

        public bool GetNotifySuccessfulUpdatesForWebgrade()
        {
            using (new ActivityTracerScope(Log.Trace, "Get notify successful updates for webgrade setting"))
            {
                try
                {
                    // Same pattern as the sec-engine getter, applied to the webgrade flag.
                    return AutoUpdateSettings.NotifySuccessfulUpdatesForWebgrade;
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to Get notify successful updates for webgrade {0}", ex);
                    throw;
                }
            }
        }

        public bool SetNotifySuccessfulUpdatesForWebgrade(bool state)
        {
            using (new ActivityTracerScope(Log.Trace, "Set notify successful updates for webgrade setting"))
            {
                try
                {
                    // Returns true once the webgrade flag is assigned; errors propagate rather
                    // than returning false.
                    AutoUpdateSettings.NotifySuccessfulUpdatesForWebgrade = state;
                    return true;
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to set notify successful updates for webgrade {0}", ex);
                    throw;
                }
            }
        }



        public bool SetNotifySuccessfulAppliedPatches(bool state)
        {
            using (new ActivityTracerScope(Log.Trace, "Set notify successful applied patches"))
            {
                try
                {
                    // Applied-patches setter with the same contract: true on success, the rethrown
                    // exception on failure.
                    AutoUpdateSettings.NotifySuccessfulAppliedPatches = state;
                    return true;
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to set notify successful applied patches {0}", ex);
                    throw;
                }
            }
        }


        public bool GetNotifySuccessfulAppliedPatches()
        {
            using (new ActivityTracerScope(Log.Trace, "Get notify successful applied patches"))
            {
                try
                {
                    // Reads the applied-patches flag directly from the settings manager.
                    return AutoUpdateSettings.NotifySuccessfulAppliedPatches;
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to Get notify successful applied patches {0}", ex);
                    throw;
                }
            }
        }
    }

}
