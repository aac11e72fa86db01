/*
 * These are integration tests of the engine-starting module, run against a reset installation, a
 * FilterEngine.exe process under mono and the parts that MEF composes. The filter process writes a
 * tab-separated record of its calls in a folder of its own, and each engine instance writes one in
 * its folder under Engines. Calls, Count and LastChannel read those records back. The fixture is
 * shared by the class, so every test sees the same processes and licence state; a test that turns
 * the engines off turns them on again before it returns. Because a record fills in only as each
 * process writes it, the checks poll with WaitFor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using Xunit;

namespace BeldaTia.ExtensionsController.Tests
{
    /// <summary>
    /// Lays the installer's part in the run folder (the parent of MONO_REGISTRY_PATH), with the
    /// engines' instance folders, starts the filter engine stand-in and composes the parts through
    /// CatalogManager as the service does. The engines are started by the code under test.
    /// </summary>
    public class EnginesFixture : IDisposable
    {
        private static readonly string binFolder = Path.GetDirectoryName(typeof(EnginesFixture).Assembly.Location);
        /// <summary>
        /// The repository root is three levels above the test assembly's folder; the setup script
        /// and FilterEngine.exe are taken from there.
        /// </summary>
        private readonly string repo = Path.GetFullPath(Path.Combine(binFolder, "..", "..", ".."));
        private readonly Process filter;

        [ImportMany] public IEnumerable<IServiceModule> Modules { get; set; }
        [ImportMany] public IEnumerable<IFilterPlanner> Planners { get; set; }
        [Import] public LicensingController Licensing { get; set; }
        [Import] public ISecurityEnginesController SecurityEngines { get; set; }
        [Import] public IExtensionsController Extensions { get; set; }
        [Import] public IFilterConfigurationCommunicatorFactory Channels { get; set; }

        public string Run { get; private set; }
        private string FilterFolder { get; set; }

        public EnginesFixture()
        {
            Run = Path.GetDirectoryName(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));
            var setup = Process.Start(new ProcessStartInfo("bash", string.Format("\"{0}/setup/setup.sh\" --reset \"{1}\"", repo, Run)) { UseShellExecute = false });
            setup.WaitForExit();
            Assert.Equal(0, setup.ExitCode);
            // A new GUID-named folder keeps this run's filter record apart from any earlier
            // record.
            FilterFolder = Path.Combine(Run, "filter-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(FilterFolder);
            // The filter runs with that folder as its working directory, which is where Calls
            // looks for its record.
            filter = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\"", Path.Combine(repo, "bin", "FilterEngine.exe")))
            {
                WorkingDirectory = FilterFolder,
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Standard output is read asynchronously so that it keeps being drained while the
            // filter runs.
            filter.BeginOutputReadLine();
            // Composition happens after the filter process is running.
            CatalogManager.Instance.ComposeParts(this);
        }

        public ExtensionsProcessesStarterModule Module
        {
            // Single throws unless exactly one composed module has this type.
            get { return Modules.OfType<ExtensionsProcessesStarterModule>().Single(); }
        }

        /// <summary>The calls a stand-in recorded (the filter's, or an engine instance's), each with its details.</summary>
        public List<KeyValuePair<string, string>> Calls(string instance = null)
        {
            // Without an instance name this reads the filter's record; with one, it reads that
            // engine instance's record.
            string record = instance == null ? Path.Combine(FilterFolder, "filter-engine-record.txt")
                                             : Path.Combine(Run, "Engines", instance, "engine-record.txt");
            // Each line is split on tabs: the second field is the call's name and the third its
            // details, and the first is ignored. A missing file gives an empty list.
            return !File.Exists(record) ? new List<KeyValuePair<string, string>>() :
                File.ReadAllLines(record).Select(l => l.Split('\t')).Select(p => new KeyValuePair<string, string>(p[1], p[2])).ToList();
        }

        public int Count(string call, string instance = null)
        {
            return Calls(instance).Count(c => c.Key == call);
        }

        public string LastChannel(string engine)
        {
            // Returns the details of the latest channel call for the engine, such as "engine=X
            // channel=..."; the space after the name keeps one engine name from matching another
            // that it prefixes. Last throws when there is none.
            return Calls().Last(c => c.Key == "SetAVEngineChannelName" && c.Value.StartsWith("engine=" + engine + " ")).Value;
        }

        public static bool WaitFor(Func<bool> condition)
        {
            // Polls up to 600 times, 100 ms apart, which is about a minute, then returns the
            // condition's final value.
            for (int i = 0; i < 600 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
            return condition();
        }

        /// <summary>
        /// The module is stopped first; the filter is killed and awaited in finally, even if Stop
        /// throws.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Module.Stop();
            }
            finally
            {
                filter.Kill();
                filter.WaitForExit();
            }
        }
    }

    public class ExtensionsControllerTests : IClassFixture<EnginesFixture>
    {
        private readonly EnginesFixture f;

        public ExtensionsControllerTests(EnginesFixture fixture)
        {
            f = fixture;
        }

        [Fact]
        public void ALicenceChangeStartsTheLicensedEnabledEnginesAndStopsTheUnlicensedOnes()
        {
            // Re-evaluating the licence starts the engines whose licence and state allow it, each
            // in its first numbered instance folder.
            f.Licensing.HandleLicenseKeyChange();

            Assert.True(EnginesFixture.WaitFor(() => f.Count("Start", "BitDefender1") > 0 && f.Count("Start", "Kaspersky1") > 0));
            Assert.True(EnginesFixture.WaitFor(() => f.Count("StartOperation", "WebGrade1") > 0));
            // The first licensing call to that instance carries the evaluation product code.
            Assert.Contains("WMON-PRODUCT-EVALUATION", f.Calls("WebGrade1").First(c => c.Key == "ConfigureLicensing").Value);
            // Waits for at least two channel calls, one for each antivirus engine, before reading
            // the latest channel of each.
            Assert.True(EnginesFixture.WaitFor(() => f.Count("SetAVEngineChannelName") >= 2));
            Assert.Equal("engine=BitDefender channel=WebMonitor-Engines.BitDefender-Controller-1", f.LastChannel("BitDefender"));
            Assert.Equal("engine=Kaspersky channel=WebMonitor-Engines.Kaspersky-Controller-1", f.LastChannel("Kaspersky"));
            // The first antivirus engine's second instance folder must never have been started.
            Assert.Equal(0, f.Count("Started", "BitDefender2"));

            // Every engine off but the filter: Kaspersky and WebGrade are unlicensed.
            f.Licensing.ToggleEnginesState(false);
            Assert.True(EnginesFixture.WaitFor(() => f.Count("ShutDown", "Kaspersky1") > 0 && f.Count("ShutDown", "WebGrade1") > 0));
            // Turns the engines back on so that later tests in the shared fixture find them
            // enabled.
            f.Licensing.ToggleEnginesState(true);
        }

        [Fact]
        public void DisablingARunningEngineClearsItsChannelAndStopsItAndEnablingStartsItAgain()
        {
            f.Licensing.HandleLicenseKeyChange();
            // Waits until this instance has more starts than shutdowns, meaning it is running, and
            // its latest channel ends in "-1".
            Assert.True(EnginesFixture.WaitFor(() => f.Count("Start", "BitDefender1") > f.Count("ShutDown", "BitDefender1")
                && f.LastChannel("BitDefender").EndsWith("-1")));
            int starts = f.Count("Start", "BitDefender1");

            f.SecurityEngines.SetAntivirusEngineState(EngineType.BitDefender, false);
            // No wait is needed here: the empty channel is already recorded when
            // SetAntivirusEngineState returns.
            Assert.Equal("engine=BitDefender channel=", f.LastChannel("BitDefender"));
            // One shutdown for each recorded start means the running instance has been shut down.
            Assert.Equal(starts, f.Count("ShutDown", "BitDefender1"));

            f.SecurityEngines.SetAntivirusEngineState(EngineType.BitDefender, true);
            // Enabling the engine again adds exactly one start.
            Assert.True(EnginesFixture.WaitFor(() => f.Count("Start", "BitDefender1") == starts + 1));
            Assert.True(EnginesFixture.WaitFor(() => f.LastChannel("BitDefender").EndsWith("-1")));
        }

        [Fact]
        public void TheFilterLoadsTheGaldeRelAndAntiPhishingDataAndAnUpdateFromTheOtherInstance()
        {
            // Single fails unless exactly one planner has this Id.
            var planner = f.Planners.Single(p => p.Id == "extensionsPlanner");
            // The communicator is handed to the planner and disposed when the call returns.
            using (var channel = f.Channels.GetCommunicator())
            {
                planner.OnFilterConnected(channel);
            }
            Assert.True(EnginesFixture.WaitFor(() => f.Count("EnableGaldeRel") > 0 && f.Count("EnableAntiPhishing") > 0));
            // Backslashes become slashes so that the path checks hold on either separator.
            var loads = f.Calls().Where(c => c.Key == "LoadEngine").Select(c => c.Value.Replace('\\', '/')).ToList();
            Assert.Contains(loads, l => l.StartsWith("engine=GaldeRel ") && l.EndsWith("Engines/GaldeRel1 files=current_revision.txt,ttfilterrulesdomains.dat,ttfilterrulesurls.dat"));
            Assert.Contains(loads, l => l.StartsWith("engine=Antiphishing ") && l.EndsWith("Engines/AntiPhishing1 files=antiphishing.db,current_revision.txt"));

            // An update: the GaldeRel files in a folder named after it, its version file beside
            // that folder; the anti-phishing database and version file in the update folder.
            string update = Path.Combine(f.Run, "update-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(update, "galderel"));
            File.WriteAllText(Path.Combine(update, "galderel", "ttfilterrulesdomains.dat"), "new.example.test\n");
            File.WriteAllText(Path.Combine(update, "galderel", "ttfilterrulesurls.dat"), "new.example.test/path\n");
            File.WriteAllText(Path.Combine(update, "galderel_current_revision.txt"), "version=2\r\n");
            File.WriteAllText(Path.Combine(update, "antiphishing.db"), "phishing.example.test\n");
            File.WriteAllText(Path.Combine(update, "current_revision.txt"), "version=2\r\n");
            // Each update is loaded into the next numbered instance folder, so the second load
            // goes to folders ending in 2.
            f.Extensions.LoadEngine(EngineType.GaldeRel, update, "galderel");
            f.Extensions.LoadEngine(EngineType.AntiPhishing, update, "antiphishing");

            loads = f.Calls().Where(c => c.Key == "LoadEngine").Select(c => c.Value.Replace('\\', '/')).ToList();
            Assert.EndsWith("Engines/GaldeRel2 files=current_revision.txt,ttfilterrulesdomains.dat,ttfilterrulesurls.dat", loads.Last(l => l.StartsWith("engine=GaldeRel ")));
            Assert.EndsWith("Engines/AntiPhishing2 files=antiphishing.db,current_revision.txt", loads.Last(l => l.StartsWith("engine=Antiphishing ")));
            // The new folder holds the updated file content, which shows that the files were
            // copied there.
            Assert.Equal("new.example.test\n", File.ReadAllText(Path.Combine(f.Run, "Engines", "GaldeRel2", "ttfilterrulesdomains.dat")));
        }
    }
}
