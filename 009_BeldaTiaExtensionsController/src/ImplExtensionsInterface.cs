/*
 * Provides deployers and enablers for the two filter extensions. The deployers create the
 * extension folder if needed and copy update files into it. The GaldeRel deployer replaces its two
 * files and version file one by one, while the anti-phishing deployer first deletes every file in
 * the folder. Both treat a folder containing any file as deployed. The enablers get a communicator
 * from the factory on each call and send the new flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ExtensionsController
{
	class GaldeRelDeployer : FilterExtensionDeployer
	{
		List<string> extensionFiles = new List<string>() { Properties.Settings.Default.GaldeRelDomainsFile,
															Properties.Settings.Default.GaldeRelUrlsFile};

		public GaldeRelDeployer()
		{
		}

		public void DeployExtension(string updateLocation, string updateName, string extensionPath, string versionFile)
		{
			EnsureFolderExists(extensionPath);
			DeployUpdateFiles(updateLocation, updateName, extensionPath);
			DeployVersionFile(updateLocation, updateName, extensionPath, versionFile);
		}

		public bool IsEngineDeployed(string extensionPath)
		{
			// A single file of any name counts as deployed. The folder must exist, because
			// `EnumerateFiles` throws for a missing directory.
			return Directory.EnumerateFiles(extensionPath).Count() != 0;
		}

		void EnsureFolderExists(string extensionPath)
		{
			if (!Directory.Exists(extensionPath))
			{
				Directory.CreateDirectory(extensionPath);
			}
		}

		void DeployUpdateFiles(string updateLocation, string updateName, string extensionPath)
		{
			foreach (var file in extensionFiles)
			{
				// The existing file is matched by suffix, then the exact target is deleted,
				// because `File.Copy` without overwrite throws if the target exists.
				if (!String.IsNullOrEmpty(Directory.EnumerateFiles(extensionPath)
													.FirstOrDefault(existingFile => existingFile.EndsWith(file))))
				{
					File.Delete(Path.Combine(extensionPath, file));
				}

				// Source files sit under the update name, e.g. location u, name n and file f give
				// u\n\f.
				File.Copy(Path.Combine(updateLocation, updateName, file), Path.Combine(extensionPath, file));
			}
		}

		void DeployVersionFile(string updateLocation, string updateName, string extensionPath, string versionFile)
		{
			string extensionVersionFile = Path.Combine(extensionPath, versionFile);

			if (!String.IsNullOrEmpty(Directory.EnumerateFiles(extensionPath)
												.FirstOrDefault(existingFile => existingFile.EndsWith(versionFile))))
			{
				File.Delete(extensionVersionFile);
			}

			// `GenericVersionFile` is used as a format string with `updateName` substituted, and
			// the file lives directly in `updateLocation`, not in the update subfolder.
			File.Copy(Path.Combine(updateLocation, String.Format(BeldaTia.ExtensionsController.Properties.Settings.Default.GenericVersionFile, updateName)),
				extensionVersionFile);
		}
	}

	class AntiPhishingDeployer : FilterExtensionDeployer
	{
		private string antiphishingDb = BeldaTia.ExtensionsController.Properties.Settings.Default.AntiPhishingDatabase;
		private string antiphishingUpdateVersionFile = BeldaTia.ExtensionsController.Properties.Settings.Default.AntiPhishingUpdateVersionFile;

		public AntiPhishingDeployer()
		{
		}

		public void DeployExtension(string updateLocation, string updateName, string extensionPath, string versionFile)
		{
			EnsureFolderExists(extensionPath);
			// Only files are deleted, not subfolders; clearing them lets the non-overwriting
			// copies below succeed.
			ClearExtensionFolder(extensionPath);
			DeployDatabase(updateLocation, extensionPath);
			DeployVersionFile(updateLocation, extensionPath, versionFile);
		}

		public bool IsEngineDeployed(string extensionPath)
		{
			return Directory.EnumerateFiles(extensionPath).Count() != 0;
		}

		void EnsureFolderExists(string extensionPath)
		{
			if (!Directory.Exists(extensionPath))
			{
				Directory.CreateDirectory(extensionPath);
			}
		}

		void ClearExtensionFolder(string extensionPath)
		{
			var directories = Directory.EnumerateFiles(extensionPath);
			if (directories.Count() != 0)
			{
				foreach (var directory in directories)
				{
					File.Delete(directory);
				}
			}
		}

		void DeployDatabase(string updateLocation, string extensionPath)
		{
			File.Copy(Path.Combine(updateLocation, antiphishingDb), Path.Combine(extensionPath, antiphishingDb));
		}

		void DeployVersionFile(string updateLocation, string extensionPath, string versionFile)
		{
			// The update's version file is copied under the extension's own `versionFile` name.
			File.Copy(Path.Combine(updateLocation, antiphishingUpdateVersionFile), Path.Combine(extensionPath, versionFile));
		}
	}

	class GaldeRelEnabler : FilterExtensionEnabler
	{
		readonly IFilterConfigurationCommunicatorFactory commFactory;

		public GaldeRelEnabler(IFilterConfigurationCommunicatorFactory commFactory)
		{
			this.commFactory = commFactory;
		}

		public void SetEnableState(bool newState)
		{
			IFilterConfigurationCommunicator channel = commFactory.GetCommunicator();
			channel.EnableGaldeRel(newState);
		}
	}

	class AntiPhishingEnabler : FilterExtensionEnabler
	{
		readonly IFilterConfigurationCommunicatorFactory commFactory;

		public AntiPhishingEnabler(IFilterConfigurationCommunicatorFactory commFactory)
		{
			this.commFactory = commFactory;
		}

		public void SetEnableState(bool newState)
		{
			IFilterConfigurationCommunicator channel = commFactory.GetCommunicator();
			channel.EnableAntiPhishing(newState);
		}
	}

}
