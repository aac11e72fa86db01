/*
 * Serves the list of startup task alerts to the UI. The settings manager supplies the enabled
 * alerts, and each one is matched by id to an automatic alert implementation discovered through
 * MEF, which decides whether it is still active. Active alerts are returned. Inactive ones whose
 * inactive state is permanent are disabled in the settings manager, so later reads no longer
 * return them. Dismissal disables an alert directly. Both operations take the same instance lock,
 * so within one service instance a read-check-disable pass and a dismissal never interleave.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    [ErrorBehavior(typeof(ErrorHandler))]
    public class StartUpTaskAlertSettingsService : IStartUpTasksAlertSettingsService
    {
        /// <summary>
        /// A list of Automatic Alerts implementations discovered using MEF
        /// </summary>
        [ImportMany]
        private IEnumerable<IAutomaticStartUpTaskAlert> AutomaticAlertList { get; set; }

        /// <summary>
        /// The Settings Manager
        /// </summary>
        [Import]
        public IStartUpTaskAlertSettings StartUpTaskAlertSettingsManager { get; set; }

        /// <summary>
        /// Lock object for adding alerts in the AutomatedAlerterList
        /// </summary>
        private object automatedAlertListLock = new object();


        public StartUpTaskAlertSettingsService()
        {
            try
            {
                // Composition fills both the settings manager and the ImportMany list; the count
                // logged next is how many IAutomaticStartUpTaskAlert exports were found.
                CatalogManager.Instance.ComposeParts(this);
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Added {0} automatic task alerts to list", AutomaticAlertList.Count());
            }
            catch (Exception exc)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to intialize StartUpTasksAlerterSettings {0}", exc);
                throw;
            }
            
        }

        #region IStartUpTasksAlertSettingsService Members
        /// <summary>
        /// The StartUpTask List
        /// </summary>
        /// <returns></returns>
        public IEnumerable<TaskAlert> GetStartUpTaskAlertList()
        {
            using (ActivityTracerScope tracerScope = new ActivityTracerScope(Log.Trace, "Reading the start up task alert list"))
            {
                try
                {
                    List<TaskAlert> taskList = new List<TaskAlert>();
                    lock (automatedAlertListLock)
                    {
                        IEnumerable<TaskAlert> enabledAlerts = StartUpTaskAlertSettingsManager.GetStartUpTaskAlertList();
                        Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Enabled alerts received from manager: {0}, number of automated alerts: {1}", enabledAlerts.Count(), this.AutomaticAlertList.Count());
                        // Single throws when no discovered implementation, or more than one, has
                        // the alert's id. That exception leaves the loop and is logged and
                        // rethrown below, so one unmatched id fails the whole request.
                        foreach (var enabledAlert in enabledAlerts)
                        {
                            //find automatic alert instance in the list
                            IAutomaticStartUpTaskAlert alert = this.AutomaticAlertList.Single((a) => (enabledAlert.id == a.ID));
                            // CheckIfActive is asked on every call. An alert that is inactive but
                            // not permanently so stays enabled and is only left out this time, so
                            // it can show up again on a later call.
                            if (alert.CheckIfActive())
                            {
                                taskList.Add(enabledAlert);
                            }
                            else if (alert.IsInactiveStatePermanent)
                            {
                                //ongoing startup tasks can be displayed only one time 
                                //after they are inactive we should remove them from list
                                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Disabling {0} alert from Task List", enabledAlert.alertName);
                                // This read operation changes stored settings as a side effect,
                                // which is why the pass runs under the lock shared with
                                // DismissStartUpTaskAlertId.
                                StartUpTaskAlertSettingsManager.DisableStartupTaskAlert(alert.ID);
                            }
                        }
                        return taskList;
                    }
                }
                catch (Exception exc)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to read the start up tasks alert list {0}", exc);
                    throw;
                }
            }
        }

        /// <summary>
        /// Dismisses from the tasklist an automatically triggered startup task alert id
        /// </summary>
        /// <param name="id">The alert identifier</param>
        public void DismissStartUpTaskAlertId(string id)
        {
            using (ActivityTracerScope tracerScope = new ActivityTracerScope(Log.Trace, String.Format("Dismissing start up task alert {0}", id)))
            {
                try
                {
                    lock (automatedAlertListLock)
                    {
                        // No matching automatic alert implementation is looked up here; the id
                        // goes straight to the manager.
                        StartUpTaskAlertSettingsManager.DisableStartupTaskAlert(id);
                        Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Removed task alert with id: {0}", id);
                    }
                }
                catch (Exception exc)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to dismiss start up task  alert {0}, error: {1}", id, exc);
                    throw;
                }
            }
        }
        #endregion

    }
}
