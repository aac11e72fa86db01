/*
 * Downloads antivirus updates whose version has three parts (C1, C2, C3) and picks how much to
 * fetch from how local and server parts differ. A C1 change or a rollback takes a full C1 package.
 * A C2 increase takes a definitions package (C2). A C3 increase takes either a C3 package or, when
 * the local C3 is new enough, an xdelta patch (C4) applied to the archived engine. The
 * full-package path unzips into SourceFolder and then PrepareEngineFiles rebuilds it through a
 * temp folder, leaving eng.zip and the definition archive in DownloadFolder for later patch-type
 * checks. The update status keeps the last server and local versions so that interrupted downloads
 * can resume.
 */
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.AutoUpdate.Antivirus
{
    using System;
    using System.Diagnostics;
    using System.IO;

    internal class INCAVEngineDownloader : AbstractEngineDownloader
    {
        /// <summary>
        /// Loaded from the Revision file in DownloadFolder. When that file is absent, this is a
        /// default INCAVVersionInfo.
        /// </summary>
        private INCAVVersionInfo localVersionInfo;

        private INCAVVersionInfo serverVersionInfo;

        public INCAVEngineDownloader(IAutoUpdateSettingsManager settingsManager, IAutoUpdateDownloadSettings downloadSettings,
                                      LicensingController licensing)
        {
            AutoUpdateSettingsManager = settingsManager;
            DownloadSettings = downloadSettings;
            this.licensing = licensing;
        }

        public override void InitializeDownloaderParameters(EngineType engineType)
        {
            // Revision settings are loaded first, so UpdateDownloadParams checks for archives in
            // the Revision DownloadFolder before it switches to patch-type settings.
            downloadParams = DownloadSettings.GetDownloadSettings(engineType, PatchType.Revision);
            this.engineType = engineType;
            localVersionInfo = GetLocalEngineVersionInfo<INCAVVersionInfo>();
            serverVersionInfo = GetServerEngineVersionInfo<INCAVVersionInfo>();
        }

        public override bool IsNewVersionAvailable()
        {
            // Any difference in C1, C2 or C3 counts as new, including a server part that is lower
            // than the local one.
            return serverVersionInfo.C1Version != localVersionInfo.C1Version || serverVersionInfo.C2Version != localVersionInfo.C2Version || serverVersionInfo.C3Version != localVersionInfo.C3Version;
        }

        public override void Download(EngineType engineType)
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "Initialize av update downloading for {0}", engineType);
            try
            {
                // The patch type must be chosen before UpdateDownloadParams, which loads the
                // settings for it and may fall back to C1 settings.
                PatchType forPatchType = DetermineUpdatePatchType();
                UpdateDownloadParams(forPatchType);
                if (forPatchType != PatchType.C4)
                {
                    // Resolves to the private Download(PatchType) overload, not this override.
                    Download(forPatchType);
                }
                else if (File.Exists(GetBaseEngineUpdatePath()))
                {
                    this.DownloadDifferentialUpdates();
                }

                if (!AutoUpdateSettingsManager.IsUpdateCanceledForEngine(engineType))
                {
                    AutoUpdateSettingsManager.SetAutoUpdateStatusMessage(engineType, StatusMessage.ReadyToUpdate);
                }
            }
            catch (Exception e)
            {
                Log.Trace.TraceInformation("Failed to download av updates: {0}", e);
                throw;
            }
        }

        public override void ResetUpdateStatus()
        {
            
            var status = AutoUpdateSettingsManager.GetAutoUpdateStatus(this.engineType);
            // ShouldResume is cleared only when the server versions differ from the ones last
            // recorded, so a partial download of the same server version may resume.
            if (!LocalSameAsServerVersion(status))
            {
                status.ShouldResume = false;
            }
            status.IsUpdateCanceled = false;
            status.DownloadCompleted = false;
            // Records the current server versions, so the next reset can tell whether the server
            // has moved on.
            status.LastServerC1Version = serverVersionInfo.C1Version;
            status.LastServerC2Version = this.serverVersionInfo.C2Version;
            status.LastServerC3Version = this.serverVersionInfo.C3Version;
            AutoUpdateSettingsManager.SetAutoUpdateStatus(this.engineType, status);
        }

        private bool LocalSameAsServerVersion(UpdateStatus updateStatus)
        {
            return updateStatus.LastServerC1Version == this.serverVersionInfo.C1Version
                   && updateStatus.LastServerC2Version == this.serverVersionInfo.C2Version
                   && updateStatus.LastServerC3Version == this.serverVersionInfo.C3Version;
        }

        public override void OnDownloadComplete()
        {
            var updateStatus = AutoUpdateSettingsManager.GetAutoUpdateStatus(this.engineType);
            // Stores the server versions as the local versions once a download finishes and is not
            // canceled.
            updateStatus.LastLocalC1Version = this.serverVersionInfo.C1Version;
            updateStatus.LastLocalC2Version = this.serverVersionInfo.C2Version;
            updateStatus.LastLocalC3Version = this.serverVersionInfo.C3Version;
            AutoUpdateSettingsManager.SetAutoUpdateStatus(this.engineType, updateStatus);
        }

        private void Download(PatchType updatePatchType)
        {
            Log.Trace.TraceEvent(
                TraceEventType.Information,
                0,
                "Starting av update for engine: {0} with patch type : {1}",
                engineType,
                updatePatchType);
            GetDownloader().Download(downloadParams);
            UpdateStatus updateStatus = AutoUpdateSettingsManager.GetAutoUpdateStatus(engineType);
            if (updateStatus.DownloadCompleted)
            {
                // Extracts the downloaded package from DownloadFolder into SourceFolder.
                UnZipper.UnzipFile(downloadParams.DownloadFolder, downloadParams.SourceFolder, downloadParams.VersionFilename, false);

                if (updatePatchType == PatchType.C1 || updatePatchType == PatchType.C3)
                {
                    // C1 and C3 packages get a second extraction inside SourceFolder.
                    UnZipper.UnZip(downloadParams.SourceFolder, downloadParams.VersionFilename, false);
                }

                PrepareEngineFiles(updatePatchType);
            }
        }

        private PatchType DetermineUpdatePatchType()
        {
            // Any C1 change, or a local C2 or C3 above the server's, means a full package. For
            // example, local (2,5,20) against server (2,4,30) gives C1.
            if (localVersionInfo.C1Version != serverVersionInfo.C1Version || localVersionInfo.C2Version > serverVersionInfo.C2Version
                || localVersionInfo.C3Version > serverVersionInfo.C3Version)
            {
                return PatchType.C1;
            }

            // For example, local (1,5,20) against server (1,6,30) gives C2.
            if (localVersionInfo.C1Version == serverVersionInfo.C1Version && localVersionInfo.C2Version < serverVersionInfo.C2Version)
            {
                return PatchType.C2;
            }

            // A local C3 older than the oldest patch base the server offers needs a C3 package.
            // For example, local C3 20 with Oldestc4Version 25 gives C3, and local C3 26 falls
            // through to C4.
            if (localVersionInfo.C1Version == serverVersionInfo.C1Version && localVersionInfo.C2Version == serverVersionInfo.C2Version && localVersionInfo.C3Version < serverVersionInfo.Oldestc4Version)
            {
                return PatchType.C3;
            }

            return PatchType.C4;
        }

        protected virtual void DownloadDifferentialUpdates()
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "Starting differential update for {0}", engineType);
            // The diff file name is formatted from the local and server C3 versions. It then
            // replaces the package name in the request path, and VersionFilename takes the new
            // name so the Downloader saves the patch under it.
            string diffFilename = string.Format(downloadParams.DiffFilenameFormat, localVersionInfo.C3Version, serverVersionInfo.C3Version);
            downloadParams.PostData.Path = downloadParams.PostData.Path.Replace(downloadParams.VersionFilename, diffFilename);

            downloadParams.VersionFilename = Path.GetFileName(downloadParams.PostData.Path);
            GetDownloader().Download(downloadParams);
            AutoUpdateSettingsManager.SetAutoUpdateStatusMessage(engineType, StatusMessage.ApplyingUpdates);
            UpdateStatus updateStatus = AutoUpdateSettingsManager.GetAutoUpdateStatus(engineType);
            if (updateStatus.DownloadCompleted)
            {
                // The patch is applied to the archive from GetBaseEngineUpdatePath and checked
                // against the server Md5. Only on success are the files extracted and the server
                // version written.
                if (this.ApplyUpdatePatch())
                {
                    try
                    {
                        var fullDefinitionFileName = downloadParams.VersionFilename;
                        UnZipper.UnZip(downloadParams.DownloadFolder, fullDefinitionFileName, false);
                        // Extracts the engine folder from the patched archive named by UpdateName
                        // in DownloadFolder.
                        UnZipper.UnzipFile(downloadParams.DownloadFolder, Path.Combine(downloadParams.DownloadFolder, downloadParams.UpdateName), EngineFolderName, false);
                        string versionPath = Path.Combine(downloadParams.DownloadFolder, downloadParams.RevisionFilename);
                        VersionInfoSettings.WriteVersionInfoToFile(serverVersionInfo, versionPath);

                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
                else
                {
                    this.DeleteUpdatePatches(Path.Combine(downloadParams.DownloadFolder, diffFilename));
                    // The patch file is deleted before the exception, so a failed patch is not
                    // left for the next try.
                    throw new Exception("Failed to apply the differential update");
                }
            }
            // Runs when the download did not complete and after a successful apply, so the patch
            // file does not stay in DownloadFolder.
            this.DeleteUpdatePatches(Path.Combine(downloadParams.DownloadFolder, diffFilename));
        }

        private bool ApplyUpdatePatch()
        {
            var differentialSettings = new DifferentialUpdateExtractorSettings
                                           {
                                               BaseEngineUpdatePath = GetBaseEngineUpdatePath(),
                                               PatchFilePath = Path.Combine(downloadParams.DownloadFolder, downloadParams.VersionFilename),
                                               ServerEngineVersionInfoMd5 = serverVersionInfo.Md5
                                           };
            return DifferentialUpdateExtractor.ApplyUpdatePatches(DifferentialUpdateMethod.xdelta, differentialSettings);
        }

        private void PrepareEngineFiles(PatchType forPatchType)
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "PrepareEngineFiles : prepare engine base and definition files before extension load");

            // Engine and definition files are rebuilt in a sibling temp folder, which is then
            // moved over SourceFolder.
            string sourceTempFolder = string.Format("{0}{1}", downloadParams.SourceFolder, "_temp");
            string definitionArchiveName = string.Format("{0}{1}", downloadParams.UpdateName, ".zip");
            string definitionFolder = Path.Combine(downloadParams.SourceFolder, downloadParams.UpdateName);
            string engineFolder = Path.Combine(downloadParams.SourceFolder, EngineFolderName);
            string versionPath = Path.Combine(downloadParams.SourceFolder, downloadParams.RevisionFilename);

            FileManager.CreateDirectory(sourceTempFolder);

            // When the package held a definitions folder, its archive is copied into
            // DownloadFolder, where IsDefinitionArchiveAvailable looks for it on later C2 updates.
            if (Directory.Exists(definitionFolder))
            {
                FileManager.CopyFile(definitionFolder + ".zip", Path.Combine(downloadParams.DownloadFolder, definitionArchiveName));
            }

            if (Directory.Exists(engineFolder))
            {
                // The extracted engine folder is zipped back into DownloadFolder, where
                // IsEngineArchiveAvailable looks for eng.zip on later C3 and C4 updates.
                UnZipper.ZipIt(engineFolder, downloadParams.DownloadFolder, EngineFolderName);
            }

            // Both archives are then extracted from DownloadFolder into the temp folder, so the
            // temp folder holds engine and definitions even when the package held only one of
            // them.
            UnZipper.UnzipFile(downloadParams.DownloadFolder, sourceTempFolder, EngineFolderName, false);
            UnZipper.UnzipFile(downloadParams.DownloadFolder, sourceTempFolder, downloadParams.UpdateName, false);

            // The package's revision file is copied into DownloadFolder, where
            // GetLocalEngineVersionInfo reads the local version.
            FileManager.CopyFile(versionPath, Path.Combine(downloadParams.DownloadFolder, downloadParams.RevisionFilename));
            FileManager.MoveDirectory(sourceTempFolder, downloadParams.SourceFolder);

            if (forPatchType != PatchType.C4)
            {
                // Every patch type except C4 deletes the downloaded package, keeping only the
                // rebuilt archives.
                FileManager.DeleteFiles(new System.Collections.Generic.List<string> { Path.Combine(downloadParams.DownloadFolder, downloadParams.VersionFilename) });
            }

        }
    }
}
