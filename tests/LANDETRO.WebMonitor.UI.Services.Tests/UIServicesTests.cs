using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using LANDETRO.WebMonitor.UI.Services.Converters;
using LANDETRO.WebMonitor.UI.Services.DataProvider;
using LANDETRO.WebMonitor.UI.Services.Models;
using Xunit;

namespace LANDETRO.WebMonitor.UI.Services.Tests
{
    /// <summary>
    /// Lays the installer's part in this test run's folder (the parent of MONO_REGISTRY_PATH) and
    /// starts the service there as its users do (scripts/service.sh), so its CoreModule opens the
    /// hosts that the wrappers call through the client endpoints of the example's config.
    /// </summary>
    public class RunningServiceFixture : IDisposable
    {
        private static readonly string Repo = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(RunningServiceFixture).Assembly.Location), "..", "..", ".."));
        public static readonly string RunFolder = Path.GetDirectoryName(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));

        public RunningServiceFixture()
        {
            Bash("setup/setup.sh --reset \"{0}\"", RunFolder);
            Bash("scripts/service.sh start");
            // Mono's hosts answer some 45 seconds after the start.
            for (int i = 0; ; i++)
            {
                try
                {
                    new LoggingSettingsService().GetLoggingSettings();
                    break;
                }
                catch (EndpointNotFoundException) when (i < 120)
                {
                    System.Threading.Thread.Sleep(1000);
                }
                catch
                {
                    Dispose();
                    throw;
                }
            }

            // The statistics database of the dashboards.
            var database = new GeneralSettings.GeneralSettingsServiceClient().GetDatabaseSettings();
            Assert.True(new Dal.DataLayerServiceClient().CreateDatabaseSchema(new Dal.DatabaseSettings { DatabaseType = (Dal.DatabaseType)(int)database.DatabaseType, EmbededDatabasePath = database.EmbededDatabasePath }));
        }

        /// <summary>Gives the filter requests, one a line as its stand-in reads them.</summary>
        public static void Requests(params string[] lines)
        {
            string file = Path.Combine(RunFolder, Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(file, lines);
            File.Move(file, Path.Combine(RunFolder, "filter", "requests", Path.GetFileName(file)));
        }

        private static void Bash(string format, params object[] args)
        {
            var info = new ProcessStartInfo("bash", string.Format(format, args)) { UseShellExecute = false, WorkingDirectory = Repo };
            info.EnvironmentVariables["RUN_DIR"] = RunFolder;
            var script = Process.Start(info);
            script.WaitForExit();
            Assert.Equal(0, script.ExitCode);
        }

        public void Dispose()
        {
            Bash("scripts/service.sh stop");
        }
    }

    /// <summary>
    /// One wrapper of each group, called against the running service.
    /// </summary>
    public class UIServicesTests : IClassFixture<RunningServiceFixture>
    {
        private static readonly Filter LastWeek = new Filter
        {
            Type = FilterType.Viruses,
            DateRange = new DateRange { StartDate = DateTime.Today.AddDays(-7), EndDate = DateTime.Today },
            TimeScale = TimeScale.Day,
            PageInfo = new PageInfo { StartRecord = 0, RecordCount = 10 }
        };

        [Fact]
        public void UnifiedPolicies()
        {
            // Each policy's warning flag comes from the info dialog flags, all on by default.
            var policies = new FilterRuleSettingsService().GetAllUnifiedPolicy().ToList();
            Assert.NotEmpty(policies);
            Assert.All(policies, p => Assert.True(p.ShowEditWarningModal));

            // A policy that mails the administrators, with no hits setting, is read back.
            var service = new FilterRuleSettingsService();
            var policy = new UnifiedPolicySettings { ID = Guid.NewGuid(), Name = "Mail the administrators", Action = FilterAction.Allow };
            policy.AdminNotificationInfo = new AdminNotificationInfo { Emails = new[] { "admin@example.com" }, Message = "Blocked" };
            service.AddOrUpdateUnifiedPolicy(policy);
            Assert.Equal(new[] { "admin@example.com" }, service.GetUnifiedPolicy(policy.ID).AdminNotificationInfo.Emails);
        }

        private static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 150 && !condition(); i++)
            {
                System.Threading.Thread.Sleep(1000);
            }
            return condition();
        }

        [Fact]
        public void RemoteRules()
        {
            // The other rules' names leave out the rule of the given id.
            var service = new RemoteRulesSettingsService();
            Policy rule = service.GetRulesInfo().First();
            Assert.DoesNotContain(rule.Name, service.GetOtherUnifiedPolicyNames(rule.ID));
            Assert.Contains(rule.Name, service.GetOtherUnifiedPolicyNames(Guid.Empty));
        }

        [Fact]
        public void FileTypes()
        {
            var service = new FileTypeSettingsService();
            service.AddOrUpdateCustomFileType(new CustomFileType { Description = "An example type", MimeTypeReported = "application/x-example" });
            // A custom type is named by its MIME type.
            Assert.Contains(service.GetCustomFileTypes(), t => t.Name == "application/x-example" && t.Description == "An example type");
        }

        [Fact]
        public void LiveDashboard()
        {
            // A user of the last minute is listed by name, an unauthenticated one by address.
            RunningServiceFixture.Requests("dora\t192.0.2.30\thttp://www.example.com/\t100\t10", "UNAUTHENTICATED_USER\t192.0.2.31\thttp://www.example.org/\t100\t10");
            var service = new JustInTimeService();
            Assert.True(WaitFor(() => service.GetLicensedUsers().Any(u => u.EntityType == UserType.IPAddress && u.Value == "192.0.2.31")));
            Assert.Contains(service.GetLicensedUsers(), u => u.EntityType == UserType.UserOrGroup && u.Value.EndsWith("dora"));
        }

        [Fact]
        public void SecurityDashboard()
        {
            // Three files blocked by the antivirus scanning, two of them with the same virus.
            RunningServiceFixture.Requests(
                "erin\t192.0.2.34\thttp://dl.example.com/a.exe\t100\t10\t\t\tAntivirus\tEICAR-Test-File\tKaspersky",
                "erin\t192.0.2.34\thttp://dl.example.com/b.exe\t100\t10\t\t\tAntivirus\tEICAR-Test-File\tKaspersky",
                "gina\t192.0.2.35\thttp://dl.example.org/c.exe\t100\t10\t\t\tAntivirus\tTrojan.Example");
            var provider = new DashboardSecurityPageDataProvider();
            Assert.True(WaitFor(() => provider.GetTotalSecurityHits(LastWeek) == 3));
            SecurityNuggets nuggets = provider.GetSecurityNuggets(LastWeek);
            Assert.Equal(3, nuggets.InfectedFiles);
            Assert.Equal("EICAR-Test-File", nuggets.TopVirus);

            // Its lists of users, categories and policies, sorted by name and by the breached count.
            var users = new Filter { Type = FilterType.Users, DateRange = LastWeek.DateRange, PageInfo = LastWeek.PageInfo, SortColumn = SortColumn.SecurityPageName, SortOrder = SortOrder.Ascending };
            Assert.Equal(new[] { "erin 2", "gina 1" }, provider.GetSecurityStatistics(users).Select(s => s.Name + " " + s.Infected));
            var categories = new Filter { Type = FilterType.Categories, DateRange = LastWeek.DateRange, PageInfo = LastWeek.PageInfo, SortColumn = SortColumn.SecurityPageBreached, SortOrder = SortOrder.Descending };
            Assert.Equal(new[] { "Computer and Internet Info 2", "Uncategorized 1" }, provider.GetSecurityStatistics(categories).Select(s => s.Name + " " + s.Breached));
            var policies = new Filter { Type = FilterType.Policies, DateRange = LastWeek.DateRange, PageInfo = LastWeek.PageInfo, SortColumn = SortColumn.SecurityPageName, SortOrder = SortOrder.Ascending };
            Assert.Equal(new[] { "Antivirus 3" }, provider.GetSecurityStatistics(policies).Select(s => s.Name + " " + s.Breached));
        }

        [Fact]
        public void WebInsights()
        {
            // The top users by bandwidth count the blocked requests: one the web filtering blocked.
            RunningServiceFixture.Requests("frank\t192.0.2.33\thttp://www.example.com/\t5000\t500\t\t\tBlocked sites");
            var filter = new WebInsightsFilter { TimeScale = TimeScale.Day, Metrics = Metric.Bandwidth };
            Assert.True(WaitFor(() => new WebInsightsService().GetTopUserData(filter).Any(u => u.UserName.EndsWith("frank"))));
        }

        [Fact]
        public void Quotas()
        {
            new WebBrowsingService().ResetWebBrowsingData("Daily quota", "CORP\\carol");
            Assert.Contains("\tResetWBPolicyTreshold\tpolicy=Daily quota user=CORP\\carol", File.ReadAllText(Path.Combine(RunningServiceFixture.RunFolder, "filter", "filter-engine-record.txt")));
        }

        [Fact]
        public void EnginesAndUpdates()
        {
            // The categorization engine travels under the server's name for it; the interval set in
            // minutes is kept in seconds.
            var updates = new AutoUpdateService();
            Assert.True(updates.SetAutoUpdateSettings(EngineType.BrightCloud, new EngineSettings { Enabled = true, CheckInterval = 5, RunAt = DateTime.Today, WeeksInterval = 1 }));
            Assert.Equal(5 * 60, updates.GetAutoUpdateSettings(EngineType.BrightCloud).CheckInterval);
            // The engines page's own settings, read with the engine's status.
            var settings = new AutoUpdateSettingsService();
            Assert.True(settings.SetAutoUpdateSettings(new EngineData { EngineType = EngineType.Kaspersky, Enabled = true, CheckInterval = 7 }));
            Assert.Equal(7, settings.GetAutoUpdateSettings(EngineType.Kaspersky).CheckInterval);
        }

        [Fact]
        public void Proxy()
        {
            var service = new ProxySettingsService();
            var proxy = service.GetProxySettings();
            proxy.Port = 8181;
            service.SetProxySettings(proxy);
            Assert.Equal(8181, service.GetProxySettings().Port);
        }

        [Fact]
        public void Logging()
        {
            var service = new LoggingSettingsService();
            var options = service.GetLoggingSettings();
            options.ExcludedDomains = new[] { "example.org" };
            service.UpdateLoggingSettings(options);
            Assert.Equal(new[] { "example.org" }, service.GetLoggingSettings().ExcludedDomains);
        }

        [Fact]
        public void ServiceControlTurnsFaultsIntoExceptions()
        {
            var e = Assert.Throws<UserNotFoundException>(() => new BeldaTiaServicesController().ValidateAdminCredentials(new Credentials { UserName = "nobody", Password = "none" }));
            Assert.EndsWith("\\nobody", e.UserName);
        }

        [Fact]
        public void StartUpTaskAlerts()
        {
            // A dismissed alert is kept dismissed and no longer listed.
            string alerts = Path.Combine(RunningServiceFixture.RunFolder, "Data", "startuptasksalerts.xml");
            File.WriteAllText(alerts, "<TaskAlerts><TaskAlertList><TaskAlert><id>restart-needed</id><alertName>Restart needed</alertName><isDismissed>false</isDismissed></TaskAlert></TaskAlertList></TaskAlerts>");
            var service = new StartupTasksAlertService();
            service.DismissStartUpTaskAlert("restart-needed");
            Assert.Contains("<isDismissed>true</isDismissed>", File.ReadAllText(alerts));
            Assert.Empty(service.GetStartUpTasksAlertList());
        }

        [Fact]
        public void LicensingThroughItsConverter()
        {
            var factory = new ChannelFactory<Licensing.ILicensingService>("*");
            try
            {
                Assert.Equal(LicensingStatus.Evaluation, LicensingServiceConverter.ToLicensingStatus(factory.CreateChannel().GetLicensingInformation().Status));
            }
            finally
            {
                factory.Abort();
            }
        }
    }
}
