/*
 * Schedules a recurring task that tries to restart the monitored security engines. On each run it
 * builds the licensing data from the application info and the licensing controller. It then asks
 * the starter to start each engine the security engines controller reports as enabled, with the
 * starter checking first whether the engine already runs. Start and Stop add and remove that one
 * scheduler task. The interval must be set before Start to take effect.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.ExtensionsController.Engines;

namespace BeldaTia.ExtensionsController
{
    [Export(typeof(ConnectivityPlanner))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ExtensionsConnectivityPlanner : ConnectivityPlanner
    {
        /// <summary>
        /// Only these three engine types are ever restarted by this planner.
        /// </summary>
        private static readonly List<EngineType> monitoredEnginesList = new List<EngineType>()
        {
            EngineType.BitDefender, EngineType.WebGrade, EngineType.Kaspersky
        };
        private IScheduler scheduler;
        private ExtensionsStarter starter;
        private IGeneralSettings generalSettings;
        private LicensingController licensingController;
        private TimeSpan reconnectTimeSpan;
        /// <summary>
        /// -1 means no task is scheduled; Stop resets it to this value after removing the task.
        /// </summary>
        private int taskId = -1;

        [Import]
        public ISecurityEnginesController SecurityEnginesController { get; set; }

        [ImportingConstructor]
        public ExtensionsConnectivityPlanner(ExtensionsStarter starter, IScheduler scheduler, IGeneralSettings generalSettings, LicensingController licensingController)
        {
            this.starter = starter;
            this.scheduler = scheduler;
            this.licensingController = licensingController;
            this.generalSettings = generalSettings;
            this.reconnectTimeSpan = Properties.Settings.Default.ExtensionReconnectTimeSpan;
        }

        /// <summary>
        /// Only the next Start uses the new interval; an already scheduled task keeps its old
        /// trigger.
        /// </summary>
        public void SetReconnectTimeSpan(TimeSpan newReconnectTimeSpan)
        {
            reconnectTimeSpan = newReconnectTimeSpan;
        }

        public void Start()
        {
            CustomTimeTrigger trigger = new CustomTimeTrigger();
            trigger.RunEvery = reconnectTimeSpan;
            // Each run calls AttemptToReconnect with the task id and a null state.
            taskId = scheduler.AddTask(trigger, AttemptToReconnect, null);
        }

        public void Stop()
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "stopping extensions connectivity planner");
            if (taskId != -1)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "removing extensions connectivity planner task: {0}", taskId);
                scheduler.RemoveTask(taskId);
                taskId = -1;
            }
        }

        /// <summary>
        /// The licensing data is built once per run and shared by all engines. Disabled engines are
        /// skipped. The true argument makes the starter check whether the engine already runs, so
        /// engines that are up are not restarted.
        /// </summary>
        public void AttemptToReconnect(int taskId, object state)
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "attempting to restart closed extensions");
            var extensionLicensing = ExtensionLicensingGenerator.GenerateExtensionLicensing(generalSettings.GetApplicationInfo(),
                licensingController.LincensingInformation);
            foreach (var engineType in monitoredEnginesList)
            {
                if (SecurityEnginesController.GetAntivirusEngineState(engineType))
                {
                    starter.StartLicensedEngine(engineType, true,
                        Properties.Settings.Default.ProcessExtensionUpdateWaitTimeout, extensionLicensing);
                }
            }
        }
    }
}
