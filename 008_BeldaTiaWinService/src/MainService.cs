/*
 * Hosts pluggable service modules as a Windows service. The constructor composes the object
 * through the shared catalog, which fills the module list and the general settings by import.
 * Starting first kills an IIS Express process whose identity is kept in the general settings, then
 * starts each module in list order inside a traced activity, and finally fires an asynchronous
 * warmup request at a configured UI web server URL. Stopping walks the same list and stops each
 * module. A process-wide handler logs unhandled exceptions, and TestRun drives start and stop
 * behind a message box for debugging.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.ServiceProcess;
using System.Windows.Forms;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using Process = System.Diagnostics.Process;

namespace BeldaTia.WinService
{
    public class MainService : ServiceBase
    {
        private IContainer components;

        /// <summary>
        /// Filled by composition in Initialize with the exported modules; OnStart and OnStop both
        /// walk it in its enumeration order.
        /// </summary>
        [ImportMany]
        public IEnumerable<IServiceModule> ServiceProviders { get; set; }

        /// <summary>
        /// Imported settings source; StopPreviousIISExpressProcess reads the saved process identity
        /// from it, so composition has to fill it before OnStart runs.
        /// </summary>
        [Import]
        public IGeneralSettings GeneralSettings { get; set; }

        /// <summary>
        /// Composition runs inside the constructor, so the imports are set before ServiceBase calls
        /// OnStart.
        /// </summary>
        public MainService()
        {
            InitializeComponent();
            Initialize();
        }

        /// <summary>
        /// Runs the service in-process for debugging: OnStart, then a modal message box that blocks
        /// until it is dismissed, then OnStop.
        /// </summary>
        public void TestRun()
        {
            this.OnStart(new string[]{});
            MessageBox.Show("Running...");
            this.OnStop();
        }

        protected override void OnStart(string[] args)
        {
            // Runs before any provider starts, so a leftover IIS Express process is killed before
            // anything new is launched.
            StopPreviousIISExpressProcess();

            using (var logScope = new ActivityTracerScope(Log.Trace, "Starting service providers"))
            {
                // Registered before the providers start so that crashes on their threads are
                // logged too; the handler only logs and flushes, it does not keep the process
                // alive.
                AppDomain.CurrentDomain.UnhandledException += GlobalExceptionHandler;

                foreach (var peServiceProvider in ServiceProviders)
                {
                    try
                    {
                        Log.Trace.TraceEvent(TraceEventType.Information, 0, "Starting provider '{0}'...", peServiceProvider);
                        peServiceProvider.Start();
                    }
                    catch (Exception e)
                    {
                        Log.Trace.TraceEvent(TraceEventType.Critical, 0, "Failed to start provider {0}: {1}", peServiceProvider, e);
                        // Rethrowing ends the loop: later providers are not started, earlier ones
                        // stay running, and the exception leaves OnStart so the service fails to
                        // start.
                        throw;
                    }
                }

                // Only reached after every provider started; the request is fire-and-forget, so
                // OnStart does not wait for the UI server.
                SendUIWebServerWarmupRequest();
            }
        }

        protected override void OnStop()
        {
            using (var logScope = new ActivityTracerScope(Log.Trace, "Stopping service providers"))
            {
                foreach (var peServiceProvider in ServiceProviders)
                {
                    try
                    {
                        Log.Trace.TraceEvent(TraceEventType.Information, 0, "Stopping '{0}' provider...", peServiceProvider);
                        peServiceProvider.Stop();
                    }
                    catch (Exception e)
                    {
                        Log.Trace.TraceEvent(TraceEventType.Critical, 0, "Failed to stop provider {0}: {1}", peServiceProvider, e);
                        // A failing Stop rethrows, so providers after it in the list are never
                        // asked to stop.
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the ambient activity id first so the critical entry is not attributed to whatever
        /// activity the failing thread had open, then flushes because the process is about to end.
        /// </summary>
        private void GlobalExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            var exception = (Exception)args.ExceptionObject;

            // Home in to "transfer" scope with unknown activity
            Log.Trace.TraceTransfer(0, "Transferring back to old activity...", Guid.Empty);
            Trace.CorrelationManager.ActivityId = Guid.Empty;

            Log.Trace.TraceEvent(TraceEventType.Critical, 0, "UNHANDLED EXCEPTION: {0}", exception);
            Log.Trace.Flush();
        }

        /// <summary>
        /// A CompositionException is logged and swallowed, leaving the imported properties as
        /// composition left them; any other exception is logged and rethrown out of the
        /// constructor.
        /// </summary>
        private void Initialize()
        {
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (CompositionException e)
            {
                Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to compose the main service object {0}", e);
                return;
            }
            catch (Exception e)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to initialize {0}", e);
                throw;
            }
        }

        private void SendUIWebServerWarmupRequest()
        {
            using (var logScope = new ActivityTracerScope(Log.Trace, "Sending UI server warmup request"))
            {
                try
                {
                    // A missing or empty setting skips the warmup; a value that is not an absolute
                    // URL makes the Uri constructor throw, which the catch below logs as a
                    // warning.
                    var url = ConfigurationManager.AppSettings["UIWebServerWarmupRequestUrl"];
                    if (!string.IsNullOrEmpty(url))
                    {
                        var client = new WebClient();
                        var uri = new Uri(url, UriKind.Absolute);

                        // The URL string is passed as user state to OpenReadAsync so the callback
                        // can name it in its log entries.
                        client.OpenReadCompleted += WarmupRequestOpenReadCallback;

                        // Note that WebClient class doesn't allow to "await" for its asynchronous operation
                        // to complete. We need to use callback. And since we don't need the result we will
                        // ignore local background thread that is spawned by the class.
                        client.OpenReadAsync(uri, url);
                    }
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Sending warmup request failed with error {0}", e);
                }
            }
        }

        /// <summary>
        /// Warmup request async callback function. Called upon a response from UI web server.
        /// </summary>
        /// <param name="sender">Sender object (WebClient)</param>
        /// <param name="e">event arguments for a response</param>
        private void WarmupRequestOpenReadCallback(object sender, OpenReadCompletedEventArgs e)
        {
            // Runs when the read completes and opens its own trace scope. It separates
            // cancellation, transport error and success; on success it reads the whole body only
            // to log it at Verbose, which a source created at Warning level filters out unless its
            // level is raised.
            using (var logScope = new ActivityTracerScope(Log.Trace, "Receiving response for warmup request"))
            {
                var warmupUrl = e.UserState as string;
                try
                {
                    if (e.Cancelled)
                    {
                        Log.Trace.TraceEvent(TraceEventType.Information, 0, "Warmup request to {0} was canceled", warmupUrl);
                    }
                    else if (e.Error != null)
                    {
                        Log.Trace.TraceEvent(TraceEventType.Warning, 0, "An error occurred during warmup request to {0}:{1}", warmupUrl, e.Error);
                    }
                    else
                    {
                        // The two usings close the response stream and reader once the body has
                        // been read.
                        using (var stream = e.Result)
                        using (var reader = new System.IO.StreamReader(stream))
                        {
                            var response = reader.ReadToEnd();
                            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Warmup request to {0} received response {1}", warmupUrl, response);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Warmup request to {0} failed with error {1}", warmupUrl, ex);
                }
            }
        }

        /// <summary>
        /// Checks the IIS Express process information, saved in the database, and stops the corresponding process if it is still running.
        /// </summary>
        private void StopPreviousIISExpressProcess()
        {
            // Null means no process was recorded, so nothing is killed.
            CustomProcessInfo info = GeneralSettings.GetIISExpressProcessInfo();
            if (info != null)
            {
                try
                {
                    // Name alone is not enough: the id must match and the start time must equal
                    // the saved ticks, because a process id can be reused by an unrelated process
                    // after the recorded one exits.
                    Process[] processes = System.Diagnostics.Process.GetProcessesByName(info.Name);

                    foreach(Process process in processes)
                    {
                        if (process.Id == info.Id)
                        {
                            if (process.StartTime.Ticks == info.StartTimeTicks)
                            {
                                process.Kill();

                                // Waits up to 5000 ms; a timeout is only logged, and startup
                                // continues.
                                if (!process.WaitForExit(5 * 1000))
                                {
                                    Log.Trace.TraceEvent(TraceEventType.Warning, 0,
                                        "Previous IIS Express process process hasn't closed");
                                }
                            }
                        }
                    }
                }
                catch (InvalidOperationException ex)
                {
                    // Both handlers log and return, so a process that exits during the check or
                    // cannot be accessed or killed does not stop the service from starting; any
                    // remaining processes in the array are skipped.
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to stop previous IIS Express process {0}", ex);
                }
                catch (Win32Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to stop previous IIS Express process {0}", ex);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the name under which the service control manager knows this service.
        /// </summary>
        private void InitializeComponent()
        {
            this.ServiceName = "WebMonitor Core Service";
        }
    }
}
