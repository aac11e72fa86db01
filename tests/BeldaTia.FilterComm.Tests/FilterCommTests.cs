/*
 * Tests the filter communication layer against a separate filter engine process, judging each
 * outcome by the calls the engine writes to its record file. FilterFixture runs the setup script
 * and composes its imported properties through CatalogManager. It then starts the engine in a
 * fresh folder. The tests drive the service side (planner, channels, rules settings, FilterComm,
 * notifier) and read the record back through Calls(). Give feeds the engine requests by moving a
 * file into its requests folder. Every test in the class shares one fixture, so a test that needs
 * an empty record first restarts the engine.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using Xunit;

namespace BeldaTia.FilterComm.Tests
{
    /// <summary>
    /// Lays the installer's part in the run folder (the parent of MONO_REGISTRY_PATH), starts the
    /// filter engine stand-in in a folder of its own and composes the parts through CatalogManager
    /// as the service does.
    /// </summary>
    public class FilterFixture : IDisposable
    {
        /// <summary>
        /// The test assembly's own folder; the repository root is resolved three levels above it.
        /// </summary>
        public static readonly string BinFolder = Path.GetDirectoryName(typeof(FilterFixture).Assembly.Location);
        /// <summary>
        /// The setup script and bin/FilterEngine.exe are both located relative to this root.
        /// </summary>
        private readonly string repo = Path.GetFullPath(Path.Combine(BinFolder, "..", "..", ".."));
        /// <summary>
        /// MONO_REGISTRY_PATH must be set before the fixture is built; if it is unset, run is null
        /// and the later Path.Combine calls throw.
        /// </summary>
        private readonly string run = Path.GetDirectoryName(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));
        /// <summary>
        /// Replaced on every StartEngine, so StopEngine only ever kills the most recently started
        /// engine.
        /// </summary>
        private Process engine;

        /// <summary>
        /// These imports stay null until ComposeParts fills them in the constructor.
        /// </summary>
        [Import] public FilterConnectivityPlanner Planner { get; set; }
        [Import] public IScheduler Scheduler { get; set; }
        [Import] public IFilterConfigurationCommunicatorFactory Channels { get; set; }
        [Import] public IFilterRulesSettings Rules { get; set; }
        [Import] public IFilterComm FilterComm { get; set; }
        [Import] public IGeneralSettings Settings { get; set; }
        [Import] public RulesNotifier Notifier { get; set; }

        public string EngineFolder { get; private set; }

        public FilterFixture()
        {
            // The --reset run of the setup script lays the installer's files in the run folder.
            // Both paths are quoted so that spaces in them survive bash's argument splitting.
            var setup = Process.Start(new ProcessStartInfo("bash", string.Format("\"{0}/setup/setup.sh\" --reset \"{1}\"", repo, run)) { UseShellExecute = false });
            setup.WaitForExit();
            // A non-zero exit fails the fixture, and with it every test of the class.
            Assert.Equal(0, setup.ExitCode);
            // Composition runs only once setup has exited with zero.
            CatalogManager.Instance.ComposeParts(this);
            StartEngine();
        }

        /// <summary>A new engine, which holds nothing yet; firstStart backdates its evaluation.</summary>
        public void StartEngine(DateTime? firstStart = null)
        {
            // Every start gets a new folder named by a GUID, so no record file exists yet and
            // Calls() returns an empty list until the new engine writes one.
            EngineFolder = Path.Combine(run, "filter-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(EngineFolder);
            if (firstStart.HasValue)
            {
                // The first-start date is written in round-trip "o" format with the invariant
                // culture, before the process is launched.
                File.WriteAllText(Path.Combine(EngineFolder, "filter-engine-first-start.txt"), firstStart.Value.ToString("o", CultureInfo.InvariantCulture));
            }
            // The engine runs under mono with the new folder as its working directory; the record
            // and requests paths used below are relative to EngineFolder.
            engine = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\"", Path.Combine(repo, "bin", "FilterEngine.exe")))
            {
                WorkingDirectory = EngineFolder,
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Output is redirected and drained asynchronously; no OutputDataReceived handler is
            // attached, so the lines are discarded.
            engine.BeginOutputReadLine();
        }

        public void StopEngine()
        {
            // WaitForExit after Kill makes sure the process is gone before a test restarts it or
            // expects calls to fail.
            engine.Kill();
            engine.WaitForExit();
        }

        /// <summary>The calls the engine recorded, each with its details.</summary>
        public List<KeyValuePair<string, string>> Calls()
        {
            // Each record line is tab-separated: field 1 is the call name and field 2 its details,
            // while field 0 is ignored. A line with fewer than three fields throws
            // IndexOutOfRangeException.
            string record = Path.Combine(EngineFolder, "filter-engine-record.txt");
            return !File.Exists(record) ? new List<KeyValuePair<string, string>>() :
                File.ReadAllLines(record).Select(l => l.Split('\t')).Select(p => new KeyValuePair<string, string>(p[1], p[2])).ToList();
        }

        /// <summary>Gives the filter requests (its request file lines) and waits until it has read them.</summary>
        public void Give(params string[] requests)
        {
            // The file is written under a random name in the run folder and then moved, so it
            // appears in the requests folder only once it is complete.
            string file = Path.Combine(run, Guid.NewGuid().ToString("N"));
            File.WriteAllLines(file, requests.Select(r => r.Replace('|', '\t')));
            string folder = Path.Combine(EngineFolder, "requests");
            // Waits up to 100 × 100 ms = 10 s for the engine to create its requests folder; if the
            // folder never appears, File.Move throws DirectoryNotFoundException.
            for (int i = 0; i < 100 && !Directory.Exists(folder); i++)
            {
                Thread.Sleep(100);
            }
            File.Move(file, Path.Combine(folder, Path.GetFileName(file)));
            // Then waits up to another 10 s for the folder to empty, meaning the engine has taken
            // the file. A timeout here does not fail the test; the later assertions do.
            for (int i = 0; i < 100 && Directory.EnumerateFiles(folder).Any(); i++)
            {
                Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
            // Only the engine is stopped; the run folder and the composed parts are left as they
            // are.
            StopEngine();
        }
    }

    /// <summary>
    /// The engine record accumulates across the tests of this class unless a test restarts the
    /// engine.
    /// </summary>
    public class FilterCommTests : IClassFixture<FilterFixture>
    {
        /// <summary>What each planner sends, by its Order (5, the extensions planner, sends nothing itself).</summary>
        private static readonly Dictionary<string, int> plannerCalls = new Dictionary<string, int>
        {
            { "SetApplicationsList", 1 }, { "ToggleAnonymization", 1 },
            { "SetHttpsWarningPageSettings", 2 }, { "ToggleMimeSniffing", 2 }, { "SetMimeTypes", 2 },
            { "SetRoutingRules", 3 }, { "SetRules", 4 },
            { "ToggleBrowsersDownloadWindow", 6 }, { "SetBrowsersUserAgents", 6 }, { "ReloadUserPages", 7 }
        };

        private readonly FilterFixture f;

        public FilterCommTests(FilterFixture fixture)
        {
            f = fixture;
        }

        private int Count(string call)
        {
            // Counts how often a call name appears in the current engine's record.
            return f.Calls().Count(c => c.Key == call);
        }

        private void AssertOneRoundInOrder(IEnumerable<string> calls)
        {
            var round = calls.ToList();
            // Comparing both lists sorted requires each of the ten planner calls exactly once, so
            // a missing, extra or repeated call fails.
            Assert.Equal(plannerCalls.Keys.OrderBy(c => c), round.OrderBy(c => c));
            // The planner orders must appear non-decreasing, e.g. SetRoutingRules (3) before
            // SetRules (4); calls that share an order may come in any sequence.
            Assert.Equal(round.Select(c => plannerCalls[c]).OrderBy(o => o), round.Select(c => plannerCalls[c]));
        }

        /// <summary>
        /// Checks a full ordered round at start-up, a second round after the stamp is set to zero,
        /// and that a further reconnect sends no new round.
        /// </summary>
        [Fact]
        public void ThePlannerPushesEveryPartOnceInOrderAndAgainWhenTheStampIsZero()
        {
            f.StopEngine();
            // The restart leaves an empty record, so the first round is the only one seen.
            f.StartEngine();
            // The scheduler is started through IServiceModule before the planner.
            var scheduler = (IServiceModule)f.Scheduler;
            scheduler.Start();
            f.Planner.Start();
            // Polls up to 300 × 100 ms = 30 s until ReloadUserPages appears; it is the order-7
            // call that ends a round.
            for (int i = 0; i < 300 && Count("ReloadUserPages") == 0; i++)
            {
                Thread.Sleep(100);
            }
            f.Planner.Stop();
            scheduler.Stop();
            AssertOneRoundInOrder(f.Calls().Select(c => c.Key));

            using (var channel = f.Channels.GetCommunicator())
            {
                // Pushing rules directly with stamp 0 is what makes the next reconnect resend
                // everything.
                channel.SetRules(new List<Rule>(), 0);
            }
            // Only the calls recorded after this count are checked as the second round.
            int before = f.Calls().Count;
            f.Planner.AttemptReconnect(0, null);
            AssertOneRoundInOrder(f.Calls().Skip(before).Select(c => c.Key));

            f.Planner.AttemptReconnect(0, null);
            // The third reconnect sent no round: ReloadUserPages stays at two, one per round so
            // far.
            Assert.Equal(2, Count("ReloadUserPages"));
        }

        [Fact]
        public void RulesReachTheFilterWithTheLicenceExceptedRuleFirstThenTheBuiltInOnes()
        {
            // Adding a licence-excepted user makes the rules settings push a new SetRules, whose
            // details are read below.
            f.Rules.AddOrUpdateLicenseExcepted(new BeldaTia.Common.Data.SourceFilter[] { new UserFilter { Name = @"CORP\boss", Sid = "S-1-5-21-1-2-3-1001" } });

            string rules = f.Calls().Last(c => c.Key == "SetRules").Value;
            // The text after "rules=" is split on " | " into rule names in the order they were
            // sent.
            var names = rules.Substring(rules.IndexOf("rules=") + "rules=".Length).Split(new[] { " | " }, StringSplitOptions.None);
            // The licence-excepted rule comes first, followed by the four built-in rules.
            Assert.Equal(new[] { "license excepted users", "alert url approval request", "allays allow loop-back",
                                 "internal whited listed destinations", "Block anonymous logon" }, names.Take(5));
            // The names beyond the four built-ins equal the enabled rules; e.g. three enabled
            // rules give seven names.
            Assert.Equal(f.Rules.GetAllRules().Count(r => r.RuleInfo.IsEnabled), names.Length - 4);
        }

        [Fact]
        public void AStoppedFilterIsReconnectedAndGetsTheConfigurationAgain()
        {
            // Connects while the engine runs, then stops it to check that calls fail.
            f.Planner.AttemptReconnect(0, null);
            f.StopEngine();
            using (var channel = f.Channels.GetCommunicator())
            {
                // A call on a channel to a stopped engine throws FilterCommunicationException.
                Assert.Throws<FilterCommunicationException>(() => channel.GetRulesTimeStamp());
            }
            // The reconnect attempt against the stopped engine sits outside Assert.Throws, so the
            // test fails if it throws.
            f.Planner.AttemptReconnect(0, null);

            f.StartEngine();
            f.Planner.AttemptReconnect(0, null);
            // The restarted engine's record is empty, so this round comes only from the last
            // reconnect.
            AssertOneRoundInOrder(f.Calls().Select(c => c.Key));
        }

        [Fact]
        public void TheFiltersLicenceAnswerCarriesTheDaysPassedAndTheProductsEngineRules()
        {
            // The engine's evaluation began 12 days ago.
            f.StopEngine();
            // Twelve days and one hour back puts the start inside the twelfth day rather than on
            // its boundary, and the expected count is 12.
            f.StartEngine(DateTime.UtcNow.AddDays(-12).AddHours(-1));
            using (var channel = f.Channels.GetCommunicator())
            {
                LicensingInformation evaluation = channel.SetLicense(BeldaTiaVersionType.Standalone, "");
                Assert.Equal(12, evaluation.EvaluationStatus.EvaluationDaysPassed);
                // FilterComm reports the same day count as the channel's licence answer.
                Assert.Equal(12, f.FilterComm.GetLicensingInformation().EvaluationDaysPassed);
                // The malware engine follows the malicious-control flag; safe browsing stays on
                // whatever the filter says, even for a refused key.
                Assert.Equal(evaluation.Limitations.EnginesState[EngineType.MaliciousControl], evaluation.Limitations.EnginesState[EngineType.Malware]);
                Assert.True(channel.SetLicense(BeldaTiaVersionType.Standalone, "ABCDE-12345-FGHIJ").Limitations.EnginesState[EngineType.GSafe]);
            }
        }

        [Fact]
        public void AKeyStoredInTheSettingsMakesTheLicenceInvalidAndStopsTheEnginesWhenTheFilterReloads()
        {
            // The restart gives an engine still in evaluation, with no key.
            f.StopEngine();
            f.StartEngine();
            using (var channel = f.Channels.GetCommunicator())
            {
                channel.ChangeAVEngineChannel(AntivirusEngine.BitDefender, "BitDefender-channel");
            }
            // Before a key is stored: evaluation licence and the antivirus engine on.
            Assert.Equal(LicensingStatus.Evaluation, f.FilterComm.GetLicensingInformation().Status);
            Assert.Equal(EngineStatus.On, f.FilterComm.GetEngineStatus(EngineType.BitDefender));

            // SetLicenseKey returns true once the key is stored in the settings.
            Assert.True(f.Settings.SetLicenseKey("ABCDE-12345-FGHIJ"));
            try
            {
                // The reload makes the filter take up the stored key, which turns the licence
                // invalid and the engine off.
                f.FilterComm.ReloadGeneralConfiguration();
                Assert.Equal(LicensingStatus.Invalid, f.FilterComm.GetLicensingInformation().Status);
                Assert.Equal(EngineStatus.Off, f.FilterComm.GetEngineStatus(EngineType.BitDefender));
            }
            finally
            {
                // Restores the evaluation key and reloads even when an assertion fails, so later
                // tests sharing the fixture see an evaluation licence.
                f.Settings.SetLicenseKey("Evaluation");
                f.FilterComm.ReloadGeneralConfiguration();
            }
            Assert.Equal(LicensingStatus.Evaluation, f.FilterComm.GetLicensingInformation().Status);
        }

        [Fact]
        public void TheFiltersFiguresAndPastConnectionsAreThoseOfTheRequestsItHandledOut()
        {
            f.StopEngine();
            // A fresh engine starts its counters and connections from zero.
            f.StartEngine();
            // Fields: user, address, URL, received bytes, then more. An eighth field marks a
            // blocked request and a ninth a virus. So here 3 requests, 2 blocked, 1 antivirus
            // block, 2 distinct users and 5000+100+3000 = 8100 bytes.
            var requests = new[] { "alice|192.0.2.10|http://www.google.com/search?q=x|5000|300",
                                   "bob|192.0.2.11|http://games.example.com/play|100|50|text/html||No games",
                                   "bob|192.0.2.11|http://downloads.example.com/setup.exe|3000|10|application/octet-stream||Security|EICAR-Test-File" };
            f.Give(requests);
            var fields = requests.Select(r => r.Split('|')).ToList();

            Assert.Equal((uint)requests.Length, f.FilterComm.GetFilterStatistics(FilterStatisticsType.HttpRequestsCount));
            Assert.Equal((uint)fields.Count(r => r.Length > 7), f.FilterComm.GetFilterStatistics(FilterStatisticsType.AllBlockedRequests));
            Assert.Equal((uint)fields.Count(r => r.Length > 8), f.FilterComm.GetFilterStatistics(FilterStatisticsType.BlockedAVPRequests));
            Assert.Equal(fields.Select(r => r[0]).Distinct().Count().ToString(), f.FilterComm.GetLicensingStatusString(LicensingStatusType.DetectedUsers));

            // Connections of the last five minutes, expected in the order given and none still
            // active.
            var connections = f.FilterComm.GetConnections(TimeSpan.FromMinutes(5)).ToList();
            Assert.Equal(fields.Select(r => r[2]), connections.Select(c => c.URL));
            Assert.Equal(fields.Select(r => r[0]), connections.Select(c => c.User));
            Assert.Equal(fields.Sum(r => long.Parse(r[3])), connections.Sum(c => (long)c.BytesReceived));
            Assert.All(connections, c => Assert.False(c.IsActive));
        }

        [Fact]
        public void ARuleWhoseSourceIsASubnetReachesTheFilter()
        {
            // A source given as a subnet range rather than a user.
            f.Rules.AddOrUpdateLicenseExcepted(new BeldaTia.Common.Data.SourceFilter[] { new IPAddressFilter { AddressOrRange = "192.0.2.0/24" } });

            // The details after "rules=" must begin with the licence-excepted rule.
            Assert.StartsWith("license excepted users", f.Calls().Last(c => c.Key == "SetRules").Value.Split(new[] { "rules=" }, StringSplitOptions.None)[1]);
        }

        [Fact]
        public void ARoutingRuleReachesTheFilterWithItsDestinationPort()
        {
            // The routing rules file is kept so it can be restored in finally.
            string file = Path.Combine(f.Settings.GetApplicationPath(), "Data", "GoogleRoutingRules.xml");
            string saved = File.ReadAllText(file);
            // Replaced by a single enabled rule routing to port 40443.
            File.WriteAllText(file, "<ArrayOfRoutingRule xmlns=\"http://www.landetro.com/WebMonitor/Services/\"><RoutingRule><RuleInfo><Id>3f2504e0-4f89-11d3-9a0c-0305e82c3301</Id><Name>safe search</Name><IsEnabled>true</IsEnabled></RuleInfo><Destination />"
                + "<RouteDestination><Host>safe.example.com</Host><Port>40443</Port></RouteDestination></RoutingRule></ArrayOfRoutingRule>");
            try
            {
                // Enabling routing makes the notifier push SetRoutingRules, whose details end with
                // "name -> host:port".
                f.Notifier.SetEnabledStateForRouting(true);
                Assert.EndsWith("rules=safe search -> safe.example.com:40443", f.Calls().Last(c => c.Key == "SetRoutingRules").Value);
            }
            finally
            {
                // The file is restored before routing is disabled again, for the tests that
                // follow.
                File.WriteAllText(file, saved);
                f.Notifier.SetEnabledStateForRouting(false);
            }
        }

        [Fact]
        public void FilterCommAsksTheRunningFilter()
        {
            f.FilterComm.ReloadPoliciesConfiguration();
            // A policies reload reaches the engine as ConfigChanged with command=LiveRules.
            Assert.Equal("command=LiveRules", f.Calls().Last(c => c.Key == "ConfigChanged").Value);

            // The names and the reputation come apart from the filter's one line.
            string url = "http://www.google.com/search?q=x";
            var category = f.FilterComm.GetCategory(url);
            // The names joined by commas, plus the reputation between "<r>" markers, must rebuild
            // the line WMLHInterop.GetCategory returns for the same URL.
            Assert.Equal(WMLHInterop.GetCategory(url), string.Join(",", category.Names) + ",<r>" + category.ReputationIndex + "<r>");
        }
    }
}
