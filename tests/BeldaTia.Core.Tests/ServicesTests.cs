/*
 * Runs the whole service as its own process and checks each of its web services with one call
 * through a WCF client. The class fixture makes a fresh installation, seeds a filter first-start
 * time and a saved agent list, then starts the service with the repository's script and polls
 * until it answers. Disposing the fixture stops the service. Tests reach the service through Call
 * and the running filter through files: Requests feeds it request lines, FilterCalls reads its
 * call record and Mailed looks for delivered mail. One service serves the whole class, so counts
 * and settings carry over between tests.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Utils;
using Xunit;

namespace BeldaTia.Core.Tests
{
    /// <summary>
    /// Starts the service as its users do (scripts/service.sh, with this test run's folder as the
    /// run folder), so every module and stand-in runs and CoreModule opens the hosts.
    /// </summary>
    public class RunningServiceFixture : IDisposable
    {
        /// <summary>
        /// The repository root, three folders above the test binaries. The start and stop script is
        /// found under its scripts folder.
        /// </summary>
        public static readonly string Repo = Path.GetFullPath(Path.Combine(InstallationFixture.BinFolder, "..", "..", ".."));

        /// <summary>The days the filter's evaluation has run when the service starts.</summary>
        public const int EvaluationDaysPassed = 10;

        /// <summary>The agents an earlier run saved, of an older version than the server's.</summary>
        public static readonly List<AgentInfo> SavedAgents = new List<AgentInfo>
        {
            new AgentInfo { ID = "agent-1", IP = "192.0.2.60", LastRequest = DateTime.Today, Version = 9, Build = 1 },
            new AgentInfo { ID = "agent-2", IP = "192.0.2.61", LastRequest = DateTime.Today, Version = 9, Build = 2 }
        };

        public RunningServiceFixture()
        {
            // A new installation: the other classes here change the licence and the filter's state.
            new InstallationFixture();
            string filter = Path.Combine(InstallationFixture.RunFolder, "filter");
            Directory.CreateDirectory(filter);
            // The first-start time is written as a round-trip UTC timestamp 10 days and one hour
            // back. So the evaluation has run 10 whole days, and the extra hour keeps it clear of
            // the day boundary. The licensing test expects exactly 10.
            File.WriteAllText(Path.Combine(filter, "filter-engine-first-start.txt"), DateTime.UtcNow.AddDays(-EvaluationDaysPassed).AddHours(-1).ToString("o", CultureInfo.InvariantCulture));
            // Written before the start so that the service loads these two agents from its data
            // folder.
            new DataContractSerializerUtility<List<AgentInfo>>().Serialize(SavedAgents, Path.Combine(InstallationFixture.RunFolder, "Data", "AgentsInfoData.xml"));
            Script("start");
            // Mono's hosts answer some 45 seconds after the start.
            for (int i = 0; ; i++)
            {
                try
                {
                    // Any answer from the logging settings service ends the wait.
                    ServicesTests.Call<ILoggingSettingsService, LoggingOptions>("LoggingSettings", s => s.GetLoggingSettings());
                    break;
                }
                catch (EndpointNotFoundException) when (i < 120)
                {
                    // The filter above lets an unanswered endpoint be retried once a second for up
                    // to 120 attempts. On the next failure the filter no longer matches, and the
                    // exception falls to the catch below.
                    System.Threading.Thread.Sleep(1000);
                }
                catch
                {
                    // A constructor that throws leaves no fixture for xUnit to dispose, so the
                    // service is stopped here before the error is passed on.
                    Dispose();
                    throw;
                }
            }
        }

        private static void Script(string command)
        {
            // Runs bash on the script with the command word. UseShellExecute must be false for the
            // environment variable to be passed, and RUN_DIR points the script at this run's
            // folder.
            var info = new ProcessStartInfo("bash", string.Format("\"{0}/scripts/service.sh\" {1}", Repo, command)) { UseShellExecute = false };
            info.EnvironmentVariables["RUN_DIR"] = InstallationFixture.RunFolder;
            var script = Process.Start(info);
            script.WaitForExit();
            // Waits for the script itself to finish, and fails setup or teardown on any nonzero
            // exit code.
            Assert.Equal(0, script.ExitCode);
        }

        public void Dispose()
        {
            Script("stop");
        }
    }

    /// <summary>
    /// One call of each web service that the web UI library's test does not reach, through a plain
    /// WCF client, answered by its backend part in the running service.
    /// </summary>
    public class ServicesTests : IClassFixture<RunningServiceFixture>
    {
        /// <summary>
        /// Each service is reached at this base address followed by its name.
        /// </summary>
        private const string Address = "http://localhost:8090/WebMonitor/Services/";

        public static T Call<TService, T>(string name, Func<TService, T> call)
        {
            // A three-minute send timeout and a received-size limit of int.MaxValue allow long
            // calls and large replies.
            var binding = new BasicHttpBinding { SendTimeout = TimeSpan.FromMinutes(3), MaxReceivedMessageSize = int.MaxValue };
            var factory = new ChannelFactory<TService>(binding, Address + name);
            try
            {
                // Each call gets a new factory and channel. The factory is aborted afterwards
                // whether the call returned or threw, and a fault from the service reaches the
                // test as the thrown exception.
                return call(factory.CreateChannel());
            }
            finally
            {
                factory.Abort();
            }
        }

        private static void Call<TService>(string name, Action<TService> call)
        {
            // Wraps a call with no result as one returning true, so it takes the same path.
            Call<TService, bool>(name, s => { call(s); return true; });
        }

        /// <summary>The details of the running filter's recorded calls of one name.</summary>
        private static string[] FilterCalls(string call)
        {
            string record = Path.Combine(InstallationFixture.RunFolder, "filter", "filter-engine-record.txt");
            using (var reader = new StreamReader(new FileStream(record, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                // Each record line is split on tabs: the second field is the call name and the
                // third its details. The details are trimmed so that a trailing carriage return
                // does not spoil comparisons, and lines with fewer than three fields are skipped.
                // The file is opened with FileShare.ReadWrite because the filter keeps writing it.
                return reader.ReadToEnd().Split('\n').Select(l => l.Split('\t')).Where(p => p.Length > 2 && p[1] == call).Select(p => p[2].Trim()).ToArray();
            }
        }

        [Fact]
        public void PolicySettingsKeepTheBlacklistAndTellTheFilter()
        {
            // The count is taken before the update because earlier tests in this class may have
            // caused the same call. One blacklist update must add exactly one.
            int told = FilterCalls("ConfigChanged").Count(c => c == "command=LiveRules");
            Assert.True(Call<IPolicySettingsService, bool>("PolicySettings", s => s.UpdateBlacklistPolicy(new BlacklistPolicyData { Websites = new[] { "blocked.example" }, Users = new UserEntity[0] })));
            Assert.Contains("blocked.example", Call<IPolicySettingsService, BlacklistPolicyData>("PolicySettings", s => s.GetBlacklistPolicy()).Websites);
            Assert.Equal(told + 1, FilterCalls("ConfigChanged").Count(c => c == "command=LiveRules"));
        }

        /// <summary>Gives the filter requests, one a line as its stand-in reads them.</summary>
        private static void Requests(params string[] lines)
        {
            // Each batch gets a unique name and is written outside the watched folder, then moved
            // in whole, so it appears there only once complete. A line holds tab-separated user,
            // IP, URL and bytes received, then one more number.
            string file = Path.Combine(InstallationFixture.RunFolder, Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(file, lines);
            File.Move(file, Path.Combine(InstallationFixture.RunFolder, "filter", "requests", Path.GetFileName(file)));
        }

        [Fact]
        public void DataLayerCountsTheRequests()
        {
            // The service's own database settings are passed back to it to create the schema.
            DatabaseSettings database = Call<IGeneralSettingsService, DatabaseSettings>("GeneralSettings", s => s.GetDatabaseSettings());
            Assert.True(Call<IDataLayerService, bool>("DataLayer", s => s.CreateDatabaseSchema(database)));

            // Requests given to the filter reach the database through the message collector,
            // which writes a batch each minute: these two and those the other tests gave before.
            int handedOut = (int)Call<IConnectionService, uint>("Connection", s => s.GetFilterStatistics(FilterStatisticsType.HttpRequestsCount)) + 2;
            Requests("alice\t192.0.2.10\thttp://www.example.com/\t5000\t300", "bob\t192.0.2.11\thttp://www.example.org/\t100\t50");

            // Today only, every action included, nothing excluded.
            var filter = new DataFilter { DateRange = new DateRange { Start = DateTime.Today, End = DateTime.Today }, Include = new BasicDataFilter { Action = ActionType.All }, Exclude = new BasicDataFilter() };
            int hits = 0;
            // Polls once a second for up to 150 seconds and stops as soon as the count is reached.
            // The assertion after the loop shows the last count if the target was never reached.
            for (int i = 0; i < 150 && hits < handedOut; i++)
            {
                System.Threading.Thread.Sleep(1000);
                hits = Call<IDataLayerService, int>("DataLayer", s => s.GetHitsCount(filter));
            }
            Assert.Equal(handedOut, hits);

            // Web insights start at the first day with data.
            Assert.Equal(DateTime.Today, Call<IWebInsightsService, DateRange>("WebInsights", s => s.GetDateRange(WebInsightsType.Daily)).Start.Date);
        }

        [Fact]
        public void NetworkListsTheDirectoryUsers()
        {
            // A user whose name contains alice must be among the directory users the network
            // service loads.
            Assert.Contains(Call<INetworkService, IEnumerable<NetworkEntityData>>("Network", s => s.LoadUsers()), u => u.Name.Contains("alice"));
        }

        [Fact]
        public void CategoryComesFromTheFilter()
        {
            // The names and the reputation come apart from the filter's one line.
            string url = "http://www.example.com/";
            // The filter answers with one string: the names joined by commas, then the reputation
            // between <r> markers. The service splits it into parts, and the test rebuilds the
            // string from those parts to compare.
            CategoryData category = Call<ICategoryService, CategoryData>("Category", s => s.GetCategory(url));
            Assert.Equal(WMLHInterop.GetCategory(url), string.Join(",", category.Names) + ",<r>" + category.ReputationIndex + "<r>");
        }

        [Fact]
        public void ConnectionListsTheRequestsTheFilterHandedOut()
        {
            // Each request handed out is counted and kept as a past connection, whose site and
            // domain come from its URL.
            uint handedOut = Call<IConnectionService, uint>("Connection", s => s.GetFilterStatistics(FilterStatisticsType.HttpRequestsCount));
            // The 700 in the fourth field is the bytes-received value checked below.
            Requests("erin\t192.0.2.50\thttp://news.example.net/today\t700\t70");
            // Waits for the handed-out count to rise by exactly one before looking for the
            // connection.
            Assert.True(WaitFor(() => Call<IConnectionService, uint>("Connection", s => s.GetFilterStatistics(FilterStatisticsType.HttpRequestsCount)) == handedOut + 1));
            // Connections of the last ten minutes are fetched, and exactly one must carry this
            // URL.
            ConnectionData connection = Call<IConnectionService, IEnumerable<ConnectionData>>("Connection", s => s.GetConnections(TimeSpan.FromMinutes(10))).Single(c => c.URL == "http://news.example.net/today");
            Assert.Equal("news.example.net", connection.Site);
            Assert.Equal("example.net", connection.Domain);
            Assert.Equal(700UL, connection.BytesReceived);
        }

        [Fact]
        public void EngineStatusFollowsTheStartedEngine()
        {
            // Passes only if the engine reports On within the polling that EngineStarted allows.
            Assert.Equal(EngineStatus.On, EngineStarted());
        }

        /// <summary>
        /// The engines start once the filter's licence (the evaluation) has reached the back end.
        /// </summary>
        private static EngineStatus EngineStarted()
        {
            // Polls the status up to 90 times, the first at once and the rest a second apart. It
            // returns the last status seen, which is not On if On never came.
            EngineStatus status = EngineStatus.Off;
            for (int i = 0; i < 90 && status != EngineStatus.On; i++)
            {
                System.Threading.Thread.Sleep(i == 0 ? 0 : 1000);
                status = Call<IEngineStatusService, EngineStatus>("EngineStatus", s => s.GetEngineStatus(EngineType.BitDefender));
            }
            return status;
        }

        private static bool WaitFor(Func<bool> condition)
        {
            // Checks up to 120 times a second apart, then checks once more, so the result is the
            // condition's state at the very end of the wait.
            for (int i = 0; i < 120 && !condition(); i++)
            {
                System.Threading.Thread.Sleep(1000);
            }
            return condition();
        }

        private static bool Mailed(string text)
        {
            string folder = Path.Combine(InstallationFixture.RunFolder, "mail", "new");
            // Looks through the delivered mail files under the run folder. A folder not yet
            // created counts as no mail.
            return Directory.Exists(folder) && Directory.GetFiles(folder).Any(f => File.ReadAllText(f).Contains(text));
        }

        [Fact]
        public void LicensingTellsTheEvaluationDaysPassed()
        {
            // The fixture's seeded first-start time makes the service count exactly these days.
            Assert.Equal(RunningServiceFixture.EvaluationDaysPassed, Call<ILicensingService, LicensingInformation>("Licensing", s => s.GetLicensingInformation()).EvaluationDaysPassed);
        }

        [Fact]
        public void ReportSettingsAndReporterAnswerASavedReport()
        {
            // A report using the TopUsers template, covering today, with every action included.
            var report = new ReportData
            {
                reportId = "users", reportTitle = "Users", templateId = "TopUsers", ScheduledSettings = new ScheduledSettings(),
                ReporterDataFilter = new ReporterDataFilter
                {
                    DateRangeType = DateRangeType.Custom, DateRange = new DateRange { Start = DateTime.Today, End = DateTime.Today },
                    Include = new ReporterBasicDataFilter { Action = ActionType.All }, Exclude = new ReporterBasicDataFilter()
                }
            };
            Assert.True(Call<IReportSettingsService, bool>("ReportSettings", s => s.AddReport(report, false)));
            Assert.Contains(Call<IReportSettingsService, List<ReportEntry>>("ReportSettings", s => s.GetReportEntries()), e => e.reportId == "users");

            string rdlcPath = "";
            var parameters = new List<ReportParam>();
            // The reporter fills rdlcPath through the ref argument with the template file for the
            // report's templateId.
            Assert.NotNull(Call<IReporterService, List<ReportDataTables>>("Reporter", s => s.GetReportDataTables("users", null, ref rdlcPath, ref parameters)));
            Assert.EndsWith("TopUsers.rdlc", rdlcPath);

            // Scheduled, it is written into the export folder and mailed.
            string export = Path.Combine(InstallationFixture.RunFolder, "Data", "ExportedReports");
            // The schedule runs five seconds from now and distributes a PDF both into the export
            // folder and by mail.
            report.ScheduledSettings = new ScheduledSettings
            {
                enabled = true,
                Trigger = new Trigger { RunAt = DateTime.Now.AddSeconds(5) },
                ScheduleReportDistributions = new List<ScheduleReportDistribution>
                {
                    new ScheduleReportDistribution { enabled = true, SchedulerFormat = ReportRenderFormat.PDF, exportPath = export, emailRecepients = new[] { "reports@example.com" } }
                }
            };
            Assert.True(Call<IReportSettingsService, bool>("ReportSettings", s => s.UpdateReport(report)));
            Assert.True(Call<IReporterService, bool>("Reporter", s => s.AddScheduledReport("users")));
            // The export file is named from the report title, an underscore and today's date as
            // yyyyMMdd, with a .pdf extension.
            Assert.True(WaitFor(() => File.Exists(Path.Combine(export, "Users_" + DateTime.Now.ToString("yyyyMMdd") + ".pdf"))));
            // Then a mail to the distribution's recipient must arrive as well.
            Assert.True(WaitFor(() => Mailed("reports@example.com")));
        }

        [Fact]
        public void AlertingSettingsListASavedAlert()
        {
            // The lists are given empty instead of null. The Id and name are what the read-back
            // checks.
            var alert = new ActionAlertSettings { Id = 4242, Name = "Downloads at night", ExcludedUsers = new List<UserEntity>(), AlertEmailAddresses = new List<string>(), Categories = new List<string>(), ContentTypes = new List<ContentType>() };
            Assert.True(Call<IAlertingSettingsService, bool>("AlertingSettings", s => s.UpdateActionAlert(alert)));
            Assert.Contains(Call<IAlertingSettingsService, IEnumerable<ActionAlertSettings>>("AlertingSettings", s => s.GetActionAlertsSettings()), a => a.Id == 4242 && a.Name == "Downloads at night");
        }

        [Fact]
        public void QuarantineCountsTheHeldItems()
        {
            // An item the filter held back until tomorrow.
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(InstallationFixture.RunFolder, "Data", "quarantine.db")))
            {
                connection.Open();
                // The row is positional: URL, file name, IP, an empty field, 111, the reason, then
                // the insertion and self-destruct times as sortable strings. The destruct time one
                // day ahead keeps the item held.
                var command = new SQLiteCommand("insert into quarantine values (@url, 'held.exe', '192.0.2.40', '', 111, 'virus', @inserted, @destruct)", connection);
                command.Parameters.AddWithValue("@url", "http://dl.example.org/held.exe");
                command.Parameters.AddWithValue("@inserted", DateTime.Now.ToString("s"));
                command.Parameters.AddWithValue("@destruct", DateTime.Now.AddDays(1).ToString("s"));
                command.ExecuteNonQuery();
            }
            // An empty column filter counts every item, so the count of 1 relies on the fresh
            // installation having no other quarantined items.
            Assert.Equal(1, Call<IQuarantineService, int>("Quarantine", s => s.GetQuarantineItemsCount(new ColumnFilter())));
        }

        [Fact]
        public void DataImporterKnowsTheStatisticsDatabaseAsTheDestination()
        {
            // An embedded source is the destination when its path is the same, in any case.
            DatabaseSettings database = Call<IGeneralSettingsService, DatabaseSettings>("GeneralSettings", s => s.GetDatabaseSettings());
            // The path in upper case must still match, since the comparison ignores case.
            database.EmbededDatabasePath = database.EmbededDatabasePath.ToUpperInvariant();
            Assert.True(Call<IDataImporterService, bool>("DataImporter", s => s.IsDbSourceSameAsDestination(database)));
            // Adding .old names a different file, so it is no longer the destination.
            database.EmbededDatabasePath += ".old";
            Assert.False(Call<IDataImporterService, bool>("DataImporter", s => s.IsDbSourceSameAsDestination(database)));
        }

        [Fact]
        public void AuthorizationSettingsSwitchWindowsAuthentication()
        {
            Call<IAuthorizationSettingsService>("AuthorizationSettings", s => s.SetAuthenticationState(true));
            Assert.True(Call<IAuthorizationSettingsService, bool>("AuthorizationSettings", s => s.GetAuthenticationState()));
            // Turned off again, so the tests that follow run with authentication off.
            Call<IAuthorizationSettingsService>("AuthorizationSettings", s => s.SetAuthenticationState(false));
        }

        [Fact]
        public void ServicesControllerRefusesAnUnknownUser()
        {
            // An unknown user name makes the controller fault with the typed UserNotFoundFault
            // detail.
            Assert.Throws<FaultException<UserNotFoundFault>>(() => Call<IBeldaTiaServicesControllerService>("BeldaTiaServicesController", s => s.ValidateAdminCredentials(new Credentials { UserName = "nobody", Password = "x" })));
        }

        [Fact]
        public void EmailNotificationMailsTheRecipients()
        {
            NotificationsSettingsData mail = Call<IGeneralSettingsService, NotificationsSettingsData>("GeneralSettings", s => s.GetAlertingSettings());
            mail.RecipientsEmails = new[] { "admin@example.com" };
            // The recipients are saved with the alerting settings first, because the patch notice
            // is mailed to them.
            Assert.True(Call<IGeneralSettingsService, bool>("GeneralSettings", s => s.SetAlertingSettings(mail)));
            Call<IEmailNotificationService>("EmailNotification", s => s.SendPatchesNotification("Patches applied", "Patch notice"));

            Assert.True(WaitFor(() => Mailed("Patch notice")));
        }

        [Fact]
        public void NotificationCenterNeedsAnExpiry()
        {
            var request = new NotificationsCenterData { AccessApprovalAlerts = new List<AccessApprovalAlertData> { new AccessApprovalAlertData { Username = "bob", AlertID = 1 } } };
            // The alert has no expiry set, and the call must fault. Assert.Throws needs exactly
            // FaultException, so a typed FaultException<T> would fail it.
            Assert.Throws<FaultException>(() => Call<INotificationCenterService>("NotificationCenter", s => s.DenyTemporaryAccess(request)));
        }

        [Fact]
        public void SettingsImporterExportsTheSettings()
        {
            // Only checks that the exported settings are not empty.
            Assert.NotEmpty(Call<ISettingsImporterService, byte[]>("SettingsImporter", s => s.ExportSettings()));
        }

        [Fact]
        public void WebQuotaCountsTheDownloadsOfAQuotaUser()
        {
            // A daily download quota of 2 MB for gina: the filter counts the bytes her requests
            // received, and hank's requests under no quota.
            var policy = new WebBrowsingPolicyData
            {
                Name = "Daily downloads", IsActive = true, Users = new[] { new UserEntity { Value = "gina", EntityType = UserEntityType.User } },
                DownloadingFilter = new BrowsingPolicyDownloadData { Value = 2, Units = BrowsingPolicyDataUnits.MB, Period = BrowsingPolicyTimePeriod.Day },
                LimitedSites = new string[0], LimitedCategories = new[] { new Category { Name = "any" } }, ExcludedWebsites = new string[0],
                PolicyViolationNotification = new PolicyViolationNotificationData { AdminNotificationEmails = new string[0] }
            };
            // The policy must be saved before the requests are fed, so that the filter applies it
            // to them.
            Assert.True(Call<IPolicySettingsService, bool>("PolicySettings", s => s.UpdateWebBrowsingPolicy(policy)));
            long[] received = { 1048576, 524288 };
            Requests("gina\t192.0.2.70\thttp://www.example.com/\t" + received[0] + "\t100", "gina\t192.0.2.70\thttp://www.example.org/\t" + received[1] + "\t100",
                     "hank\t192.0.2.71\thttp://www.example.com/\t4096\t100");

            Func<IEnumerable<QuotaItem>> items = () => Call<IWebQuotaService, IEnumerable<QuotaItem>>("WebQuota", s => s.GetQuotaItems(new QuotaColumnFilter(), null, null));
            // 1048576 + 524288 = 1572864 bytes, and dividing by 1024 * 1024 gives 1.5 MB, below
            // the 2 MB quota. hank's 4096 bytes come under no quota and are not included.
            double usedMegabytes = Math.Round(received.Sum() / (1024d * 1024d), 2);
            // Waits until some quota item shows exactly that used amount, then picks gina's item
            // by the policy name.
            Assert.True(WaitFor(() => items().Any(q => q.CurrentThreshold == usedMegabytes)));
            QuotaItem item = items().Single(q => q.PolicyName == policy.Name);
            Assert.Equal("gina", item.UserName);
            Assert.Equal(ThresholdType.Bandwidth, item.ThresholdType);
            // The item's threshold is the policy's value of 2, in the policy's units.
            Assert.Equal(policy.DownloadingFilter.Value, item.Threshold);

            // With anonymization on, the console names gina by her pseudonym, and her own quota is read.
            var anonymization = new AnonimizationSettings { Enabled = true, FirstPassword = "<DummyPassword>", SecondPassword = "<DummyPassword>" };
            Assert.True(Call<IGeneralSettingsService, bool>("GeneralSettings", s => s.SetAnonimizationSettings(anonymization)));
            try
            {
                // With anonymization on, the user name in the quota list is no longer gina's real
                // name.
                string pseudonym = items().Single(q => q.PolicyName == policy.Name).UserName;
                Assert.NotEqual("gina", pseudonym);
                // Asking the browsing service with the pseudonym still yields a single entry under
                // the real name.
                Assert.Equal("gina", Call<IWebBrowsingService, IEnumerable<WebBrowsingTresholdData>>("WebBrowsing", s => s.GetWebBrowsingData(policy.Name, pseudonym)).Single().Username);
            }
            finally
            {
                // Anonymization is switched off again whatever happens, so later tests see real
                // user names.
                anonymization.Enabled = false;
                Call<IGeneralSettingsService, bool>("GeneralSettings", s => s.SetAnonimizationSettings(anonymization));
            }
        }

        [Fact]
        public void AgentsInfoKnowsTheSavedAgents()
        {
            // The agents saved before the start, each of an older version than the server's.
            Assert.Equal(RunningServiceFixture.SavedAgents.Count, Call<IAgentsInfoService, int>("AgentsInfo", s => s.GetAgentsInfoCount(new AgentInfoColumnFilter())));
            // Filtering by IP leaves only agent-2, and its version 9 is flagged as outdated.
            AgentInfo agent = Call<IAgentsInfoService, IEnumerable<AgentInfo>>("AgentsInfo", s => s.GetAgentsInfo(new AgentInfoColumnFilter { IP = "192.0.2.61" }, null, null)).Single();
            Assert.Equal("agent-2", agent.ID);
            Assert.True(agent.Outdated);
        }

        [Fact]
        public void ApplicationsSettingsListTheCategories()
        {
            Assert.NotEmpty(Call<IApplicationsSettingsService, IEnumerable<string>>("ApplicationsSettings", s => s.GetApplicationCategories()));
        }

        [Fact]
        public void ShieldControllerChecksTheFilters()
        {
            // With the filters as installed, the check answers false.
            Assert.False(Call<IBeldaTiaShieldControllerService, bool>("BeldaTiaShieldController", s => s.CheckConfiguredFilters()));
        }

        [Fact]
        public void DownloadCacheMaintainerErasesAFile()
        {
            string folder = Path.Combine(InstallationFixture.RunFolder, "Data", "FileScanning");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "cached.bin"), "cached");
            // Only the file name is passed. The service erases the file from the FileScanning
            // folder under the data folder.
            Call<IDownloadCacheMaintainerService>("DownloadCacheMaintainer", s => s.EraseCachedFile("cached.bin"));
            Assert.False(File.Exists(Path.Combine(folder, "cached.bin")));
        }

        [Fact]
        public void FilterRulesSettingsListTheRules()
        {
            Assert.NotEmpty(Call<IFilterRulesSettingsService, IEnumerable<ExtendedRuleInfo>>("FilterRulesSettings", s => s.GetRulesInfo()));
        }

        [Fact]
        public void GatewaySettingsAreSavedInTheDataFolder()
        {
            Call<IGatewaySettingsService>("GatewaySettings", s => s.UpdateGatewaySettings(new GatewaySettingsData { IncomingInterface = "eth1", OutgoingInterface = "eth0" }));
            // The interface name appears as an element value in the saved XML.
            Assert.Contains(">eth1<", File.ReadAllText(Path.Combine(InstallationFixture.RunFolder, "Data", "GatewaySettings.xml")));
        }

        [Fact]
        public void RelayStatusChecksTheSavedRelay()
        {
            // The saved relay is reached for its status: here the service's own port, then a closed one.
            Call<IRelaySettingsService>("RelaySettings", s => s.SetRelaySettings(new RelaySettings { RelayName = "127.0.0.1", RelayPort = 8090, RelayIsEnabled = true }));
            // With the relay pointed at the service's own port, the status call only has to not
            // fault. Its result is not checked.
            Call<IRelaySettingsService, RelayStatus>("RelaySettings", s => s.GetRelayStatus());
            // Binding to port 0 lets the system pick a free port, and stopping the listener leaves
            // that port closed.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int closed = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Call<IRelaySettingsService>("RelaySettings", s => s.SetRelaySettings(new RelaySettings { RelayName = "127.0.0.1", RelayPort = closed, RelayIsEnabled = true }));
            // ThrowsAny accepts FaultException or any type derived from it, so a typed fault also
            // passes.
            Assert.ThrowsAny<FaultException>(() => Call<IRelaySettingsService, RelayStatus>("RelaySettings", s => s.GetRelayStatus()));
        }

        [Fact]
        public void SecurityEnginesControllerKeepsTheEngineState()
        {
            // Switching this engine off must show when its state is read back.
            Call<ISecurityEnginesControllerService>("SecurityEnginesController", s => s.SetSecurityEngineState(EngineType.Kaspersky, false));
            Assert.False(Call<ISecurityEnginesControllerService, bool>("SecurityEnginesController", s => s.GetSecurityEngineState(EngineType.Kaspersky)));
        }

    }
}
