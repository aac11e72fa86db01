/*
 * Builds the two BitDefender engine instances as separate processes, each in its own subfolder of
 * the application path. Every instance gets an ExtensionFileInfo that describes how to launch it,
 * an ini-based version reader for its folder, and the enabled state read once in the constructor.
 * Before it is returned, each fully built instance passes through every imported
 * ExtensionPreparer.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.ExtensionsController.Properties;

namespace BeldaTia.ExtensionsController.Engines
{
    [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.Shared)]
    [Export(typeof(EngineFactory))]
    public class BitDefenderEngineFactory : EngineFactory
    {
        string applicationPath;
        bool isEnabled;
        IEnumerable<ExtensionPreparer> preparers;

       [ImportingConstructor]
        public BitDefenderEngineFactory(
           IGeneralSettings generalSettings,
           SecurityEnginesStateHolder stateHolder,
           [ImportMany(typeof(ExtensionPreparer))] IEnumerable<ExtensionPreparer> preparers)
        {
            this.applicationPath = generalSettings.GetApplicationPath();
            this.isEnabled = stateHolder.GetSecurityEngineState(Type);
            this.preparers = preparers;
        }

        public EngineType Type
        {
            get
            {
                return EngineType.BitDefender;
            }
        }

        public Extension GetFirstInstance()
        {
            string instancePath = Path.Combine(applicationPath, Settings.Default.BitDefenderFistInstanceSubfolder);
            // The controller address fills ExtensionFileInfo's channel id, so it becomes the only
            // command-line argument of the launched process. ExtensionFileInfo keeps the parent
            // folder of instancePath, while the version reader is given instancePath itself.
            ProcessExtension instance = new ProcessExtension(
                                                            Type,
                                                            new ExtensionFileInfo(
                                                                instancePath,
                                                                Settings.Default.BitDefenderFirstInstaceControllerAddress,
                                                                Settings.Default.BitDefender,
                                                                Settings.Default.BitDefenderFile),
                                                             new ExtensionFileVersionIncAv2(instancePath, Settings.Default.BitDefenderVersionFile),
                                                             isEnabled);

            PrepareExtension(instance);
            return instance;
        }

        public Extension GetSecondInstance()
        {
            // Differs from GetFirstInstance only in the subfolder and controller address settings.
            // The two instances share the extension name, the executable and the version file
            // name.
            string instancePath = Path.Combine(applicationPath, Settings.Default.BitDefenderSecondInstanceSubfolder);
            ProcessExtension instance = new ProcessExtension(
                                                            Type,
                                                            new ExtensionFileInfo(
                                                                                instancePath,
                                                                                Settings.Default.BitDefenderSecondInstaceControllerAddress,
                                                                                Settings.Default.BitDefender,
                                                                                Settings.Default.BitDefenderFile),
                                                             new ExtensionFileVersionIncAv2(instancePath, Settings.Default.BitDefenderVersionFile),
                                                             isEnabled);

            PrepareExtension(instance);
            return instance;
        }

        void PrepareExtension(Extension target)
        {
            // Preparers run in the order the container enumerates them. An exception from one
            // stops the rest, and the instance is not returned.
            foreach (ExtensionPreparer preparer in preparers)
            {
                preparer.Prepare(target);
            }
        }
    }
}
