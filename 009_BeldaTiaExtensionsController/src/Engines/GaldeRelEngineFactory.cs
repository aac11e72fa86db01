/*
 * Builds the GaldeRel filter extensions for the composition container, one for each of two
 * instance subfolders under the application path. The constructor reads, once, whether the engine
 * is enabled, the application path and the communicator factory. Each Get call then assembles a
 * new FilterExtension from those values and from settings: the file list, the version file, an
 * enabler and a deployer. Because the container shares this part, all importers get this one
 * factory. Each instance it returns is still a fresh object.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ExtensionsController.Engines
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(EngineFactory))]
    internal class GaldeRelEngineFactory : EngineFactory
    {
        /// <summary>
        /// Read once in the constructor, so every extension built later carries the engine state
        /// from construction time, even if that state changes afterwards.
        /// </summary>
        private bool isEnabled;
        private string extensionRootPath;
        private IFilterConfigurationCommunicatorFactory commFactory;

        public EngineType Type
        {
            get { return EngineType.GaldeRel; }
        }

        [ImportingConstructor]
        public GaldeRelEngineFactory(IGeneralSettings generalSettings, IFilterConfigurationCommunicatorFactory commFactory, SecurityEnginesStateHolder stateHolder)
        {
            isEnabled = stateHolder.GetSecurityEngineState(Type);
            extensionRootPath = generalSettings.GetApplicationPath();
            this.commFactory = commFactory;
        }

        public Extension GetFirstInstance()
        {
            return BuildInstance(Properties.Settings.Default.GaldeRelFirstInstanceSubFolder);
        }

        public Extension GetSecondInstance()
        {
            return BuildInstance(Properties.Settings.Default.GaldeRelSecondInstanceSubFolder);
        }

        /// <summary>
        /// Builds a new FilterExtension on each call and caches nothing, so two calls for the same
        /// instance return two separate objects. Example: root "C:\App" with subfolder "G1" gives
        /// the instance folder "C:\App\G1", which is used for both the extension path and the
        /// version file lookup.
        /// </summary>
        private FilterExtension BuildInstance(string instanceSubFolder)
        {
            var instanceFolder = Path.Combine(extensionRootPath, instanceSubFolder);
            var extensionInfo = GetExtensionInfo(instanceFolder);
            var filterProvider = new FilterExtension(Type, commFactory, extensionInfo, new ExtensionFileVersion(instanceFolder,
                Properties.Settings.Default.GaldeRelVersionFile),
                isEnabled, new GaldeRelEnabler(commFactory), new GaldeRelDeployer());
            return filterProvider;
        }

        /// <summary>
        /// The extension's file list always holds two names, the domains file and then the URLs
        /// file, both taken from settings; its path is the instance folder.
        /// </summary>
        private static FilterExtensionInformation GetExtensionInfo(string instanceFolder)
        {
            FilterExtensionInformation extensionInfo = new FilterExtensionInformation
            {
                ExtensionFiles = new List<string>() {
                Properties.Settings.Default.GaldeRelDomainsFile,
                Properties.Settings.Default.GaldeRelUrlsFile
            },
                ExtensionPath = instanceFolder
            };
            return extensionInfo;
        }
    }
}
