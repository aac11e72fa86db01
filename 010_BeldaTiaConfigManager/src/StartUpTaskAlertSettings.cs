using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// The start-up task alerts kept in Data\startuptasksalerts.xml (TaskAlerts, XML serialized);
    /// a disabled alert is one marked dismissed. A missing file holds no alerts.
    /// </summary>
    [Export(typeof(IStartUpTaskAlertSettings))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class StartUpTaskAlertSettings : IStartUpTaskAlertSettings
    {
        /// <summary>
        /// One lock per instance. With the Shared creation policy the container keeps one instance,
        /// so reads and the read-modify-write below do not overlap within the process.
        /// </summary>
        private readonly object lockObject = new object();
        private string startUpTaskAlertsXmlPath;

        [ImportingConstructor]
        public StartUpTaskAlertSettings(IGeneralSettings generalSettings)
        {
            this.startUpTaskAlertsXmlPath = Path.Combine(generalSettings.GetApplicationPath(), Constants.StartUpTaskAlertsXmlFile);
        }

        public IEnumerable<TaskAlert> GetStartUpTaskAlertList()
        {
            lock (this.lockObject)
            {
                // The list is built inside the lock. Only alerts that are not dismissed are
                // returned.
                return this.Load().TaskAlertList.Where(alert => !alert.isDismissed).ToList();
            }
        }

        public void DisableStartupTaskAlert(string id)
        {
            this.SetDismissed(id, true);
        }

        public void EnableStartupTaskAlert(string id)
        {
            this.SetDismissed(id, false);
        }

        /// <summary>
        /// An id that is not in the file changes nothing.
        /// </summary>
        private void SetDismissed(string id, bool isDismissed)
        {
            lock (this.lockObject)
            {
                TaskAlerts alerts = this.Load();
                // Every alert with this id is changed, duplicates included.
                foreach (var alert in alerts.TaskAlertList.Where(alert => alert.id == id))
                {
                    alert.isDismissed = isDismissed;
                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Start-up task alert {0} dismissed: {1}", id, isDismissed);
                }

                // The file is rewritten even when no alert matched. A missing file is written out
                // as an empty TaskAlerts.
                Serializer.SerializeObject(alerts, this.startUpTaskAlertsXmlPath);
            }
        }

        private TaskAlerts Load()
        {
            // A null result, or an object of another type, is read as a new empty TaskAlerts.
            return Serializer.DeserializeObject(this.startUpTaskAlertsXmlPath, typeof(TaskAlerts)) as TaskAlerts ?? new TaskAlerts();
        }
    }
}
