/*
 * Wraps each auto-update operation in its own short-lived AutoUpdateServiceClient: a public method
 * creates the client, opens it, makes one remote call, closes it and returns, while any exception
 * aborts the client and is rethrown unchanged. No state is kept between calls, so the methods can
 * be called in any order. Engine types, days of the week and status messages are mapped between
 * the UI model types and the service's own types by AutoUpdateServiceConverter. GetEngineVersion
 * chooses which remote field stands for an engine's local version. SetAutoUpdateSettings
 * multiplies CheckInterval by 60 on the way out, and GetAutoUpdateEngineData divides it by 60 on
 * the way back.
 */
using LANDETRO.WebMonitor.UI.Services.AutoUpdate;
using LANDETRO.WebMonitor.UI.Services.Converters;
using LANDETRO.WebMonitor.UI.Services.Models;
using System;
using EngineData = LANDETRO.WebMonitor.UI.Services.Models.EngineData;
using EngineSettings = LANDETRO.WebMonitor.UI.Services.Models.EngineSettings;
using EngineType = LANDETRO.WebMonitor.UI.Services.Models.EngineType;
using UpdateStatus = LANDETRO.WebMonitor.UI.Services.Models.UpdateStatus;

namespace LANDETRO.WebMonitor.UI.Services
{
    /// <summary>
    /// Has no fields, so an instance carries nothing from one call to the next.
    /// </summary>
    public class AutoUpdateService
    {
        /// <summary>
        /// Passes the flag to the service and returns the service's boolean reply as is. Close sits
        /// inside the try, so a failure while closing also ends in Abort and the exception still
        /// reaches the caller.
        /// </summary>
        public bool SetNotifySuccessfulAppliedPatches(bool state)
        {
            AutoUpdateServiceClient autoUpdateServiceClient = new AutoUpdateServiceClient();

            try
            {
                autoUpdateServiceClient.Open();

                bool boolean = autoUpdateServiceClient.SetNotifySuccessfulAppliedPatches(state);

                autoUpdateServiceClient.Close();

                return boolean;
            }
            catch(Exception ex)
            {
                // Abort tears the client down without the orderly Close that either failed or was
                // never reached. The bare throw keeps the original exception and stack trace.
                autoUpdateServiceClient.Abort();

                throw;
            }
        }

        /// <summary>
        /// Reads the same setting that SetNotifySuccessfulAppliedPatches writes, using the same
        /// open, call and close sequence.
        /// </summary>
        public bool GetNotifySuccessfulAppliedPatches()
        {
            AutoUpdateServiceClient autoUpdateServiceClient = new AutoUpdateServiceClient();

            try
            {
                autoUpdateServiceClient.Open();

                bool boolean = autoUpdateServiceClient.GetNotifySuccessfulAppliedPatches();

                autoUpdateServiceClient.Close();

                return boolean;
            }
            catch(Exception ex)
            {
                autoUpdateServiceClient.Abort();

                throw;
            }
        }

        /// <summary>
        /// Follows the same pattern: enabled is passed through and the service's boolean result is
        /// returned untouched.
        /// </summary>
        public bool SetNotifySuccessfulUpdatesForSecEngines(bool enabled)
        {
            AutoUpdateServiceClient autoUpdateServiceClient = new AutoUpdateServiceClient();

            try
            {
                autoUpdateServiceClient.Open();

                bool boolean = autoUpdateServiceClient.SetNotifySuccessfulUpdatesForSecEngines(enabled);

                autoUpdateServiceClient.Close();

                return boolean;
            }
            catch(Exception ex)
            {
                autoUpdateServiceClient.Abort();

                throw;
            }
        }

        public bool GetNotifySuccessfulUpdatesForSecEngines()
        {
            AutoUpdateServiceClient autoUpdateServiceClient = new AutoUpdateServiceClient();

            try
            {
                autoUpdateServiceClient.Open();

                bool boolean = autoUpdateServiceClient.GetNotifySuccessfulUpdatesForSecEngines();

                autoUpdateServiceClient.Close();

                return boolean;
            }
            catch(Exception ex)
            {
                autoUpdateServiceClient.Abort();

                throw;
            }
        }

        /// <summary>
        /// Read counterpart of SetNotifySuccessfulUpdatesForWebgrade below.
        /// </summary>
        public bool GetNotifySuccessfulUpdatesForWebgrade()
        {
            AutoUpdateServiceClient autoUpdateServiceClient = new AutoUpdateServiceClient();

            try
            {
                autoUpdateServiceClient.Open();

                bool boolean = autoUpdateServiceClient.GetNotifySuccessfulUpdatesForWebgrade();

                autoUpdateServiceClient.Close();

                return boolean;
            }
            catch(Exception ex)
            {
                autoUpdateServiceClient.Abort();

                throw;
            }
        }

        public bool SetNotifySuccessfulUpdatesForWebgrade(bool enabled)
        {
            AutoUpdateServiceClient autoUpdateServiceClient = new AutoUpdateServiceClient();

            try
            {
                autoUpdateServiceClient.Open();

                bool boolean = autoUpdateServiceClient.SetNotifySuccessfulUpdatesForWebgrade(enabled);

                autoUpdateServiceClient.Close();

                return boolean;
            }
            catch(Exception ex)
            {
                autoUpdateServiceClient.Abort();

                throw;
            }
        }

        /// <summary>
        /// The model EngineType is converted to the service enum before the call. Nothing is
        /// returned, so the only sign of failure is an exception.
        /// </summary>
        public void StartUpdateForEngine(EngineType engineType)
        {
            AutoUpdateServiceClient autoUpdateServiceClient = new AutoUpdateServiceClient();

            try
            {
                autoUpdateServiceClient.Open();
                autoUpdateServiceClient.StartUpdateForEngine(AutoUpdateServiceConverter.ToEngineType(engineType));
                autoUpdateServiceClient.Close();

            }
            catch(Exception ex)
            {
                autoUpdateServiceClient.Abort();

                throw;
            }
        }

        /// <summary>
        /// Mirrors StartUpdateForEngine but calls the cancel operation. IsUpdateCanceled in
        /// GetUpdateStatusForEngine exposes the service's cancel flag.
        /// </summary>
        public void CancelUpdateForEngine(EngineType engineType)
        {
            AutoUpdateServiceClient autoUpdateServiceClient = new AutoUpdateServiceClient();

            try
            {
                autoUpdateServiceClient.Open();
                autoUpdateServiceClient.CancelUpdateForEngine(AutoUpdateServiceConverter.ToEngineType(engineType));
                autoUpdateServiceClient.Close();

            }
            catch(Exception ex)
            {
                autoUpdateServiceClient.Abort();

                throw;
            }
        }

        /// <summary>
        /// Builds the model UpdateStatus while the client is still open. LastUpdated and NextUpdate
        /// are not set here, whereas GetAutoUpdateEngineData fills them.
        /// </summary>
        public UpdateStatus GetUpdateStatusForEngine(EngineType engineType)
        {
            AutoUpdateServiceClient autoUpdateServiceClient = new AutoUpdateServiceClient();

            try
            {
                autoUpdateServiceClient.Open();

                // AutoUpdateServiceConverter.ToEngineType maps the model enum to the service enum
                // here; GetAutoUpdateEngineData also uses it the other way round.
                var engineStatus = autoUpdateServiceClient.GetUpdateStatus(AutoUpdateServiceConverter.ToEngineType(engineType));

                UpdateStatus updateStatus = new UpdateStatus
                {
                    DownloadCompleted = engineStatus.DownloadCompleted,
                    DownloadedBytes = engineStatus.DownloadedBytes,
                    TotalDownloadSize = engineStatus.TotalDownloadSize,
                    IsUpdateCanceled = engineStatus.IsUpdateCanceled,
                    ShouldResume = engineStatus.ShouldResume,
                    LastLocalEngineVersion = GetEngineVersion(engineStatus,engineType),
                    Status = AutoUpdateServiceConverter.ToStatusMessage(engineStatus.StatusMessage)
                };

                // Close comes after the mapping, so an exception thrown in GetEngineVersion or
                // ToStatusMessage also goes through Abort.
                autoUpdateServiceClient.Close();

                return updateStatus;

            }
            catch(Exception ex)
            {
                autoUpdateServiceClient.Abort();

                throw;
            }
        }
        
        /// <summary>
        /// Picks the version field by engine type. For the two types IsINCAV2Engine accepts,
        /// LastLocalC3Version is reported as LastLocalEngineVersion; every other type reports its
        /// own LastLocalEngineVersion.
        /// </summary>
        private long GetEngineVersion(AutoUpdate.UpdateStatus engineStatus, EngineType engineType)
        {
            return IsINCAV2Engine(engineType) ? engineStatus.LastLocalC3Version : engineStatus.LastLocalEngineVersion;
        }

        /// <summary>
        /// True for exactly two EngineType values. Any further engine that should report through
        /// the C3 field has to be added here.
        /// </summary>
        private bool IsINCAV2Engine(EngineType engineType)
        {
            return engineType == EngineType.Kaspersky || engineType == EngineType.BitDefender;
        }

        /// <summary>
        /// Reads one engine's schedule. The converter turns the service's DayOfTheWeek into the
        /// model DayOfWeek, and the remaining fields are copied as received.
        /// </summary>
        public EngineSettings GetAutoUpdateSettings(EngineType engineType)
        {
            AutoUpdateServiceClient autoUpdateServiceClient = new AutoUpdateServiceClient();

            try
            {
                autoUpdateServiceClient.Open();

                var engineSettings = autoUpdateServiceClient.GetAutoUpdateSettings(AutoUpdateServiceConverter.ToEngineType(engineType));

                EngineSettings serviceClientEngineSettings = new EngineSettings()
                {
                    Enabled = engineSettings.Enabled,
                    CheckInterval = engineSettings.CheckInterval,
                    DayOfWeek = AutoUpdateServiceConverter.ToDayOfWeek(engineSettings.DayOfTheWeek),
                    RunAt = engineSettings.RunAt,
                    WeeksInterval = engineSettings.WeeksInterval
                };

                autoUpdateServiceClient.Close();

                return serviceClientEngineSettings;
            }
            catch(Exception ex)
            {
                autoUpdateServiceClient.Abort();

                throw;
            }
        }

        /// <summary>
        /// Writes a new schedule for one engine and returns the service's boolean result.
        /// </summary>
        public bool SetAutoUpdateSettings(EngineType engineType, LANDETRO.WebMonitor.UI.Services.Models.EngineSettings newSettings)
        {
            AutoUpdateServiceClient autoUpdateServiceClient = new AutoUpdateServiceClient();

            try
            {
                autoUpdateServiceClient.Open();

                // CheckInterval is multiplied by 60 on the way out, so a model value of 15 is sent
                // as 900. A null newSettings throws here inside the try, which leads to Abort and
                // a rethrow.
                var result = autoUpdateServiceClient.SetAutoUpdateSettings(AutoUpdateServiceConverter.ToEngineType(engineType),
                    new AutoUpdate.EngineSettings()
                    {
                        CheckInterval = (newSettings.CheckInterval * 60),
                        Enabled = newSettings.Enabled,
                        DayOfTheWeek = AutoUpdateServiceConverter.ToDayOfTheWeek(newSettings.DayOfWeek),
                        RunAt = newSettings.RunAt,
                        WeeksInterval = newSettings.WeeksInterval
                    });

                autoUpdateServiceClient.Close();

                return result;
            }
            catch(Exception ex)
            {
                autoUpdateServiceClient.Abort();

                throw;
            }
        }

        /// <summary>
        /// Fetches the settings and the status for one engine in a single remote call and maps both
        /// into a model EngineData.
        /// </summary>
        public EngineData GetAutoUpdateEngineData(EngineType engineType)
        {
            AutoUpdateServiceClient autoUpdateServiceClient = new AutoUpdateServiceClient();
            
            try
            {
                autoUpdateServiceClient.Open();

                var autoUpdateEngineData = autoUpdateServiceClient.GetAutoUpdateEngineData(AutoUpdateServiceConverter.ToEngineType(engineType));

                // EngineType is converted back from the reply rather than copied from the
                // argument. CheckInterval is divided by 60, so a stored 900 becomes 15. The
                // version again goes through GetEngineVersion. A null EngineSettings or
                // UpdateStatus in the reply throws here, and the catch turns that into Abort plus
                // a rethrow.
                EngineData engineData = new EngineData()
                {
                    EngineType = AutoUpdateServiceConverter.ToEngineType(autoUpdateEngineData.EngineType),
                    EngineSettings = new LANDETRO.WebMonitor.UI.Services.Models.EngineSettings()
                    {
                        CheckInterval = (autoUpdateEngineData.EngineSettings.CheckInterval / 60),
                        Enabled = autoUpdateEngineData.EngineSettings.Enabled,
                        DayOfWeek = AutoUpdateServiceConverter.ToDayOfWeek(autoUpdateEngineData.EngineSettings.DayOfTheWeek),
                        RunAt = autoUpdateEngineData.EngineSettings.RunAt,
                        WeeksInterval = autoUpdateEngineData.EngineSettings.WeeksInterval
                    },
                    UpdateStatus = new UpdateStatus()
                    {
                        DownloadCompleted = autoUpdateEngineData.UpdateStatus.DownloadCompleted,
                        IsUpdateCanceled = autoUpdateEngineData.UpdateStatus.IsUpdateCanceled,
                        DownloadedBytes = autoUpdateEngineData.UpdateStatus.DownloadedBytes,
                        LastLocalEngineVersion = GetEngineVersion(autoUpdateEngineData.UpdateStatus,engineType),
                        LastUpdated = autoUpdateEngineData.UpdateStatus.LastUpdated,
                        NextUpdate = autoUpdateEngineData.UpdateStatus.NextUpdate,
                        ShouldResume = autoUpdateEngineData.UpdateStatus.ShouldResume,
                        Status = AutoUpdateServiceConverter.ToStatusMessage(autoUpdateEngineData.UpdateStatus.StatusMessage),
                        TotalDownloadSize = autoUpdateEngineData.UpdateStatus.TotalDownloadSize

                    }
                };

                autoUpdateServiceClient.Close();

                return engineData;
            }
            catch(Exception ex)
            {
                autoUpdateServiceClient.Abort();

                throw;
            }
        }
    }
}
