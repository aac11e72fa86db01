/*
 * Per-engine auto-update state: settings, status, status message, last and next update times,
 * download progress, completion and resume flags, cancellation state and a list of failed download
 * files, each keyed by EngineType. Three global bool toggles sit beside them, and they choose
 * whether to notify after successful engine, web grade and patch updates. Only the settings and
 * status setters return a bool result. SaveAutoUpdateSettings is a separate, parameterless call.
 */
using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface IAutoUpdateSettingsManager
    {
        bool NotifySuccessfulUpdatesForSecEngines { get; set; }
        bool NotifySuccessfulUpdatesForWebgrade { get; set; }
        bool NotifySuccessfulAppliedPatches { get; set; }
        /// <summary>
        /// Pairs with AddFailedDownloadFile and ClearFailedDownloadFiles, which take the same
        /// engine key and work on the same per-engine file names.
        /// </summary>
        List<string> GetFailedDownloadFiles(EngineType engineType);
        void ClearFailedDownloadFiles(EngineType engineType);
        void AddFailedDownloadFile(EngineType engineType, string failedDownloadFile);
        
        EngineSettings GetAutoUpdateSettings(EngineType engineType);

        bool SetAutoUpdateSettings(EngineType engineType, EngineSettings settings);
        
        UpdateStatus GetAutoUpdateStatus(EngineType engineType);

        bool SetAutoUpdateStatus(EngineType engineType, UpdateStatus updateStatus);
        
        AutoUpdateEngineData GetAutoUpdateEngineData(EngineType engineType);

        bool IsUpdateCanceledForEngine(EngineType engineType);

        StatusMessage GetAutoUpdateStatusMessage(EngineType engineType);

        void SetAutoUpdateStatusMessage(EngineType engineType, StatusMessage statusMessage);

        void SetAutoUpdateLastUpdated(EngineType engineType, DateTime lastUpdated);

        void SetAutoUpdateNextUpdate(EngineType engineType, DateTime nextUpdate);

        /// <summary>
        /// Downloaded and total sizes are both long byte counts, so progress is their ratio; for
        /// example, 25 of 100 bytes is 25 percent.
        /// </summary>
        void SetAutoUpdateDownloadedBytes(EngineType engineType, long bytes);

        void SetAutoUpdateTotalDownloadSize(EngineType engineType, long bytes);

        void SetAutoUpdateDownloadCompleted(EngineType engineType, bool state);
        
        void SetAutoUpdateShouldResume(EngineType engineType, bool state);

        void SaveAutoUpdateSettings();

    }
}
