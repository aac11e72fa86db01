/*
 * Runs the update flow for engines that have one integer version. After loading local and server
 * version info from the Default and Revision settings, Download chooses between an xdelta patch
 * from the local version to the server version and a full package. A patch is used only when the
 * local version is above the server's Oldestpatch and the base archive from
 * GetBaseEngineUpdatePath is present. A full package is unzipped and checked by Md5, and a patch
 * is applied and checked by the extractor before the server version is written to the local
 * revision file. The protected virtual steps let AntiPhDownloader swap in its own diff,
 * full-download and version handling.
 */
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.AutoUpdate
{
    using System;
    using System.Diagnostics;
    using System.IO;

    using BeldaTia.Common;

    internal class EngineDownloader : AbstractEngineDownloader
    {

        protected VersionInfo localVersionInfo;

        protected VersionInfo serverVersionInfo;

        public EngineDownloader(IAutoUpdateSettingsManager settingsManager, IAutoUpdateDownloadSettings downloadSettings, LicensingController licensing)
        {
            this.AutoUpdateSettingsManager = settingsManager;
            this.DownloadSettings = downloadSettings;
            this.licensing = licensing;
        }

        public override bool IsNewVersionAvailable()
        {
            // A local Version of 0 always counts as outdated. For example, local 10 against server
            // 10 gives false, and local 0 against server 0 gives true.
            if (localVersionInfo.Version != 0 && localVersionInfo.Version >= serverVersionInfo.Version)
            {
                return false;
            }
            return true;
        }

        public override void Download(EngineType engineType)
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "Initialize update downloading for {0}", engineType);
            try
            {
                if (this.IsDifferentialUpdateRequired())
                {
                    // Without the base archive that the patch applies to, a full download is done
                    // even when a patch would be possible.
                    if (File.Exists(GetBaseEngineUpdatePath()))
                    {
                        this.ApplyDifferentialUpdates();
                    }
                    else
                    {
                        DownloadFullDb();
                    }
                }
                else
                {
                    this.DownloadFullDb();
                }
                // ReadyToUpdate is set only when the update was not canceled during the download.
                if (!this.AutoUpdateSettingsManager.IsUpdateCanceledForEngine(engineType))
                {
                    this.AutoUpdateSettingsManager.SetAutoUpdateStatusMessage(engineType, StatusMessage.ReadyToUpdate);
                }
            }
            catch (Exception e)
            {
                Log.Trace.TraceInformation("Failed to download updates: {0}", e);
                throw;
            }
        }

        public override void InitializeDownloaderParameters(EngineType engineType)
        {
            // Uses Default settings, while version info comes from the Revision settings inside
            // the Get*EngineVersionInfo helpers.
            this.downloadParams = this.DownloadSettings.GetDownloadSettings(engineType, PatchType.Default);
            this.engineType = engineType;
            // The virtual helpers are called here so that subclasses can change how version info
            // is read.
            this.localVersionInfo = this.GetLocalEngineVersionInfo();
            this.serverVersionInfo = this.GetServerEngineVersionInfo();
        }

        protected virtual bool IsDifferentialUpdateRequired()
        {
            if (engineType == EngineType.BitDefender)
            {
                Log.Trace.TraceEvent(
                    TraceEventType.Verbose,
                    0,
                    "Is differential update required, local version info version {0} and server version oldestpatch {1}",
                    localVersionInfo.Version,
                    serverVersionInfo.Oldestpatch);
            }
            // The server can patch only from versions above Oldestpatch. For example, local 12
            // with Oldestpatch 10 uses a patch, and local 10 does not.
            return localVersionInfo.Version > serverVersionInfo.Oldestpatch;
        }

        protected virtual void DownloadFullDb()
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "Starting full update for {0}", this.engineType);
            this.GetDownloader().Download(this.downloadParams);
            UpdateStatus updateStatus = this.AutoUpdateSettingsManager.GetAutoUpdateStatus(this.engineType);
            if (updateStatus.DownloadCompleted)
            {
                // The archive is unzipped with its third argument true, and the revision file is
                // then read from DownloadFolder to get the expected Md5.
                UnZipper.UnZip(downloadParams.DownloadFolder, this.downloadParams.VersionFilename, true);
                string revisionPath = Path.Combine(this.downloadParams.DownloadFolder, this.downloadParams.RevisionFilename);
                VersionInfo versionInfo = VersionInfoSettings.ReadVersionInfo<VersionInfo>(revisionPath, false);
                // The checked archive name is the text before the first underscore in
                // VersionFilename, plus ".zip". For example, "defs_full.zip" gives "defs.zip".
                string archivePath = Path.Combine(this.downloadParams.DownloadFolder, this.downloadParams.VersionFilename.Split('_')[0] + ".zip");
                bool verifyArchiveMd5 = FileManager.CheckMD5(versionInfo.Md5, archivePath);
                if (!verifyArchiveMd5)
                {
                    // The package's version file must not stay as the local version, or the next
                    // try finds the engine up to date.
                    File.Delete(revisionPath);
                    throw new Exception("The dowloaded archive is corrupted");
                }
            }
        }

        protected virtual void ApplyDifferentialUpdates()
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "Starting differential update for {0}", this.engineType);
            // The diff name is formatted from the local and server versions. It then replaces the
            // full package name in the request path, and VersionFilename takes the diff name so
            // the Downloader saves the patch under it.
            string diffFilename = string.Format(this.downloadParams.DiffFilenameFormat, localVersionInfo.Version, serverVersionInfo.Version);
            this.downloadParams.PostData.Path = this.downloadParams.PostData.Path.Replace(this.downloadParams.VersionFilename, diffFilename);
            // The full package name is kept here, because after the patch is applied the full
            // archive with that name is unzipped.
            var fullDefinitionFileName = this.downloadParams.VersionFilename;
            this.downloadParams.VersionFilename = Path.GetFileName(this.downloadParams.PostData.Path);
            this.GetDownloader().Download(this.downloadParams);
            this.AutoUpdateSettingsManager.SetAutoUpdateStatusMessage(this.engineType, StatusMessage.ApplyingUpdates);
            UpdateStatus updateStatus = this.AutoUpdateSettingsManager.GetAutoUpdateStatus(this.engineType);
            if (updateStatus.DownloadCompleted)
            {
                if (this.ApplyUpdatePatch())
                {
                    try
                    {
                        UnZipper.UnZip(this.downloadParams.DownloadFolder, fullDefinitionFileName, false);
                        // The server version is written to the local revision file only after the
                        // patch is applied and the archive is unzipped.
                        VersionInfoSettings.WriteVersionInfoToFile(this.serverVersionInfo, Path.Combine(this.downloadParams.DownloadFolder, this.downloadParams.RevisionFilename));

                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
                else
                {
                    this.DeleteUpdatePatches(Path.Combine(this.downloadParams.DownloadFolder, diffFilename));
                    // The patch file is deleted before the exception, so a failed patch is not
                    // used on the next try.
                    throw new Exception("Failed to apply the differential update");
                }
            }
            // Runs after a successful apply and when the download did not complete, so the patch
            // file does not stay in DownloadFolder.
            this.DeleteUpdatePatches(Path.Combine(this.downloadParams.DownloadFolder, diffFilename));

        }

        protected virtual VersionInfo GetServerEngineVersionInfo()
        {
            return base.GetServerEngineVersionInfo<VersionInfo>();
        }

        protected virtual VersionInfo GetLocalEngineVersionInfo()
        {
            return base.GetLocalEngineVersionInfo<VersionInfo>();
        }
        public override void ResetUpdateStatus()
        {

            var status = AutoUpdateSettingsManager.GetAutoUpdateStatus(this.engineType);
            // ShouldResume is cleared only when the server version differs from the one last
            // recorded, so a partial download of the same version may resume.
            if (status.LastServerEngineVersion != this.serverVersionInfo.Version)
            {
                status.ShouldResume = false;
            }
            status.IsUpdateCanceled = false;
            status.DownloadCompleted = false;
            status.LastServerEngineVersion = this.serverVersionInfo.Version;
            AutoUpdateSettingsManager.SetAutoUpdateStatus(this.engineType, status);
        }

        private bool ApplyUpdatePatch()
        {
            var differentialSettings = new DifferentialUpdateExtractorSettings
                                           {
                                               BaseEngineUpdatePath = GetBaseEngineUpdatePath(),
                                               PatchFilePath = Path.Combine(downloadParams.DownloadFolder, downloadParams.VersionFilename),
                                               ServerEngineVersionInfoMd5 = this.serverVersionInfo.Md5
                                           };
            // Patches the archive from GetBaseEngineUpdatePath with the downloaded diff and checks
            // the result against the server Md5. It returns false when that fails.
            return DifferentialUpdateExtractor.ApplyUpdatePatches(DifferentialUpdateMethod.xdelta, differentialSettings);
        }

        public override void OnDownloadComplete()
        {
            var updateStatus = AutoUpdateSettingsManager.GetAutoUpdateStatus(this.engineType);
            // Records the server version as the local version after a download that was not
            // canceled.
            updateStatus.LastLocalEngineVersion = this.serverVersionInfo.Version;
            AutoUpdateSettingsManager.SetAutoUpdateStatus(this.engineType, updateStatus);
        }
    }
}
