/*
 * Service module that keeps extension processes in step with licensing. Start and Stop drive the
 * connectivity planner. Each licensing change first stops the engines that are not licensed, then
 * starts the licensed ones with licensing data built from the application info and the new
 * licence. The handler is subscribed in the constructor, so changes are handled from construction
 * on, even before Start.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using BeldaTia.Common.Utils;
using BeldaTia.ExtensionsController.Engines;
using Log = BeldaTia.ExtensionsController.Log;

namespace BeldaTia.ExtensionsController
{
    /// <summary>
    /// Service module for starting/stoping processes used by beldatia extensions  
    /// </summary>
    [Export(typeof(Common.Interfaces.IServiceModule))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ExtensionsProcessesStarterModule : Common.Interfaces.IServiceModule
    {
        private ExtensionsStarter extensionStarter;
        private ConnectivityPlanner planner;
        private Common.Interfaces.LicensingController licensing;
        private Common.Interfaces.IGeneralSettings generalSettings;

        [ImportingConstructor]
        public ExtensionsProcessesStarterModule(
            ExtensionsStarter starter, 
            ConnectivityPlanner planner,
            Common.Interfaces.LicensingController licensing, 
            Common.Interfaces.IGeneralSettings generalSettings)
        {
            this.extensionStarter = starter;
            this.planner = planner;
            this.licensing = licensing;
            this.generalSettings = generalSettings;

            this.licensing.LicensingChange += this.LicenseChanged;
        }

        public void Start()
        {
            planner.Start();
        }
        public void Stop()
        {
            // Stop halts the planner before the extension starter, while Start starts only the
            // planner; the starter is driven by licence changes.
            planner.Stop();
            extensionStarter.Stop();
        }

        /// <summary>
        /// This should be always called first, before FilterExtensionController responds to Licensing changed
        /// to ensured that extensions are in right state before updating.
        /// </summary>
        public void LicenseChanged(object sender, Common.Interfaces.LicensingChangeArgs args)
        {
            Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Information, 0, "Begin LicenseChanged" );            
            List<Common.Data.EngineType> licensedEngines = args.GetValidControllableEngines();
            List<Common.Data.EngineType> notLicensedEngines = args.GetNotLicensedEngines();

            // Stopping comes before starting. An engine in neither list is neither stopped nor
            // started here.
            extensionStarter.StopNotLicensedEngines(notLicensedEngines);
            extensionStarter.Start(
                licensedEngines, 
                ExtensionLicensingGenerator.GenerateExtensionLicensing(generalSettings.GetApplicationInfo(), args.Information));
        }
    }
}
