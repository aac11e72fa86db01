/*
 * Manages the list of action alert settings stored in Data\Alerting\ActionAlertsSettings.xml under
 * the application path. The list is read lazily on first access, or created empty and written out
 * when the file is missing, and each add, update or successful remove writes the whole list back.
 * Every access through the list property also refreshes the alerts' categories through
 * CategoriesUpdater. New alerts take their Id from a NextId counter kept in the file beside the
 * list.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

using System.Collections.Generic;
using System.ComponentModel.Composition;

using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;
using BeldaTia.ConfigManager.Utilities;

namespace BeldaTia.ConfigManager
{
    #region DummyClasses - for XML deserialization

    /// <summary>
    /// Root object of the XML file: the NextId counter as an attribute plus the alert list.
    /// </summary>
    public class ActionAlertsSettingsList
    {
        [XmlAttribute]
        public int NextId;

        public List<ActionAlertSettings> ActionAlerts = new List<ActionAlertSettings>();
    }
    #endregion

    [Export(typeof(IActionAlertsSettings))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class AlertingSettings : IActionAlertsSettings
    {
        private ActionAlertsSettingsList actionAlertsSettingsList;

        private string actionAlertsXmlPath;

        public IEnumerable<ActionAlertSettings> GetActionAlertsSettings()
        {
            // Returns the live list, so enumerating it while an add or remove runs can fail.
            return ActionAlertsSettingsList.ActionAlerts;
        }

        public ActionAlertSettings GetActionAlert(int id)
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "Getting action alert with id: {0}", id);
            // Yields the first alert with the given Id, or null when there is none.
            var actionAlert = ActionAlertsSettingsList.ActionAlerts.Where(alert => alert.Id == id).FirstOrDefault();
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Action alert settings found: {0}", actionAlert);
            return actionAlert;
        }

        public bool AddActionAlert(ActionAlertSettings actionAlert)
        {
            // Each content type's Name is derived from its Id before the alert is stored.
            SetContentTypeNames(actionAlert);

            // add new alert:
            actionAlert.Id = ActionAlertsSettingsList.NextId++;
            // The alert received the counter's old value just above, e.g. NextId 7 gives Id 7 and
            // leaves 8 for the next add; the counter is persisted with the list.
            ActionAlertsSettingsList.ActionAlerts.Add(actionAlert);

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Added action alert: {0}", actionAlert);
            // SerializeActionAlertsSettings returns true unless the serializer throws.
            return SerializeActionAlertsSettings(ActionAlertsSettingsList);
        }

        private static void SetContentTypeNames(ActionAlertSettings actionAlert)
        {
            foreach (var contentType in actionAlert.ContentTypes)
            {
                contentType.Name = ContentTypes.ParseRealType(contentType.Id);
            }
        }

        public bool UpdateActionAlert(ActionAlertSettings actionAlert)
        {
            SetContentTypeNames(actionAlert);

            // Replacement is by Id: the updated alert moves to the end of the list, and when no
            // alert has that Id it is simply appended with the Id it already carries.
            var alert = GetActionAlert(actionAlert.Id);
            if (alert != null)
            {
                ActionAlertsSettingsList.ActionAlerts.Remove(alert);
            }
            ActionAlertsSettingsList.ActionAlerts.Add(actionAlert);
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Updated action alert: {0}", actionAlert);
            return SerializeActionAlertsSettings(ActionAlertsSettingsList);
        }

        public bool RemoveActionAlert(int id)
        {
            bool result = false;

            // Returns false and writes nothing when no alert has this id.
            var alert = GetActionAlert(id);
            if (alert != null)
            {
                ActionAlertsSettingsList.ActionAlerts.Remove(alert);
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Removed action alert: {0}", alert);
                result = SerializeActionAlertsSettings(ActionAlertsSettingsList);
            }

            return result;
        }

        private ActionAlertsSettingsList DeserializeActionAlertsSettings()
        {
            ActionAlertsSettingsList result = null;
            if (!File.Exists(ActionAlertsXmlPath))
            {
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "Action alert settings xml file not found at: {0}. Creating a default configuration xml.", ActionAlertsXmlPath);
                result = new ActionAlertsSettingsList();
                // The empty default has NextId 0, so the first alert added gets Id 0.
                SerializeActionAlertsSettings(result);
            }
            else
            {
                result = (ActionAlertsSettingsList)Serializer.DeserializeObject(ActionAlertsXmlPath,
                                                            typeof(ActionAlertsSettingsList));
            }

            return result;
        }

        private bool SerializeActionAlertsSettings(ActionAlertsSettingsList actionAlerts)
        {
            Serializer.SerializeObject(actionAlerts, ActionAlertsXmlPath);
            return true;
        }

        private ActionAlertsSettingsList ActionAlertsSettingsList
        {
            get
            {
                // Loaded once; later calls reuse the cached list.
                if (actionAlertsSettingsList == null)
                {
                    actionAlertsSettingsList = DeserializeActionAlertsSettings();
                }

                // check the alert categories if any of the settings have been removed - ErrorDetail_12037
                foreach (var act in actionAlertsSettingsList.ActionAlerts)
                {
                    act.Categories = CategoriesUpdater.UpdateUnavailableCategories(act.Categories).ToList(); 
                }

                return actionAlertsSettingsList;
            }
        }

        public string ActionAlertsXmlPath
        {
            get
            {
                // Computed on first use and cached for the lifetime of this instance.
                if (null == actionAlertsXmlPath)
                {
                    var gs = new GeneralSettings();
                    var serverPath = gs.GetApplicationPath();
                    actionAlertsXmlPath = Path.Combine(serverPath, "Data\\Alerting\\ActionAlertsSettings.xml");
                }
                return actionAlertsXmlPath;
            }
        }
    }
}
