using System;
using System.Threading.Tasks;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ExtensionsController.Tracing
{
    /// <summary>
    /// A decorator for the <see cref="Extension"/> interface with logging
    /// </summary>
    internal class ExtensionTracingDecorator : Extension
    {
        /// <summary>
        /// Every member forwards to this target. Only starting, state waits and reads, deploys and
        /// last-update calls add trace lines.
        /// </summary>
        private Extension target;
        /// <summary>
        /// Every trace line uses this event type with event id 0.
        /// </summary>
        private System.Diagnostics.TraceEventType logLevel;

        public ExtensionTracingDecorator(Extension target, System.Diagnostics.TraceEventType logLevel)
        {
            this.target = target;
            this.logLevel = logLevel;
        }

        /// <summary>
        /// Gets the engine of type <see cref="EngineType"/>.
        /// </summary>
        public EngineType Type
        {
            get
            {
                return target.Type;
            }
        }

        /// <summary>
        /// Checks if the engine is licensed or not
        /// </summary>
        public bool IsLicensed
        {
            get { return target.IsLicensed; }
            set { target.IsLicensed = value; }
        }

        /// <summary>
        /// Only Start(bool) is usable through this decorator. This overload always throws
        /// NotSupportedException and never reaches the target.
        /// </summary>
        public Task<Exception> Start()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Start extension providing licensing information.
        /// </summary>
        /// <param name="isOnUpdate">Is extensions started in response to complete update operation.</param>
        public void Start(bool isOnUpdate)
        {
            // The traces bracket the call. If target.Start throws, the started line is never
            // written.
            TraceNewExtensionInstanceStarting(target);
            target.Start(isOnUpdate);
            TraceNewExtensionInstanceStarted(target);
        }

        /// <summary>
        /// Stop extension.
        /// </summary>
        public void Stop()
        {
            target.Stop();
        }

        /// <summary>
        /// Enables the engine
        /// </summary>
        public void Enable()
        {
            target.Enable();
        }

        /// <summary>
        /// Disable the engine
        /// </summary>
        public void Disable()
        {
            target.Disable();
        }

        /// <summary>
        /// Get version information.
        /// </summary>
        public VersionInfo GetVersionInfo()
        {
            return target.GetVersionInfo();
        }

        /// <summary>
        /// Waits until the extension reaches a desired state or the given timeout expires 
        /// </summary>
        /// <param name="expectedState">The state of extension we are waitind for</param>
        /// <param name="timeoutInMilliseconds">How long do we wait until giving up</param>
        public void WaitForState(ExtensionState expectedState, int timeoutInMilliseconds)
        {
            target.WaitForState(expectedState, timeoutInMilliseconds);
            // Logged after the wait returns, so it shows whatever state the target holds then.
            // That state need not be expectedState if the wait ended by timeout.
            TraceNewExtensionState(target);
        }

        /// <summary>
        /// Register an object to be notified when the state of the engine changes
        /// </summary>
        /// <param name="notifier">An object that will be notified when engine state will change</param>
        public void RegisterObserver(ExtensionStateNotifier notifier)
        {
            target.RegisterObserver(notifier);
        }

        /// <summary>
        /// Notify any observers for the internal state of tha engine
        /// </summary>
        public void NotifyExtensionState()
        {
            target.NotifyExtensionState();
        }

        /// <summary>
        /// Invalidates current version information.
        /// </summary>
        public void Invalidate()
        {
            target.Invalidate();
        }

        /// <summary>
        /// Gets the state of an engine extension.
        /// </summary>
        public ExtensionState GetState()
        {
            // The trace asks the target for its state itself. Each call therefore queries the
            // target twice, and the logged value can differ from the returned one.
            TraceOldExtensionState(target);
            return target.GetState();
        }

        /// <summary>
        /// Gets the state of extension waiting during predefined period of time for answer from engine.
        /// </summary>
        /// <param name="timeout">How long do we want to wait or null for default value of 5 seconds.</param>
        public ExtensionState GetState(TimeSpan? timeout)
        {
            return target.GetState(timeout);
        }

        /// <summary>
        /// Downloads, backups current engine folder and deploy extension to prepare
        /// extension for start. 
        /// </summary>
        /// <param name="updateLocation">Url to package to install.</param>
        /// <param name="updateName">Name of package to install.</param>
        public void DeployUpdateFromLocation(string updateLocation, string updateName)
        {
            // If the deploy throws, only the beginning line appears in the log.
            TraceBeginningUpdate(target);
            target.DeployUpdateFromLocation(updateLocation, updateName);
            TraceUpdateDeployed(target);
        }

        /// <summary>
        /// Stores last update update time.
        /// </summary>
        /// <param name="lastUpdate">Time of last updated completition.</param>
        public void SetLastUpdate(DateTime lastUpdate)
        {
            target.SetLastUpdate(lastUpdate);
            // Traced after the target stores the value.
            TraceLastUpdateVersion(target);
        }

        public bool IsEnabled()
        {
            return target.IsEnabled();
        }

        #region Event Traces
        private void TraceOldExtensionState(Extension currentExtension)
        {
            Log.Trace.TraceEvent(logLevel, 0, "stopping old extension: {0} with state: {1}", Utils.GetEnumName(currentExtension.Type), Enum.GetName(typeof(ExtensionState), currentExtension.GetState()));
        }

        private void TraceNewExtensionState(Extension newExtension)
        {
            Log.Trace.TraceEvent(logLevel, 0, "new extension {0} state is: {1}", Utils.GetEnumName(newExtension.Type), Enum.GetName(typeof(ExtensionState), newExtension.GetState()));
        }

        private void TraceNewExtensionInstanceStarting(Extension newExtension)
        {
            Log.Trace.TraceEvent(logLevel, 0, "starting a new instance, following a succesful update download, for extension: {0}", Utils.GetEnumName(newExtension.Type));
        }

        private void TraceNewExtensionInstanceStarted(Extension newExtension)
        {
            Log.Trace.TraceEvent(logLevel, 0, "started new instance of {0}, waiting for started state", Utils.GetEnumName(newExtension.Type));
        }

        private void TraceLastUpdateVersion(Extension newExtension)
        {
            // Seconds since 1970-01-01, taken from local DateTime.Now when the trace runs. For
            // example, 10 seconds after local midnight on 1970-01-02 gives 86410.
            double seconds = (DateTime.Now - new DateTime(1970, 01, 01)).TotalSeconds;
            Log.Trace.TraceEvent(logLevel, 0, "last version set: {0} for engine: {1}", seconds.ToString(), Utils.GetEnumName(newExtension.Type));
        }

        private void TraceUpdateDeployed(Extension newExtension)
        {
            Log.Trace.TraceEvent(logLevel, 0, "update deployed: {0}", Utils.GetEnumName(newExtension.Type));
        }

        private void TraceBeginningUpdate(Extension newExtension)
        {
            Log.Trace.TraceEvent(logLevel, 0, "beginning update for {0}", Utils.GetEnumName(newExtension.Type));
        }

        #endregion

        public void SetApplicationInfo(ExtensionLicensing licensingData)
        {
            target.SetApplicationInfo(licensingData);
        }

        public bool IsProcessRunning()
        {   
            return target.IsProcessRunning();
        }
    }
}
