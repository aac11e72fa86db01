/*
 * Runs the shared update flow for engine downloaders. DownloadUpdates calls the abstract steps in
 * a fixed order: set up parameters, compare versions, reset status, download, then record
 * completion. Subclasses supply those steps. The public fields hold the state all steps share, and
 * InitializeDownloaderParameters must set engineType and downloadParams before any path, archive
 * or version helper is used. UpdateDownloadParams loads the settings for a chosen patch type, and
 * falls back to C1 when the archive that a partial patch builds on is not in the download folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.AutoUpdate
{
    public abstract class AbstractEngineDownloader
    {

        /// <summary>
        /// Folder name and archive base name for engine files, so GetEngineArchiveName returns
        /// "eng.zip".
        /// </summary>
        public const string EngineFolderName = "eng";
        public const string DefinitionFolderName = "Bases";
        public IAutoUpdateSettingsManager AutoUpdateSettingsManager;
        public IAutoUpdateDownloadSettings DownloadSettings;
        public EngineType engineType;
        public LicensingController licensing;
        /// <summary>
        /// Settings for the current patch type. InitializeDownloaderParameters and
        /// UpdateDownloadParams replace the whole object, and differential downloads in subclasses
        /// change its PostData.Path and VersionFilename in place.
        /// </summary>
        public DownloadParameters downloadParams;
        public abstract void InitializeDownloaderParameters(EngineType engineType);
        public abstract bool IsNewVersionAvailable();
        public abstract void Download(EngineType engineType);

        public abstract void ResetUpdateStatus();

        public abstract void OnDownloadComplete();

        public void DeleteUpdatePatches(string patchPath)
        {
            File.Delete(patchPath);
        }
        public Downloader GetDownloader()
        {
            // Each call builds a new Downloader from the current settings manager, licensing and
            // engineType, so engineType must already be set.
            return new Downloader(AutoUpdateSettingsManager, licensing, engineType);
        }

        public string GetDefinitionArchiveName()
        {
            // The definition archive is named after UpdateName, so it depends on which patch
            // type's settings are loaded at the time.
            return string.Format("{0}{1}", downloadParams.UpdateName, ".zip");
        }

        public string GetEngineArchiveName()
        {
            return string.Format("{0}{1}", EngineFolderName, ".zip");
        }

        public bool IsEngineArchiveAvailable()
        {
            var fullArchivePath = Path.Combine(downloadParams.DownloadFolder, GetEngineArchiveName());
            return File.Exists(fullArchivePath);
        }

        public bool IsDefinitionArchiveAvailable()
        {
            var fullArchivePath = Path.Combine(downloadParams.DownloadFolder, GetDefinitionArchiveName());
            return File.Exists(fullArchivePath);
        }

        public string GetBaseEngineUpdatePath()
        {
            string engineFolder = downloadParams.DownloadFolder.Replace(Path.GetDirectoryName(downloadParams.DownloadFolder) + Path.DirectorySeparatorChar, "");
            string engineFileName = engineFolder + ".zip";
            return Path.Combine(downloadParams.DownloadFolder, engineFileName);
        }

        public T GetServerEngineVersionInfo<T>() 
        {
            // Server version info always uses the Revision settings, whatever patch type
            // downloadParams currently holds.
            var versionInfoParams = DownloadSettings.GetDownloadSettings(engineType, PatchType.Revision);
            T serverEngineVersionInfo = GetDownloader().GetServerEngineVersionInfo<T>(versionInfoParams, false);
            return serverEngineVersionInfo;
        }
        public T GetLocalEngineVersionInfo<T>() where T : new()
        {
            var versionInfoParams = DownloadSettings.GetDownloadSettings(engineType, PatchType.Revision);
            var localVersionInfoFile = Path.Combine(versionInfoParams.DownloadFolder, versionInfoParams.RevisionFilename);
            // If no local version file exists, a default-constructed T is returned, so a first run
            // is compared against default version values.
            if (File.Exists(localVersionInfoFile))
            {
                T localEngineVersionInfo = VersionInfoSettings.ReadVersionInfo<T>(Path.Combine(versionInfoParams.DownloadFolder, versionInfoParams.RevisionFilename), false);
                return localEngineVersionInfo;
            }
            else
            {
                return new T();
            }
        }

        public void UpdateDownloadParams(PatchType forPatchType)
        {

            // The archive checks read the downloadParams loaded before this call, because
            // downloadParams is only replaced on the last line.
            switch (forPatchType)
            {
                case PatchType.C2:
                    if(!IsDefinitionArchiveAvailable())
                    {
                        Log.Trace.TraceEvent(TraceEventType.Information, 0, "Definition archive was not found for patchtype {0}, full db will be downloaded", forPatchType);
                        // A C2 patch builds on the definition archive, so without that archive the
                        // settings for a full C1 download are loaded instead.
                        forPatchType = PatchType.C1;
                    }
                    break;
                case PatchType.C3:
                case PatchType.C4:
                    if (!IsEngineArchiveAvailable())
                    {
                        Log.Trace.TraceEvent(TraceEventType.Information, 0, "Engine archive was not found for patchtype {0}, full db will be downloaded", forPatchType);
                        // C3 and C4 patches build on the engine archive (eng.zip), so they fall
                        // back to C1 in the same way.
                        forPatchType = PatchType.C1;
                    }
                    break;
                default:
                    break;
            }
            downloadParams = DownloadSettings.GetDownloadSettings(engineType, forPatchType);
        }

        public void DownloadUpdates(EngineType engineType)
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "Initialize av update downloading for {0}", engineType);
            // The steps must run in this order: IsNewVersionAvailable and ResetUpdateStatus read
            // the version info that InitializeDownloaderParameters loads.
            InitializeDownloaderParameters(engineType);
            if (IsNewVersionAvailable())
            {
                ResetUpdateStatus();
                AutoUpdateSettingsManager.SetAutoUpdateStatusMessage(engineType, StatusMessage.Downloading);
                try
                {
                    Download(engineType);
                    // A cancel during Download leaves the status message alone and skips
                    // OnDownloadComplete, so the local version is not recorded.
                    if (!AutoUpdateSettingsManager.IsUpdateCanceledForEngine(engineType))
                    {
                        AutoUpdateSettingsManager.SetAutoUpdateStatusMessage(engineType, StatusMessage.ReadyToUpdate);
                        OnDownloadComplete();
                    }
                }
                catch (Exception e)
                {
                    Log.Trace.TraceInformation("Failed to download av updates: {0}", e);
                    // The exception is logged and rethrown, so OnDownloadComplete does not run
                    // after a failed download.
                    throw;
                }
            }
            else
            {
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "{0} is up-to-date", engineType);
                AutoUpdateSettingsManager.SetAutoUpdateStatusMessage(engineType, StatusMessage.AlreadyUpdated);
            }
        }
    }
}
