/*
 * Exposes action alert settings as a service. Each method checks its arguments, then delegates to
 * the imported ActionAlertsSettings inside an activity trace scope, and logs any failure as a
 * warning before rethrowing it. Saving chooses add or update from the alert's Id. Changing the
 * enabled state reads the alert through this class's own GetActionAlert and then writes it back
 * with an update.
 */
using System;
using System.Collections.Generic;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.ServiceModel;

namespace BeldaTia.Core
{
    [ErrorBehavior(typeof(ErrorHandler))]
    public class AlertingSettingsService : IAlertingSettingsService
    {
        [Import]
        public IActionAlertsSettings ActionAlertsSettings { get; set; }

        /// <summary>
        /// Composition through the shared catalog sets ActionAlertsSettings; a failure is logged
        /// and rethrown, so no instance without it is created.
        /// </summary>
        public AlertingSettingsService()
        {
            try
            {
                CatalogManager.Instance.ComposeParts(new object[] { this });
            }
            catch (Exception e)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to initialize AlertingSettingsService {0}", e);
                throw;
            }
        }

        public IEnumerable<ActionAlertSettings> GetActionAlertsSettings()
        {
            using (new ActivityTracerScope(Log.Trace, "Reading alerts list"))
            {
                try
                {
                    return ActionAlertsSettings.GetActionAlertsSettings();
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read the alerts list {0}", e);
                    throw;
                }
            }
        }

        public ActionAlertSettings GetActionAlert(int id)
        {
            using (new ActivityTracerScope(Log.Trace, string.Format("Reading alert {0}", id)))
            {
                // The Id check sits before the try, so a negative Id is logged with its own
                // message and not again by the catch; zero is accepted.
                if (id < 0)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read alert settings, the Id is invalid");
                    throw new ArgumentException();
                }

                try
                {
                    return ActionAlertsSettings.GetActionAlert(id);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read alert {0}", e);
                    throw;
                }
            }
        }

        public bool UpdateActionAlert(ActionAlertSettings actionAlert)
        {
            // The name and Id are read through null checks because the null test on actionAlert
            // comes only after the scope is opened; the object cast gives both branches of the
            // conditional a common type.
            using (new ActivityTracerScope(Log.Trace, string.Format("Saving alert '{0}' ({1})",
                actionAlert != null ? actionAlert.Name : null,
                actionAlert != null ? (object)actionAlert.Id : null)))
            {
                if (actionAlert == null)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to save alert, invalid parameter");
                    throw new ArgumentNullException();
                }

                // -1 is the only negative Id allowed, because it selects AddActionAlert below; -2
                // or lower is rejected.
                if (actionAlert.Id < -1)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to save alert, invalid Id");
                    throw new ArgumentException();
                }

                try
                {
                    // For example, Id -1 goes to AddActionAlert and Id 5 goes to
                    // UpdateActionAlert; the store's bool result is returned as is.
                    bool newAction = (actionAlert.Id == -1);

                    return newAction ?
                           ActionAlertsSettings.AddActionAlert(actionAlert) :
                           ActionAlertsSettings.UpdateActionAlert(actionAlert);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to save alert {0}", e);
                    throw;
                }
            }
        }

        public bool SetActionAlertState(int id, bool flag)
        {
            using (new ActivityTracerScope(Log.Trace, string.Format("Saving alert ({0}) state ({1})", id, flag)))
            {
                if (id < 0)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to save alert state, invalid Id");
                    throw new ArgumentException();
                }

                try
                {
                    bool result = false;

                    // Calling this class's GetActionAlert nests its trace scope and logging, so a
                    // read failure is logged there and again by the catch below; a null result
                    // leaves result false and skips the update.
                    ActionAlertSettings alert = GetActionAlert(id);

                    if (alert != null)
                    {
                        // Only Enabled is changed; the rest of the alert is written back as it was
                        // read.
                        alert.Enabled = flag;

                        result = ActionAlertsSettings.UpdateActionAlert(alert);
                    }

                    return result;
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to save alert state {0}", e);
                    throw;
                }
            }
        }

        public bool RemoveActionAlert(int id)
        {
            using (new ActivityTracerScope(Log.Trace, string.Format("Deleting alert {0}", id)))
            {
                // Same check as the read path: negative Ids are rejected before the store is
                // called, and zero is passed on.
                if (id < 0)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to delete alert, invalid id");
                    throw new ArgumentException();
                }

                try
                {
                    return ActionAlertsSettings.RemoveActionAlert(id);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to delete alert {0}", e);
                    throw;
                }
            }
        }
    }
}
