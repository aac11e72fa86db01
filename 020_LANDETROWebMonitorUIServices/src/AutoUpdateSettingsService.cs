/*
 * Reads and writes per-engine auto-update settings by calling two WCF service clients and merging
 * their answers into one EngineData model. GetAutoUpdateSettings opens the settings client,
 * fetches the engine's settings and closes it, then opens the engine status client for three
 * status strings and closes that, so the two connections are used one after the other.
 * SetAutoUpdateSettings sends the model's three settings back through the settings client and
 * returns the service's boolean answer. The converter classes translate engine types for each
 * service. On any exception the clients are aborted and the exception is rethrown unchanged.
 */
using System;
using System.ServiceModel;
using LANDETRO.WebMonitor.UI.Services.AutoUpdateSettings;
using LANDETRO.WebMonitor.UI.Services.Converters;
using LANDETRO.WebMonitor.UI.Services.EngineStatus;
using LANDETRO.WebMonitor.UI.Services.Models;
using EngineData = LANDETRO.WebMonitor.UI.Services.Models.EngineData;
using EngineType = LANDETRO.WebMonitor.UI.Services.Models.EngineType;

namespace LANDETRO.WebMonitor.UI.Services
{
    public class AutoUpdateSettingsService
    {
        public EngineData GetAutoUpdateSettings(EngineType engineType)
        {
            /// From the AutoUpdateSettingsService we get:
            /// - Enabled
            /// - CheckInterval
            /// - NotifySuccessfullUpdates
            ///
            /// From the EngineStatusService we get:
            /// - GeneralStatus
            /// - LicenseStatus
            /// - UpdateStatus

            var autoUpdateSettingsService = new AutoUpdateSettingsServiceClient();
            // Both clients are created before the try block, so the catch can abort either one,
            // whichever call failed.
            var engineStatusService = new EngineStatusServiceClient();

            try
            {
                /// Let's get the AutoUpdateSettings

                autoUpdateSettingsService.Open();

                // The model engine type must be one the converter maps. An unmapped value throws
                // ArgumentOutOfRangeException here, before any status call is made, and the catch
                // then aborts both clients.
                EngineAutoUpdateSettings engineAutoUpdateSettings =
                    autoUpdateSettingsService.GetAutoUpdateSettings(
                        AutoUpdateSettingsServiceConverter.ToEngineType(engineType));

                autoUpdateSettingsService.Close();


                /// Now let's get the engine statuses

                engineStatusService.Open();

                // The general and license strings come from the same service call, told apart only
                // by the licenseStatus flag passed to the converter. The update status uses a
                // different method and a different converter.
                string generalStatus =
                            engineStatusService.GetEngineStatusString(AutoUpdateSettingsServiceConverter.ToEngineStatusType(engineType));

                string licensesStatus =
                            engineStatusService.GetEngineStatusString(AutoUpdateSettingsServiceConverter.ToEngineStatusType(engineType, licenseStatus: true));

                string updateStatus =
                            engineStatusService.GetEngineUpdateStatus(EngineStatusServiceConverter.ToEngineType(engineType));

                engineStatusService.Close();


                return
                    new EngineData
                    {
                        EngineType = engineType,

                        /// AutoUpdateSettingsService
                        Enabled = engineAutoUpdateSettings.Enabled,
                        CheckInterval = engineAutoUpdateSettings.CheckInterval,
                        NotifySuccessfullUpdates = engineAutoUpdateSettings.NotifySuccessfullUpdates,

                        /// EngineStatusService
                        GeneralStatus = generalStatus,
                        LicenseStatus = licensesStatus,
                        UpdateStatus = updateStatus
                    };
            }
            catch (Exception)
            {
                // Abort rather than Close is used here because in WCF, Close on a faulted channel
                // can itself throw and hide the original exception, while Abort just tears the
                // channel down.
                autoUpdateSettingsService.Abort();
                engineStatusService.Abort();

                throw;
            }
        }

        public bool SetAutoUpdateSettings(EngineData engineData)
        {
            var autoUpdateSettingsService = new AutoUpdateSettingsServiceClient();

            try
            {
                autoUpdateSettingsService.Open();

                var canCommit =
                    autoUpdateSettingsService.SetAutoUpdateSettings(
                        AutoUpdateSettingsServiceConverter.ToEngineType(engineData.EngineType),
                        new EngineAutoUpdateSettings
                        {
                            CheckInterval = engineData.CheckInterval,
                            Enabled = engineData.Enabled,
                            NotifySuccessfullUpdates = engineData.NotifySuccessfullUpdates
                        });

                autoUpdateSettingsService.Close();

                return canCommit;
            }
            catch (Exception)
            {
                autoUpdateSettingsService.Abort();
                throw;
            }
        }
    }
}
