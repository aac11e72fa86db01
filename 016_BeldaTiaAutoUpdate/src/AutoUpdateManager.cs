/*
 * Schedules and runs database updates for each security engine and for patches.
 * AddAutoUpdateSchedulerTasks registers one scheduler task per engine and records its id in
 * TaskIds. Each scheduled run enters StartUpdateForEngineCallback, which checks licensing and
 * enabled state before UpdateEngineDatabase downloads under a named mutex, retries on exceptions,
 * loads the new engine and sends notifications. Status, settings and next-update times live in the
 * settings manager that all these methods share. TaskIds must be filled by
 * AddAutoUpdateSchedulerTasks before UpdateScheduledTaskForEngine, UpdateTask or
 * ResetNextUpdateForEngine index it, or the lookup throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using BeldaTia.AutoUpdate.Antivirus;
using BeldaTia.AutoUpdate.Properties;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;

namespace BeldaTia.AutoUpdate
{
    /// <summary>
    /// With the shared creation policy, MEF gives one instance to every importer, so TaskIds is a
    /// single map for the whole container.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IAutoUpdateManager))]
    public class AutoUpdateManager : IAutoUpdateManager
    {
        private LicensingController licensing;

        private IAutoUpdateSettingsManager AutoUpdateSettingsManager { get; set; }

        private IAutoUpdateDownloadSettings DownloadSettings { get; set; }

        private IExtensionsController ExtensionsController { get; set; }

        private IScheduler Scheduler { get; set; }

        private INotificationSender NotificationSender { get; set; }

        /// <summary>
        /// Maps each engine to the scheduler task id created in AddAutoUpdateSchedulerTasks;
        /// Dictionary.Add there throws if the same engine type is passed twice.
        /// </summary>
        public Dictionary<EngineType, int> TaskIds { get; set; }

        /// <summary>
        /// MEF sets this property import after the constructor runs, so it is not available inside
        /// the constructor; IsEngineEnabled reads it for every engine except Patch.
        /// </summary>
        [Import]
        public ISecurityEnginesController SecurityEnginesController { get; set; }

        [ImportingConstructor]
        public AutoUpdateManager(IAutoUpdateSettingsManager settingsManager,
            IAutoUpdateDownloadSettings downloadSettings,
            IExtensionsController extensionsController,
            IScheduler scheduler,
            INotificationSender notificationSender,
            LicensingController licensing)
        {
            AutoUpdateSettingsManager = settingsManager;
            DownloadSettings = downloadSettings;
            ExtensionsController = extensionsController;
            Scheduler = scheduler;
            NotificationSender = notificationSender;
            TaskIds = new Dictionary<EngineType, int>();
            this.licensing = licensing;
        }

        #region interface

        /// <summary>
        /// Runs the update on a thread-pool task so the caller returns at once; on Successfully or
        /// PostponeUpdate the engine's task is re-timed from the new settings and LastUpdated,
        /// while Patch keeps its weekly trigger.
        /// </summary>
        public void StartUpdateForEngine(EngineType engineType)
        {
            if (IsEngineLicensed(engineType) && IsEngineEnabled(engineType))
                Task.Factory.StartNew(() =>
                {
                    UpdateEngineDatabase(engineType);
                    var updateStatus = AutoUpdateSettingsManager.GetAutoUpdateStatus(engineType);
                    if ((updateStatus.StatusMessage == StatusMessage.Successfully) ||
                        (updateStatus.StatusMessage == StatusMessage.PostponeUpdate))
                    {
                        if (engineType != EngineType.Patch)
                            UpdateScheduledTaskForEngine(engineType);
                    }
                });
        }

        /// <summary>
        /// Sets the cancel flag only while the download is not yet completed; WasUpdateSuccessful
        /// and ApplyPatches later read it through IsUpdateCanceledForEngine.
        /// </summary>
        public void CancelUpdateForEngine(EngineType engineType)
        {
            if (!AutoUpdateSettingsManager.GetAutoUpdateStatus(engineType).DownloadCompleted)
            {
                var updateStatus = AutoUpdateSettingsManager.GetAutoUpdateStatus(engineType);
                updateStatus.IsUpdateCanceled = true;
                AutoUpdateSettingsManager.SetAutoUpdateStatus(engineType, updateStatus);
            }
        }

        /// <summary>
        /// Rebuilds the trigger from the current settings, disables the task if the engine is now
        /// disabled, then stores the scheduler's next run time as the engine's next update.
        /// </summary>
        public void UpdateScheduledTaskForEngine(EngineType engineType)
        {
            var engineSettings = AutoUpdateSettingsManager.GetAutoUpdateSettings(engineType);
            var engineUpdateStatus = AutoUpdateSettingsManager.GetAutoUpdateStatus(engineType);
            UpdateTask(engineType, engineSettings, engineUpdateStatus);
            SetTaskState(engineSettings, TaskIds[engineType]);
            SetNextUpdateForEngine(engineType, Scheduler.GetNextUpdateRunAt(TaskIds[engineType]));
        }

        #endregion

        #region private 

        public void AddAutoUpdateSchedulerTasks(IEnumerable<EngineType> engineTypes)
        {
            // updateDelay is passed by ref through GetTaskTrigger, and each engine whose last
            // update did not succeed pushes it further. For example, with an initial delay of 1
            // minute and a gap of 3 minutes, the first two such engines start at now+1 and now+4
            // minutes.
            var updateDelay = Settings.Default.AutoUpdateInitialDelay;

            foreach (var engineType in engineTypes)
            {
                var engineSettings = AutoUpdateSettingsManager.GetAutoUpdateSettings(engineType);

                var engineTrigger = GetTaskTrigger(ref updateDelay, engineSettings, engineType);

                var newTaskId = Scheduler.AddTask(engineTrigger, StartUpdateForEngineCallback, engineType);

                SetNextUpdateForEngine(engineType, Scheduler.GetNextUpdateRunAt(newTaskId));
                // A task is still created for a disabled engine; SetTaskState below only disables
                // it.
                TaskIds.Add(engineType, newTaskId);

                SetTaskState(engineSettings, newTaskId);
            }
        }

        /// <summary>
        /// Holds a named mutex keyed on the download folder so only one update per folder runs at a
        /// time; a second caller finds the mutex already exists and returns without downloading.
        /// Downloads are tried up to MaxDownloadTryOuts times, and only an exception leads to
        /// another try.
        /// </summary>
        public void UpdateEngineDatabase(EngineType engineType)
        {
            using (new ActivityTracerScope(Log.Trace, $"Start UpdateEngineDatabase for Engine: {engineType}"))
            {
                var created = false;
                Mutex mutex = null;
                try
                {
                    DownloadParameters downloadParams = GetDownloadParams(engineType);
                    // A backslash in a mutex name is read as a kernel namespace separator, so the
                    // path separators are replaced to make the folder usable as a name.
                    string mutexName = downloadParams.DownloadFolder.Replace('\\', '|');

                    // With initiallyOwned true, created is true only when this call made the
                    // mutex, and only then does this thread own it.
                    mutex = new Mutex(true, mutexName, out created);
                    if (!created)
                    {
                        return;
                    }

                    for (var i = 0; i < Settings.Default.MaxDownloadTryOuts; i++)
                    {
                        try
                        {
                            GetEngineDownloader(engineType).DownloadUpdates(engineType);

                            if (WasUpdateSuccessful(engineType))
                            {
                                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Update completed successfuly for {0}", engineType);
                                if (engineType != EngineType.Patch)
                                    LoadUpdatedEngine(engineType, downloadParams);
                            }
                            // Leaves the loop after any attempt that did not throw, even when the
                            // update was canceled and nothing was loaded.
                            break;
                        }
                        catch (Exception e)
                        {
                            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to update Engine {0}: {1}.", engineType, e);
                            AutoUpdateSettingsManager.SetAutoUpdateStatusMessage(engineType, StatusMessage.DownloadFailed);
                        }
                    }
                    // Runs after the loop whether the attempts succeeded or all failed, so a
                    // DownloadFailed status also gets a notification.
                    SendUpdatesNotification(engineType);

                    if (engineType == EngineType.Patch)
                    {
                        // Failed patch download files are cleared before the patch manager is
                        // started on the folder.
                        AutoUpdateSettingsManager.ClearFailedDownloadFiles(EngineType.Patch);
                        ApplyPatches(downloadParams.DownloadFolder);
                    }
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to update Engine {0}: {1}.", engineType, e);

                }
                finally
                {

                    // ReleaseMutex is called only when this thread owns the mutex; Close runs in
                    // both cases to free the handle, including after the early return above.
                    if (created && mutex != null)
                    {
                        mutex.ReleaseMutex();

                    }
                    if (mutex != null)
                    {
                        mutex.Close();
                        
                    }
                }
            }
            
        }


        private bool IsEngineLicensed(EngineType engineType)
        {
            // Patch updates need no license and are always treated as enabled.
            if (engineType == EngineType.Patch)
            {
                return true;
            }

            return licensing.LincensingInformation.GetValidEngines().Contains(engineType);
        }

        private bool IsEngineEnabled(EngineType engineType)
        {
            if (engineType == EngineType.Patch)
            {
                return true;

            }
            return SecurityEnginesController.GetAntivirusEngineState(engineType);

        }

        /// <summary>
        /// Patch gets a weekly trigger from the day and week settings; other engines repeat every
        /// CheckInterval minutes, anchored at their last update time.
        /// </summary>
        private void UpdateTask(EngineType engineType, EngineSettings engineSettings, UpdateStatus engineUpdateStatus)
        {
            var taskId = TaskIds[engineType];

            if (engineType == EngineType.Patch)
            {
                Trigger trigger = new WeeklyTrigger
                {
                    DaysOfWeek = engineSettings.DayOfTheWeek,
                    WeeksInterval = engineSettings.WeeksInterval,
                    RunAt = GetWeeklyTriggerRunAt(engineSettings)
                };

                Scheduler.UpdateTask(taskId, trigger, null, null);
            }
            else
            {
                // The constructor takes hours, minutes and seconds, so a CheckInterval of 90 gives
                // 1 hour 30 minutes.
                var updateInterval = new TimeSpan(0, engineSettings.CheckInterval, 0);
                Scheduler.UpdateTask(taskId, updateInterval, engineUpdateStatus.LastUpdated);
            }
        }

        private DownloadParameters GetDownloadParams(EngineType engineType)
        {
            // Every engine is asked for the Default patch type, and the download folder is created
            // if it is absent, because the mutex name and the downloads depend on it.
            var downloadParams = DownloadSettings.GetDownloadSettings(engineType, PatchType.Default);

            if (!Directory.Exists(downloadParams.DownloadFolder))
            {
                Directory.CreateDirectory(downloadParams.DownloadFolder);
            }

            return downloadParams;
        }

        /// <summary>
        /// Counts an update as successful whenever it was not canceled and stamps LastUpdated with
        /// the local time; the status message is checked separately in LoadUpdatedEngine.
        /// </summary>
        private bool WasUpdateSuccessful(EngineType engineType)
        {
            if (!AutoUpdateSettingsManager.IsUpdateCanceledForEngine(engineType))
            {
                AutoUpdateSettingsManager.SetAutoUpdateLastUpdated(engineType, DateTime.Now);
                return true;
            }
            return false;
        }

        private void LoadUpdatedEngine(EngineType engineType, DownloadParameters downloadParams)
        {
            // The engine is loaded from the download folder only when the downloader left the
            // status at Successfully.
            if (AutoUpdateSettingsManager.GetAutoUpdateStatusMessage(engineType) == StatusMessage.Successfully)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Loading updated engine, type: {0}", engineType);
                ExtensionsController.LoadEngine(engineType, downloadParams.DownloadFolder, downloadParams.UpdateName);
            }
        }

        /// <summary>
        /// Notifies on DownloadFailed with updateSucceeded false, or on success when the matching
        /// notify setting is on.
        /// </summary>
        private void SendUpdatesNotification(EngineType engineType)
        {
            var engineUpdateStatus = AutoUpdateSettingsManager.GetAutoUpdateStatusMessage(engineType);
            var updateSucceeded = engineUpdateStatus == StatusMessage.Successfully;

            if (engineUpdateStatus == StatusMessage.DownloadFailed ||
                ShouldNotifyOnSuccess(engineType, updateSucceeded))
            {
                NotificationSender.SendNotification(engineType, updateSucceeded);
            }
        }

        private bool ShouldNotifyOnSuccess(EngineType engineType, bool updateSucceeded)
        {
            // WebGrade has its own flag; every other engine uses the security-engine flag, and
            // Patch is excluded in the return below.
            var notifySuccesfulUpdates = engineType == EngineType.WebGrade
                ? AutoUpdateSettingsManager.NotifySuccessfulUpdatesForWebgrade
                : AutoUpdateSettingsManager.NotifySuccessfulUpdatesForSecEngines;

            return updateSucceeded && (notifySuccesfulUpdates) && engineType != EngineType.Patch;
        }

        /// <summary>
        /// When the patch update was canceled, the resume flag is cleared instead of launching the
        /// patch manager.
        /// </summary>
        private void ApplyPatches(string downloadFolderPath)
        {
            if (!AutoUpdateSettingsManager.IsUpdateCanceledForEngine(EngineType.Patch))
            {
                // Builds downloadFolder\PatchManagerFolderName\PatchManagerFileName from the
                // application settings.
                var patchManagerFilePath = Path.Combine(downloadFolderPath, Settings.Default.PatchManagerFolderName, Settings.Default.PatchManagerFileName);
                PatchesHandler patchesHandler = new PatchesHandler();

                patchesHandler.StartPatchManager(patchManagerFilePath);
            }
            else
            {
                AutoUpdateSettingsManager.SetAutoUpdateShouldResume(EngineType.Patch, false);
            }
        }

        /// <summary>
        /// Scheduler callback; state is the boxed EngineType given to AddTask or UpdateTask, and
        /// the as-cast gives null for a null or foreign state, which ends the run.
        /// </summary>
        private void StartUpdateForEngineCallback(int taskId, object engineType)
        {
            var valuetype = engineType as EngineType?;
            if (valuetype == null)
            {
                return;
            }

            if (IsEngineLicensed((EngineType)valuetype) && IsEngineEnabled((EngineType)valuetype))
            {
                UpdateEngineDatabase((EngineType)engineType);
                var updateStatus = AutoUpdateSettingsManager.GetAutoUpdateStatus((EngineType)engineType);
                // After a failed download the task is re-timed to retry after
                // DownloadFailedRetryInterval instead of waiting a full CheckInterval.
                if (updateStatus.StatusMessage == StatusMessage.DownloadFailed)
                {
                    ResetNextUpdateForEngine((EngineType)engineType);
                }
                // Stores the next update as now plus CheckInterval on success or postpone,
                // otherwise as now plus the retry interval.
                SetUpdateStatusNextUpdate(updateStatus.StatusMessage, (EngineType)engineType);
            }

        }

        private void ResetNextUpdateForEngine(EngineType engineType)
        {
            var engineSettings = AutoUpdateSettingsManager.GetAutoUpdateSettings(engineType);
            var engineStatus = AutoUpdateSettingsManager.GetAutoUpdateStatus(engineType);
            // Disabled engines and Patch keep their existing trigger.
            if (engineSettings.Enabled && engineType != EngineType.Patch)
            {
                var taskId = TaskIds[engineType];
                // Runs first at now plus the retry interval, then repeats every CheckInterval
                // minutes.
                var trigger = new CustomTimeTrigger
                {
                    RunEvery = new TimeSpan(0, engineSettings.CheckInterval, 0),
                    RunAt = DateTime.Now.Add(Settings.Default.DownloadFailedRetryInterval)
                };
                Scheduler.UpdateTask(taskId, trigger, StartUpdateForEngineCallback, engineType);
            }
        }

        /// <summary>
        /// If the last update failed, the task runs at now plus the current delay and the delay
        /// grows for the next engine; otherwise the trigger is anchored at LastUpdated.
        /// </summary>
        private DateTime GetScheduledTaskRunAt(ref TimeSpan updateDelay, EngineType engineType)
        {
            var lastUpdateStatus = AutoUpdateSettingsManager.GetAutoUpdateStatus(engineType);
            if (!WasLastUpdateSuccessful(lastUpdateStatus))
            {
                var updateTime = DateTime.Now.Add(updateDelay);
                updateDelay += Settings.Default.DelayBetweenEngineDownloads;
                return updateTime;
            }
            return lastUpdateStatus.LastUpdated;
        }

        private bool WasLastUpdateSuccessful(UpdateStatus updateStatus)
        {
            return updateStatus.StatusMessage == StatusMessage.Successfully ||
                    updateStatus.StatusMessage == StatusMessage.PostponeUpdate;
        }

        private void SetUpdateStatusNextUpdate(StatusMessage statusMessage, EngineType engineType)
        {
            var engineSettings = AutoUpdateSettingsManager.GetAutoUpdateSettings(engineType);
            if (statusMessage == StatusMessage.Successfully || statusMessage == StatusMessage.PostponeUpdate)
            {
                AutoUpdateSettingsManager.SetAutoUpdateNextUpdate(engineType, DateTime.Now.Add(new TimeSpan(0, engineSettings.CheckInterval, 0)));
            }
            else
            {
                AutoUpdateSettingsManager.SetAutoUpdateNextUpdate(engineType, DateTime.Now.Add(Settings.Default.DownloadFailedRetryInterval));
            }
        }

        private void SetNextUpdateForEngine(EngineType engineType, DateTime nextUpdate)
        {
            AutoUpdateSettingsManager.SetAutoUpdateNextUpdate(engineType, nextUpdate);
        }

        /// <summary>
        /// Returns a new downloader on each call, so each retry gets a fresh instance. Any other
        /// engine type throws ArgumentOutOfRangeException, which the per-attempt catch in
        /// UpdateEngineDatabase logs as a failed attempt.
        /// </summary>
        private AbstractEngineDownloader GetEngineDownloader(EngineType engineType)
        {
            switch (engineType)
            {
                case EngineType.BitDefender:
                case EngineType.Kaspersky:
                    return new INCAVEngineDownloader(AutoUpdateSettingsManager, DownloadSettings, licensing);
                case EngineType.WebGrade:
                case EngineType.BrightCloud:
                    return new EngineDownloader(AutoUpdateSettingsManager, DownloadSettings,licensing);
                case EngineType.AntiPhishing:
                    return new AntiPhDownloader(AutoUpdateSettingsManager, DownloadSettings,licensing);
                case EngineType.Patch:
                    return new PatchesDownloader(AutoUpdateSettingsManager, DownloadSettings, licensing);
            }
            throw new ArgumentOutOfRangeException("Cannot obtain a downloader for this specific engine");
        }

        private Trigger GetTaskTrigger(ref TimeSpan updateDelay, EngineSettings engineSettings, EngineType engineType)
        {
            if (engineType == EngineType.Patch)
            {
                return new WeeklyTrigger
                {
                    DaysOfWeek = engineSettings.DayOfTheWeek,
                    WeeksInterval = engineSettings.WeeksInterval,
                    RunAt = GetWeeklyTriggerRunAt(engineSettings)
                };
            }

            return new CustomTimeTrigger() { RunEvery = new TimeSpan(0, engineSettings.CheckInterval, 0), RunAt = GetScheduledTaskRunAt(ref updateDelay, engineType) };
        }

        /// <summary>
        /// Takes the date from yesterday and the time from the RunAt setting; for example,
        /// Wednesday 10:00 with RunAt 03:30:00 gives Tuesday 03:30:00.
        /// </summary>
        private DateTime GetWeeklyTriggerRunAt(EngineSettings engineSettings)
        {
            var yesterday = DateTime.Now.AddDays(-1);
            var runAtDateTime = new DateTime(yesterday.Year, yesterday.Month, yesterday.Day, engineSettings.RunAt.Hour, engineSettings.RunAt.Minute, engineSettings.RunAt.Second);
            return runAtDateTime;
        }

        private DateTime GetNextWeekday(DateTime start, DayOfWeek day)
        {
            // Adding 7 before the modulo keeps the result between 0 and 6; from a Friday (5) to
            // Monday (1) gives (1 - 5 + 7) % 7 = 3 days, and the same weekday gives 0.
            int daysToAdd = ((int)day - (int)start.DayOfWeek + 7) % 7;

            return start.AddDays(daysToAdd);
        }

        /// <summary>
        /// Only disables the task; an enabled setting does not re-enable a task that is already
        /// disabled.
        /// </summary>
        private void SetTaskState(EngineSettings engineSettings, int id)
        {
            if (!engineSettings.Enabled)
            {
                Scheduler.DisableTask(id);
            }
        }

        #endregion
    }
}
