using System.ComponentModel.Composition;
using System.Diagnostics;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ExtensionsController
{
    /// <summary>
    /// Loads engine updates: an update is deployed into the older of the engine's two instances,
    /// so the running one keeps working meanwhile; when the engine runs, the updated instance is
    /// started and then the other one stopped.
    /// </summary>
    [Export(typeof(IExtensionsController))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ExtensionsUpdateController : IExtensionsController, ExtensionsUpdater
    {
        private readonly ExtensionProvider provider;
        private readonly ExtensionsStarter starter;
        private readonly object updateLock = new object();

        [ImportingConstructor]
        public ExtensionsUpdateController(ExtensionProvider provider, ExtensionsStarter starter)
        {
            this.provider = provider;
            this.starter = starter;
        }

        public void LoadEngine(EngineType engineType, string updatePath, string updateName)
        {
            UpdateExtension(engineType, updatePath, updateName);
        }

        /// <summary>
        /// An engine that is not running only gets the files; its next start picks the newer
        /// instance.
        /// </summary>
        public void UpdateExtension(EngineType engineType, string updateLocation, string updateName)
        {
            lock (updateLock)
            {
                Extension running = provider.GetLatestExtension(engineType);
                Extension updated = provider.GetOldestExtension(engineType);
                bool isRunning = running.GetState() == ExtensionState.Started;

                Log.Trace.TraceEvent(TraceEventType.Information, 0, "deploying update {0} from {1} for engine {2}, engine running: {3}", updateName, updateLocation, engineType, isRunning);
                updated.DeployUpdateFromLocation(updateLocation, updateName);
                if (isRunning)
                {
                    updated.Start(true);
                    running.Stop();
                }
            }
        }

        public void StopLoadingEngines()
        {
            starter.Stop();
        }
    }
}
