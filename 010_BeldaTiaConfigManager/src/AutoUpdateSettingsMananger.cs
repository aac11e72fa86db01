/*
 * Keeps one in-memory record of auto-update settings and per-engine update status, loaded from and
 * saved to an XML file under the application data folder. The constructor builds the file path and
 * loads it, falling back to built-in defaults when the file's contents cannot be read as settings.
 * After loading, the engine entries are found by engine type and are either copied out to callers
 * or written field by field, and most setters write the whole record back to disk at once. Each
 * access to the shared record happens under one lock object, and saves also take that lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using BeldaTia.Common;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Data;
using BeldaTia.Common.Utils;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// Shared creation policy means the composition container hands every importer the same
    /// instance, so all callers share one record and one lock.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IAutoUpdateSettingsManager))]
    public class AutoUpdateSettingsMananger : IAutoUpdateSettingsManager
    {
        /// <summary>
        /// The live settings graph that every member reads and writes. LoadAutoUpdateSettings
        /// replaces it with a new object, so any reference handed out earlier keeps pointing at the
        /// old graph.
        /// </summary>
        private Common.Data.AutoUpdateSettings updateSettings;
        /// <summary>
        /// Reads and writes the whole AutoUpdateSettings graph to one file path, as used by Load
        /// and Save.
        /// </summary>
        private ISerializer<Common.Data.AutoUpdateSettings> serializer;
        /// <summary>
        /// Set once in the constructor and never changed, so load and save always use the same
        /// file.
        /// </summary>
        private string autoUpdateSettingsFilePath;
        /// <summary>
        /// Guards each read and write of updateSettings. C# lock is re-entrant on one thread, which
        /// lets setters call SaveAutoUpdateSettings while already holding it.
        /// </summary>
        private readonly object sync = new object();
        [ImportingConstructor]
        public AutoUpdateSettingsMananger(IGeneralSettings generalSettings)
        {
            serializer = new DataContractSerializerUtility<Common.Data.AutoUpdateSettings>();
            // The file name is fixed; only the folder comes from the general settings, so the
            // application data path must be available before this part is composed.
            autoUpdateSettingsFilePath = Path.Combine(generalSettings.GetApplicationDataPath(),
                "AutoUpdateSettings.xml");

            // Loading here means the record is never null once construction returns, unless
            // Deserialize throws something other than SerializationException, which escapes the
            // constructor.
            LoadAutoUpdateSettings();
        }

        /// <summary>
        /// Public, so it can be called again later to discard in-memory changes and reread the
        /// file.
        /// </summary>
        public void LoadAutoUpdateSettings()
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "Loading auto-update settings");
            lock (sync)
            {
                try
                {
                    // Only SerializationException is caught below; other exceptions from
                    // Deserialize propagate to the caller.
                    updateSettings = serializer.Deserialize(autoUpdateSettingsFilePath);
                }
                catch (SerializationException)
                {
                    updateSettings = CreateDefaultAutoUpdateSettings();
                }

                // Covers a deserializer that returns null rather than throwing, so both paths end
                // with defaults.
                if (updateSettings == null)
                {
                    updateSettings = CreateDefaultAutoUpdateSettings();
                }

                // An engine left in CheckingForUpdate or Downloading when the record was last
                // saved is set back to SettingTimer, so after a restart no engine still appears
                // busy in a state nothing is running. This change stays in memory until the next
                // save.
                updateSettings.Engines.ForEach(eng =>
                {
                    if (eng.UpdateStatus.StatusMessage == StatusMessage.CheckingForUpdate ||
                        eng.UpdateStatus.StatusMessage == StatusMessage.Downloading)
                    {
                        eng.UpdateStatus.StatusMessage = StatusMessage.SettingTimer;
                    }
                });
            }
        }

        /// <summary>
        /// Writes the whole graph, so any unsaved in-memory change, such as downloaded bytes or the
        /// failed-file list, is written too.
        /// </summary>
        public void SaveAutoUpdateSettings()
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "Saving auto-update settings");
            lock (sync)
            {
                serializer.Serialize(updateSettings, autoUpdateSettingsFilePath);
            }
        }

        /// <summary>
        /// Returns a detached copy of the five schedule fields, so callers can edit it without
        /// touching the shared record. First throws InvalidOperationException if no entry has this
        /// engine type, for example when a loaded file lacks that engine.
        /// </summary>
        public EngineSettings GetAutoUpdateSettings(EngineType engineType)
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "Getting auto-update settings for engine: {0}", engineType);
            EngineSettings returnedSettings;
            lock (sync)
            {
                var settings = updateSettings.Engines.First(eng => eng.EngineType == engineType).EngineSettings;
                // The copy is built inside the lock so all five fields come from one consistent
                // state.
                returnedSettings = new EngineSettings
                {
                    CheckInterval = settings.CheckInterval,
                    Enabled = settings.Enabled,
                    DayOfTheWeek = settings.DayOfTheWeek,
                    RunAt = settings.RunAt,
                    WeeksInterval = settings.WeeksInterval
                };
            }
            return returnedSettings;
        }

        /// <summary>
        /// Overwrites the same five fields that GetAutoUpdateSettings copies and saves at once. It
        /// returns true whenever it completes; a missing engine or a failed save throws instead of
        /// returning false.
        /// </summary>
        public bool SetAutoUpdateSettings(EngineType engineType, EngineSettings settings)
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "Setting auto-update settings for engine: {0}", engineType);
            lock (sync)
            {
                // The stored EngineSettings object is updated in place rather than replaced, so
                // any reference to it obtained through GetAutoUpdateEngineData sees the new
                // values.
                var engSettings = updateSettings.Engines.First(eng => eng.EngineType == engineType).EngineSettings;
                engSettings.CheckInterval = settings.CheckInterval;
                engSettings.Enabled = settings.Enabled;
                engSettings.DayOfTheWeek = settings.DayOfTheWeek;
                engSettings.RunAt = settings.RunAt;
                engSettings.WeeksInterval = settings.WeeksInterval;
                // Saving inside the lock keeps another thread from changing the record between the
                // update and the write.
                SaveAutoUpdateSettings();
                return true;
            }
        }

        /// <summary>
        /// Returns a field-by-field snapshot of the engine's status. FailedDownloadFiles is not
        /// copied, so the snapshot always has its default value for that list; use
        /// GetFailedDownloadFiles for it.
        /// </summary>
        public UpdateStatus GetAutoUpdateStatus(EngineType engineType)
        {
            var returnedStatus = new UpdateStatus();
            lock (sync)
            {
                var status = updateSettings.Engines.First(eng => eng.EngineType == engineType).UpdateStatus;
                returnedStatus.DownloadCompleted = status.DownloadCompleted;
                returnedStatus.IsUpdateCanceled = status.IsUpdateCanceled;
                returnedStatus.DownloadedBytes = status.DownloadedBytes;
                returnedStatus.LastUpdated = status.LastUpdated;
                returnedStatus.NextUpdate = status.NextUpdate;
                returnedStatus.ShouldResume = status.ShouldResume;
                returnedStatus.TotalDownloadSize = status.TotalDownloadSize;
                returnedStatus.StatusMessage = status.StatusMessage;
                returnedStatus.LastServerEngineVersion = status.LastServerEngineVersion;
                returnedStatus.LastServerC1Version = status.LastServerC1Version;
                returnedStatus.LastServerC2Version = status.LastServerC2Version;
                returnedStatus.LastServerC3Version = status.LastServerC3Version;
                returnedStatus.LastLocalEngineVersion = status.LastLocalEngineVersion;
                returnedStatus.LastLocalC1Version = status.LastLocalC1Version;
                returnedStatus.LastLocalC2Version = status.LastLocalC2Version;
                returnedStatus.LastLocalC3Version = status.LastLocalC3Version;
            }
            // Logging happens after the lock is released, from the copy, so formatting the status
            // does not hold up other threads.
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Returning {0} auto-update update status: {1}", engineType.ToString(), returnedStatus);
            return returnedStatus;
        }

        /// <summary>
        /// Copies the same sixteen fields that GetAutoUpdateStatus reads into the stored status and
        /// saves. The stored FailedDownloadFiles list is left as it is, so a full status round trip
        /// does not clear recorded failures.
        /// </summary>
        public bool SetAutoUpdateStatus(EngineType engineType, UpdateStatus updateStatus)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Setting {0} auto-update update status: {1}", engineType.ToString(), updateStatus);
            lock (sync)
            {
                var status = updateSettings.Engines.First(eng => eng.EngineType == engineType).UpdateStatus;
                status.DownloadCompleted = updateStatus.DownloadCompleted;
                status.DownloadedBytes = updateStatus.DownloadedBytes;
                status.IsUpdateCanceled = updateStatus.IsUpdateCanceled;
                status.LastServerEngineVersion = updateStatus.LastServerEngineVersion;
                status.LastServerC1Version = updateStatus.LastServerC1Version;
                status.LastServerC2Version = updateStatus.LastServerC2Version;
                status.LastServerC3Version = updateStatus.LastServerC3Version;
                status.LastLocalC1Version = updateStatus.LastLocalC1Version;
                status.LastLocalC2Version = updateStatus.LastLocalC2Version;
                status.LastLocalC3Version = updateStatus.LastLocalC3Version;
                status.LastLocalEngineVersion = updateStatus.LastLocalEngineVersion;
                status.LastUpdated = updateStatus.LastUpdated;
                status.NextUpdate = updateStatus.NextUpdate;
                status.ShouldResume = updateStatus.ShouldResume;
                status.StatusMessage = updateStatus.StatusMessage;
                status.TotalDownloadSize = updateStatus.TotalDownloadSize;
                SaveAutoUpdateSettings();
                return true;
            }
        }

        /// <summary>
        /// Unlike the other getters this returns the live stored object. The lock only covers the
        /// lookup, so later reads or writes through the returned reference are unsynchronized and
        /// are written to disk only by a later save.
        /// </summary>
        public AutoUpdateEngineData GetAutoUpdateEngineData(EngineType engineType)
        {
            lock (sync)
            {
                return updateSettings.Engines.First(eng => eng.EngineType == engineType);
            }
        }

        /// <summary>
        /// Reads one flag under the lock without copying the status.
        /// </summary>
        public bool IsUpdateCanceledForEngine(EngineType engineType)
        {
            lock (sync)
            {
                var updateStatus = updateSettings.Engines.First(eng => eng.EngineType == engineType).UpdateStatus;
                return updateStatus.IsUpdateCanceled;
            }
        }

        /// <summary>
        /// Returns the current message under the lock; an enum value, so no shared state leaks.
        /// </summary>
        public StatusMessage GetAutoUpdateStatusMessage(EngineType engineType)
        {
            lock (sync)
            {
                var updateStatus = updateSettings.Engines.First(eng => eng.EngineType == engineType).UpdateStatus;
                return updateStatus.StatusMessage;
            }
        }

        /// <summary>
        /// Narrow setter for the status message alone, saved at once so the state survives a
        /// restart; LoadAutoUpdateSettings turns busy messages back into SettingTimer.
        /// </summary>
        public void SetAutoUpdateStatusMessage(EngineType engineType, StatusMessage statusMessage)
        {
            lock (sync)
            {
                var updateStatus = updateSettings.Engines.First(eng => eng.EngineType == engineType).UpdateStatus;
                updateStatus.StatusMessage = statusMessage;
                SaveAutoUpdateSettings();
            }
        }

        /// <summary>
        /// Records the last update time and saves at once.
        /// </summary>
        public void SetAutoUpdateLastUpdated(EngineType engineType, DateTime lastUpdated)
        {
            lock (sync)
            {
                var updateStatus = updateSettings.Engines.First(eng => eng.EngineType == engineType).UpdateStatus;
                updateStatus.LastUpdated = lastUpdated;
                SaveAutoUpdateSettings();
            }
        }

        /// <summary>
        /// Stores the next scheduled time and saves, so the schedule is kept across restarts.
        /// </summary>
        public void SetAutoUpdateNextUpdate(EngineType engineType, DateTime nextUpdate)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Setting {0} auto-update next update status: {1}", engineType.ToString(), nextUpdate);
            lock (sync)
            {
                var updateStatus = updateSettings.Engines.First(eng => eng.EngineType == engineType).UpdateStatus;
                updateStatus.NextUpdate = nextUpdate;
                SaveAutoUpdateSettings();
            }
        }

        /// <summary>
        /// Changes memory only. The count reaches the file with the next call that saves, which
        /// keeps frequent progress updates from rewriting the file each time.
        /// </summary>
        public void SetAutoUpdateDownloadedBytes(EngineType engineType, long bytes)
        {
            lock (sync)
            {
                var updateStatus = updateSettings.Engines.First(eng => eng.EngineType == engineType).UpdateStatus;
                updateStatus.DownloadedBytes = bytes;
            }
        }

        /// <summary>
        /// Unlike downloaded bytes, the total size is saved at once.
        /// </summary>
        public void SetAutoUpdateTotalDownloadSize(EngineType engineType, long totalDownloadSize)
        {
            lock (sync)
            {
                var updateStatus = updateSettings.Engines.First(eng => eng.EngineType == engineType).UpdateStatus;
                updateStatus.TotalDownloadSize = totalDownloadSize;
                SaveAutoUpdateSettings();
            }
        }

        /// <summary>
        /// Sets the completion flag and saves.
        /// </summary>
        public void SetAutoUpdateDownloadCompleted(EngineType engineType, bool state)
        {
            lock (sync)
            {
                var updateStatus = updateSettings.Engines.First(eng => eng.EngineType == engineType).UpdateStatus;
                updateStatus.DownloadCompleted = state;
                SaveAutoUpdateSettings();
            }
        }

        /// <summary>
        /// Sets the resume flag and saves, so the choice to resume is kept after a restart.
        /// </summary>
        public void SetAutoUpdateShouldResume(EngineType engineType, bool state)
        {
            lock (sync)
            {
                var updateStatus = updateSettings.Engines.First(eng => eng.EngineType == engineType).UpdateStatus;
                updateStatus.ShouldResume = state;
                SaveAutoUpdateSettings();
            }
        }

        /// <summary>
        /// Global notification flag shared by all engines; the getter reads it under the lock and
        /// the setter saves at once.
        /// </summary>
        public bool NotifySuccessfulUpdatesForSecEngines
        {
            get
            {
                lock (sync)
                {
                    return updateSettings.NotifySuccessfulUpdatesForSecEngines;
                }
            }

            set
            {
                lock (sync)
                {
                    updateSettings.NotifySuccessfulUpdatesForSecEngines = value;
                    SaveAutoUpdateSettings();
                }
            }
        }

        /// <summary>
        /// Same pattern as the flag above: read under the lock, and each set persists the whole
        /// record.
        /// </summary>
        public bool NotifySuccessfulUpdatesForWebgrade
        {
            get
            {
                lock (sync)
                {
                    return updateSettings.NotifySuccessfulUpdatesForWebgrade;
                }
            }

            set
            {
                lock (sync)
                {
                    updateSettings.NotifySuccessfulUpdatesForWebgrade = value;
                    SaveAutoUpdateSettings();
                }
            }
        }

        /// <summary>
        /// Same pattern again; setting it saves the whole record, including any pending in-memory
        /// changes.
        /// </summary>
        public bool NotifySuccessfulAppliedPatches
        {
            get
            {
                lock (sync)
                {
                    return updateSettings.NotifySuccessfulAppliedPatches;
                }
            }

            set
            {
                lock (sync)
                {
                    updateSettings.NotifySuccessfulAppliedPatches = value;
                    SaveAutoUpdateSettings();
                }
            }
        }

        /// <summary>
        /// When the stored list exists the live list is returned, so the caller shares it with the
        /// record without the lock.
        /// </summary>
        public List<string> GetFailedDownloadFiles(EngineType engineType)
        {
            lock (sync)
            {
                var updateStatus = updateSettings.Engines.First(eng => eng.EngineType == engineType).UpdateStatus;
                if (updateStatus.FailedDownloadFiles.IsNotNull())
                {
                    return updateStatus.FailedDownloadFiles;
                }

                // This empty list is not stored, so adding to it has no effect on the record; use
                // AddFailedDownloadFile instead.
                return new List<string>();
            }
        }

        /// <summary>
        /// Creates the list on first use and appends. Duplicates are not checked, and the change is
        /// not saved until another call saves.
        /// </summary>
        public void AddFailedDownloadFile(EngineType engineType, string failedDownloadFile)
        {
            lock (sync)
            {
                var updateStatus = updateSettings.Engines.First(eng => eng.EngineType == engineType).UpdateStatus;
                if (updateStatus.FailedDownloadFiles.IsNull())
                {
                    updateStatus.FailedDownloadFiles = new List<string>();
                }

                updateStatus.FailedDownloadFiles.Add(failedDownloadFile);
            }
        }

        /// <summary>
        /// Empties the stored list in place rather than replacing it, so a list returned earlier by
        /// GetFailedDownloadFiles becomes empty too. Nothing is saved here.
        /// </summary>
        public void ClearFailedDownloadFiles(EngineType engineType)
        {
            lock (sync)
            {
                var updateStatus = updateSettings.Engines.First(eng => eng.EngineType == engineType).UpdateStatus;
                if (!updateStatus.FailedDownloadFiles.IsNullOrEmpty())
                {
                    updateStatus.FailedDownloadFiles.Clear();
                }
            }
        }

        /// <summary>
        /// Builds the default record of seven engines, each enabled with SettingTimer status and
        /// zero progress. The first six get start times spaced five minutes apart, so their first
        /// checks do not all run at once.
        /// </summary>
        private Common.Data.AutoUpdateSettings CreateDefaultAutoUpdateSettings()
        {
            var settings = new Common.Data.AutoUpdateSettings();

            settings.Engines = new List<AutoUpdateEngineData>();
            // Local time is used. Example: built at 10:00, the first engine is due at 10:05, and
            // each later engine, through ActEngine, at 10:10, 10:15, 10:20, 10:25 and 10:30.
            DateTime next = DateTime.Now;
            int minutesToAdd = 5;
            next = next.AddMinutes(minutesToAdd);
            // Taking 1440 as daily, as WebGrade's entry below does, this engine's interval of 540
            // means every nine hours, and the 120 entries that follow mean every two hours.
            var clNetEngineData = new AutoUpdateEngineData
            {
                EngineSettings = new EngineSettings
                {
                    CheckInterval = 540,
                    Enabled = true
                },
                EngineType = EngineType.CLNetEngine,
                UpdateStatus = new UpdateStatus
                {
                    DownloadCompleted = false,
                    DownloadedBytes = 0,
                    IsUpdateCanceled = false,
                    LastServerEngineVersion = 0,
                    LastUpdated = DateTime.MinValue,
                    NextUpdate = next,
                    ShouldResume = false,
                    StatusMessage = StatusMessage.SettingTimer,
                    TotalDownloadSize = 0
                }
            };
            settings.Engines.Add(clNetEngineData);
            // Every added engine moves the shared next time forward, so the order of these blocks
            // sets the order of the first checks.
            next = next.AddMinutes(minutesToAdd);
            var phpEngineData = new AutoUpdateEngineData
            {
                EngineSettings = new EngineSettings
                {
                    CheckInterval = 120,
                    Enabled = true
                },
                EngineType = EngineType.PhpEngine,
                UpdateStatus = new UpdateStatus
                {
                    DownloadCompleted = false,
                    DownloadedBytes = 0,
                    IsUpdateCanceled = false,
                    LastServerEngineVersion = 0,
                    LastUpdated = DateTime.MinValue,
                    NextUpdate = next,
                    ShouldResume = false,
                    StatusMessage = StatusMessage.SettingTimer,
                    TotalDownloadSize = 0
                }
            };
            settings.Engines.Add(phpEngineData);
            next = next.AddMinutes(minutesToAdd);
            var genxallmodetectEngineData = new AutoUpdateEngineData
            {
                EngineSettings = new EngineSettings
                {
                    CheckInterval = 120,
                    Enabled = true
                },
                EngineType = EngineType.GenXALLModeDetection,
                UpdateStatus = new UpdateStatus
                {
                    DownloadCompleted = false,
                    DownloadedBytes = 0,
                    IsUpdateCanceled = false,
                    LastServerEngineVersion = 0,
                    LastUpdated = DateTime.MinValue,
                    NextUpdate = next,
                    ShouldResume = false,
                    StatusMessage = StatusMessage.SettingTimer,
                    TotalDownloadSize = 0
                }
            };
            settings.Engines.Add(genxallmodetectEngineData);
            next = next.AddMinutes(minutesToAdd);
            var genxSqliEngineData = new AutoUpdateEngineData
            {
                EngineSettings = new EngineSettings
                {
                    CheckInterval = 120,
                    Enabled = true
                },
                EngineType = EngineType.GenXSQLiEngine,
                UpdateStatus = new UpdateStatus
                {
                    DownloadCompleted = false,
                    DownloadedBytes = 0,
                    IsUpdateCanceled = false,
                    LastServerEngineVersion = 0,
                    LastUpdated = DateTime.MinValue,
                    NextUpdate = next,
                    ShouldResume = false,
                    StatusMessage = StatusMessage.SettingTimer,
                    TotalDownloadSize = 0
                }
            };
            settings.Engines.Add(genxSqliEngineData);
            next = next.AddMinutes(minutesToAdd);
            var genxXssEngineData = new AutoUpdateEngineData
            {
                EngineSettings = new EngineSettings
                {
                    CheckInterval = 120,
                    Enabled = true
                },
                EngineType = EngineType.GenXXSSEngine,
                UpdateStatus = new UpdateStatus
                {
                    DownloadCompleted = false,
                    DownloadedBytes = 0,
                    IsUpdateCanceled = false,
                    LastServerEngineVersion = 0,
                    LastUpdated = DateTime.MinValue,
                    NextUpdate = next,
                    ShouldResume = false,
                    StatusMessage = StatusMessage.SettingTimer,
                    TotalDownloadSize = 0
                }
            };
            settings.Engines.Add(genxXssEngineData);
            next = next.AddMinutes(minutesToAdd);
            // ActEngine has the shortest interval of all, 60, and is the last engine with a
            // staggered start, at now plus thirty minutes.
            var actEngineData = new AutoUpdateEngineData
            {
                EngineSettings = new EngineSettings
                {
                    CheckInterval = 60,
                    Enabled = true
                },
                EngineType = EngineType.ActEngine,
                UpdateStatus = new UpdateStatus
                {
                    DownloadCompleted = false,
                    DownloadedBytes = 0,
                    IsUpdateCanceled = false,
                    LastServerEngineVersion = 0,
                    LastUpdated = DateTime.MinValue,
                    NextUpdate = next,
                    ShouldResume = false,
                    StatusMessage = StatusMessage.SettingTimer,
                    TotalDownloadSize = 0
                }
            };
            settings.Engines.Add(actEngineData);
            // WebGrade alone has a weekly schedule: Sunday, every one week, RunAt
            // DateTime.MinValue. Its NextUpdate is DateTime.MinValue rather than a staggered time,
            // so any check that compares NextUpdate with the current time finds it already due.
            var webGradeEngineData = new AutoUpdateEngineData
            {
                EngineSettings = new EngineSettings
                {
                    CheckInterval = 1440, // once daily
                    DayOfTheWeek = DaysOfTheWeek.Sunday,
                    Enabled = true,
                    RunAt = DateTime.MinValue,
                    WeeksInterval = 1
                },
                EngineType = EngineType.WebGrade,
                UpdateStatus = new UpdateStatus
                {
                    DownloadCompleted = false,
                    DownloadedBytes = 0,
                    IsUpdateCanceled = false,
                    LastServerEngineVersion = 0,
                    LastUpdated = DateTime.MinValue,
                    NextUpdate = DateTime.MinValue,
                    ShouldResume = false,
                    StatusMessage = StatusMessage.SettingTimer,
                    TotalDownloadSize = 0
                }
            };
            settings.Engines.Add(webGradeEngineData);
            // All three notification flags default to on.
            settings.NotifySuccessfulAppliedPatches = true;
            settings.NotifySuccessfulUpdatesForSecEngines = true;
            settings.NotifySuccessfulUpdatesForWebgrade = true;
            // Version of the settings layout written into new records.
            settings.Version = 1;
            return settings;
        }
    }
}
