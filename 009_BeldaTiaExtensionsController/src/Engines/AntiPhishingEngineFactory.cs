/*
 * Builds the two anti-phishing filter extensions, each tied to its own instance folder under the
 * application path. The container shares one factory, and its constructor reads the engine's
 * enabled state once, so every extension it builds carries that value. Each BuildInstance call
 * creates its own enabler and deployer but hands the same communicator factory to all of them.
 */
using System.ComponentModel.Composition;
using System.IO;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.ExtensionsController.Properties;

namespace BeldaTia.ExtensionsController.Engines
{
    [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.Shared)]
    [Export(typeof(EngineFactory))]
    class AntiPhishingEngineFactory : EngineFactory
    {
        bool isEnabled;
        string extensionRootPath;
        IFilterConfigurationCommunicatorFactory commFactory;

        [ImportingConstructor]
        public AntiPhishingEngineFactory(IGeneralSettings generalSettings, IFilterConfigurationCommunicatorFactory commFactory, SecurityEnginesStateHolder stateHolder)
        {
            this.isEnabled = stateHolder.GetSecurityEngineState(Type);
            this.extensionRootPath = generalSettings.GetApplicationPath();
            this.commFactory = commFactory;
        }

        public EngineType Type
        {
            get
            {
                return EngineType.AntiPhishing;
            }
        }

        public Extension GetFirstInstance()
        {
            string instanceSubFolder = Settings.Default.AntiPhishingFirstInstanceSubFolder;
            return BuildInstance(instanceSubFolder);
        }

        public Extension GetSecondInstance()
        {
            string instanceSubFolder = Settings.Default.AntiPhishingSecondInstanceSubFolder;
            return BuildInstance(instanceSubFolder);
        }

        private FilterExtension BuildInstance(string instanceSubFolder)
        {
            // The version file and the database list are both anchored at this instance folder.
            string instanceFolder = Path.Combine(extensionRootPath, instanceSubFolder);

            FilterExtensionInformation extInfo = GetExtensionInfo(instanceFolder);
            AntiPhishingEnabler phishingEnabler = new AntiPhishingEnabler(commFactory);
            AntiPhishingDeployer deployer = new AntiPhishingDeployer();

            ExtensionFileVersion version = new ExtensionFileVersion(instanceFolder, Settings.Default.AntiPhishingVersionFile);


            // The version reader is ExtensionFileVersion, which parses a single key=value line,
            // unlike the three-counter ini reader used for BitDefender.
            FilterExtension extension = new FilterExtension(Type, commFactory, extInfo, version, isEnabled, phishingEnabler, deployer);
            return extension;
        }

        private static FilterExtensionInformation GetExtensionInfo(string instanceFolder)
        {
            // The file list holds exactly one entry, the anti-phishing database name from
            // settings, without a folder; the folder travels separately as ExtensionPath.
            FilterExtensionInformation info = new ExtensionsController.FilterExtensionInformation()
            {
                ExtensionFiles = new System.Collections.Generic.List<string>() { Settings.Default.AntiPhishingDatabase },
                ExtensionPath = instanceFolder
            };

            return info;
        }
    }
}
