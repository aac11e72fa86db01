/*
 * Drives one WebGrade categorization process and the categorization channel used to talk to it.
 * Start launches the process, starts the channel with any stored licensing info, and polls until
 * the channel reports it has loaded. It then pushes operation flags and licensing, and marks the
 * extension Started. Enable, Disable, licensing and online-lookup calls only change local fields.
 * They reach the process through UpdateOperationFlags or SetApplicationInfo, which send nothing
 * while the channel is closed. Start runs these again, so values set while stopped take effect on
 * the next start. The state field is written by Start and Stop and polled by WaitForState and
 * GetState.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;
using BeldaTia.ExtensionsController.Channels;

namespace BeldaTia.ExtensionsController.Engines
{
    internal class WebGradeProcessExtension : BeldaTia.ExtensionsController.Extension, WebGradeConfigurationNotifier, IDisposable
    {
        /// <summary>
        /// Holds the enum default until Start or Stop runs; Start moves it Starting → Started, or
        /// to IsInvalid on ProcessStartException, and Stop moves it Stopping → Stopped.
        /// </summary>
        ExtensionState state;
        bool isLicensed;
        /// <summary>
        /// Null until Start creates it; Stop sets it back to null, which is why IsProcessRunning
        /// checks for null.
        /// </summary>
        private ProcessHandler process;
        private CategorizationChannel channel;
        /// <summary>
        /// The locally requested flags; UpdateOperationFlags derives the values actually sent from
        /// these, the licence and the settings holder.
        /// </summary>
        CategorizationOperationFlags operationFlags;
        /// <summary>
        /// Null until SetApplicationInfo(licensingData) runs; Start passes it to channel.Start, and
        /// SetApplicationInfo() sends nothing while it is null.
        /// </summary>
        CategorizationLicesingInfo categorizationLicensingInfo;
        ExtensionVersion versioning;
        ExtensionProcessInfo processInfo;
        SecurityEnginesStateHolder securityEnginesSettings;

        /// <summary>
        /// Only prepares objects: the channel is built from the process arguments, but no process
        /// is started and nothing is sent until Start.
        /// </summary>
        public WebGradeProcessExtension(ExtensionFileInfo extensionInfo, ExtensionVersion versioning, SecurityEnginesStateHolder securityEnginesSettings)
        {
            this.versioning = versioning;
            processInfo = new ExtensionProcessInfo(extensionInfo);
            channel = new CategorizationChannel(processInfo.InternalArguments);
            isLicensed = true;
            this.securityEnginesSettings = securityEnginesSettings;
            InitializeOperationFlags();
            categorizationLicensingInfo = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the channel is released; a running process is not stopped here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.channel.Dispose();
            }
        }

        /// <summary>
        /// Starts enabled, with online categorization taken from the settings holder at
        /// construction time.
        /// </summary>
        private void InitializeOperationFlags() 
        {
            this.operationFlags = new CategorizationOperationFlags();
            this.operationFlags.IsEnabled = true;
            this.operationFlags.IsOnlineCategorization = securityEnginesSettings.IsWebGradeOnlineLookupEnabled();
        }

        public EngineType Type
        {
            get { return EngineType.WebGrade; }
        }

        public bool IsLicensed
        {
            get
            {
                return this.isLicensed;
            }
            set
            {
                this.SetIsLicensed(value);
            }
        }

        /// <summary>
        /// Runs Start(false) on a task and returns any exception as the task result instead of
        /// faulting the task, so callers must check Result: null means success.
        /// </summary>
        public Task<System.Exception> Start()
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "starting start WebGrade task");
            return Task.Factory.StartNew<System.Exception>(() =>
            {
                try
                {
                    this.Start(false);
                    return null;
                }
                catch (System.Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "exception when starting WebGrade, error: {0}", e.ToString());
                    return e;
                }
            });
        }

        /// <summary>
        /// The channel is shut down only when the process reports it started. Any exception is
        /// logged rather than thrown, so on failure the state can stay Stopping.
        /// </summary>
        public void Stop()
        {
            try
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "stopping categorization extension");
                state = ExtensionState.Stopping;
                // If Stop runs before any Start, process is still null here and the catch below
                // logs the resulting exception.
                if (process.IsProcessStarted())
                {
                    CloseChannel();
                }
                process = null;
                state = ExtensionState.Stopped;
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "stopped categorization extension");
            }
            catch (System.Exception e)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "unable to stop extension: {0}, error: {1}, {2}", Enum.GetName(typeof(EngineType), this.Type), e.Message, e.StackTrace);
            }
        }

        /// <summary>
        /// If the channel is closed, nothing is sent now; the flag is kept and applied by the
        /// UpdateOperationFlags call inside Start.
        /// </summary>
        public void Enable()
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "enabling webgrade extension");
            operationFlags.IsEnabled = true;
            UpdateOperationFlags();
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "enabled webgrade extension");
        }

        public void Disable()
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "disabling webgrade extension");
            operationFlags.IsEnabled = false;
            UpdateOperationFlags();
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "disabled webgrade extension");
        }

        public VersionInfo GetVersionInfo()
        {
            return versioning.GetCurrentVersion();
        }

        /// <summary>
        /// Polls every 100 ms and returns silently whether or not the state was reached. Example: a
        /// timeout of 250 allows sleeps at i = 0, 100 and 200, so about 300 ms. A timeout of 0
        /// returns at once.
        /// </summary>
        public void WaitForState(ExtensionState expectedState, int timeoutInMilliseconds)
        {
            var currentState = state;
            for (int i = 0; currentState != expectedState && i < timeoutInMilliseconds; i += 100,
                currentState = state)
            {
                System.Threading.Thread.Sleep(100);
            }
        }

        public void Invalidate()
        {
            versioning.InvalidateCurrentVersion();
        }

        public ExtensionState GetState()
        {
            return state;
        }

        /// <summary>
        /// The channel check takes priority: if it is not open within the timeout, Stopped is
        /// returned whatever the stored state says.
        /// </summary>
        public ExtensionState GetState(TimeSpan? timeout)
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "Getting state for categorization");
            if (channel.IsOpen(timeout))
            {
                return state;
            }
            return ExtensionState.Stopped;
        }

        /// <summary>
        /// Cleans the instance folder, deploys the update into it, then rewrites gcf1.conf. The
        /// rewrite must come last because the conf file comes from the deployed update.
        /// </summary>
        public void DeployUpdateFromLocation(string updateLocation, string updateName)
        {
            var ud = new ExtensionUpdateDeployer(updateLocation, updateName, processInfo.Path, versioning.GetVersionFile());
            ud.Clean();
            ud.Deploy();
            UpdateConfPaths(processInfo.Path);
        }

        /// <summary>
        /// Replaces only the exact relative defaults with absolute paths using forward slashes.
        /// Example: instance "C:\App\W1" turns "DB_PATH=var/data" into
        /// "DB_PATH=C:/App/W1/NetSTAR/var/data". Entries already rewritten no longer match, so a
        /// second run leaves them as they are. A missing file throws.
        /// </summary>
        private void UpdateConfPaths(string instanceLocation)
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "update paths in gcf1.conf");
            string confFile = Path.Combine(instanceLocation, "NetSTAR\\etc\\gcf1.conf");
            string newDb = Path.Combine(instanceLocation, "NetSTAR\\var\\data").Replace("\\", "/");
            string newLog = Path.Combine(instanceLocation, "NetSTAR\\var\\logs").Replace("\\", "/");
            if (!File.Exists(confFile))
                throw new Exception("The gcf1.conf file not found for: " + confFile);
            string content = File.ReadAllText(confFile);

            content = content.Replace("DB_PATH=var/data", "DB_PATH=" + newDb);
            content = content.Replace("SERVICE_LOG_PATH=var/logs", "SERVICE_LOG_PATH=" + newLog);
            content = content.Replace("TRACE_LOG_PATH=var/logs", "TRACE_LOG_PATH=" + newLog);

            File.WriteAllText(confFile, content);
        }

        /// <summary>
        /// The steps run in this order: create the process, start the channel with retries and any
        /// stored licensing, wait for load, then push flags, version and licensing. A load timeout
        /// is only logged, and the state still becomes Started. Only ProcessStartException sets
        /// IsInvalid and is rethrown as ExtensionControllerException. Other exceptions leave the
        /// state Starting and propagate.
        /// </summary>
        public void Start(bool isOnUpdate)
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "starting extension {0}", Enum.GetName(typeof(EngineType),Type));

            state = ExtensionState.Starting;           

            try
            {
                process = new ProcessHandler(processInfo);
                process.Start(!isOnUpdate);
                channel.Start(Properties.Settings.Default.ExtensionRetriesCount, categorizationLicensingInfo);
                // The timeout setting is a TimeSpan converted to milliseconds for the 100 ms
                // polling loop below.
                bool hasLoaded = WaitForLoadComplete(Properties.Settings.Default.CategorizationWaitTimeOut.TotalMilliseconds);
                UpdateOperationFlags();
                // The version is marked complete only when this start follows an update.
                UpdateVersion(isOnUpdate);
                this.SetApplicationInfo();
                state = ExtensionState.Started;

                if (hasLoaded)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Extension {0} started successfuly.", Enum.GetName(typeof(EngineType), this.Type));
                }
                else
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Extension {0} start failed or timed out!", Enum.GetName(typeof(EngineType), this.Type));
                }
            }
            catch (ProcessStartException pex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "missing extension: {0}, error: {1}", processInfo.Name, pex);
                state = ExtensionState.IsInvalid;
                throw new ExtensionControllerException(Type, pex.ToString());
            }
        }

        private void UpdateVersion(bool isOnUpdate)
        {
            if (isOnUpdate)
            {
                versioning.UpdateComplete();
            }
        }

        /// <summary>
        /// Checks channel.IsStarted every 100 ms until it is true or the elapsed count reaches the
        /// timeout. The result depends on the elapsed count. Example: timeout 1000 with the channel
        /// started on the third poll gives totalTime 300, so true.
        /// </summary>
        private bool WaitForLoadComplete(double waitTimeOut)
        {
            double totalTime = 0;
            bool isStarted = channel.IsStarted();
            while (!isStarted && totalTime < waitTimeOut)
            {
                System.Threading.Thread.Sleep(100);
                isStarted = channel.IsStarted();
                totalTime += 100;
            }
            if (totalTime >= waitTimeOut)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "failed to load webgrade engine");
                return false;
            }
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "webgrade engine load succeded");
            return true;
        }

        private void CloseChannel()
        {
            if (channel.IsOpen())
            {
                channel.ShutDown();
            }
        }

        /// <summary>
        /// No effect here. An observer registered through RegisterObserver is never called for this
        /// extension, and last-update times are not stored.
        /// </summary>
        public void NotifyExtensionState()
        {

        }

        public void RegisterObserver(ExtensionStateNotifier notifier)
        {

        }

        public void SetLastUpdate(DateTime lastUpdate)
        {

        }

        /// <summary>
        /// Always true, independent of operationFlags.IsEnabled set by Enable and Disable.
        /// </summary>
        public bool IsEnabled()
        {
            return true;
        }

        /// <summary>
        /// Stores the licence and pushes it at once. Unlicensed forces both sent flags to false.
        /// </summary>
        public void SetIsLicensed(bool isLicensed)
        {
            this.isLicensed = isLicensed;
            operationFlags.IsOnlineCategorization = isLicensed;
            UpdateOperationFlags();
        }

        /// <summary>
        /// Sends only while the channel is open. Enabled is sent as licensed &amp;&amp; local
        /// enabled. Online is recomputed from the settings holder and the licence, not from
        /// operationFlags.IsOnlineCategorization. Example: licensed with local enabled false sends
        /// (false, setting). Unlicensed sends (false, false). A communication failure is only
        /// logged.
        /// </summary>
        private void UpdateOperationFlags()
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "WebGrade extension, update operation flags for instance: {0}", processInfo.FileName);
            if (channel.IsOpen())
            {
                try
                {
                    var tempOrFlags = new CategorizationOperationFlags();
                    tempOrFlags.IsEnabled = this.isLicensed && operationFlags.IsEnabled;
                    tempOrFlags.IsOnlineCategorization = securityEnginesSettings.IsWebGradeOnlineLookupEnabled() && isLicensed;
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "updating web grade operation flags for instance: {0}, is enabled: {1}, is online categorization enabled {2}", processInfo.FileName, tempOrFlags.IsEnabled, tempOrFlags.IsOnlineCategorization);
                    channel.UpdateOperationFlags(tempOrFlags);
                }
                catch (BeldaTia.Common.Data.FilterCommunicationException)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to update operation flags for {0}", processInfo.FileName);
                }
            }
        }
        /// <summary>
        /// Copies the four licensing fields into a new object that is kept for later Start calls;
        /// it is also sent immediately if the channel is open.
        /// </summary>
        public void SetApplicationInfo(ExtensionLicensing licensingData)
        {
            categorizationLicensingInfo = new CategorizationLicesingInfo();
            categorizationLicensingInfo.DeviceId = licensingData.DeviceId;
            categorizationLicensingInfo.InstallationId = licensingData.InstalationId;
            categorizationLicensingInfo.LicenseKey = licensingData.LicenseKey;
            categorizationLicensingInfo.ProductId = licensingData.ProductId;
            SetApplicationInfo();
        }

        public bool IsProcessRunning()
        {
            return process != null && process.IsProcessStarted();
        }

        /// <summary>
        /// Any failure while sending is logged and swallowed, so a Start that fails here still ends
        /// in Started.
        /// </summary>
        private void SetApplicationInfo()
        {
            try
            {
                if (channel.IsOpen() && categorizationLicensingInfo != null)
                {
                    channel.UpdateLicensingInformation(categorizationLicensingInfo);
                }
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Webgrade process extension, failed to set application info for web grade extension, error: {0}", ex);
            }
        }

        /// <summary>
        /// Stores the value, but the online flag actually sent is recomputed in
        /// UpdateOperationFlags from the settings holder and the licence.
        /// </summary>
        public void SetOnlineLookupState(bool isEnabled)
        {
            this.operationFlags.IsOnlineCategorization = isEnabled;
            UpdateOperationFlags();
        }
    }
}
