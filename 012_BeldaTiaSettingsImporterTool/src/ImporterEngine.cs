/*
 * Drives a settings conversion between versions. SetOptions stores the options, Validate checks
 * them and fills some in (it may set a default destination and create destination folders), and
 * Execute then runs the upgrade. Execute walks the version chain one step at a time through a temp
 * folder beside the executable, each step reading what the previous one wrote, until the highest
 * SettingsVersion is reached. The result is either copied from the temp folder into the
 * destination folder or written by the newest upgrader as a file or folder. When the destination
 * is the installation found by IsExportToTMGInstallation, proxy files and the ProxyConfig option
 * are left out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Windows.Forms;
using BeldaTia.Upgrade.Common;
using BeldaTia.Upgrade.Core;
using UpgradeOptions = BeldaTia.Upgrade.Common.SettingsOptions;

namespace BeldaTia.SettingsImporterTool
{
    public class ImporterEngine
    {
        /// <summary>
        /// Null until SetOptions runs. Validate reports that as NoOptions, but Execute reads it
        /// without a check, so SetOptions must be called first.
        /// </summary>
        private ImporterOptions options;
        public ImporterEngine()
        {
        }

        public void SetOptions(ImporterOptions input)
        {
            this.options = input;
        }

        public OptionValidationResult Validate()
        {
            if (options == null)
            {
                return OptionValidationResult.NoOptions;
            }
            if (string.IsNullOrEmpty(options.SourcePath))
            {
                return OptionValidationResult.SourceDoesNotExist;
            }

            // The source may be a single settings file or a folder. A folder only counts as
            // settings when it has a Data subfolder, e.g. C:\old passes only if C:\old\Data
            // exists.
            if (!Directory.Exists(options.SourcePath))
            {
                if (!File.Exists(options.SourcePath))
                {
                    return OptionValidationResult.SourceDoesNotExist;
                }
            }
            else
            {
                if (!Directory.Exists(string.Concat(options.SourcePath, @"\Data")))
                {
                    return OptionValidationResult.SourceNotValid;
                }
            }

            // export validations
            if (options.ImporterAction == ImporterAction.Export)
            {
                // An empty destination is replaced by the executable's folder. For a folder export
                // that default is still reported as DestMissing, even though options.DestPath has
                // already been changed.
                if (string.IsNullOrEmpty(options.DestPath))
                {
                    // set default dest folder
                    options.DestPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    if (!options.ShouldExportToFile)
                    {
                        return OptionValidationResult.DestMissing;
                    }
                }

                // A path without an extension is taken as a folder and created here. A path with
                // an extension is taken as a file and is not created.
                if (!Path.HasExtension(options.DestPath) && !Directory.Exists(options.DestPath))
                {
                    Directory.CreateDirectory(options.DestPath);
                }

                // Culture-sensitive, case-sensitive comparison of the raw strings, so C:\A and
                // C:\A\ count as different paths.
                if (string.Compare(options.SourcePath, options.DestPath) == 0)
                {
                    return OptionValidationResult.SourceEqualsDest;
                }

                // we only support export from the last available version (11).
                if (options.SourceVersion != SettingsVersion.V11)
                {
                    return OptionValidationResult.VersionNotSuported;
                }
            }

            // import validations
            if (options.ImporterAction == ImporterAction.Import)
            {
                // Import needs an explicit destination and gets no default; a missing folder is
                // created.
                if (string.IsNullOrEmpty(options.DestPath))
                {
                    return OptionValidationResult.DestMissing;
                }

                if (!Directory.Exists(options.DestPath))
                {
                    Directory.CreateDirectory(options.DestPath);
                }
            }

            return OptionValidationResult.Valid;
        }
        public bool Execute()
        {
            // Flags naming which settings to carry over; the final save may clear ProxyConfig from
            // them.
            UpgradeOptions upgOptions = options.Options;
            // get latest version
            SettingsVersion upgradeCompleteVersion = Enum.GetValues(typeof(SettingsVersion)).Cast<SettingsVersion>().Max();

            // create temporary folder for conversion
            string executingPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // One fixed temp folder is shared by every conversion step, and each step writes into
            // it.
            string tempFolder = Path.Combine(executingPath, "temp");

            if (!Directory.Exists(tempFolder))
            {
                Directory.CreateDirectory(tempFolder);
            }

            SettingsVersion previousVersion = options.SourceVersion;
            string sourcePath = options.SourcePath;
            string tempDestinationPath = tempFolder;

            // Decided before the loop so that both output branches below can use it.
            var exportToTMG = IsExportToTMGInstallation(options.DestPath, upgOptions);
            if (exportToTMG)
            {
                Logger.Write("TMG installation detected in destination folder.");
            }
            // The first step reads options.SourcePath and writes into temp. After that sourcePath
            // points at temp, so each later step converts the previous output in place. When
            // SourceVersion is already the highest, no step runs and temp stays empty.
            while (previousVersion != upgradeCompleteVersion)
            {
                // A failure inside a step is logged and ends the run, so no later step works on
                // whatever that step left in the temp folder.
                try
                {
                    UpgradeConfiguration(previousVersion, upgOptions, sourcePath, tempDestinationPath);
                }
                catch (Exception)
                {
                    // Removes the temp folder with everything in it, dropping the partial output
                    // of the failed chain.
                    Directory.Delete(tempFolder, true);
                    return false;
                }
                sourcePath = tempDestinationPath;
                previousVersion = UpgraderFactory.GetNextVersion(previousVersion);
            }

            // Taken for a folder destination only when at least one step ran. Temp then already
            // holds the newest format, so it is copied rather than saved again.
            if (!options.ShouldExportToFile && options.SourceVersion != upgradeCompleteVersion)
            {
                // copy back temporary folder contents to destination dir
                DirectoryCopy(tempFolder, options.DestPath, true, exportToTMG);
                // clean temp folder
                try
                {
                    // Removes only the Data folder and proxypac.pac from temp. The folder itself
                    // is deleted only if nothing else is left, and a failure here is logged
                    // without failing the run.
                    Directory.Delete(Path.Combine(tempFolder, "Data"), true);
                    File.Delete(Path.Combine(tempFolder, "proxypac.pac"));

                    if (!Directory.EnumerateFileSystemEntries(tempFolder).Any())
                    {
                        Directory.Delete(tempFolder);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Write(string.Format("Temporary folder {0} couldn't be deleted:\n{1}", tempFolder, ex));
                }
            }
            else // export to file, or no upgrade was needed
            {
                // Reached for file exports and for sources already at the newest version.
                // sourcePath is temp after an upgrade, or the original source when no step ran.
                IUpgrader upg = UpgraderFactory.GetUpgraderInstance(upgradeCompleteVersion);
                if (upg == null)
                {
                    return false;
                }
                upg.Load(sourcePath);
                if (exportToTMG)
                {
                    // Clears only the ProxyConfig bit and keeps every other requested flag.
                    upgOptions = upgOptions & ~(UpgradeOptions.ProxyConfig);
                }
                if (options.ShouldExportToFile)
                {
                    upg.SaveToFile(options.DestPath, upgOptions);
                }
                else
                {
                    upg.SaveToFolder(options.DestPath, upgOptions);
                }
                Directory.Delete(tempFolder, true);
            }

            return true;
        }

        private bool IsExportToTMGInstallation(string destinationPath, UpgradeOptions upgradeOptions)
        {
            // Both paths have trailing backslashes trimmed and are compared ignoring case, so
            // C:\App\ matches c:\app. Only a match on an edition accepted by DetectIsTMGEdition
            // returns true.
            string tmgPath = ImporterHelper.DetectInstallationPath().TrimEnd(new[] { '\\' });

            if (!string.Equals(tmgPath, destinationPath.TrimEnd(new[] { '\\' }), StringComparison.InvariantCultureIgnoreCase)) return false;
            if (ImporterHelper.DetectIsTMGEdition()) return true;
            return false;
        }
        
        /// <summary>
        /// Errors are logged and rethrown so one failed step stops the run; an empty
        /// destination means convert in place.
        /// </summary>
        private void UpgradeConfiguration(SettingsVersion previousVersion, UpgradeOptions options, string sourcePath, string destinationPath = "")
        {
            Logger.Write(string.Format("Starting BeldaTia.Upgrade for {0}", previousVersion));
            // Picks the upgrader registered for previousVersion. Load and convert errors are
            // logged with a stack trace and rethrown to Execute.
            IUpgrader upgrader = UpgraderFactory.GetUpgraderInstance(previousVersion);
            try
            {
                upgrader.Load(sourcePath);
                Logger.Write("Old configurations loaded");
            }
            catch (Exception ex)
            {
                Logger.Write(string.Format("Error while trying to load source configurations. {0}\nStackTrace:\n{1}", ex.Message, ex.StackTrace));
                throw;
            }

            try
            {
                // Execute always passes the temp folder, so it never uses this in-place fallback.
                if (string.IsNullOrEmpty(destinationPath))
                {
                    destinationPath = sourcePath;
                }

                upgrader.ConvertAndSaveToFolder(destinationPath, options);
                Logger.Write(string.Format("Successfully upgraded from {0}", previousVersion));
            }
            catch (Exception ex)
            {
                Logger.Write(string.Format("Error while trying to convert and save configurations. {0}\nStackTrace:\n{1}", ex.Message, ex.StackTrace));
                throw;
            }
        }

        /// <summary>
        /// Copies directories from Source to Destination according to the arguments for copy Mode.
        /// </summary>
        /// <param name="sourceDirName"></param>
        /// <param name="destDirName"></param>
        /// <param name="copySubDirs"></param>
        /// <param name="skipNoTMGFiles">Skip some proxy files no observed in TMG/UAG deployments.</param>
        private static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs, bool skipNoTMGFiles)
        {
            // Recursive copy that overwrites existing files. skipNoTMGFiles is passed to every
            // recursive call, so the listed names are skipped at every depth.
            Logger.Write(string.Format("Copying folder '{0}' to '{1}'.", sourceDirName, destDirName));

            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);
            }

            // If the destination directory doesn't exist, create it.
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                // The name is lowercased before the lookup, so ProxyPac.PAC is skipped as well.
                if (skipNoTMGFiles && filesNotForTMG.Contains(file.Name.ToLower()))
                {
                    Logger.Write(string.Format("Skipping file '{0}' from copying.", file.Name));
                    continue;
                }

                string temppath = Path.Combine(destDirName, file.Name);
                file.CopyTo(temppath, true);
            }

            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs, skipNoTMGFiles);
                }
            }
        }

        /// <summary>
        /// Entries must stay lowercase, because file names are lowercased before they are compared
        /// with this list.
        /// </summary>
        private static List<string> filesNotForTMG = new List<string>
        {
            "proxypac.pac",
            "proxyconfig.xml",
        };
    }
}
