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
        private static readonly string RunFolder = Path.GetDirectoryName(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));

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
        }

        [Fact]
        public void RemoteRules()
        {
            Assert.NotNull(new RemoteRulesSettingsService().GetRulesInfo());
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
            Assert.InRange(new JustInTimeService().GetOverviewData().TotalMonitoredUsers, 0, long.MaxValue);
        }

        [Fact]
        public void SecurityDashboard()
        {
            Assert.InRange(new DashboardSecurityPageDataProvider().GetTotalSecurityHits(LastWeek), 0, long.MaxValue);
        }

        [Fact]
        public void WebInsights()
        {
            Assert.InRange(new WebInsightsService().GetAverage(new WebInsightsFilter { TimeScale = TimeScale.Day, Metrics = Metric.Hits, ViewDataForUsers = new long[0] }), 0, long.MaxValue);
        }

        [Fact]
        public void Quotas()
        {
            Assert.Equal(0, new WebBrowsingService().GetQuotaItemsCount(LastWeek));
        }

        [Fact]
        public void EnginesAndUpdates()
        {
            // The categorization engine travels under the server's name for it.
            Assert.NotNull(new AutoUpdateService().GetAutoUpdateSettings(EngineType.BrightCloud));
        }

        [Fact]
        public void Proxy()
        {
            Assert.NotEqual(0, new ProxySettingsService().GetProxySettings().Port);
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
            Assert.NotNull(new StartupTasksAlertService().GetStartUpTasksAlertList());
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
