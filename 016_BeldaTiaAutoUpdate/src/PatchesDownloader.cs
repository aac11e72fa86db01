/*
 * Downloads applicable patches as an EngineDownloader whose version check reduces to whether any
 * patch is pending. GetServerEngineVersionInfo fetches the server patch list, filters it by OS,
 * product edition, build number and local history, and sorts it by date. DownloadFullDb then
 * updates the patch manager and downloads each patch, checking its MD5, unzipping it under a
 * folder named by its id and recording it in the history. Failures are collected per patch, stored
 * as failed download files, and make DownloadFullDb throw so the run is reported as partial.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BeldaTia.AutoUpdate.Properties;
using BeldaTia.Common.Data;
using BeldaTia.Common.Utils;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Properties;
using System.Diagnostics;

namespace BeldaTia.AutoUpdate
{
	class PatchesDownloader : EngineDownloader
	{
		/// <summary>
		/// Value of a patch's build number that matches every installed build.
		/// </summary>
		private const string AllBuilds = "AllBuilds";

		private PatchesUpdateInfo serverPatches;
		private List<Patch> patchesToDownload;
		private List<String> failedPatches;

		private PatchManagerSettings patchManagerSettings
		{
			get { return serverPatches.PatchManagerSettings; }
		}

		private OS OperatingSystem
		{
			get
			{
                // .NET's OSVersion enumeration is useless
                var os = System.Environment.OSVersion;

                // Only the major version is checked: 5 maps to XP, any 6.x maps to Windows2008,
                // and anything else, such as 10, throws.
                switch (os.Version.Major)
                {
                    case 5: // windows vista is 6, windows xp is 5
                        return OS.WindowsXP;
                    case 6: //windows sever 2008 r2 is 6.1 
                        return OS.Windows2008;
                    default:
                        throw new ArgumentOutOfRangeException("The current Operating System is not supported");
                }
			}
		}


		public PatchesDownloader(IAutoUpdateSettingsManager settingsManager, IAutoUpdateDownloadSettings downloadSettings, LicensingController licensing) :
			base(settingsManager, downloadSettings, licensing)
		{
			failedPatches = new List<String>();
		}

		/// <summary>
		/// Patches are always fetched whole, never as differential updates.
		/// </summary>
		protected override bool IsDifferentialUpdateRequired()
		{
			return false;
		}

		protected override VersionInfo GetServerEngineVersionInfo()
		{
			DownloadParameters downloadParams = DownloadSettings.GetDownloadSettings(this.engineType, PatchType.Revision);

			var downloader = new Downloader(AutoUpdateSettingsManager, licensing, engineType);
			downloader.GetServerEngineVersionInfo<VersionInfo>(downloadParams, false);

			string settingsFile = Path.Combine(downloadParams.DownloadFolder, downloadParams.RevisionFilename + ".server");
			patchesToDownload = GetPatchesToDownload(settingsFile);

			// Version 1 set against the fixed local 0 marks pending work; an empty list returns a
			// default VersionInfo.
			if (patchesToDownload.Any())
				return new VersionInfo() { Version = 1 };
			else
				return new VersionInfo();
		}


		protected override VersionInfo GetLocalEngineVersionInfo()
		{
			return new VersionInfo() { Version = 0 };
		}

		protected override void DownloadFullDb()
		{
			// True means the patch manager or at least one patch failed; throwing reports the run
			// as only partly done.
			if (ShouldRetryDownload())
			{
				throw new Exception("Patches download partially succeeded");
			}
		}

		private bool ShouldRetryDownload()
		{
			// Order matters here: the patch manager goes first, a cancel then stops before any
			// patch, and the status is reset before the patch loop reuses it.
			bool patchManagerSuccess = DownloadPatchManager();
			if (AutoUpdateSettingsManager.IsUpdateCanceledForEngine(engineType))
			{
				// Cancelling after the patch manager step returns false, so DownloadFullDb does
				// not throw and no patch is downloaded.
				return false;
			}
			ResetUpdateStatus();
			bool patchesSuccess = DownloadPatches();
			UpdatePatchesStatus(patchesSuccess);

			// A single failure in either step makes the whole run count as partial.
			return !patchManagerSuccess || !patchesSuccess;
		}
	
		private bool DownloadPatchManager()
		{
			PatchManagerDownloader downloader = new PatchManagerDownloader(downloadParams, patchManagerSettings);
			return downloader.DownloadPatchManagerUpdate(AutoUpdateSettingsManager, licensing);
		}

		private bool DownloadPatches()
		{
			bool result = true;
			AutoUpdateSettingsManager.ClearFailedDownloadFiles(EngineType.Patch);

			foreach (var patch in patchesToDownload)
			{
				try
				{
					DownloadFile(patch.PatchFileName);

					UpdateStatus status = AutoUpdateSettingsManager.GetAutoUpdateStatus(engineType);
					if (status.DownloadCompleted)
					{
						bool isArchiveValid = FileManager.CheckMD5(patch.CheckSum,
							Path.Combine(downloadParams.DownloadFolder, downloadParams.VersionFilename));

						if (isArchiveValid)
						{
							// Each patch unzips into a subfolder named by its id; id 42, for
							// example, goes to SourceFolder\42.
							DownloadParameters unzipParams = GetUnzipDownloadParams(patch.Id.ToString());

							UnZipper.UnzipFile(unzipParams.DownloadFolder, unzipParams.SourceFolder, unzipParams.VersionFilename, false);
							// History is updated only after a verified unzip, so a corrupt or
							// failed patch is not recorded and stays eligible.
							UpdatePatchesHistoryData(patch);
						}
						else
						{
							throw new Exception("The downloaded patch archive is corrupted");
						}
					}
				}
				catch (Exception e)
				{
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to download patch {0}: {1}.", patch.PatchFileName, e);
					result = false;
					// The failure is logged and its name remembered, and the loop goes on with the
					// next patch.
					failedPatches.Add(patch.PatchFileName);
				}

				if (AutoUpdateSettingsManager.IsUpdateCanceledForEngine(engineType))
				{
					// A cancel ends the loop and returns true even if an earlier patch failed, so
					// a cancelled run never raises the partial-success exception.
					return true;
				}
				ResetUpdateStatus();
			}

			return result;
		}

		private void UpdatePatchesHistoryData(Patch patch)
		{
			// History is reloaded and saved for every patch, so each success is persisted even if
			// a later patch fails.
			PatchesHistoryData patchesHistoryData = new PatchesHistoryData(downloadParams.DownloadFolder);
			patchesHistoryData.AddPatch(patch);
			patchesHistoryData.SaveData();
		}

		private BeldaTiaVersionType GetVersionTypeFromRegistry(RegistryHelper registryHelper)
		{
			// Maps the WebMonitor WMonVer registry value case-insensitively to an edition; for
			// example "NetX64" gives BeldaTiaDesktopAndIsaX64, and any unknown value throws.
			var wmonVerType = registryHelper.GetValue("SOFTWARE\\LANDETRO\\WebMonitor", "WMonVer");
			switch (wmonVerType.ToLowerInvariant())
			{
				case "net":
					return BeldaTiaVersionType.BeldaTiaDesktopX86;
				case "x64":
					return BeldaTiaVersionType.BeldaTiaDesktopX64;
				case "isa":
					return BeldaTiaVersionType.BeldaTiaIsaX86;
				case "netx64":
					return BeldaTiaVersionType.BeldaTiaDesktopAndIsaX64;
                default:
                    throw new ArgumentOutOfRangeException("Invalid WebMonitor version type - " + wmonVerType);
			}
		}

		private List<Patch> GetPatchesToDownload(string path)
		{
			RegistryHelper registryHelper = new RegistryHelper();
			BeldaTiaVersionType beldaTiaVersion = GetVersionTypeFromRegistry(registryHelper);

            string buildNumber = registryHelper.GetValue("SOFTWARE\\LANDETRO\\WebMonitor", "Build");

			PatchesHistoryData patchesHistoryData = new PatchesHistoryData(downloadParams.DownloadFolder);

			serverPatches = GetServerPatchesData(path);

			if (serverPatches.Patches.Any())
			{
				// A patch is kept only if OS, edition and build all match and it is either not yet
				// downloaded or failed to apply; the survivors are ordered oldest first by
				// PatchDate.
				var patches = serverPatches.Patches.Where(p =>
					IsOSCompatibleWithPatch(p) &&
					IsBeldaTiaVersionCompatibleWithPatch(beldaTiaVersion, p) &&
					IsBeldaTiaBuildNoCompatibleWithPatch(buildNumber, p) &&
					(patchesHistoryData.IsPatchNotDownloaded(p) || patchesHistoryData.IsPatchFailedToApply(p)))
					.OrderBy(p => p.PatchDate).ToList();

				return patches;
			}

			return new List<Patch>();
		}

		private bool IsBeldaTiaBuildNoCompatibleWithPatch(string buildNumber, Patch p)
		{
			return String.Compare(p.TargetProductBuildNumber, AllBuilds, StringComparison.InvariantCultureIgnoreCase) == 0 ||
				String.Compare(p.TargetProductBuildNumber, buildNumber, StringComparison.InvariantCultureIgnoreCase) == 0;
		}

		private bool IsX64Edition(BeldaTiaVersionType beldaTiaVersion)
		{
			return beldaTiaVersion == BeldaTiaVersionType.BeldaTiaDesktopAndIsaX64 ||
				beldaTiaVersion == BeldaTiaVersionType.BeldaTiaDesktopX64;
		}

		private bool IsX86Edition(BeldaTiaVersionType beldaTiaVersion)
		{
			return beldaTiaVersion == BeldaTiaVersionType.BeldaTiaDesktopX86 ||
					beldaTiaVersion == BeldaTiaVersionType.BeldaTiaIsaX86;
		}

		private bool IsBeldaTiaVersionCompatibleWithPatch(BeldaTiaVersionType beldaTiaVersion, Patch p)
		{
			if (p.TargetVersionType == BeldaTiaVersionType.BeldaTiaAll)
				return true;

			if (p.TargetVersionType == beldaTiaVersion)
				return true;

			// Family targets widen the match: a BeldaTiaX64 patch fits both x64 editions, and a
			// BeldaTiaX86 patch fits the desktop and ISA x86 editions.
			if ((p.TargetVersionType == BeldaTiaVersionType.BeldaTiaX64 && IsX64Edition(beldaTiaVersion)) ||
				(p.TargetVersionType == BeldaTiaVersionType.BeldaTiaX86 && IsX86Edition(beldaTiaVersion)))
			{
				return true;
			}

			return false;
		}

		private bool IsOSCompatibleWithPatch(Patch p)
		{
			// Because || short-circuits, the OperatingSystem property and its throw on unknown
			// versions are reached only for patches that do not target OS.All.
			return p.TargetOperatingSystem == OS.All || p.TargetOperatingSystem == OperatingSystem;
		}

		private PatchesUpdateInfo GetServerPatchesData(string settingsFilePath)
		{
			DataContractSerializerUtility<PatchesUpdateInfo> serializer = new DataContractSerializerUtility<PatchesUpdateInfo>();
			PatchesUpdateInfo settings = serializer.Deserialize(settingsFilePath);
			return settings;
		}

		private DownloadParameters GetUnzipDownloadParams(string patchName)
		{
			DownloadParameters unzipParams = new DownloadParameters();
			unzipParams.DownloadFolder = downloadParams.DownloadFolder;
			unzipParams.VersionFilename = downloadParams.VersionFilename;
			// Unlike the patch manager, patches unzip under downloadParams.SourceFolder rather
			// than under the download folder.
			unzipParams.SourceFolder = Path.Combine(downloadParams.SourceFolder, patchName);

			return unzipParams;
		}

		private void DownloadFile(string fileName)
		{
			// Mutates the shared parameters, so CheckMD5 and GetUnzipDownloadParams afterwards use
			// this patch's file name.
			downloadParams.VersionFilename = fileName;
			downloadParams.PostData.Path = Path.Combine(Settings.Default.ServerPatchesFolder, fileName);

			var downloader = new Downloader(AutoUpdateSettingsManager, licensing, EngineType.Patch);
			downloader.Download(downloadParams);
		}

		private void UpdatePatchesStatus(bool patchesDownloadResult)
		{
			UpdatePatchesStatusMessage(patchesDownloadResult);
			UpdatePatchesDownloadFilesList();
			// Marks the download completed whether or not the patches succeeded; the status
			// message set just before carries the outcome.
			AutoUpdateSettingsManager.SetAutoUpdateDownloadCompleted(EngineType.Patch, true);
		}

		private void UpdatePatchesDownloadFilesList()
		{
			if (failedPatches.Any())
			{
				// Names are stored only after the whole loop, once the list cleared at the start
				// of DownloadPatches has been refilled.
				failedPatches.ForEach(p => AutoUpdateSettingsManager.AddFailedDownloadFile(EngineType.Patch, p));
			}
		}

		private void UpdatePatchesStatusMessage(bool patchesDownloadResult)
		{
			StatusMessage result = patchesDownloadResult ? StatusMessage.Updated : StatusMessage.Error;
			AutoUpdateSettingsManager.SetAutoUpdateStatusMessage(EngineType.Patch, result);
		}
	}
}
