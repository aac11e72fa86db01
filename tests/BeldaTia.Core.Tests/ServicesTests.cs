using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using Xunit;

namespace BeldaTia.Core.Tests
{
    /// <summary>
    /// Starts the service as its users do (scripts/service.sh, with this test run's folder as the
    /// run folder), so every module and stand-in runs and CoreModule opens the hosts.
    /// </summary>
    public class RunningServiceFixture : IDisposable
    {
        public static readonly string Repo = Path.GetFullPath(Path.Combine(InstallationFixture.BinFolder, "..", "..", ".."));

        public RunningServiceFixture()
        {
            // A new installation: the other classes here change the licence and the filter's state.
            new InstallationFixture();
            Script("start");
            // Mono's hosts answer some 45 seconds after the start.
            for (int i = 0; ; i++)
            {
                try
                {
                    ServicesTests.Call<ILoggingSettingsService, LoggingOptions>("LoggingSettings", s => s.GetLoggingSettings());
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

        private static void Script(string command)
        {
            var info = new ProcessStartInfo("bash", string.Format("\"{0}/scripts/service.sh\" {1}", Repo, command)) { UseShellExecute = false };
            info.EnvironmentVariables["RUN_DIR"] = InstallationFixture.RunFolder;
            var script = Process.Start(info);
            script.WaitForExit();
            Assert.Equal(0, script.ExitCode);
        }

        public void Dispose()
        {
            Script("stop");
        }
    }

    /// <summary>The copy of an internal contract of 018, as the web UI declares it.</summary>
    [ServiceContract(Name = "IFileTypeSettingsService")]
    public interface IFileTypeSettings
    {
        [OperationContract]
        void AddOrUpdateCustomFileType(FileType fileType);

        [OperationContract]
        IEnumerable<FileType> GetCustomFileTypes();
    }

    /// <summary>
    /// One call of each web service through a plain WCF client, answered by its backend part in the
    /// running service.
    /// </summary>
    public class ServicesTests : IClassFixture<RunningServiceFixture>
    {
        private const string Address = "http://localhost:8090/WebMonitor/Services/";

        public static T Call<TService, T>(string name, Func<TService, T> call)
        {
            var binding = new BasicHttpBinding { SendTimeout = TimeSpan.FromMinutes(3), MaxReceivedMessageSize = int.MaxValue };
            var factory = new ChannelFactory<TService>(binding, Address + name);
            try
            {
                return call(factory.CreateChannel());
            }
            finally
            {
                factory.Abort();
            }
        }

        private static void Call<TService>(string name, Action<TService> call)
        {
            Call<TService, bool>(name, s => { call(s); return true; });
        }

        [Fact]
        public void PolicySettingsKeepTheBlacklist()
        {
            Assert.True(Call<IPolicySettingsService, bool>("PolicySettings", s => s.UpdateBlacklistPolicy(new BlacklistPolicyData { Websites = new[] { "blocked.example" }, Users = new UserEntity[0] })));
            Assert.Contains("blocked.example", Call<IPolicySettingsService, BlacklistPolicyData>("PolicySettings", s => s.GetBlacklistPolicy()).Websites);
        }

        [Fact]
        public void DataLayerCountsTheRequests()
        {
            DatabaseSettings database = Call<IGeneralSettingsService, DatabaseSettings>("GeneralSettings", s => s.GetDatabaseSettings());
            Assert.True(Call<IDataLayerService, bool>("DataLayer", s => s.CreateDatabaseSchema(database)));

            // Requests given to the filter reach the database through the message collector,
            // which writes a batch each minute.
            string requests = Path.Combine(InstallationFixture.RunFolder, "filter", "requests");
            File.WriteAllLines(Path.Combine(InstallationFixture.RunFolder, "requests.txt"), new[] { "alice\t192.0.2.10\thttp://www.example.com/\t5000\t300", "bob\t192.0.2.11\thttp://www.example.org/\t100\t50" });
            File.Move(Path.Combine(InstallationFixture.RunFolder, "requests.txt"), Path.Combine(requests, "requests.txt"));

            var filter = new DataFilter { DateRange = new DateRange { Start = DateTime.Today, End = DateTime.Today }, Include = new BasicDataFilter { Action = ActionType.All }, Exclude = new BasicDataFilter() };
            int hits = 0;
            for (int i = 0; i < 150 && hits < 2; i++)
            {
                System.Threading.Thread.Sleep(1000);
                hits = Call<IDataLayerService, int>("DataLayer", s => s.GetHitsCount(filter));
            }
            Assert.Equal(2, hits);
        }

        [Fact]
        public void NetworkListsTheDirectoryUsers()
        {
            Assert.Contains(Call<INetworkService, IEnumerable<NetworkEntityData>>("Network", s => s.LoadUsers()), u => u.Name.Contains("alice"));
        }

        [Fact]
        public void CategoryComesFromTheFilter()
        {
            Assert.NotEmpty(Call<ICategoryService, CategoryData>("Category", s => s.GetCategory("http://www.example.com/")).Names);
        }

        [Fact]
        public void ConnectionStatisticsComeFromTheFilter()
        {
            Assert.Equal(0u, Call<IConnectionService, uint>("Connection", s => s.GetFilterStatistics(FilterStatisticsType.AllBlockedRequests)));
        }

        [Fact]
        public void EngineStatusFollowsTheStartedEngine()
        {
            Assert.Equal(EngineStatus.On, EngineStarted());
        }

        /// <summary>
        /// The engines start once the filter's licence (the evaluation) has reached the back end.
        /// </summary>
        private static EngineStatus EngineStarted()
        {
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
            for (int i = 0; i < 120 && !condition(); i++)
            {
                System.Threading.Thread.Sleep(1000);
            }
            return condition();
        }

        private static bool Mailed(string text)
        {
            string folder = Path.Combine(InstallationFixture.RunFolder, "mail", "new");
            return Directory.Exists(folder) && Directory.GetFiles(folder).Any(f => File.ReadAllText(f).Contains(text));
        }

        [Fact]
        public void LicensingIsAnEvaluation()
        {
            LicensingInformation info = Call<ILicensingService, LicensingInformation>("Licensing", s => s.GetLicensingInformation());
            Assert.Equal(LicensingStatus.Evaluation, info.Status);
            Assert.Equal(30, info.EvaluationDaysRemaining);
        }

        [Fact]
        public void GeneralSettingsKeepSafeSearch()
        {
            bool state = Call<IGeneralSettingsService, bool>("GeneralSettings", s => s.GetSafeSearchState());
            Assert.True(Call<IGeneralSettingsService, bool>("GeneralSettings", s => s.SetSafeSearchState(!state)));
            Assert.Equal(!state, Call<IGeneralSettingsService, bool>("GeneralSettings", s => s.GetSafeSearchState()));
        }

        [Fact]
        public void AutoUpdateSettingsKeepTheInterval()
        {
            var settings = new EngineAutoUpdateSettings { Enabled = true, CheckInterval = 7 };
            Assert.True(Call<IAutoUpdateSettingsService, bool>("AutoUpdateSettings", s => s.SetAutoUpdateSettings(EngineType.Kaspersky, settings)));
            Assert.Equal(7, Call<IAutoUpdateSettingsService, EngineAutoUpdateSettings>("AutoUpdateSettings", s => s.GetAutoUpdateSettings(EngineType.Kaspersky)).CheckInterval);
        }

        [Fact]
        public void ProxySettingsKeepThePort()
        {
            ProxySettingsData proxy = Call<IProxySettingsService, ProxySettingsData>("ProxySettings", s => s.GetProxySettings());
            proxy.Port = 8181;
            Assert.True(Call<IProxySettingsService, bool>("ProxySettings", s => s.SetProxySettings(proxy)));
            Assert.Equal(8181, Call<IProxySettingsService, ProxySettingsData>("ProxySettings", s => s.GetProxySettings()).Port);
        }

        [Fact]
        public void ReportSettingsAndReporterAnswerASavedReport()
        {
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
            Assert.NotNull(Call<IReporterService, List<ReportDataTables>>("Reporter", s => s.GetReportDataTables("users", null, ref rdlcPath, ref parameters)));
            Assert.EndsWith("TopUsers.rdlc", rdlcPath);

            // Scheduled, it is written into the export folder and mailed.
            string export = Path.Combine(InstallationFixture.RunFolder, "Data", "ExportedReports");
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
            Assert.True(WaitFor(() => File.Exists(Path.Combine(export, "Users_" + DateTime.Now.ToString("yyyyMMdd") + ".pdf"))));
            Assert.True(WaitFor(() => Mailed("reports@example.com")));
        }

        [Fact]
        public void AlertingSettingsListTheAlerts()
        {
            Assert.NotNull(Call<IAlertingSettingsService, IEnumerable<ActionAlertSettings>>("AlertingSettings", s => s.GetActionAlertsSettings()));
        }

        [Fact]
        public void QuarantineCountsItsItems()
        {
            Assert.Equal(0, Call<IQuarantineService, int>("Quarantine", s => s.GetQuarantineItemsCount(new ColumnFilter())));
        }

        [Fact]
        public void WebBrowsingDataComeFromTheFilter()
        {
            Assert.NotNull(Call<IWebBrowsingService, IEnumerable<WebBrowsingTresholdData>>("WebBrowsing", s => s.GetWebBrowsingData(null, null)));
        }

        [Fact]
        public void DataImporterHasNoJobPending()
        {
            Assert.False(Call<IDataImporterService, bool>("DataImporter", s => s.IsAnyJobPending()));
        }

        [Fact]
        public void StartUpTaskAlertsAreListed()
        {
            Assert.NotNull(Call<IStartUpTasksAlertSettingsService, IEnumerable<TaskAlert>>("StartUpTaskAlertSettings", s => s.GetStartUpTaskAlertList()));
        }

        [Fact]
        public void AuthorizationSettingsSwitchWindowsAuthentication()
        {
            Call<IAuthorizationSettingsService>("AuthorizationSettings", s => s.SetAuthenticationState(true));
            Assert.True(Call<IAuthorizationSettingsService, bool>("AuthorizationSettings", s => s.GetAuthenticationState()));
            Call<IAuthorizationSettingsService>("AuthorizationSettings", s => s.SetAuthenticationState(false));
        }

        [Fact]
        public void ProductStatusAsksForTheLatestBuild()
        {
            ProductStatus status = Call<IProductStatusService, ProductStatus>("ProductStatus", s => s.GetProductStatus());
            Assert.True(status.NewBuildAvailable);
            Assert.Equal("20180115", status.NewBuildVersion);
        }

        [Fact]
        public void AuthorizationGivesTheLoopbackFullRights()
        {
            AuthorizationRule rule = Call<IAuthorizationService, AuthorizationRule>("Authorization", s => s.GetAuthorizationRule(new LoginUserIdentity { Name = "someone", IPAddress = "127.0.0.1" }));
            Assert.True(rule.AuthorizationAccess.ViewSettings && rule.AuthorizationAccess.ViewReports);
        }

        [Fact]
        public void CallHomeReachesTheVendor()
        {
            Assert.Equal(200, Call<ICallHomeService, int>("CallHome", s => s.BuyNow()));
            Assert.NotEmpty(Directory.GetFiles(Path.Combine(InstallationFixture.RunFolder, "vendor", "telemetry")));
        }

        [Fact]
        public void ServicesControllerRefusesAnUnknownUser()
        {
            Assert.Throws<FaultException<UserNotFoundFault>>(() => Call<IBeldaTiaServicesControllerService>("BeldaTiaServicesController", s => s.ValidateAdminCredentials(new Credentials { UserName = "nobody", Password = "x" })));
        }

        [Fact]
        public void EmailNotificationMailsTheRecipients()
        {
            NotificationsSettingsData mail = Call<IGeneralSettingsService, NotificationsSettingsData>("GeneralSettings", s => s.GetAlertingSettings());
            mail.RecipientsEmails = new[] { "admin@example.com" };
            Assert.True(Call<IGeneralSettingsService, bool>("GeneralSettings", s => s.SetAlertingSettings(mail)));
            Call<IEmailNotificationService>("EmailNotification", s => s.SendPatchesNotification("Patches applied", "Patch notice"));

            Assert.True(WaitFor(() => Mailed("Patch notice")));
        }

        [Fact]
        public void NotificationCenterNeedsAnExpiry()
        {
            var request = new NotificationsCenterData { AccessApprovalAlerts = new List<AccessApprovalAlertData> { new AccessApprovalAlertData { Username = "bob", AlertID = 1 } } };
            Assert.Throws<FaultException>(() => Call<INotificationCenterService>("NotificationCenter", s => s.DenyTemporaryAccess(request)));
        }

        [Fact]
        public void SettingsImporterExportsTheSettings()
        {
            Assert.NotEmpty(Call<ISettingsImporterService, byte[]>("SettingsImporter", s => s.ExportSettings()));
        }

        [Fact]
        public void WebQuotaCountsItsItems()
        {
            Assert.Equal(0, Call<IWebQuotaService, int>("WebQuota", s => s.GetQuotaItemsCount(new QuotaColumnFilter())));
        }

        [Fact]
        public void AgentsInfoCountsTheAgents()
        {
            Assert.Equal(0, Call<IAgentsInfoService, int>("AgentsInfo", s => s.GetAgentsInfoCount(new AgentInfoColumnFilter())));
        }

        [Fact]
        public void ApplicationsSettingsListTheCategories()
        {
            Assert.NotEmpty(Call<IApplicationsSettingsService, IEnumerable<string>>("ApplicationsSettings", s => s.GetApplicationCategories()));
        }

        [Fact]
        public void AutoUpdateDownloadsAnEngine()
        {
            // The vendor stand-in serves a WebGrade package: it is downloaded, extracted and loaded.
            Assert.Equal(EngineStatus.On, EngineStarted());
            Call<IAutoUpdateService>("AutoUpdate", s => s.StartUpdateForEngine(EngineType.WebGrade));
            Assert.True(WaitFor(() => Call<IAutoUpdateService, UpdateStatus>("AutoUpdate", s => s.GetUpdateStatus(EngineType.WebGrade)).StatusMessage == StatusMessage.DownloadFinished));
            Assert.True(File.Exists(Path.Combine(InstallationFixture.RunFolder, "Updates", "WebGrade", "WebGrade.zip")));
        }

        [Fact]
        public void ShieldControllerChecksTheFilters()
        {
            Assert.False(Call<IBeldaTiaShieldControllerService, bool>("BeldaTiaShieldController", s => s.CheckConfiguredFilters()));
        }

        [Fact]
        public void DownloadCacheMaintainerErasesAFile()
        {
            string folder = Path.Combine(InstallationFixture.RunFolder, "Data", "FileScanning");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "cached.bin"), "cached");
            Call<IDownloadCacheMaintainerService>("DownloadCacheMaintainer", s => s.EraseCachedFile("cached.bin"));
            Assert.False(File.Exists(Path.Combine(folder, "cached.bin")));
        }

        [Fact]
        public void FileTypeSettingsKeepACustomType()
        {
            Call<IFileTypeSettings>("FileTypeSettings", s => s.AddOrUpdateCustomFileType(new FileType { Name = "Custom", Description = "custom", DeclaredMimeTypes = new DeclaredMimeTypes { "application/x-custom" }, DetectedMimeTypes = new DetectedMimeTypes(), Extensions = new Extensions { "cst" } }));
            Assert.Contains(Call<IFileTypeSettings, IEnumerable<FileType>>("FileTypeSettings", s => s.GetCustomFileTypes()), t => t.Name == "Custom");
        }

        [Fact]
        public void FilterRulesSettingsListTheRules()
        {
            Assert.NotEmpty(Call<IFilterRulesSettingsService, IEnumerable<ExtendedRuleInfo>>("FilterRulesSettings", s => s.GetRulesInfo()));
        }

        [Fact]
        public void GatewaySettingsKeepTheInterfaces()
        {
            Call<IGatewaySettingsService>("GatewaySettings", s => s.UpdateGatewaySettings(new GatewaySettingsData { IncomingInterface = "eth1", OutgoingInterface = "eth0" }));
            Assert.Equal("eth1", Call<IGatewaySettingsService, GatewaySettingsData>("GatewaySettings", s => s.GetGatewaySettings()).IncomingInterface);
        }

        [Fact]
        public void JustInTimeCountsTheMonitoredUsers()
        {
            Assert.Equal(0, Call<IJustInTimeService, long>("JustInTime", s => s.GetMonitoredUsers()));
        }

        [Fact]
        public void RelaySettingsKeepThePort()
        {
            Call<IRelaySettingsService>("RelaySettings", s => s.SetRelaySettings(new RelaySettings { RelayName = "relay.example", RelayPort = 5050 }));
            Assert.Equal(5050, Call<IRelaySettingsService, RelaySettings>("RelaySettings", s => s.GetRelaySettings()).RelayPort);
        }

        [Fact]
        public void RemoteRulesSettingsListTheRules()
        {
            Assert.NotNull(Call<IRemoteRulesSettingsService, IEnumerable<RemoteRule>>("RemoteRulesSettings", s => s.GetRules()));
        }

        [Fact]
        public void SecurityEnginesControllerKeepsTheEngineState()
        {
            Call<ISecurityEnginesControllerService>("SecurityEnginesController", s => s.SetSecurityEngineState(EngineType.Kaspersky, false));
            Assert.False(Call<ISecurityEnginesControllerService, bool>("SecurityEnginesController", s => s.GetSecurityEngineState(EngineType.Kaspersky)));
        }

        [Fact]
        public void WebInsightsGiveTheDateRange()
        {
            Assert.NotNull(Call<IWebInsightsService, DateRange>("WebInsights", s => s.GetDateRange(WebInsightsType.Daily)));
        }
    }
}
