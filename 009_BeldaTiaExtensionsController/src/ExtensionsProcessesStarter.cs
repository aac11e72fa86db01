/*
 * Keeps one process starter per known engine and decides which engines to launch or stop from a
 * licensed-engine list. Starters are built once in the constructor from the provider's first and
 * second instance extensions, split into an individual group and a filter group. Start launches
 * each licensed engine that has a starter, is enabled in the security engines controller, and is
 * not yet recorded in startedExtensions. StopNotLicensedEngines drops engines from that record so
 * a later Start can launch them again. StartLicensedEngine only acts on engines that Start has
 * already recorded.
 */
namespace BeldaTia.ExtensionsController
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading.Tasks;
    using BeldaTia.Common.Data;
    using BeldaTia.Common.Interfaces;
    using BeldaTia.ThriftHelper;

    /// <summary>
    /// Shared creation policy makes the MEF container hand the same instance to every importer of
    /// ExtensionsStarter, so the started-engine record is common to all of them.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(ExtensionsStarter))]
    public class ExtensionsProcessesStarter : ExtensionsStarter
    {
        /// <summary>
        /// Starters for Kaspersky, BitDefender and WebGrade; Stop and StopNotLicensedEngines walk
        /// only this list.
        /// </summary>
        private List<ExtensionProcessStarter> extensionStarters;
        /// <summary>
        /// Starters for GaldeRel and AntiPhishing, searched first by GetStarter and second by
        /// StartLicensedEngine.
        /// </summary>
        private List<ExtensionProcessStarter> filterExtensionStarters;
        /// <summary>
        /// Engines whose start Start has issued or queued, with no duplicates; Start skips engines
        /// listed here.
        /// </summary>
        private List<EngineType> startedExtensions;
        private object extensionStarterLock;

        /// <summary>
        /// MEF sets this property after the constructor returns, so it is only read later, in
        /// Start.
        /// </summary>
        [Import]
        public ISecurityEnginesController SecurityEnginesController { get; set; }
        [ImportingConstructor]
        public ExtensionsProcessesStarter(ExtensionProvider provider)
        {
            // Created before anything else so Start always has a lock object to take.
            extensionStarterLock = new object();
            InitializeIndividualStarters(provider);
            InitializeFilterExtensionStarters(provider);
            InitializeStartedExtensions();
        }

        private void InitializeStartedExtensions()
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "Initialize started extensions");
            this.startedExtensions = new List<EngineType>();
        }

        private void InitializeFilterExtensionStarters(ExtensionProvider provider)
        {
            this.filterExtensionStarters = new List<ExtensionProcessStarter>();

            // Each starter gets the provider's first and second instance extension for the same
            // engine type.
            this.filterExtensionStarters.Add(new ExtensionProcessStarter(
                provider.GetFirstInstanceExtension(EngineType.GaldeRel),
                provider.GetSecondInstanceExtension(EngineType.GaldeRel)));

            this.filterExtensionStarters.Add(new ExtensionProcessStarter(
                provider.GetFirstInstanceExtension(EngineType.AntiPhishing),
                provider.GetSecondInstanceExtension(EngineType.AntiPhishing)));
        }

        private void InitializeIndividualStarters(ExtensionProvider provider)
        {
            this.extensionStarters = new List<ExtensionProcessStarter>();

            this.extensionStarters.Add(new ExtensionProcessStarter(
                provider.GetFirstInstanceExtension(EngineType.Kaspersky), 
                provider.GetSecondInstanceExtension(EngineType.Kaspersky)));

            this.extensionStarters.Add(new ExtensionProcessStarter(
                provider.GetFirstInstanceExtension(EngineType.BitDefender),
                provider.GetSecondInstanceExtension(EngineType.BitDefender)));

            this.extensionStarters.Add(new ExtensionProcessStarter(
                provider.GetFirstInstanceExtension(EngineType.WebGrade),
                provider.GetSecondInstanceExtension(EngineType.WebGrade)));
        }

        /// <summary>
        /// Runs under extensionStarterLock, so two concurrent Start calls cannot both decide to
        /// launch the same engine.
        /// </summary>
        public Task Start(List<EngineType> licensedEngines, ExtensionLicensing licensingData)
        {
            lock (extensionStarterLock)            
            {
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "Extensions processes starter - BEGIN Task: Start licensed engines");

                Task currentEngineStartTask = null;

                // Only engines with a starter here: the licence also names engines that the
                // security engines controller holds no state for.
                foreach (var licensedEngine in licensedEngines.Where(engine => GetStarter(engine) != null))
                {
                    Log.Trace.TraceEvent(TraceEventType.Information, 0, "This engine is licensed: {0}", licensedEngine);
                    // A licensed engine is launched only if the controller reports it enabled; a
                    // disabled one is left out of startedExtensions and is checked again on the
                    // next call.
                    if (SecurityEnginesController.GetAntivirusEngineState(licensedEngine))
                    {
                        Log.Trace.TraceEvent(TraceEventType.Information, 0, "Licensed engine {0} is enabled.", licensedEngine);
                        if (!startedExtensions.Contains(licensedEngine))
                        {
                            Log.Trace.TraceEvent(TraceEventType.Information, 0, "Started extensions does not contain {0} licensed engine", licensedEngine);
                            var engineStarter = GetStarter(licensedEngine);
                            if (engineStarter != null)
                            {
                                // The first engine in the loop is started at once; each later one
                                // is registered as a continuation of the task held in
                                // currentEngineStartTask at that moment, so its start waits for
                                // that task.
                                if (currentEngineStartTask != null)
                                {
                                    currentEngineStartTask.ContinueWith(t =>
                                    {
                                        Log.Trace.TraceEvent(TraceEventType.Information, 0, "Start licensed engine: {0}", licensedEngine);
                                        currentEngineStartTask = engineStarter.Start(false, licensingData, null);
                                    });
                                }
                                else
                                {
                                    Log.Trace.TraceEvent(TraceEventType.Information, 0, "Start licensed engine: {0}", licensedEngine);
                                    currentEngineStartTask = engineStarter.Start(false, licensingData, null);
                                }
                                
                                // Recorded as soon as the start is issued or queued, not when the
                                // process has come up.
                                AddEngineToStartedList(licensedEngine);
                            }
                        }
                    }
                }

                // With licensed engines Kaspersky and BitDefender both enabled and neither
                // started, this returns the task from Kaspersky's start call.
                return GenerateResultTask(currentEngineStartTask);
            }
        }

        /// <summary>
        /// When nothing was started, returns an empty task instead of null, so callers can always
        /// wait on the result.
        /// </summary>
        private Task GenerateResultTask(Task currentTask)
        {
            if (currentTask != null)
                return currentTask;

            return Task.Factory.StartNew(() => { });
        }

        /// <summary>
        /// Calls Stop on each individual starter and leaves startedExtensions unchanged.
        /// </summary>
        public void Stop()
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "stopping all extensions");
            foreach (var e in this.extensionStarters)
            {
                e.Stop();
            }            
        }

        public void StopNotLicensedEngines(List<EngineType> notLicensedEngines)
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "Stop not licensed engines");

            foreach (var e in this.extensionStarters)
            {
                var engineType = e.GetEngineType();
                // Each engine type in the list is stopped and removed from startedExtensions, so a
                // later Start can launch it again; types with no individual starter are ignored.
                if (notLicensedEngines.Contains(engineType))
                {
                    Log.Trace.TraceEvent(TraceEventType.Information, 0, "Stop not licensed engine: {0}", engineType);
                    e.Stop();
                    Log.Trace.TraceEvent(TraceEventType.Information, 0, "Remove engine {0} from started extensions", engineType);
                    startedExtensions.Remove(engineType);
                }
            }
        }

        /// <summary>
        /// Returns false without starting anything when the type is not in startedExtensions, that
        /// is, when Start has not launched or queued it.
        /// </summary>
        public bool StartLicensedEngine(EngineType type, bool shouldCheckIfStarted, TimeSpan timeout, ExtensionLicensing licensingInfo)
        {
            if (!startedExtensions.Contains(type))
                return false;

            // The individual starters are searched first and the filter starters second, the
            // reverse of GetStarter's order.
            var starter = extensionStarters.FirstOrDefault(s => s.GetEngineType() == type);

            if (starter == null)
            {
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "starting extension {0} checking if started", Enum.GetName(typeof(EngineType), type), shouldCheckIfStarted);
                starter = this.filterExtensionStarters.FirstOrDefault(s => s.GetEngineType() == type);
            }
                 
            return Start(starter, timeout, shouldCheckIfStarted, type, licensingInfo);
        }

        private void AddEngineToStartedList(EngineType licensedEngine)
        {
            if (!startedExtensions.Contains(licensedEngine))
            {
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "Add engine {0} to started list", licensedEngine);
                startedExtensions.Add(licensedEngine);
            }
        }

        /// <summary>
        /// Returns the first starter whose engine type matches, or null; Start uses a null result
        /// to skip engines it cannot launch.
        /// </summary>
        private ExtensionProcessStarter GetStarter(EngineType licensedEngine)
        {
            var starter = this.filterExtensionStarters.FirstOrDefault(s => s.GetEngineType() == licensedEngine);
            if (starter == null)
                starter = this.extensionStarters.FirstOrDefault(s => s.GetEngineType() == licensedEngine);

            return starter;
        }

        /// <summary>
        /// Passes the timeout and check flag through to the starter and logs a warning when no
        /// starter was found.
        /// </summary>
        private bool Start(ExtensionProcessStarter starter, TimeSpan timeout, bool shouldCheckIfStarted, EngineType type, ExtensionLicensing licensingInfo)
        {
            if (starter != null)
                starter.Start(shouldCheckIfStarted, licensingInfo, timeout);
            else
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Unable to start unknown engine: {0}", Enum.GetName(typeof(EngineType), type));

            // The result only tells whether a starter existed; it does not carry the outcome of
            // the starter's own Start call.
            return (starter != null);
        }
    }
}
