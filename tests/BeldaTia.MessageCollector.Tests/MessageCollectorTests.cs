/*
 * Tests the message collection path end to end: requests handed to the filter engine become
 * messages that MessageCollectorService reads, saves to the statistics database in batches and
 * passes to its processors, one being the live-data provider. CollectorFixture starts the message
 * broker and runs setup. It sets the messaging provider variable, composes the parts and creates
 * the database schema. It then starts one engine in a fixed folder for all tests. Each test starts
 * a module chosen by type name, gives requests and polls with WaitFor until the database or live
 * figures show them, stopping the module in finally. A batch the database refuses stays in the
 * data queue until DataCollectorService drains it.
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

namespace BeldaTia.MessageCollector.Tests
{
    /// <summary>
    /// Lays the installer's part in the run folder (the parent of MONO_REGISTRY_PATH), with the
    /// data queue in the message broker (scripts/test.sh starts one; else the fixture does), makes
    /// the statistics database, starts the filter engine stand-in and composes the parts through
    /// CatalogManager as the service does.
    /// </summary>
    public class CollectorFixture : IDisposable
    {
        /// <summary>
        /// The repository root, three levels above the test assembly's folder; scripts and the
        /// engine are resolved from it.
        /// </summary>
        private readonly string repo = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(CollectorFixture).Assembly.Location), "..", "..", ".."));
        /// <summary>
        /// The parent of MONO_REGISTRY_PATH; the database and the engine folder live under it.
        /// </summary>
        private readonly string run = Path.GetDirectoryName(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));
        /// <summary>
        /// Started once in the constructor and killed only in Dispose.
        /// </summary>
        private readonly Process engine;

        /// <summary>
        /// Every composed service module; Module picks one of them by its class name.
        /// </summary>
        [ImportMany] public IEnumerable<IServiceModule> Modules { get; set; }
        [Import] public IDataLayer DataLayer { get; set; }
        [Import] public IGeneralSettings Settings { get; set; }
        [Import] public IJustInTimeDataProvider LiveData { get; set; }

        public string EngineFolder { get; private set; }

        public CollectorFixture()
        {
            // The broker is started before setup and composition; Bash fails the fixture on a
            // non-zero exit.
            Bash("setup/rabbitmq.sh", run, "start");
            Bash("setup/setup.sh", "--reset", run);
            // as the run's env.sh sets it
            Environment.SetEnvironmentVariable("MONO_MESSAGING_PROVIDER", "MessagingProvider.BrokerMessagingProvider, MessagingProvider");
            CatalogManager.Instance.ComposeParts(this);
            // Schema creation returning false fails the fixture.
            Assert.True(DataLayer.CreateDatabaseSchema(Settings.GetDatabaseSettings()));

            // A fixed folder name, unlike a per-start folder; its requests subfolder is where Give
            // drops files.
            EngineFolder = Path.Combine(run, "filter");
            Directory.CreateDirectory(EngineFolder);
            engine = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\"", Path.Combine(repo, "bin", "FilterEngine.exe")))
            {
                WorkingDirectory = EngineFolder,
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            engine.BeginOutputReadLine();
        }

        public IServiceModule Module(string name)
        {
            // Single throws when no module, or more than one, has that class name.
            return Modules.Single(m => m.GetType().Name == name);
        }

        public string DatabasePath
        {
            // A test moves this file away to make the database refuse batches.
            get { return Path.Combine(run, "Data", "webmon.fdb"); }
        }

        /// <summary>Gives the filter requests (its request file lines) and waits until it has read them.</summary>
        public void Give(params string[] requests)
        {
            string file = Path.Combine(run, Guid.NewGuid().ToString("N"));
            File.WriteAllLines(file, requests.Select(r => r.Replace('|', '\t')));
            // There is no wait for the requests folder here; Move throws if the engine has not
            // created it yet.
            File.Move(file, Path.Combine(EngineFolder, "requests", Path.GetFileName(file)));
            // Waits until the engine has taken the file, and fails after WaitFor's limit.
            WaitFor(() => !Directory.EnumerateFiles(Path.Combine(EngineFolder, "requests")).Any());
        }

        /// <summary>Today's statistics of a user (none when the database has not seen the user).</summary>
        public DataFilter Today(string user)
        {
            // Looks up the user's ids; an empty list is replaced by the single id -1, so a user
            // the database has not seen yields no rows, as the carol check relies on.
            var ids = DataLayer.GetEntityList(EntityType.User, new[] { user }).Select(u => u.Id).ToList();
            return new DataFilter
            {
                DateRange = new DateRange { Start = DateTime.Today, End = DateTime.Today },
                Include = new BasicDataFilter { Action = ActionType.All, UserIds = ids.Count > 0 ? ids : new List<long> { -1 } }
            };
        }

        /// <summary>Today's requests of a user in the statistics database (the first hundred).</summary>
        public List<WebRequestData> Rows(string user)
        {
            // Reads at most 100 rows from record 0, sorted by name ascending.
            return DataLayer.GetWebRequests(Today(user), new PageInfo { StartRecord = 0, RecordCount = 100 },
                new SortInfo { SortColumn = SortColumns.Name, SortDirection = SortOrder.Ascending }).ToList();
        }

        public static void WaitFor(Func<bool> condition)
        {
            // Polls up to 900 × 100 ms = 90 s. The final Assert re-checks the condition, so a
            // success after the last sleep still passes and a timeout fails here.
            for (int i = 0; i < 900 && !condition(); i++)
                Thread.Sleep(100);
            Assert.True(condition());
        }

        private void Bash(params string[] arguments)
        {
            // The first argument becomes a path under the repository, and every argument is
            // wrapped in double quotes, e.g. "<repo>/setup/rabbitmq.sh" "<run>" "stop".
            var process = Process.Start(new ProcessStartInfo("bash", string.Join(" ", arguments.Select((a, i) => i == 0 ? Path.Combine(repo, a) : a).Select(a => "\"" + a + "\"")))
                { UseShellExecute = false });
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
        }

        public void Dispose()
        {
            // The engine is stopped first, then the broker.
            engine.Kill();
            engine.WaitForExit();
            Bash("setup/rabbitmq.sh", run, "stop");
        }
    }

    /// <summary>
    /// Each test uses its own user names, so per-user counts do not mix in the shared database.
    /// </summary>
    public class MessageCollectorTests : IClassFixture<CollectorFixture>
    {
        private readonly CollectorFixture f;

        public MessageCollectorTests(CollectorFixture fixture)
        {
            f = fixture;
        }

        [Fact]
        public void RequestsGivenToTheFilterBecomeStatisticsRowsAndReachTheProcessorsWithoutTheMonitorSites()
        {
            var collector = f.Module("MessageCollectorService");
            collector.Start();
            try
            {
                // a whole batch (MessagesInBatch) of requests that are kept goes to the database at once
                f.Give(new[] { "carol|192.0.2.12|http://monitor.isa/probe|1|1", "carol|192.0.2.12|http://1.1.1.1/|1|1",
                               "bob|192.0.2.11|http://games.example.com/play|100|50|text/html||No games" }
                       .Concat(Enumerable.Repeat("alice|192.0.2.10|http://www.google.com/search?q=x|5000|300|text/html", 999)).ToArray());
                // all of them, though a slow read may save them in more than one batch
                CollectorFixture.WaitFor(() => f.Rows("bob").Any() && f.DataLayer.GetHitsCount(f.Today("alice")) == 999);
            }
            finally
            {
                // Stopping in finally shuts the module down even when WaitFor fails.
                collector.Stop();
            }

            WebRequestData alice = f.Rows("alice").First();
            Assert.Equal(999, f.DataLayer.GetHitsCount(f.Today("alice")));
            Assert.Equal("192.0.2.10", alice.IP.Name);
            // FullUrl holds only the path and query of the requested URL.
            Assert.Equal("/search?q=x", alice.FullUrl);
            Assert.Equal("Search Engines", alice.CategoryList);
            // An allowed request has no policy, while bob's blocked one names its policy.
            Assert.Null(alice.Policy);
            Assert.Equal("No games", f.Rows("bob").Single().Policy.Name);
            // Both of carol's requests were left out of the database.
            Assert.Empty(f.Rows("carol"));

            // the live figures are one of the processors
            var users = f.LiveData.GetLicensedUsers().Select(u => u.Name).ToList();
            Assert.Contains("alice", users);
            // alice counts as a licensed user in the live figures; carol does not.
            Assert.DoesNotContain("carol", users);
        }

        [Fact]
        public void VirusesFoundByTheEnginesReachTheDatabaseWithTheirBatchAndAreCountedAsSecurityBlocks()
        {
            // The first virus line also names an engine and the second does not; both must be
            // stored.
            var viruses = new[] { "EICAR-Test-File", "Trojan.Generic.1" };
            var collector = f.Module("MessageCollectorService");
            collector.Start();
            try
            {
                // 2 virus requests + 998 ordinary ones = 1000, all for gina.
                f.Give(new[] { "gina|192.0.2.30|http://downloads.example.com/a.exe|3000|10|application/octet-stream||Security|" + viruses[0] + "|Kaspersky",
                               "gina|192.0.2.30|http://downloads.example.com/b.exe|4000|10|application/octet-stream||Security|" + viruses[1] }
                       .Concat(Enumerable.Repeat("gina|192.0.2.30|http://www.bing.com/|800|80|text/html", 1000 - viruses.Length)).ToArray());
                CollectorFixture.WaitFor(() => f.DataLayer.GetHitsCount(f.Today("gina")) == 1000);
            }
            finally
            {
                collector.Stop();
            }

            // Only the two virus requests count as scan-engine security blocks.
            Assert.Equal(viruses.Length, f.DataLayer.CalculateSecurityCount(BasicPolicyType.ScanEngines, f.Today("gina")));
            var found = f.DataLayer.GetVirusStatistics(f.Today("gina"), new PageInfo { StartRecord = 0, RecordCount = 10 },
                new SortInfo { SortColumn = SortColumns.VirusName, SortDirection = SortOrder.Ascending });
            // The virus names come back sorted ascending, matching the list sorted the same way.
            Assert.Equal(viruses.OrderBy(v => v), found.Select(v => v.Name));
        }

        [Fact]
        public void ABatchTheDatabaseRefusesGoesToTheQueueAndIsDrainedIntoTheDatabaseLater()
        {
            var collector = f.Module("MessageCollectorService");
            // With the database file moved away before the collector starts, saving a batch fails.
            File.Move(f.DatabasePath, f.DatabasePath + ".away");
            collector.Start();
            try
            {
                // A long time slot keeps all of dave's requests in the live figures while polling.
                f.LiveData.ConfigureTimeSlot(60000);
                // 1000 requests of 700 + 70 bytes give the 770000 the live bandwidth must reach.
                f.Give(Enumerable.Repeat("dave|192.0.2.13|http://en.wikipedia.org/wiki/Queue|700|70|text/html", 1000).ToArray());
                // all read from the filter's queue (the processors have seen them); the batch, refused
                // by the database, is in the data queue once the collector has stopped
                CollectorFixture.WaitFor(() => f.LiveData.GetTopUsersByBandwidth().TopEntities.Any(e => e.Name == "dave" && e.Value == 770000));
            }
            finally
            {
                collector.Stop();
                // The database file is put back even when waiting fails.
                File.Move(f.DatabasePath + ".away", f.DatabasePath);
            }
            // The refused batch never reached the database.
            Assert.Empty(f.Rows("dave"));

            var drain = f.Module("DataCollectorService");
            // DataCollectorService drains the data queue into the restored database.
            drain.Start();
            try
            {
                // all of them, though a slow drain may save them in more than one batch
                CollectorFixture.WaitFor(() => f.DataLayer.GetHitsCount(f.Today("dave")) == 1000);
            }
            finally
            {
                drain.Stop();
            }
            WebRequestData dave = f.Rows("dave").First();
            // The category is assigned when the queued batch is saved.
            Assert.Equal("Reference and Research", dave.CategoryList);
            Assert.Equal("/wiki/Queue", dave.FullUrl);
        }

        [Fact]
        public void TheLiveFiguresFollowTheRequestsOfTheLastTimeSlot()
        {
            // Sleeping 4100 after a 4000 slot leaves earlier tests' requests outside the current
            // slot.
            f.LiveData.ConfigureTimeSlot(4000);
            Thread.Sleep(4100);
            var collector = f.Module("MessageCollectorService");
            collector.Start();
            try
            {
                f.Give("erin|192.0.2.20|http://www.bing.com/|8000|800|text/html",
                       "frank|192.0.2.21|http://www.youtube.com/watch|2000|200|video/mp4|YouTube",
                       "frank|192.0.2.21|http://downloads.example.com/setup.exe|3000|10|application/octet-stream||Security|EICAR-Test");
                // Waits until the single blocked request, frank's security block, shows among the
                // blocking rules.
                CollectorFixture.WaitFor(() => f.LiveData.GetTopBlockingRules().Rules.Count == 1);
            }
            finally
            {
                collector.Stop();
            }

            Assert.Equal(2, f.LiveData.GetMonitoredUsers());
            Assert.Equal(new[] { "erin", "frank" }, f.LiveData.GetTopUsersByBandwidth().TopEntities.Select(e => e.Name));
            // erin leads with 8000 + 800 = 8800; frank has 2000 + 200 + 3000 + 10 = 5210.
            Assert.Equal(8800, f.LiveData.GetTopUsersByBandwidth().TopEntities[0].Value);
            Assert.Equal("Search Engines", f.LiveData.GetTopCategoriesByBandwidth().TopEntities[0].Name);
            Assert.Equal("YouTube", f.LiveData.GetTopAppsByUsers().TopEntities.Single().Name);
            // The download total sums the fourth field only: 8000 + 2000 + 3000 = 13000.
            Assert.Equal(13000, f.LiveData.GetBandwidthDataInfo().TotalDownloadInBytes);
            // The one request carrying a virus name counts as the only infection attempt.
            Assert.Equal(1, f.LiveData.GetWebSecurityStatus().TotalInfectionAttempts);
            Assert.Equal("Security", f.LiveData.GetTopBlockingRules().Rules.Single().Name);

            Thread.Sleep(4100);
            // Once another full slot has passed, the live figures hold no users.
            Assert.Equal(0, f.LiveData.GetMonitoredUsers());
            Assert.Empty(f.LiveData.GetTopUsersByBandwidth().TopEntities);

            // the requests short of a batch are saved when the collector stops
            Assert.Equal(2, f.DataLayer.GetHitsCount(f.Today("frank")));
        }
    }
}
