/*
 * Builds the two process-based extension instances for the Vipre engine, and MEF exports the
 * factory as an EngineFactory. Each instance lives in its own subfolder under the application path
 * and has its own controller address, while both share the engine file and version-file settings.
 * The application path and the enabled flag are read once, in the constructor. Every imported
 * preparer then runs on each new extension before it is returned.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.ExtensionsController.Properties;

namespace BeldaTia.ExtensionsController.Engines
{
    /// <summary>
    /// With the Shared policy, the MEF container gives out a single factory, so one captured state
    /// serves every call.
    /// </summary>
    [Export(typeof(EngineFactory))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    class VipreEngineFactory : EngineFactory
    {
        private string applicationPath;
        /// <summary>
        /// Copied once from the state holder, so later changes there do not reach extensions built
        /// afterwards.
        /// </summary>
        private bool isEnabled;

        /// <summary>
        /// Filled by ImportMany and possibly empty, in which case extensions come back with no
        /// preparation.
        /// </summary>
        private IEnumerable<ExtensionPreparer> preparers;

        [ImportingConstructor]
        public VipreEngineFactory(IGeneralSettings generalSettings, SecurityEnginesStateHolder stateHolder,
            [ImportMany(typeof(ExtensionPreparer))] IEnumerable<ExtensionPreparer> preparers)
        {
            this.applicationPath = generalSettings.GetApplicationPath();
            this.isEnabled = stateHolder.GetSecurityEngineState(EngineType.Vipre);
            this.preparers = preparers;
        }

        public EngineType Type
        {
            get
            {
                return EngineType.Vipre;
            }
        }

        public Extension GetFirstInstance()
        {
            string extensionDirectory = Path.Combine(this.applicationPath, Settings.Default.VipreFirstInstanceSubfolder);
            ProcessExtension result = new ProcessExtension(EngineType.Vipre,
                new ExtensionFileInfo(extensionDirectory, Settings.Default.VipreFirstInstanceControllerAddress,
                    Settings.Default.Vipre, Settings.Default.VipreFile),
                new ExtensionFileVersion(extensionDirectory, Settings.Default.VipreVersionFile),
                this.isEnabled);
            this.PrepareExtension(result);
            return result;
        }

        /// <summary>
        /// Matches GetFirstInstance except for the subfolder and controller-address settings.
        /// </summary>
        public Extension GetSecondInstance()
        {
            string extensionDirectory = Path.Combine(this.applicationPath, Settings.Default.VipreSecondInstanceSubfolder);
            ProcessExtension result = new ProcessExtension(EngineType.Vipre,
                new ExtensionFileInfo(extensionDirectory, Settings.Default.VipreSecondInstanceControllerAddress,
                    Settings.Default.Vipre, Settings.Default.VipreFile),
                new ExtensionFileVersion(extensionDirectory, Settings.Default.VipreVersionFile),
                this.isEnabled);
            this.PrepareExtension(result);
            return result;
        }

        private void PrepareExtension(Extension target)
        {
            // Preparers run in enumeration order on the same object, so each one sees the changes
            // made by the ones before it.
            foreach (var preparer in this.preparers)
            {
                preparer.Prepare(target);
            }
        }
    }
}
