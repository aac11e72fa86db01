/*
 * Builds the DownloadParameters for one update request from three parts: a per-engine layout of
 * local folders and file names, the client data posted to the update server, and the server and
 * proxy connection details. GetDownloadSettings sends the engine type through GetUpdateFileNames
 * to one of six layout builders. Each builder places a download folder, and usually a nested
 * source folder, under the local updates folder. Each builder also picks a server path for either
 * the revision file or the version file, depending on the patch type. GetPostData calls
 * GetUpdateFileNames again to fill the posted path, so the layout is built twice per request.
 * Every folder, file name and format is read from Settings.Default at call time.
 */
using System.ComponentModel.Composition;
using System.IO;
using System.Security.Cryptography;
using BeldaTia.AutoUpdate.Properties;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.AutoUpdate
{
    /// <summary>
    /// NonShared gives each importer its own instance, so the updates folder path computed in the
    /// constructor belongs to that instance.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAutoUpdateDownloadSettings))]
    public class AutoUpdateDownloadSettings : IAutoUpdateDownloadSettings
    {
        private readonly IGeneralSettings generalSettings;
        private readonly IRegistryHelper registryHelper;
        private readonly IUpdatesProxySettingsProvider updatesProxySettingsProvider;
        private readonly string updatesFolderPath;

        /// <summary>
        /// MEF calls this constructor with the three imported services.
        /// </summary>
        [ImportingConstructor]
        public AutoUpdateDownloadSettings(IGeneralSettings generalSettings, IRegistryHelper registryHelper, IUpdatesProxySettingsProvider updatesProxySettingsProvider)
        {
            this.registryHelper = registryHelper;
            this.generalSettings = generalSettings;
            this.updatesProxySettingsProvider = updatesProxySettingsProvider;
            // The updates folder is resolved once here. For example, an application path C:\App
            // and a folder name Updates give C:\App\Updates, and every local path in the builders
            // below is combined under it.
            updatesFolderPath = Path.Combine(generalSettings.GetApplicationPath(), Settings.Default.UpdatesFolderName);
        }

        public DownloadParameters GetDownloadSettings(EngineType engineType, PatchType forPatchType)
        {
            // GetUpdateFileNames returns null for an engine type its switch does not list. In that
            // case the initializer below throws NullReferenceException, first inside GetPostData,
            // which reads PostDataPath from the same null result.
            var updateFileNames = this.GetUpdateFileNames(engineType, forPatchType);

            // Properties a builder leaves unset stay null here. For example, the patch builder
            // sets no version file name or diff format, so VersionFilename and DiffFilenameFormat
            // are null for patch downloads.
            var downloadParameters = new DownloadParameters()
            {
                PostData      =  GetPostData(engineType, forPatchType),
                ConnectionParameters  = GetConnectionParameters(),
                DownloadFolder = updateFileNames.DownloadFolder,
                VersionFilename = updateFileNames.VersionFileName,
                RevisionFilename = updateFileNames.RevisionFileName,
                DiffFilenameFormat = updateFileNames.DiffUpdateFilenameFormat,
                SourceFolder = updateFileNames.SourceFolder,
                UpdateName = updateFileNames.UpdateName
            };

            return downloadParameters;
        }

        /// <summary>
        /// Takes license key, build number, product version and install ID from the application
        /// info, then adds a product code and hash data that both come from the same registry
        /// value.
        /// </summary>
        private PostData GetPostData(EngineType engineType, PatchType forPatchType)
        {
            ApplicationInfo appInfo = generalSettings.GetApplicationInfo();

            var postData = new PostData
            {
                LicenseKey = appInfo.LicenseKey,
                BuildNumber = appInfo.BuildNumber,
                Version = appInfo.ProductVersion,
                InstallID = appInfo.InstallID
            };

            string prodVersion = registryHelper.GetValue(@"SOFTWARE\LANDETRO\WebMonitor", "WMonVer");
            // The product code is a fixed prefix plus the registry value, so a stored value of 5
            // gives "WMON_5".
            postData.ProductCode = string.Format("WMON_{0}", prodVersion);

            registryHelper.GetValue(@"SOFTWARE\LANDETRO\WebMonitor", "WMonVerExact");
            postData.HashData = LANDETROHashData.GetHashData(prodVersion);

            // The posted path comes from the same builder as GetDownloadSettings uses, so
            // forPatchType decides whether the server is asked for the revision file or the
            // version file.
            postData.Path = GetUpdateFileNames(engineType, forPatchType).PostDataPath;
            // The email field is always sent as the literal N/A.
            postData.EmailAddress = @"N/A";

            return postData;
        }

        /// <summary>
        /// Virtual so a subclass can supply other connection details. The proxy address, port, user
        /// and password are taken as the provider returns them, while the license URL and server
        /// come from application settings.
        /// </summary>
        protected virtual ConnectionParameters GetConnectionParameters()
        {
            var updatesProxy = updatesProxySettingsProvider.GetSettings();

            var connectionParameters = new ConnectionParameters()
            {
                Password = @"<password>",
                Username = @"<username>",

                ProxyServerAddress = updatesProxy.IP,
                ProxyServerPort = updatesProxy.Port,
                ProxyUsername = updatesProxy.User,
                ProxyPassword = updatesProxy.Password,

                LicenseUrl = Settings.Default.LicenseUrl,
                Server = Settings.Default.Server
            };

            return connectionParameters;
        }

        /// <summary>
        /// Maps an engine type to its layout builder. The first branch serves two engine types with
        /// one builder, so they share a local folder and file names. Any value not listed returns
        /// null.
        /// </summary>
        private UpdateFileNames GetUpdateFileNames(EngineType engineType, PatchType forPatchType)
        {
            switch (engineType)
            {
                case EngineType.WebGrade:
                case EngineType.BrightCloud:
                    return GetBrightCloudUpdateSettings(forPatchType);

                case EngineType.BitDefender:
                    return GetBitdefenderUpdateSettings(forPatchType);

                case EngineType.Kaspersky:
                    return GetKasperskyUpdateSettings(forPatchType);

                case EngineType.GaldeRel:
                    return GetGaldeRelUpdateSettings(forPatchType);

                case EngineType.AntiPhishing:
                    return GetAntiPhUpdateSettings(forPatchType);

                case EngineType.Patch:
                    return GetPatchFilesUpdateSettings(forPatchType);

                default:
                    return null;
            }
        }
        /// <summary>
        /// In the patch layout, downloads go to the patches folder and unpacked files to a
        /// subfolder inside it. UpdateName is the full local patches path, not just a folder name
        /// as in the other builders. A revision request posts the root patches folder joined with
        /// the available-patches info file; any other request posts the server patches folder
        /// itself. No version file or diff format is set.
        /// </summary>
        private UpdateFileNames GetPatchFilesUpdateSettings(PatchType forPatchType)
        {
            var updateFileNames = new UpdateFileNames()
            {
                SourceFolder = Path.Combine(updatesFolderPath, Settings.Default.PatchesFolderName, Settings.Default.UnzippedPatchesFolderName),
                DownloadFolder = Path.Combine(updatesFolderPath, Settings.Default.PatchesFolderName),
                RevisionFileName = Settings.Default.AvailablePatchesUpdateInfo,
                PostDataPath = (forPatchType == PatchType.Revision) ? Path.Combine(Settings.Default.ServerRootPatchesFolder, Settings.Default.AvailablePatchesUpdateInfo) : Settings.Default.ServerPatchesFolder,
                UpdateName = Path.Combine(updatesFolderPath, Settings.Default.PatchesFolderName)
            };

            return updateFileNames;
        }
        /// <summary>
        /// In the AntiPh layout, the source folder repeats the folder name, as in Updates\X\X. The
        /// version and revision file names and the diff format are taken from settings as they are,
        /// not formatted. UpdateName is not set and stays null.
        /// </summary>
        private UpdateFileNames GetAntiPhUpdateSettings(PatchType forPatchType)
        {
            var updateFileNames = new UpdateFileNames()
            {
                SourceFolder = Path.Combine(updatesFolderPath, Settings.Default.AntiPhFolderName, Settings.Default.AntiPhFolderName),
                DownloadFolder = Path.Combine(updatesFolderPath, Settings.Default.AntiPhFolderName),
                DiffUpdateFilenameFormat = Settings.Default.AntiPhRevisionFileFormat,
                RevisionFileName = Settings.Default.AntiPhRevisionFileName,
                VersionFileName = Settings.Default.AntiPhVersionFileName,
                PostDataPath = (forPatchType == PatchType.Revision) ? Path.Combine(Settings.Default.ServerAntiPhFolder, Settings.Default.AntiPhRevisionFileName) : Path.Combine(Settings.Default.ServerAntiPhFolder, Settings.Default.AntiPhVersionFileName)
            };

            return updateFileNames;
        }
        /// <summary>
        /// In the GaldeRel layout, the folder name is inserted into the shared version and revision
        /// formats. The diff format is the folder name followed by the shared diff suffix. The
        /// server path joins the server folder and the formatted name with Path.Combine, so it uses
        /// the platform separator.
        /// </summary>
        private UpdateFileNames GetGaldeRelUpdateSettings(PatchType forPatchType)
        {
            var updateFileNames = new UpdateFileNames()
            {
                UpdateName = Settings.Default.GaldeRelFolderName,

                DownloadFolder = Path.Combine(updatesFolderPath, Settings.Default.GaldeRelFolderName),
                DiffUpdateFilenameFormat = Settings.Default.GaldeRelFolderName + Settings.Default.DiffUpdateFileFormat,
                SourceFolder = Path.Combine(updatesFolderPath, Settings.Default.GaldeRelFolderName, Settings.Default.GaldeRelFolderName),

                VersionFileName = string.Format(Settings.Default.VersionFileFormat, Settings.Default.GaldeRelFolderName),
                RevisionFileName = string.Format(Settings.Default.RevisionFileFormat, Settings.Default.GaldeRelFolderName),

                PostDataPath = (forPatchType == PatchType.Revision) ?
                        Path.Combine(Settings.Default.ServerGaldeRelFolder, string.Format(Settings.Default.RevisionFileFormat, Settings.Default.GaldeRelFolderName)) :
                        Path.Combine(Settings.Default.ServerGaldeRelFolder, string.Format(Settings.Default.VersionFileFormat, Settings.Default.GaldeRelFolderName))
            };

            return updateFileNames;
        }
        /// <summary>
        /// The version file name is formatted with the folder name as {0} and the lowercase patch
        /// type as {1}. The server path is built with forward slashes by string.Format, not
        /// Path.Combine. A non-revision request adds the lowercase patch type as a folder: server
        /// folder S, folder K and a patch type named Full give S/K/full/ followed by the formatted
        /// version file name.
        /// </summary>
        private UpdateFileNames GetKasperskyUpdateSettings(PatchType forPatchType)
        {
            var updateFileNames = new UpdateFileNames()
            {
                UpdateName = Settings.Default.KasperskyFolderName,

                DownloadFolder = Path.Combine(updatesFolderPath, Settings.Default.KasperskyFolderName),
                SourceFolder = Path.Combine(updatesFolderPath, Settings.Default.KasperskyFolderName, Settings.Default.KasperskyFolderName),
                DiffUpdateFilenameFormat = Settings.Default.KasperskyFolderName + Settings.Default.DiffUpdateFileFormat,

                VersionFileName = string.Format(Settings.Default.INCAVVersionFileFormat, Settings.Default.KasperskyFolderName, forPatchType.ToString().ToLower()),
                RevisionFileName = string.Format(Settings.Default.RevisionFileFormat, Settings.Default.KasperskyFolderName),

                PostDataPath = (forPatchType == PatchType.Revision) ?
                            string.Format("{0}/{1}/{2}",
                                Settings.Default.ServerINCAV2Folder,
                                Settings.Default.KasperskyFolderName,
                                string.Format(Settings.Default.RevisionFileFormat, Settings.Default.KasperskyFolderName)) :
                            string.Format("{0}/{1}/{2}/{3}",
                                Settings.Default.ServerINCAV2Folder,
                                Settings.Default.KasperskyFolderName,
                                forPatchType.ToString().ToLower(),
                                string.Format(Settings.Default.INCAVVersionFileFormat, Settings.Default.KasperskyFolderName, forPatchType.ToString().ToLower()))
            };

            return updateFileNames;
        }
        /// <summary>
        /// Follows the same rules as the builder above, using this engine's folder name:
        /// forward-slash server paths, and the lowercase patch type in both the version file name
        /// and the non-revision path.
        /// </summary>
        private UpdateFileNames GetBitdefenderUpdateSettings(PatchType forPatchType)
        {
            var updateFileNames = new UpdateFileNames()
            {
                UpdateName = Settings.Default.BitdefenderFolderName,

                DownloadFolder = Path.Combine(updatesFolderPath, Settings.Default.BitdefenderFolderName),
                SourceFolder = Path.Combine(updatesFolderPath, Settings.Default.BitdefenderFolderName, Settings.Default.BitdefenderFolderName),
                DiffUpdateFilenameFormat = Settings.Default.BitdefenderFolderName + Settings.Default.DiffUpdateFileFormat,

                VersionFileName = string.Format(Settings.Default.INCAVVersionFileFormat, Settings.Default.BitdefenderFolderName, forPatchType.ToString().ToLower()),
                RevisionFileName = string.Format(Settings.Default.RevisionFileFormat, Settings.Default.BitdefenderFolderName),

                PostDataPath = (forPatchType == PatchType.Revision) ?
                            string.Format("{0}/{1}/{2}",
                                Settings.Default.ServerINCAV2Folder,
                                Settings.Default.BitdefenderFolderName,
                                string.Format(Settings.Default.RevisionFileFormat, Settings.Default.BitdefenderFolderName)) :
                            string.Format("{0}/{1}/{2}/{3}",
                                    Settings.Default.ServerINCAV2Folder,
                                    Settings.Default.BitdefenderFolderName,
                                    forPatchType.ToString().ToLower(),
                                    string.Format(Settings.Default.INCAVVersionFileFormat, Settings.Default.BitdefenderFolderName, forPatchType.ToString().ToLower()))
            };

            return updateFileNames;
        }
        /// <summary>
        /// Serves both engine types in the first switch branch. The server path is joined with
        /// Path.Combine, as in the GaldeRel layout.
        /// </summary>
        private UpdateFileNames GetBrightCloudUpdateSettings(PatchType forPatchType)
        {
            var updateFileNames = new UpdateFileNames()
            {
                UpdateName = Settings.Default.WebgradeFolderName,

                DownloadFolder = Path.Combine(updatesFolderPath, Settings.Default.WebgradeFolderName),
                SourceFolder = Path.Combine(updatesFolderPath, Settings.Default.WebgradeFolderName, Settings.Default.WebgradeFolderName),
                DiffUpdateFilenameFormat = Settings.Default.WebgradeFolderName + Settings.Default.DiffUpdateFileFormat,

                VersionFileName = string.Format(Settings.Default.VersionFileFormat, Settings.Default.WebgradeFolderName),
                RevisionFileName = string.Format(Settings.Default.RevisionFileFormat, Settings.Default.WebgradeFolderName),

                PostDataPath = (forPatchType == PatchType.Revision) ?
                       Path.Combine(Settings.Default.ServerWebgradeFolder, string.Format(Settings.Default.RevisionFileFormat, Settings.Default.WebgradeFolderName)) :
                       Path.Combine(Settings.Default.ServerWebgradeFolder, string.Format(Settings.Default.VersionFileFormat, Settings.Default.WebgradeFolderName))
            };

            return updateFileNames;
        }
    }
}
