/*
 * Creates the two WebGrade process extensions and hands them out through two contracts: as engine
 * extensions for the controller and as configuration notifiers. Both instances are built eagerly
 * in the constructor and kept. Every Get call therefore returns the same objects, so state set
 * through one contract is seen through the other. The two instances differ only in their subfolder
 * and controller address settings.
 */
using System.ComponentModel.Composition;
using System.IO;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ExtensionsController.Engines
{
    /// <summary>
    /// Both exports come from one shared part, so the engine side and WebGradeStateNotifier receive
    /// the same factory and thus the same two extension objects.
    /// </summary>
    [Export(typeof(WebGradeConfigurationNotifierFactory))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(EngineFactory))]
    internal class WebGradeEngineFactory : EngineFactory, WebGradeConfigurationNotifierFactory
    {
        private readonly string applicationPath;
        private readonly SecurityEnginesStateHolder securityEnginesSettings;
        private readonly WebGradeProcessExtension firstInstance;
        private readonly WebGradeProcessExtension secondInstance;

        [ImportingConstructor]
        public WebGradeEngineFactory(IGeneralSettings generalSettings, SecurityEnginesStateHolder securityEnginesSettings)
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "creating webgrade engine factory");
            this.applicationPath = generalSettings.GetApplicationPath();
            this.securityEnginesSettings = securityEnginesSettings;
            // Built here rather than on demand, so the extension objects exist, with their
            // channels created, as soon as the container creates this factory.
            this.firstInstance = BuildFirstInstance();
            this.secondInstance = BuildSecondInstance();
        }

        public BeldaTia.Common.Data.EngineType Type
        {
            get { return BeldaTia.Common.Data.EngineType.WebGrade; }
        }

        public Extension GetFirstInstance()
        {
            return this.firstInstance;
        }

        public Extension GetSecondInstance()
        {
            return this.secondInstance;
        }

        /// <summary>
        /// Implemented explicitly because both interfaces declare GetFirstInstance and
        /// GetSecondInstance with different return types; both versions return the same cached
        /// object.
        /// </summary>
        WebGradeConfigurationNotifier WebGradeConfigurationNotifierFactory.GetFirstInstance()
        {
            return this.firstInstance;
        }

        WebGradeConfigurationNotifier WebGradeConfigurationNotifierFactory.GetSecondInstance()
        {
            return this.secondInstance;
        }

        /// <summary>
        /// The program name and program file settings are the same for both instances. Only the
        /// subfolder and controller address settings differ between the two instances.
        /// </summary>
        private WebGradeProcessExtension BuildFirstInstance()
        {
            string instanceLocation = Path.Combine(applicationPath, Properties.Settings.Default.WebGradeFirstInstanceSubfolder);
            return new WebGradeProcessExtension(
                new ExtensionFileInfo(instanceLocation,
                    Properties.Settings.Default.WebGradeFirstInstanceControllerAddress, 
                    Properties.Settings.Default.WebGrade, 
                    Properties.Settings.Default.WebGradeFile),
                new ExtensionFileVersion(instanceLocation, Properties.Settings.Default.WebGradeVersionFile), securityEnginesSettings);
        }

        private WebGradeProcessExtension BuildSecondInstance()
        {
            string instanceLocation = Path.Combine(applicationPath, Properties.Settings.Default.WebGradeSecondInstanceSubfolder);
            return new WebGradeProcessExtension(
                new ExtensionFileInfo(instanceLocation, 
                    Properties.Settings.Default.WebGradeSecondInstanceControllerAddress, 
                    Properties.Settings.Default.WebGrade, 
                    Properties.Settings.Default.WebGradeFile),
                new ExtensionFileVersion(instanceLocation, Properties.Settings.Default.WebGradeVersionFile), securityEnginesSettings);
        }
    }
}
