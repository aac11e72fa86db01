/*
 * Builds one shared Firebird statistics database for the data layer tests and checks the data
 * layer's reads against a fixed set of requests. DatabaseFixture runs the setup script, composes
 * its imports through CatalogManager, creates the schema and feeds in seven messages for today.
 * xUnit then hands that one fixture to every DataLayerTests test, so all of them see the same
 * database and whatever earlier tests added to it. Most tests query today's one-day filter and put
 * any extra requests on other days. The maintenance test reaches the module's private planner
 * through reflection to run its jobs at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

namespace BeldaTia.Dal.Tests
{
    /// <summary>
    /// Lays the installer's part in the run folder of this test run (the parent of
    /// MONO_REGISTRY_PATH): its Data\DatabaseSettings.xml points the settings store at
    /// Data\webmon.fdb there. The DAL, as MEF exports it, then creates that database and receives
    /// the requests of one day.
    /// </summary>
    public class DatabaseFixture
    {
        /// <summary>
        /// Filled in by ComposeParts in the constructor, like the other imports here, and null
        /// until that call.
        /// </summary>
        [Import]
        public IDataLayer DataLayer { get; set; }

        [Import]
        public IDataReceiver DataReceiver { get; set; }

        [Import]
        public IWebInsights WebInsights { get; set; }

        [Import]
        public IGeneralSettings Settings { get; set; }

        [Import]
        public IScheduler Scheduler { get; set; }

        /// <summary>
        /// Collects every exported IServiceModule; the maintenance test picks one out of it by its
        /// full type name.
        /// </summary>
        [ImportMany]
        public IEnumerable<IServiceModule> Modules { get; set; }

        /// <summary>
        /// Taken once when the fixture is built, so the messages fed in and every test's filters
        /// name the same day even if the run crosses midnight.
        /// </summary>
        public DateTime Today = DateTime.Today;

        /// <summary>
        /// Setup runs first so the settings files are in place before composition; the schema is
        /// created before the messages are fed, since they are stored in it.
        /// </summary>
        public DatabaseFixture()
        {
            string bin = Path.GetDirectoryName(typeof(DatabaseFixture).Assembly.Location);
            // Three levels up from the test assembly's folder is taken as the repository root,
            // where setup/setup.sh is looked for.
            string repo = Path.GetFullPath(Path.Combine(bin, "..", "..", ".."));
            string run = Path.GetDirectoryName(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));
            // Both paths are quoted so folders with spaces reach the script as single arguments;
            // bash runs as a child process that the next line waits for.
            var setup = Process.Start(new ProcessStartInfo("bash", string.Format("\"{0}/setup/setup.sh\" --reset \"{1}\"", repo, run)) { UseShellExecute = false });
            setup.WaitForExit();
            // A failing setup throws here, and a fixture that fails to build fails every test of
            // the class.
            Assert.Equal(0, setup.ExitCode);

            CatalogManager.Instance.ComposeParts(this);

            DatabaseSettings settings = this.Settings.GetDatabaseSettings();
            // Any backslashes in the stored path are turned into slashes before GetFullPath, so it
            // can compare equal to the path built from the run folder.
            Assert.Equal(Path.Combine(run, "Data", "webmon.fdb"), Path.GetFullPath(settings.EmbededDatabasePath.Replace('\\', '/')));
            Assert.True(this.DataLayer.CreateDatabaseSchema(settings));
            // Feeds the seven messages of Messages(Today) through the receiver import, which one
            // test checks to be the data layer itself.
            Assert.True(this.DataReceiver.AddRequestMessages(Messages(this.Today)));
        }

        public DataFilter Day(DateTime day)
        {
            // Start and End are the same day, and the tests' counts take this as the whole of that
            // day: requests from 09:00 to 12:00 all fall inside it.
            return new DataFilter { DateRange = new DateRange { Start = day, End = day } };
        }

        public static RequestMessage Allowed(DateTime start, int minutes, string user, string site, string domain, string category)
        {
            return new RequestMessage
            {
                Type = MessageType.RequestLog,
                Timestamp = start,
                Start = start,
                End = start.AddMinutes(minutes),
                Username = user,
                ComputerIP = user == "alice" ? "10.0.0.10" : "10.0.0.11",
                Site = site,
                Domain = domain,
                Category = category,
                MIMEType = "text/html; charset=utf-8",
                RealType = "html",
                URLPath = "/index.html",
                URLParameters = "q=1",
                ReputationIndex = 80,
                BytesIn = 1000,
                BytesOut = 100
            };
        }

        /// <summary>
        /// Blocked messages set no Start, End or byte counts, so they add hits and blocked hits
        /// but, as the 4000/400 sums show, no bandwidth; all share one IP and the domain
        /// example.com.
        /// </summary>
        public static RequestMessage Blocked(DateTime time, string user, string site, string category, PolicyInfo policy, ThreatInfo threat = null)
        {
            return new RequestMessage
            {
                Type = MessageType.BlockLog,
                Timestamp = time,
                Username = user,
                ComputerIP = "10.0.0.12",
                Site = site,
                Domain = "example.com",
                Category = category,
                MIMEType = "text/html",
                RealType = "html",
                URLPath = "/",
                ActionType = BlockActionType.Blocked,
                Policy = policy,
                Threat = threat
            };
        }

        /// <summary>
        /// Four allowed requests of alice and bob between 09:00 and 09:12, and three blocks: a
        /// malicious site (bob), a filtered category and a virus (carol).
        /// </summary>
        public static List<RequestMessage> Messages(DateTime day)
        {
            DateTime nine = day.AddHours(9);
            // The list is not in time order, because bob's 09:01 request comes after alice's
            // three, so tests that need the earliest request sort by timestamp themselves.
            return new List<RequestMessage>
            {
                Allowed(nine, 2, "alice", "www.news.com", "news.com", "News and Media"),
                Allowed(nine.AddMinutes(5), 2, "alice", "www.news.com", "news.com", "News and Media"),
                Allowed(nine.AddMinutes(10), 2, "alice", "shop.example.com", "example.com", "Shopping,Business and Economy"),
                Allowed(nine.AddMinutes(1), 2, "bob", "www.news.com", "news.com", "News and Media"),
                Blocked(day.AddHours(10), "bob", "evil.example.com", "Malware Sites",
                    new PolicyInfo { Name = "Malicious sites", Type = PolicyType.Security, BasicPolicyType = BasicPolicyType.GaldeRel }),
                Blocked(day.AddHours(11), "carol", "games.example.com", "Games",
                    new PolicyInfo { Name = "No games", Type = PolicyType.Filter, BasicPolicyType = BasicPolicyType.WebFiltering }),
                Blocked(day.AddHours(12), "carol", "files.example.com", "Malware Sites",
                    new PolicyInfo { Name = "Antivirus", Type = PolicyType.Security, BasicPolicyType = BasicPolicyType.ScanEngines },
                    new ThreatInfo { Name = "EICAR", Description = "Kaspersky:Infected:EICAR-Test-File" })
            };
        }
    }

    /// <summary>
    /// IClassFixture makes xUnit build one DatabaseFixture for the class and pass it to each test's
    /// constructor, so data added by one test stays for the others. Tests that add requests put
    /// them on other days, which keeps today's count at seven.
    /// </summary>
    public class DataLayerTests : IClassFixture<DatabaseFixture>
    {
        private readonly DatabaseFixture fixture;
        private readonly IDataLayer dataLayer;
        /// <summary>
        /// Twenty records from the first are enough to hold every row the tests expect on one page.
        /// </summary>
        private readonly PageInfo page = new PageInfo { StartRecord = 0, RecordCount = 20 };

        public DataLayerTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
            this.dataLayer = fixture.DataLayer;
        }

        /// <summary>
        /// Each read builds a new filter, so a test that sets Include on its copy, as the rank
        /// check does, leaves the other filters untouched.
        /// </summary>
        private DataFilter Today
        {
            get { return this.fixture.Day(this.fixture.Today); }
        }

        [Fact]
        public void TheDataLayerCreatesItsDatabaseAndChecksItsVersion()
        {
            DatabaseSettings settings = this.fixture.Settings.GetDatabaseSettings();
            Assert.Equal(SchemaCheckResult.Valid, this.dataLayer.CheckDatabaseVersion(settings));
            Assert.True(this.dataLayer.IsDatabaseReady());

            // Appending .missing to the real path names no file, and the check must report that as
            // NotPresent.
            var missing = new DatabaseSettings { DatabaseType = DatabaseType.Firebird, EmbededDatabasePath = settings.EmbededDatabasePath + ".missing" };
            Assert.Equal(SchemaCheckResult.NotPresent, this.dataLayer.CheckDatabaseVersion(missing));

            // The receiver of the message collector is the data layer itself.
            Assert.Same(this.dataLayer, this.fixture.DataReceiver);
        }

        [Fact]
        public void RequestsAreCountedPerEntity()
        {
            // 3 users, 5 sites and 2 domains are the distinct names in Messages; the 7 hits are
            // all seven messages, allowed and blocked.
            Assert.Equal(3, this.dataLayer.GetCount(EntityType.User, this.Today));
            Assert.Equal(5, this.dataLayer.GetCount(EntityType.Site, this.Today));
            Assert.Equal(2, this.dataLayer.GetCount(EntityType.Domain, this.Today));
            Assert.Equal(7, this.dataLayer.GetHitsCount(this.Today));
            // The day before holds nothing, so a one-day filter must not reach into neighbouring
            // days.
            Assert.Equal(0, this.dataLayer.GetHitsCount(this.fixture.Day(this.fixture.Today.AddDays(-1))));

            Assert.Equal(7, this.dataLayer.CalculateSum(Metric.Hits, this.Today));
            Assert.Equal(3, this.dataLayer.CalculateSum(Metric.BlockedHits, this.Today));
            // 4 allowed requests × 1000 bytes in give 4000 downloaded, and × 100 bytes out give
            // 400 uploaded.
            Assert.Equal(4000, this.dataLayer.CalculateSum(Metric.Download, this.Today));
            Assert.Equal(400, this.dataLayer.CalculateSum(Metric.Upload, this.Today));
            // With one day of data, the peak day and the first day with data are both today.
            Assert.Equal(this.fixture.Today, this.dataLayer.CalculatePeekDay(Metric.Hits, this.Today));
            Assert.Equal(this.fixture.Today, this.dataLayer.GetFirstDayWithData());
        }

        [Fact]
        public void EntitiesAreListedWithTheirStatistics()
        {
            var hits = new SortInfo { SortColumn = SortColumns.HitsCount, SortDirection = SortOrder.Descending };
            // Sorted by hits descending: alice has 3, bob 2 (one allowed, one blocked) and carol 2
            // blocked; the assert expects bob ahead of carol.
            var users = this.dataLayer.GetEntitiesStatistics(EntityType.User, StatisticInfo.Activity, this.Today, this.page, hits).ToList();
            Assert.Equal(new[] { "alice", "bob", "carol" }, users.Select(u => u.Data.Name));
            Assert.Equal(3, users[0].Activity.HitsCount);
            // users[1] is bob, whose 10:00 block gives him one blocked hit.
            Assert.Equal(1, users[1].Activity.BlockedCount);

            var bandwidth = new SortInfo { SortColumn = SortColumns.Bandwidth, SortDirection = SortOrder.Descending };
            var sites = this.dataLayer.GetEntitiesStatistics(EntityType.Site, StatisticInfo.Bandwidth, this.Today, this.page, bandwidth).ToList();
            Assert.Equal("www.news.com", sites[0].Data.Name);
            Assert.Equal(3000, sites[0].Bandwidth.BytesDownloaded);
            Assert.Equal(300, sites[0].Bandwidth.BytesUploaded);

            var categories = this.dataLayer.GetEntitiesStatistics(EntityType.Category, StatisticInfo.Activity, this.Today, this.page, hits).ToList();
            // shop.example.com's category field holds two names joined by a comma, and the assert
            // expects Business and Economy to be counted as a category of its own with that one
            // hit.
            Assert.Contains(categories, c => c.Data.Name == "Business and Economy" && c.Activity.HitsCount == 1);

            TopEntityData top = this.dataLayer.GetTopEntity(EntityType.Site, this.Today);
            Assert.Equal("www.news.com", top.Entity.Name);
            Assert.Equal(3, top.HitsCount);
            Assert.Equal(2, top.UsersCount);

            EntityInfo alice = this.dataLayer.GetEntityList(EntityType.User, new[] { "alice" }).Single();
            Assert.Equal("alice", this.dataLayer.GetEntityData(EntityType.User, alice.Id).Name);
            var ofAlice = this.Today;
            // Narrowed to alice's id, the asserted rank by hits is 1; with 3 hits she has the most
            // of the day.
            ofAlice.Include = new BasicDataFilter { Action = ActionType.All, UserIds = new List<long> { alice.Id } };
            Assert.Equal(1, this.dataLayer.GetRank(EntityType.User, Metric.Hits, ofAlice));
        }

        [Fact]
        public void TheRequestsOfADayAreReadBack()
        {
            var sort = new SortInfo { SortColumn = SortColumns.Name, SortDirection = SortOrder.Ascending };
            // Sorted by name, not time; with 20 per page, all seven requests come back.
            var requests = this.dataLayer.GetWebRequests(this.Today, this.page, sort).ToList();
            Assert.Equal(7, requests.Count);
            // The earliest request is alice's 09:00 news request, found by timestamp because the
            // list is sorted by name.
            WebRequestData first = requests.OrderBy(r => r.Timestamp).First();
            Assert.Equal(this.fixture.Today.AddHours(9), first.Timestamp);
            Assert.Equal("alice", first.User.Name);
            Assert.Equal("10.0.0.10", first.IP.Name);
            Assert.Equal("News and Media", first.CategoryList);
            // MIMEType was sent as text/html; charset=utf-8, and the assert expects only the part
            // before the parameter to come back.
            Assert.Equal("text/html", first.MimeType);
            // FullUrl joins URLPath and URLParameters with a question mark: /index.html and q=1
            // give /index.html?q=1.
            Assert.Equal("/index.html?q=1", first.FullUrl);
            // Blocked requests are read back with their policy, here carol's No games block.
            Assert.Contains(requests, r => r.Policy != null && r.Policy.Name == "No games");
        }

        [Fact]
        public void ChartsAreMadePerDayWeekAndMonth()
        {
            var days = this.dataLayer.GetChartData(Metric.Hits, this.Today, TimeScaleType.Day).ToList();
            Assert.Equal(this.fixture.Today, days.Single().Key);
            // A day scale over one day gives one point, keyed by that day and holding all 7 hits.
            Assert.Equal(7, days.Single().Value);

            var week = this.dataLayer.GetChartData(Metric.Bandwidth, this.Today, TimeScaleType.Week).Single();
            // Bandwidth on the week scale adds downloads and uploads: 4000 + 400 = 4400.
            Assert.Equal(4400, week.Value);

            var month = this.dataLayer.GetChartData(Metric.BlockedHits, this.Today, TimeScaleType.Month).Single();
            // Month points are keyed by the first day of the month.
            Assert.Equal(new DateTime(this.fixture.Today.Year, this.fixture.Today.Month, 1), month.Key);
            Assert.Equal(3, month.Value);

            // 2032 starts on a Thursday: the week of Tuesday 6 January (its week 2) begins on Sunday 4 January.
            DateTime tuesday = new DateTime(2032, 1, 6);
            // The 2032 request lies outside today's filter, so the other tests' counts for today
            // do not change.
            Assert.True(this.dataLayer.AddRequestMessages(new[] { DatabaseFixture.Allowed(tuesday.AddHours(8), 1, "alice", "www.news.com", "news.com", "News and Media") }));
            Assert.Equal(new DateTime(2032, 1, 4), this.dataLayer.GetChartData(Metric.Hits, this.fixture.Day(tuesday), TimeScaleType.Week).Single().Key);
        }

        [Fact]
        public void SecurityBlocksAreCountedPerKind()
        {
            // The GaldeRel count is bob's malicious-site block and the ScanEngines count is
            // carol's infected download; the No games block is of another kind and counts in
            // neither.
            Assert.Equal(1, this.dataLayer.CalculateSecurityCount(BasicPolicyType.GaldeRel, this.Today));
            Assert.Equal(1, this.dataLayer.CalculateSecurityCount(BasicPolicyType.ScanEngines, this.Today));
            Assert.Equal(1, this.dataLayer.GetSecurityChartData(this.Today, BasicPolicyType.ScanEngines, TimeScaleType.Day).Single().Value);

            var viruses = this.dataLayer.GetVirusStatistics(this.Today, this.page, new SortInfo { SortColumn = SortColumns.VirusName, SortDirection = SortOrder.Ascending }).ToList();
            // The asserts expect the virus name to be taken from the last colon-separated part of
            // the threat description, not from ThreatInfo.Name.
            Assert.Equal("EICAR-Test-File", viruses.Single().Name);
            Assert.Equal(1, viruses.Single().HitsCount);
        }

        [Fact]
        public void SearchTermsAreStoredAndReadBack()
        {
            DateTime noon = this.fixture.Today.AddHours(12);
            // The two searches share a term but differ in user and engine, which gives the counts
            // below: 2 hits, 1 term, 2 engines and 2 users.
            Assert.True(this.dataLayer.AddSearchTerm(new SearchTermData { TriggerDate = noon, Username = "alice", SearchTerm = "cheap flights", Engine = "google" }));
            Assert.True(this.dataLayer.AddSearchTerm(new SearchTermData { TriggerDate = noon.AddMinutes(1), Username = "bob", SearchTerm = "cheap flights", Engine = "bing" }));

            var filter = new SearchDataFilter { DateRange = new DateRange { Start = this.fixture.Today, End = this.fixture.Today } };
            Assert.Equal(2, this.dataLayer.GetSearchHitsCount(filter));
            Assert.Equal(1, this.dataLayer.GetSearchCount(SearchEntityType.SearchTerm, filter));
            Assert.Equal(2, this.dataLayer.GetSearchCount(SearchEntityType.Engine, filter));

            var terms = this.dataLayer.GetSearchEntitiesStatistics(SearchEntityType.SearchTerm, filter, this.page,
                new SearchSort { Column = SearchSortColumn.HitsCount, Direction = SortOrder.Descending }).ToList();
            Assert.Equal("cheap flights", terms.Single().Entity.Name);
            Assert.Equal(2, terms.Single().Data.HitsCount);
            Assert.Equal(2, terms.Single().Data.UsersCount);

            var requests = this.dataLayer.GetSearchRequests(filter, this.page, new SearchSort { Column = SearchSortColumn.Datastamp, Direction = SortOrder.Descending }).ToList();
            // Sorted by time descending, so bob's 12:01 search comes before alice's 12:00.
            Assert.Equal(new[] { "bob", "alice" }, requests.Select(r => r.User.Name));

            var chart = this.dataLayer.GetSearchChartData(filter, TimeScaleType.Hour).Single();
            // Both searches fall in the 12:00 hour, so the hour chart has one point keyed at noon
            // with 2 hits.
            Assert.Equal(noon, chart.Key);
            Assert.Equal(2, chart.Value);

            EntityInfo term = this.dataLayer.GetSearchEntityList(SearchEntityType.SearchTerm, new[] { "cheap flights" }).Single();
            // GetSearchEntityData takes an int id, so the Id of the list entry is cast.
            Assert.Equal("cheap flights", this.dataLayer.GetSearchEntityData(SearchEntityType.SearchTerm, (int)term.Id).Name);
        }

        [Fact]
        public void AlertsAreLoggedApprovedAndRemoved()
        {
            DateTime now = this.fixture.Today.AddHours(13);
            this.dataLayer.AddAlert(new AlertLogData { Name = "Too much video", AlertType = ActionAlertType.BandwithAlertSettings, TriggerDate = now, User = "alice", NotificationMessage = "alice went over" });
            this.dataLayer.AddAlert(new AlertLogData { Name = "Games", AlertType = ActionAlertType.BlockedCategoriesAlertSettings, TriggerDate = now.AddMinutes(1), AppliesToAllUsers = true, NotificationMessage = "games blocked" });

            var range = new DateRange { Start = this.fixture.Today, End = this.fixture.Today };
            var alerts = this.dataLayer.GetAlerts(range, this.page).ToList();
            Assert.Equal(2, alerts.Count);
            Assert.Contains(alerts, a => a.Name == "Too much video" && a.User == "alice" && a.AlertType == ActionAlertType.BandwithAlertSettings);

            // Id 1 is expected to be the first alert in this database; the query below reads the
            // raw IsApproved column in ID order and expects only the first row to be set.
            this.dataLayer.ApproveAlert(1);
            Assert.Equal(new[] { "T", "F" }, this.Query("SELECT IsApproved FROM AlertLogs ORDER BY ID"));

            this.dataLayer.RemoveAlert(1);
            // After id 1 is removed, only the all-users alert is left in the range.
            Assert.Equal("Games", this.dataLayer.GetAlerts(range, this.page).Single().Name);
        }

        [Fact]
        public void TheMaintenanceModuleComputesSurfTimeAndKeepsTheRetention()
        {
            // The module is found by its full type name among all imported service modules; Single
            // throws if it is missing or found twice.
            object module = this.fixture.Modules.Single(m => m.GetType().FullName == "BeldaTia.Dal.Maintenance.MaintenanceModule");
            ((IServiceModule)module).Start();
            // Stop runs in the finally block, so the started module does not keep running into
            // later tests that share the fixture, even when an assert fails.
            try
            {
                // Both jobs are scheduled: the retention at the next midnight, the surf time at
                // the next 23:00.
                object planner = Field(module, "maintenanceWorker");
                // The task ids the planner holds in private fields are read by reflection so the
                // scheduler can be asked about them.
                int retentionTask = (int)Field(planner, "taskId");
                int surfTimeTask = (int)Field(planner, "computerSurfTimeTaskId");
                Assert.Equal(this.fixture.Today.AddDays(1), this.fixture.Scheduler.GetNextUpdateRunAt(retentionTask));
                Assert.Equal(23, this.fixture.Scheduler.GetNextUpdateRunAt(surfTimeTask).Hour);

                // The surf time job: the minutes of allowed activity of today, 9 of alice and 3
                // of bob.
                Assert.Equal(0, this.dataLayer.GetSurfTime(EntityType.User, this.Today));
                // Runs the surf time job at once instead of waiting for 23:00; before this call
                // surf time reads 0, so the value exists only once the job has run.
                Run(planner, "RunComputeSurfTimeTask", surfTimeTask);
                // The asserts count 3 minutes for each request spanning 2. alice's two news.com
                // requests give 6 and her shop request 3, for 9. bob's one request gives 3, and 9
                // + 3 = 12.
                Assert.Equal(12, this.dataLayer.GetSurfTime(EntityType.User, this.Today));
                var activity = this.dataLayer.GetUserSurfTimeActivity(this.Today, new PageInfo { StartRecord = 0, RecordCount = 20 },
                    new SortInfo { SortColumn = SortColumns.SurfTime, SortDirection = SortOrder.Descending }).ToList();
                // Split by user and domain, alice has 6 of her 9 minutes on news.com.
                Assert.Contains(activity, a => a.UserName == "alice" && a.Domain == "news.com" && a.SurfTimeMinutes == 6);
                // The web insights' surf time of the week, of all users and of alice alone.
                var alice = new List<long> { this.dataLayer.GetEntityList(EntityType.User, new[] { "alice" }).Single().Id };
                // null stands for all users (12); the list with alice's id alone gives her 9.
                Assert.Equal(12, this.fixture.WebInsights.CalculateValueNugget(WebInsightsType.WeekView, WebInsightsMetric.SurfTime, null).Total);
                Assert.Equal(9, this.fixture.WebInsights.CalculateValueNugget(WebInsightsType.WeekView, WebInsightsMetric.SurfTime, alice).Total);

                // The retention job: a day older than the 365 days kept goes, today stays.
                DateTime old = this.fixture.Today.AddDays(-400);
                // Added 400 days back, beyond the kept year, so the retention job has something to
                // delete.
                Assert.True(this.dataLayer.AddRequestMessages(new[] { DatabaseFixture.Allowed(old.AddHours(8), 1, "dave", "www.old.com", "old.com", "News and Media") }));
                Assert.Equal(1, this.dataLayer.GetHitsCount(this.fixture.Day(old)));
                // Runs the retention job at once; afterwards the old day has neither a hit count
                // nor request rows, while today keeps its seven.
                Run(planner, "DoMaintenanceTask", retentionTask);
                Assert.Equal(0, this.dataLayer.GetHitsCount(this.fixture.Day(old)));
                Assert.Empty(this.dataLayer.GetWebRequests(this.fixture.Day(old), this.page, new SortInfo { SortColumn = SortColumns.Name, SortDirection = SortOrder.Ascending }));
                Assert.Equal(7, this.dataLayer.GetHitsCount(this.Today));
            }
            finally
            {
                ((IServiceModule)module).Stop();
            }
        }

        [Fact]
        public void DataRetentionCanBeTriggered()
        {
            // 40 days back is beyond the 30 passed as the first argument below, so this request is
            // expected to go while today's seven stay.
            DateTime old = this.fixture.Today.AddDays(-40);
            Assert.True(this.dataLayer.AddRequestMessages(new[] { DatabaseFixture.Allowed(old.AddHours(8), 1, "erin", "www.old.com", "old.com", "News and Media") }));
            Assert.Equal(1, this.dataLayer.GetHitsCount(this.fixture.Day(old)));

            this.dataLayer.TriggerDataRetention(30, 7);

            Assert.Equal(0, this.dataLayer.GetHitsCount(this.fixture.Day(old)));
            Assert.Equal(7, this.dataLayer.GetHitsCount(this.Today));
        }

        [Fact]
        public void WebInsightsGiveNuggetsAndTrends()
        {
            IWebInsights insights = this.fixture.WebInsights;

            // Today's blocked hits, split the same way for applications and websites.
            WebInsigthsResult hits = insights.CalculateValueNugget(WebInsightsType.WeekView, WebInsightsMetric.Hits, null);
            Assert.Equal(3, hits.Total);

            // Security issues: the infected download and the malicious site.
            WebInsigthsResult security = insights.CalculateValueNugget(WebInsightsType.WeekView, WebInsightsMetric.WebSecurityHits, null);
            Assert.Equal(2, security.Total);
            Assert.Equal(1, security.ApplicationsOrInfected);
            Assert.Equal(1, security.WebsitesOrMalicious);

            // Called only to show it runs on one day of data without throwing; its result is not
            // checked.
            insights.CalculateAverage(WebInsightsType.MonthView, WebInsightsMetric.Hits, null);

            // The trends start at the first day with data, today.
            WebInsightsTrendData trend = insights.GetTrends(WebInsightsType.WeekView, WebInsightsMetric.BlockedHits, null).Single();
            Assert.Equal(this.fixture.Today, trend.Key);
            Assert.Equal(3, trend.Value[WebInsightsResultType.RiskLevel]);

            // The year view groups by month, so its single point is keyed by the first day of this
            // month.
            var monthly = insights.GetTrends(WebInsightsType.YearView, WebInsightsMetric.Hits, null).Single();
            Assert.Equal(new DateTime(this.fixture.Today.Year, this.fixture.Today.Month, 1), monthly.Key);
            Assert.Equal(3, monthly.Value[WebInsightsResultType.Productivity]);

            // Asked for two top users by bandwidth, it returns exactly two of the three users with
            // requests today.
            var topUsers = insights.GetTopUsers(WebInsightsType.WeekView, WebInsightsMetric.Bandwidth, 2, null).ToList();
            Assert.Equal(2, topUsers.Count);
        }

        private IList<string> Query(string sql)
        {
            DatabaseSettings settings = this.fixture.Settings.GetDatabaseSettings();
            var result = new List<string>();
            // Opens its own connection to the database file named by the settings, with pooling
            // off, and returns the first column of each row as text. Trim drops any padding, so
            // the flags compare as T and F.
            using (var connection = new FbConnection(string.Format("User=SYSDBA; Password=masterkey; Database={0}; ServerType=1; Charset=UTF8; Pooling=false;", settings.EmbededDatabasePath)))
            {
                connection.Open();
                using (var command = new FbCommand(sql, connection))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.Add(Convert.ToString(reader[0]).Trim());
                    }
                }
            }

            return result;
        }

        private static object Field(object target, string name)
        {
            // Reads a private instance field by name; if the field is renamed, GetField returns
            // null and the call fails with NullReferenceException.
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>
        /// Runs a scheduled job of the maintenance planner as the scheduler does when its time
        /// comes.
        /// </summary>
        private static void Run(object planner, string job, int taskId)
        {
            // The job method gets the task id and null as its two arguments; a method with a
            // different parameter list makes Invoke throw.
            planner.GetType().GetMethod(job, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(planner, new object[] { taskId, null });
        }
    }
}
