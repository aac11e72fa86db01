/*
 * Updates the patch manager when the server advertises a newer version than the one recorded in
 * the local patches history. It downloads the archive through Downloader, verifies its MD5 against
 * the server checksum, and unzips it into the patch manager folder under the download folder. Only
 * after that does it save the new settings to the history, so a failed run compares against the
 * old version next time.
 */
using System;
using System.IO;
using System.Diagnostics;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;
using BeldaTia.AutoUpdate.Properties;

namespace BeldaTia.AutoUpdate
{
    class PatchManagerDownloader
    {
        private DownloadParameters downloadParams;
        private PatchManagerSettings serverPatchManagerSettings;

        private PatchesHistoryData patchesHistoryData;

        public PatchManagerDownloader(DownloadParameters downloadParams, PatchManagerSettings serverPatchManagerSettings)
        {
            this.downloadParams = downloadParams;
            this.serverPatchManagerSettings = serverPatchManagerSettings;
            // History is loaded from the download folder when the object is constructed, so the
            // version comparison uses what was saved there at that point.
            this.patchesHistoryData = new PatchesHistoryData(this.downloadParams.DownloadFolder);
        }

		/// <summary>
		/// Returns false only when an exception occurs; it returns true when no update is needed,
		/// when the update installed, and also when the download did not report completion.
		/// </summary>
		public bool DownloadPatchManagerUpdate(IAutoUpdateSettingsManager autoUpdateSettingsManager, LicensingController licensing)
        {
            if (ShouldDownloadPatchManager())
            {
                try
                {
                    DownloadFile(autoUpdateSettingsManager, licensing);

                    UpdateStatus status = autoUpdateSettingsManager.GetAutoUpdateStatus(EngineType.Patch);
                    if (status.DownloadCompleted)
                    {
                        // The checksum is a Base64 MD5 string compared case-insensitively with the
                        // hash of the archive just downloaded.
                        bool isArchiveValid = FileManager.CheckMD5(this.serverPatchManagerSettings.Checksum,
                            Path.Combine(downloadParams.DownloadFolder, downloadParams.VersionFilename));

                        if (isArchiveValid)
                        {
                            UnzipPatchManager();
                            UpdatePatchManagerSettings(this.serverPatchManagerSettings);
                            return true;
                        }
                        else
                        {	
                            // This is thrown inside the try, so the catch below logs it and
                            // returns false, leaving the history untouched.
                            throw new Exception("The downloaded patch manager archive is corrupted");
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to update PatchManager: {0}.", e);
                    return false;
                }
            }
            return true;
        }

        private void UpdatePatchManagerSettings(PatchManagerSettings newSettings)
        {
            patchesHistoryData.UpdatePatchManagerSettings(newSettings);
            patchesHistoryData.SaveData();
        }

        private void UnzipPatchManager()
        {
            DownloadParameters unzipParams = new DownloadParameters();
            unzipParams.DownloadFolder = downloadParams.DownloadFolder;
            unzipParams.VersionFilename = downloadParams.VersionFilename;
            unzipParams.SourceFolder = Path.Combine(downloadParams.DownloadFolder, Settings.Default.PatchManagerFolderName);

            if (!Directory.Exists(unzipParams.SourceFolder))
            {
                Directory.CreateDirectory(unzipParams.SourceFolder);
            }

            UnZipper.UnzipFile(unzipParams.DownloadFolder, unzipParams.SourceFolder, unzipParams.VersionFilename, false);
        }

        private bool ShouldDownloadPatchManager()
        {
            PatchManagerSettings localPatchManagerSettings = patchesHistoryData.PatchManagerSettings;
            // For example, local 3 against server 4 triggers a download; an equal or newer local
            // version skips it.
            return localPatchManagerSettings.Version < this.serverPatchManagerSettings.Version;
        }

        private void DownloadFile(IAutoUpdateSettingsManager settingsManager, LicensingController licensing)
        {
            // Overwrites fields of the DownloadParameters object shared with the caller, so the
            // caller sees this archive name and server path afterwards.
            downloadParams.VersionFilename = Settings.Default.PatchManagerArchiveFileName;
            downloadParams.PostData.Path = Path.Combine(Settings.Default.ServerPatchManagerFolder, Settings.Default.PatchManagerArchiveFileName);
            Downloader downloader = new Downloader(settingsManager, licensing, EngineType.Patch);
			downloader.Download(downloadParams);
        }
    }
}
