/*
 * Schedules update tasks for every engine type when the host starts the service, and saves each
 * task's next run time when it stops. Start hands the full engine type list to the update manager.
 * Stop walks the manager's map from engine type to task id, asks the scheduler for each task's
 * next run time and stores it through the settings manager. MEF exports one shared instance as a
 * service module and sets its three dependencies through imported properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.AutoUpdate
{
    [Export(typeof(IServiceModule))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class AutoUpdateSchedulerService : IServiceModule 
    {
        [Import]
        private IAutoUpdateManager AutoUpdateManager { get; set; }

        [Import]
        private IAutoUpdateSettingsManager SettingsManager { get; set; }

        [Import]
        private IScheduler Scheduler { get; set; }

        private IEnumerable<EngineType> engineTypeList;

        public AutoUpdateSchedulerService()
        {
            // Enum.GetValues returns one entry per named member, so Distinct drops members that
            // share an underlying value and no engine gets a second task.
            engineTypeList = Enum.GetValues(typeof(EngineType)).Cast<EngineType>().Distinct();
        }

        public void Start()
        {
            using (new ActivityTracerScope(Log.Trace, "Starting auto update scheduler"))
            {
                try
                {
                    AutoUpdateManager.AddAutoUpdateSchedulerTasks(engineTypeList);
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        public void Stop()
        {
            using (new ActivityTracerScope(Log.Trace, "Stopping auto update scheduler"))
            {
                try
                {
                    // An exception for any task ends the loop and is only logged. Engines later in
                    // the map keep their previously stored next-update time, and Stop does not
                    // throw from this block.
                    foreach (KeyValuePair<EngineType, int> taskIdEngineType in AutoUpdateManager.TaskIds)
                    {   
                        DateTime nextUpdateRunAt = Scheduler.GetNextUpdateRunAt(taskIdEngineType.Value);

                        SettingsManager.SetAutoUpdateNextUpdate(taskIdEngineType.Key, nextUpdateRunAt);
                    }
                }
                    catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Error stopping auto update scheduler service: {0}", ex);
                }
            }
        }
    }
}
