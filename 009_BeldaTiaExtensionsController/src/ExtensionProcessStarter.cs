/*
 * Manages a pair of instances of one engine. Start optionally checks whether either instance
 * already reports Started or Starting. If not, it gives both instances the licensing data, picks
 * the instance with the higher version and starts that one alone. Stop stops every instance whose
 * process is running. Failures from the chosen instance's start invalidate its version, so the
 * next comparison can pick the other instance.
 */
using System;
using System.Threading.Tasks;
using BeldaTia.Common.Data;

namespace BeldaTia.ExtensionsController
{
    internal class ExtensionProcessStarter
    {
        private Extension firstInstance;
        private Extension secondInstance;
        public ExtensionProcessStarter(Extension firstInstance, Extension secondInstance)
        {
            this.firstInstance = firstInstance;
            this.secondInstance = secondInstance;
        }

        /// <summary>
        /// Always returns a task. It is the start task when an instance was chosen, and otherwise a
        /// no-op task, also when an exception was caught and logged. Both instances get the
        /// licensing data before the version comparison, whichever one is later started.
        /// </summary>
        public Task Start(bool shouldCheckIfStarted, ExtensionLicensing licensingData, TimeSpan? timeout)
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Task to start non started extensions");
            try
            {
                // With shouldCheckIfStarted false, the state check is skipped, along with any wait
                // it might involve.
                if (shouldCheckIfStarted == false || IsExtensionStarted(timeout) == false)
                {
                    UpdateLicensingData(licensingData);
                    var extension = FindTheLatestInstance();
                    // The log uses the first instance's type for naming; both instances share it.
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Process starter: starting extension: {0}",
                        Enum.GetName(typeof(EngineType), firstInstance.Type));
                    if (extension != null)
                    {
                        return TryStartExtension(extension);
                    }
                    else
                    {
                        Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "found null extension: {0}",
                        Enum.GetName(typeof(EngineType), firstInstance.Type));
                    }
                }
            }
            catch(Exception ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "process starter, when starting {0} found unexpected exception: {1}", Enum.GetName(typeof(EngineType), firstInstance.Type), ex.ToString());
            }

            // An empty task is returned, so callers can await the result in every case.
            return Task.Factory.StartNew(() => { return; });
        }

        private void UpdateLicensingData(ExtensionLicensing licensingData)
        {
            firstInstance.SetApplicationInfo(licensingData);
            secondInstance.SetApplicationInfo(licensingData);
        }

        /// <summary>
        /// True if at least one instance reports Started or Starting within the timeout.
        /// </summary>
        private bool IsExtensionStarted(TimeSpan? timeout)
        {
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "check if extension {0} is started",
                    Enum.GetName(typeof(EngineType), firstInstance.Type));
            return GetStartedExtensions(timeout).Count != 0;
        }

        /// <summary>
        /// Uses process liveness, not channel state, to decide what to stop, so an instance whose
        /// channel dropped but whose process still runs is still stopped.
        /// </summary>
        public void Stop()
        {
            var runningExtensions = GetRunningExtensions();
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "finding active extension to stop for engine type: {0}, found {1} active extensions",
                Enum.GetName(typeof(EngineType), firstInstance.Type), runningExtensions.Count);
            foreach (var extension in runningExtensions)
            {
                TryStopExtension(extension);
            }
        }

        public EngineType GetEngineType()
        {
            return firstInstance.Type;
        }

        /// <summary>
        /// The second instance is checked before the first, and the timeout is passed to each check
        /// separately.
        /// </summary>
        private System.Collections.Generic.List<Extension> GetStartedExtensions(TimeSpan? timeout)
        {
            System.Collections.Generic.List<Extension> startedExtensions = new System.Collections.Generic.List<Extension>();
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "checking if second instance of {0} is running",
                    Enum.GetName(typeof(EngineType), firstInstance.Type));
            if (IsExtensionRunning(secondInstance, timeout))
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "second instance of {0} is running",
                    Enum.GetName(typeof(EngineType), firstInstance.Type));
                startedExtensions.Add(secondInstance);
            }
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "checking if first instance of {0} is running",
                    Enum.GetName(typeof(EngineType), firstInstance.Type));
            if (IsExtensionRunning(firstInstance, timeout))
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "first instance of {0} is running",
                    Enum.GetName(typeof(EngineType), firstInstance.Type));
                startedExtensions.Add(firstInstance);
            }
            return startedExtensions;
        }

        private System.Collections.Generic.List<Extension> GetRunningExtensions()
        {
            System.Collections.Generic.List<Extension> runningExtensions = new System.Collections.Generic.List<Extension>();

            if (secondInstance.IsProcessRunning())
            {
                runningExtensions.Add(secondInstance);
            }
            if (firstInstance.IsProcessRunning())
            {
                runningExtensions.Add(firstInstance);
            }

            return runningExtensions;

        }

        /// <summary>
        /// Starting counts as started, so an instance still launching is not started a second time.
        /// </summary>
        private bool IsExtensionRunning(Extension extension, TimeSpan? timeout)
        {
            var state = extension.GetState(timeout);
            return state == ExtensionState.Started || state == ExtensionState.Starting;
        }

        /// <summary>
        /// Returns false on either communication exception and lets any other exception propagate;
        /// Stop ignores the returned value.
        /// </summary>
        private bool TryStopExtension(Extension extension)
        {
            bool shouldUpdateState = true;
            try
            {
                extension.Stop();
            }
            catch (FilterCommunicationException)
            {
                shouldUpdateState = false;
            }
            catch (FilterApplicationCommunicationException)
            {
                shouldUpdateState = false;
            }

            return shouldUpdateState;
        }

        /// <summary>
        /// A non-null task result means the start failed. The version of that instance is then
        /// invalidated, so the next selection can weigh it differently.
        /// </summary>
        private Task TryStartExtension(Extension extension)
        {
            return extension.Start().ContinueWith(t =>
            {
                if (t.Result != null)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "failed to start extension {0}, error: {1}", extension.Type, t.Result.ToString());
                    extension.Invalidate();
                }
            });
        }



        /// <summary>
        /// Kaspersky and BitDefender pairs use the three-part version comparison; all other engines
        /// compare the single version number.
        /// </summary>
        private Extension FindTheLatestInstance()
        {
            if (IsINCAV2Extension())
            {
                return GetLatestIncAv2Version();
            }
            else 
            {
                return GetLatestVersion();
            }
        }

        private bool IsINCAV2Extension()
        {
            return (firstInstance.Type == EngineType.Kaspersky
                && secondInstance.Type == EngineType.Kaspersky) ||
                (firstInstance.Type == EngineType.BitDefender
                && secondInstance.Type == EngineType.BitDefender);
        }

        /// <summary>
        /// Compares c1version, then c2version, then c3version, and the first difference decides.
        /// Example: (2,5,0) against (2,4,9) returns the first instance at c2. Equal versions return
        /// null, so Start launches neither instance.
        /// </summary>
        private Extension GetLatestIncAv2Version()
        {
            VersionInfo v1 = firstInstance.GetVersionInfo();
            VersionInfo v2 = secondInstance.GetVersionInfo();
            if (v1.c1version > v2.c1version)
            {
                return firstInstance;
            }
            if (v2.c1version > v1.c1version)
            {
                return secondInstance;
            }
            if (v1.c2version > v2.c2version)
            {
                return firstInstance;
            }
            if (v2.c2version > v1.c2version)
            {
                return secondInstance;
            }
            if (v1.c3version > v2.c3version)
            {
                return firstInstance;
            }
            if (v2.c3version > v1.c3version)
            {
                return secondInstance;
            }

            return null;
        }
        /// <summary>
        /// The first instance wins only when strictly greater. Examples: 3 vs 3 returns the second,
        /// 0 vs 2 returns the second, and 0 vs 0 returns null so nothing is started.
        /// </summary>
        private Extension GetLatestVersion()
        {
            if (firstInstance.GetVersionInfo().version > secondInstance.GetVersionInfo().version)
            {
                return firstInstance;
            }

            if (firstInstance.GetVersionInfo().version == 0 && secondInstance.GetVersionInfo().version == 0)
            {
                return null;
            }

            return secondInstance;
        }
    }
}
