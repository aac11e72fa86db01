/*
 * Checks that the configuration parts store settings and policies and read them back. The fixture
 * resets the run folder with the setup script and composes the parts once. All tests share it, so
 * data written by one test stays for later ones, and several tests remove their policies before
 * they end. Fresh builds a new container over the product assemblies, so its parts read only what
 * was stored, not what the shared parts hold in memory. Sql opens the SQLite files in the Data
 * folder directly, to seed rows or check what was written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using Xunit;

namespace BeldaTia.ConfigManager.Tests
{
    /// <summary>
    /// Lays the installer's part in the run folder (the parent of MONO_REGISTRY_PATH), then
    /// composes 010's parts through CatalogManager as the service does.
    /// </summary>
    public class ConfigFixture
    {
        /// <summary>
        /// The test assembly's folder, used to find the repository root and as the catalog folder
        /// for Fresh.
        /// </summary>
        public static readonly string BinFolder = Path.GetDirectoryName(typeof(ConfigFixture).Assembly.Location);

        /// <summary>
        /// Set by ComposeParts at the end of the constructor.
        /// </summary>
        [Import] public IGeneralSettings General { get; set; }
        [Import] public IPolicySettings Policies { get; set; }
        [Import] public IQuarantine Quarantine { get; set; }
        [Import] public IReportSettings Reports { get; set; }
        [Import] public IReportsHistory History { get; set; }
        [Import] public IActionAlertsSettings Alerts { get; set; }
        [Import] public INotificationsSettings Notifications { get; set; }
        [Import] public IFileTypesSettings FileTypes { get; set; }
        [Import] public IProxySettings Proxy { get; set; }
        /// <summary>
        /// Imported by contract name; Fresh must be given the same name to get this part.
        /// </summary>
        [Import("Remote Policies")] public AgentRulesStore RemoteRules { get; set; }
        [Import] public AgentPoliciesStore AgentPolicies { get; set; }

        /// <summary>
        /// GetApplicationPath ends with a separator, as the path asserted in the general settings
        /// test shows.
        /// </summary>
        public string Data { get { return Path.Combine(General.GetApplicationPath(), "Data"); } }

        public ConfigFixture()
        {
            string repo = Path.GetFullPath(Path.Combine(BinFolder, "..", "..", ".."));
            string run = Path.GetDirectoryName(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));
            var setup = Process.Start(new ProcessStartInfo("bash", string.Format("\"{0}/setup/setup.sh\" --reset \"{1}\"", repo, run)) { UseShellExecute = false });
            setup.WaitForExit();
            Assert.Equal(0, setup.ExitCode);
            // Composed only after setup has laid down the files the parts read.
            CatalogManager.Instance.ComposeParts(this);
        }

        /// <summary>A part composed anew, which reads what the shared one saved.</summary>
        public static T Fresh<T>(string contract = null)
        {
            // Each call makes a new container, so nothing is shared with CatalogManager's
            // instances. The pattern limits the catalog to the product's assemblies.
            var container = new CompositionContainer(new DirectoryCatalog(BinFolder, "BeldaTia.*.dll"));
            // A null contract means the type's own contract.
            return contract == null ? container.GetExportedValue<T>() : container.GetExportedValue<T>(contract);
        }
    }

    public class ConfigManagerTests : IClassFixture<ConfigFixture>
    {
        private readonly ConfigFixture f;

        public ConfigManagerTests(ConfigFixture fixture)
        {
            f = fixture;
        }

        /// <summary>Runs the SQL with the values as its parameters @p0, @p1, ...</summary>
        private object Sql(string database, string sql, params object[] values)
        {
            // The connection is disposed at the end of each call, so no handle to the database
            // stays open between steps.
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(f.Data, database)))
            {
                connection.Open();
                var command = new SQLiteCommand(sql, connection);
                for (int i = 0; i < values.Length; i++)
                {
                    // Values bind by position: values[0] becomes @p0, values[1] becomes @p1, and
                    // so on.
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                }
                // Returns the first column of the first row. Statements that return no rows, such
                // as a delete, give null.
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Entries are user names unless a type is given.
        /// </summary>
        private static UserEntity User(string name, UserEntityType type = UserEntityType.User)
        {
            return new UserEntity { Value = name, EntityType = type };
        }

        /// <summary>
        /// Fills the base fields AssertBase later checks. The name is the type's name, for example
        /// "WebFilteringPolicyData". There are two users, the second an IP address, and one admin
        /// email.
        /// </summary>
        private static T NewPolicy<T>(T policy) where T : BasePolicyData
        {
            policy.Name = typeof(T).Name;
            policy.IsActive = true;
            policy.Users = new[] { User("alice"), User("10.0.0.7", UserEntityType.IPAddress) };
            policy.PolicyViolationNotification = new PolicyViolationNotificationData { NotifyAdministrators = true, AdminMessage = "admin", AdminNotificationEmails = new[] { "admin@example.org" } };
            return policy;
        }

        /// <summary>
        /// The users must come back in the order saved, and a saved policy must never read back as
        /// the default.
        /// </summary>
        private static void AssertBase(BasePolicyData saved, BasePolicyData read)
        {
            Assert.Equal(saved.ID, read.ID);
            Assert.Equal(saved.Name, read.Name);
            Assert.False(read.IsDefault);
            Assert.Equal(new[] { "alice", "10.0.0.7" }, read.Users.Select(u => u.Value));
            Assert.Equal(UserEntityType.IPAddress, read.Users.Last().EntityType);
            Assert.Equal(new[] { "admin@example.org" }, read.PolicyViolationNotification.AdminNotificationEmails);
        }

        [Fact]
        public void GeneralSettingsKeepTheEvaluationKeyAndStoreWhatIsSet()
        {
            // These are the values a freshly reset folder starts with.
            ApplicationInfo info = f.General.GetApplicationInfo();
            Assert.Equal("Evaluation", info.LicenseKey);
            Assert.Equal("11", info.ProductVersion);
            Assert.Equal(BeldaTiaVersionType.Standalone, info.VersionType);

            Assert.True(f.General.SetLicenseKey("KEY-1"));
            // Reading through a new part proves the key reached storage and was not only held in
            // memory.
            Assert.Equal("KEY-1", ConfigFixture.Fresh<IGeneralSettings>().GetLicenseKey());
            Assert.Equal("KEY-1", f.General.GetApplicationInfo().LicenseKey);
            // An item missing from Config reads as its code default, which is stored again.
            Sql("configuration.db", "delete from Config where Item = 'Lic_Key'");
            Assert.Equal("Evaluation", f.General.GetLicenseKey());
            // The stored value is checked as a string, straight from the table.
            Assert.Equal("Evaluation", Sql("configuration.db", "select Value from Config where Item = 'Lic_Key'"));

            f.General.SetDataRetention(30);
            f.General.SetSafeSearchState(true);
            Assert.Equal(30, f.General.GetDataRetention());
            Assert.True(f.General.GetSafeSearchState());
            // The plain string concatenation works because the application path already ends in a
            // separator.
            Assert.Equal(f.General.GetApplicationPath() + "Data/webmon.fdb", f.General.GetDatabaseSettings().EmbededDatabasePath);
        }

        [Fact]
        public void WebFilteringPolicyIsSavedListedReadBackAndRemoved()
        {
            // The category groups are flattened, so every category gets one entry.
            var categories = f.Policies.GetWebsiteContentCategories().SelectMany(t => t.Categories).ToList();
            var policy = NewPolicy(new WebFilteringPolicyData());
            // 168 characters, the first 84 '0' and the rest '1'; the streaming media test uses the
            // same length.
            policy.Schedule = new string('0', 84) + new string('1', 84);
            policy.WebGradeReputation = new WebGradeReputationData { EnableBlocking = true, ThresholdIndex = 60 };
            // One array serves as both lists; only the excluded list is checked on read.
            policy.IncludedWebsites = policy.ExcludedWebsites = new[] { "site.org" };
            policy.EntityPolicyList = categories.Select(c => new WebFilteringPolicyEntity
            {
                Value = new Category { ID = c.ID, Name = c.Name },
                PolicyAction = c.Name == "Gambling" ? WebFilteringPolicyAction.Block : WebFilteringPolicyAction.Allow
            }).ToList();
            // IDs 1 and 5 read back as "Malware Sites" and "Gambling".
            var flexCategories = categories.Where(c => c.ID == 1 || c.ID == 5).ToList();
            policy.OverrideEntityPolicyList = new[] { new WebFilteringOverrideEntityPolicy { PolicyAction = WebFilteringPolicyAction.Warn, Categories = flexCategories } };
            Assert.True(f.Policies.UpdateWebFilteringPolicy(policy));

            var listed = f.Policies.GetPolicies(PolicySettingType.WebFilteringControl);
            // The new policy is listed before the default one.
            Assert.Equal(new[] { policy.ID, Constants.WebFilteringDefaultPolicyID }, listed.Select(p => p.ID));
            var read = f.Policies.GetWebFilteringPolicy(policy.ID);
            AssertBase(policy, read);
            Assert.Equal(new[] { "site.org" }, read.ExcludedWebsites);
            var gambling = read.EntityPolicyList.Single(e => e.Value.Name == "Gambling");
            Assert.Equal(WebFilteringPolicyAction.Block, gambling.PolicyAction);
            // The saved priorities are 0 for the blocked Gambling entry, 1 for Unavailable and 2
            // for the warn override.
            Assert.Equal(0, gambling.Priority);
            Assert.Equal(1, read.EntityPolicyList.Single(e => e.Value.Name == "Unavailable").Priority);
            var flex = read.OverrideEntityPolicyList.Single();
            Assert.Equal(2, flex.Priority);
            Assert.Equal(new[] { "Malware Sites", "Gambling" }, flex.Categories.Select(c => c.Name));

            Guid defaultId = Constants.WebFilteringDefaultPolicyID;
            // The default policy can be neither disabled nor removed; removing it throws instead
            // of returning false.
            Assert.False(f.Policies.SetPolicyState(PolicySettingType.WebFilteringControl, defaultId, false));
            Assert.Throws<ApplicationException>(() => f.Policies.RemovePolicy(PolicySettingType.WebFilteringControl, defaultId));
            Assert.True(f.Policies.RemovePolicy(PolicySettingType.WebFilteringControl, policy.ID));
            // After the removal only the default remains, which leaves the list as later tests
            // expect.
            Assert.Single(f.Policies.GetPolicies(PolicySettingType.WebFilteringControl));
        }

        [Fact]
        public void BrowsingQuotaIsStoredInTheLargestWholeUnit()
        {
            var policy = NewPolicy(new WebBrowsingPolicyData());
            // Replaces the users set by NewPolicy; "All users" is kept as a plain name.
            policy.Users = new[] { User("All users"), User("10.0.0.7", UserEntityType.IPAddress) };
            // 2048 KB divides evenly by 1024, so it is stored and read back as 2 MB.
            policy.DownloadingFilter = new BrowsingPolicyDownloadData { Value = 2048, Units = BrowsingPolicyDataUnits.KB, Period = BrowsingPolicyTimePeriod.Week };
            policy.LimitedSites = new[] { "video.org" };
            // Given by name only; the read-back entry carries ID 5.
            policy.LimitedCategories = new[] { new Category { Name = "Gambling" } };
            policy.ExcludedWebsites = new string[0];
            f.Policies.UpdateWebBrowsingPolicy(policy);

            var read = f.Policies.GetWebBrowsingPolicy(policy.ID);
            Assert.Equal(new[] { "All users", "10.0.0.7" }, read.Users.Select(u => u.Value));
            Assert.Equal(2, read.DownloadingFilter.Value);
            Assert.Equal(BrowsingPolicyDataUnits.MB, read.DownloadingFilter.Units);
            Assert.Equal(BrowsingPolicyTimePeriod.Week, read.DownloadingFilter.Period);
            Assert.Equal(5, read.LimitedCategories.Single().ID);
            // The only browsing policy is listed with order 1.
            Assert.Equal(1, f.Policies.GetPolicies(PolicySettingType.WebBrowsingControl).Single().Order);
            f.Policies.RemovePolicy(PolicySettingType.WebBrowsingControl, policy.ID);
        }

        [Fact]
        public void InstantMessagingAndDownloadControlShareATableButListApart()
        {
            // Both policies go into one table, yet each list below shows only its own type next to
            // its own default.
            var im = NewPolicy(new IMControlPolicyData());
            im.EntityPolicyList = new[] { new IMControlPolicyEntity { Id = 3, PolicyAction = PolicyAction.Block } };
            f.Policies.UpdateIMControlPolicy(im);
            var download = NewPolicy(new DownloadPolicyData());
            download.EntityPolicyList = new[] { new DownloadPolicyEntity { FileType = new FileType { ID = 1 }, PolicyAction = PolicyAction.Block } };
            download.CustomEntityPolicyList = new[] { new CustomDownloadPolicyEntity { ContentType = "application/x-test", PolicyAction = PolicyAction.RemoveVirus } };
            f.Policies.UpdateDownloadPolicy(download);

            Assert.Equal(new[] { im.ID, Constants.IMDefaultPolicyID }, f.Policies.GetPolicies(PolicySettingType.IMControl).Select(p => p.ID));
            Assert.Equal(new[] { download.ID, Constants.DownloadControlDefaultPolicyID }, f.Policies.GetPolicies(PolicySettingType.DownloadControl).Select(p => p.ID));

            var readIm = f.Policies.GetIMControlPolicy(im.ID);
            AssertBase(im, readIm);
            // Only one entry was saved, but nine come back; the single block is Id 3, which was
            // set.
            Assert.Equal(9, readIm.EntityPolicyList.Count());
            Assert.Equal(new[] { 3 }, readIm.EntityPolicyList.Where(e => e.PolicyAction == PolicyAction.Block).Select(e => e.Id));
            var readDownload = f.Policies.GetDownloadPolicy(download.ID);
            AssertBase(download, readDownload);
            // File type ID 1 comes back with the name EXE.
            Assert.Equal("EXE", readDownload.EntityPolicyList.Single(e => e.PolicyAction == PolicyAction.Block).FileType.Name);
            Assert.Equal(PolicyAction.RemoveVirus, readDownload.CustomEntityPolicyList.Single().PolicyAction);

            f.Policies.RemovePolicy(PolicySettingType.IMControl, im.ID);
            f.Policies.RemovePolicy(PolicySettingType.DownloadControl, download.ID);
        }

        [Fact]
        public void StreamingMediaPolicyIsSavedAndReadBack()
        {
            var policy = NewPolicy(new StreamingMediaPolicyData());
            policy.Schedule = new string('1', 168);
            // Entity 8 is read back with the name MP4.
            policy.EntityPolicyList = new[] { new StreamingMediaPolicyEntity { Id = 8, PolicyAction = PolicyAction.Block, Type = StreamingMediaType.Applications } };
            policy.IncludedWebsites = policy.ExcludedWebsites = new string[0];
            f.Policies.UpdateStreamingMediaPolicy(policy);

            var read = f.Policies.GetStreamingMediaPolicy(policy.ID);
            AssertBase(policy, read);
            Assert.Equal(policy.Schedule, read.Schedule);
            var entity = read.EntityPolicyList.Single();
            Assert.Equal("MP4", entity.Name);
            Assert.Equal(PolicyAction.Block, entity.PolicyAction);
            Assert.Equal(StreamingMediaType.Applications, entity.Type);
            f.Policies.RemovePolicy(PolicySettingType.StreamingMediaControl, policy.ID);
        }

        [Fact]
        public void SecurityPolicyScansWithTheChosenEnginesAndEnginesKeepTheirState()
        {
            var policy = NewPolicy(new SecurityPolicyData());
            // Only one engine is chosen; the other engine's flag must read false.
            policy.UseKaspersky = true;
            policy.EntityPolicyList = new[] { new SecurityPolicyEntity { FileType = new FileType { ID = 1 }, PolicyAction = PolicyAction.RemoveVirus, IsScanned = true, ShowDownloadWindow = true } };
            policy.CustomEntityPolicyList = new CustomSecurityPolicyEntity[0];
            f.Policies.UpdateSecurityPolicy(policy);

            var read = f.Policies.GetSecurityPolicy(policy.ID);
            AssertBase(policy, read);
            Assert.True(read.UseKaspersky);
            Assert.False(read.UseBitDefender);
            var entity = read.EntityPolicyList.Single();
            Assert.True(entity.IsScanned && entity.ShowDownloadWindow);
            Assert.Equal(PolicyAction.RemoveVirus, entity.PolicyAction);
            f.Policies.RemovePolicy(PolicySettingType.SecurityControl, policy.ID);

            // Engine state is kept apart from the policy just removed.
            Assert.True(f.Policies.SetAntivirusEngineState(AntivirusEngine.Vipre, true));
            Assert.True(f.Policies.GetAntivirusEngineState(AntivirusEngine.Vipre));
        }

        [Fact]
        public void WhiteAndBlacklistsAreStoredAndExpiredGrantsAreHidden()
        {
            // Makes a temporary whitelist entry for bob that ends the given number of hours from
            // now; -1 has already expired.
            Func<string, int, TemporaryWhitelistData> grant = (url, hours) =>
                new TemporaryWhitelistData { User = User("bob"), Data = new TemporaryPolicyData { URL = url, EndTime = DateTime.Now.AddHours(hours) } };
            f.Policies.UpdateWhitelistPolicy(new WhitelistPolicyData
            {
                Websites = new[] { "good.org" },
                Users = new[] { User("boss"), User("10.0.0.1", UserEntityType.IPAddress) },
                TemporaryData = new[] { grant("later.org", 1), grant("past.org", -1) }
            });
            f.Policies.UpdateBlacklistPolicy(new BlacklistPolicyData { Websites = new[] { "bad.org" }, Users = new[] { User("10.0.0.9", UserEntityType.IPAddress) } });

            var white = f.Policies.GetWhitelistPolicy();
            Assert.Equal(new[] { "good.org" }, white.Websites);
            Assert.Equal(new[] { "boss", "10.0.0.1" }, white.Users.Select(u => u.Value));
            // The grant that ended an hour ago is left out of the read.
            Assert.Equal(new[] { "later.org" }, white.TemporaryData.Select(t => t.Data.URL));
            var black = f.Policies.GetBlacklistPolicy();
            Assert.Equal(new[] { "bad.org" }, black.Websites);
            Assert.Equal(UserEntityType.IPAddress, black.Users.Single().EntityType);
        }

        [Fact]
        public void QuarantinedItemsAreCountedGroupedApprovedAndDeleted()
        {
            // The "s" format gives sortable ISO-style timestamps.
            string now = DateTime.Now.ToString("s"), later = DateTime.Now.AddDays(1).ToString("s");
            // Three rows. The one with 109 gets now as its last timestamp and the others get a day
            // later, so by the count below only two remain.
            foreach (var row in new[] { new object[] { "http://dl.example.org/a.exe", "a.exe", "10.0.0.5", "", 111 }, new object[] { "http://x.com/b.zip", "b.zip", "10.0.0.6", "carol", 110 }, new object[] { "http://old.com/c", "c", "10.0.0.6", "carol", 109 } })
            {
                // The fixed 'virus' sits between the row's five values and the two timestamps.
                Sql("quarantine.db", "insert into quarantine values (@p0,@p1,@p2,@p3,@p4,'virus',@p5,@p6)", row.Concat(new object[] { now, (int)row[4] == 109 ? now : later }).ToArray());
            }

            Assert.Equal(2, f.Quarantine.GetQuarantineItemsCount(null));
            // The first row has an empty user name, and filtering on its IP address finds it.
            var ipItem = f.Quarantine.GetQuarantineItems(new ColumnFilter { UserName = "10.0.0.5" }, null, null).Single();
            Assert.Equal(PolicyType.Download, ipItem.PolicyType);
            // Grouped by user, carol has one security item left, since her 109 row no longer
            // counts.
            var carol = f.Quarantine.GetFilterItems(null, null, null, FilterGroupByColumn.UserName).Single(g => g.Name == "carol");
            Assert.Equal(1, carol.Security);

            // Approving whitelists the item's host for its IP address as a wildcard on the last
            // two labels: the host dl.example.org becomes *.example.org. It also drops the count
            // from 2 to 1.
            Assert.True(f.Quarantine.ApproveQuarantineItems(new List<int> { ipItem.ID }, DateTime.Now.AddHours(2)));
            var grant = f.Policies.GetWhitelistPolicy().TemporaryData.Single(t => t.User.Value == "10.0.0.5");
            Assert.Equal("*.example.org", grant.Data.URL);
            Assert.Equal(UserEntityType.IPAddress, grant.User.EntityType);
            Assert.Equal(1, f.Quarantine.GetQuarantineItemsCount(null));
            Assert.True(f.Quarantine.DeleteAllQuarantineItems());
            Assert.Equal(0, f.Quarantine.GetQuarantineItemsCount(null));
        }

        /// <summary>
        /// Builds a report with a daily schedule, so the index entry reads back as Daily.
        /// </summary>
        private static ReportData Report(string id, bool cloned)
        {
            return new ReportData
            {
                reportId = id, reportTitle = "Title " + id, IsCloned = cloned, ReporterDataFilter = new ReporterDataFilter(),
                ScheduledSettings = new ScheduledSettings { enabled = true, DailyTrigger = new DailyTrigger { RunAt = DateTime.Now, DaysInterval = 1 } }
            };
        }

        [Fact]
        public void ReportsAreIndexedWithTheirSettingsAndOnlyClonesAreRemoved()
        {
            Assert.True(f.Reports.AddReport(Report("plain", false), false));
            Assert.True(f.Reports.AddReport(Report("clone", true), false));
            // A second report with an existing id is refused.
            Assert.False(f.Reports.AddReport(Report("clone", true), false));

            var entry = ConfigFixture.Fresh<IReportSettings>().GetReportEntries().Single(e => e.reportId == "plain");
            Assert.Equal("Title plain", entry.reportTitle);
            Assert.Equal(ScheduledRunType.Daily, entry.ScheduledRunType);
            Assert.True(f.Reports.SetFavorite("plain", true));
            Assert.True(f.Reports.GetReportEntries().Single(e => e.reportId == "plain").IsFavorite);

            // Only cloned reports can be removed, and removing one deletes its Report_<id>.xml
            // file.
            Assert.False(f.Reports.RemoveReport("plain"));
            Assert.True(f.Reports.RemoveReport("clone"));
            Assert.False(File.Exists(Path.Combine(f.Data, "Report_clone.xml")));
        }

        [Fact]
        public void ReportHistoryKeepsTheNewestHundredGeneratedFiles()
        {
            // All items point at one real file, except the last, which names a file that does not
            // exist.
            string file = Path.Combine(f.Data, "generated.pdf");
            File.WriteAllText(file, "report");
            var start = new DateTime(2020, 1, 1);
            // Items for days 0 to 104, plus one at day 200 below. The day 200 item is dropped
            // because its file is missing. Of the other 105, the five oldest (days 0 to 4) go,
            // leaving 100 from day 104 down to day 5, newest first.
            for (int i = 0; i < 105; i++)
            {
                f.History.AddReportHistoryItem("history", new HistoryItem { GenerationDate = start.AddDays(i), FilePath = file });
            }
            f.History.AddReportHistoryItem("history", new HistoryItem { GenerationDate = start.AddDays(200), FilePath = file + ".gone" });

            var items = ConfigFixture.Fresh<IReportsHistory>().GetReportHistory("history").GeneratedReports;
            Assert.Equal(100, items.Count);
            Assert.Equal(start.AddDays(104), items.First().GenerationDate);
            Assert.Equal(start.AddDays(5), items.Last().GenerationDate);
        }

        [Fact]
        public void AlertsAndMailServerSettingsAreStored()
        {
            // Each alert gets an empty content type list.
            Func<string, ActionAlertSettings> newAlert = name => new ActionAlertSettings { Name = name, ContentTypes = new List<ContentType>() };
            var alert = newAlert("first");
            // Saved as "Uncategorized sites" and read back as "Unavailable".
            alert.Categories = new List<string> { "Uncategorized sites" };
            Assert.True(f.Alerts.AddActionAlert(alert));
            Assert.True(f.Alerts.AddActionAlert(newAlert("second")));
            alert.Name = "renamed";
            Assert.True(f.Alerts.UpdateActionAlert(alert));
            // The two alerts got consecutive ids, so this removes the second one.
            Assert.True(f.Alerts.RemoveActionAlert(alert.Id + 1));

            var fresh = ConfigFixture.Fresh<IActionAlertsSettings>();
            var stored = fresh.GetActionAlertsSettings().Single();
            Assert.Equal("renamed", stored.Name);
            Assert.Equal(new[] { "Unavailable" }, stored.Categories);
            var third = newAlert("third");
            fresh.AddActionAlert(third);
            // The removed id is not reused, so the third alert gets the id after it.
            Assert.Equal(alert.Id + 2, third.Id);

            var mail = new NotificationsSettingsData { Name = "smtp.org", Port = 587, Password = "secret", RecipientsEmails = new[] { "a@example.org" } };
            Assert.True(f.Notifications.SetNotificationsSettings(mail));
            // Saving with this exact string keeps the password stored earlier, while the
            // recipients are still replaced.
            mail.Password = "<DummyPassword>";
            mail.RecipientsEmails = new[] { "c@example.org" };
            f.Notifications.SetNotificationsSettings(mail);
            var read = f.General.GetAlertingSettings();
            Assert.Equal("smtp.org", read.Name);
            Assert.Equal("<DummyPassword>", read.Password);
            Assert.Equal(new[] { "c@example.org" }, read.RecipientsEmails);
            // The stored password is only available through this separate call; the settings read
            // above show the string instead.
            Assert.Equal("secret", f.General.GetAlertingServerPassword());
        }

        [Fact]
        public void FileTypesComeFromTheCatalogueAndCategoriesTakeTheirNamesFromTheDatabase()
        {
            // The catalogue has IDs 1 to 9 in order.
            Assert.Equal(Enumerable.Range(1, 9), f.FileTypes.ListAvailableFileTypes().Select(t => t.ID));
            var categories = f.Policies.GetScanningFileCategories().ToList();
            // Five categories; the first type of the first category is EXE.
            Assert.Equal(5, categories.Count);
            var exe = categories.First().FileTypes.First();
            Assert.Equal("EXE", exe.Name);
            Assert.Equal("application/x-msdownload", exe.ContentType);
        }

        [Fact]
        public void ProxySettingsAreStoredAndTheChainedProxyPasswordNeverGoesOut()
        {
            var chained = new ChainedProxyData { Enabled = true, Name = "upstream.org", Port = 3128, UseAlternativeCredentials = true, Username = "proxyuser", Password = "pw" };
            var settings = new ProxySettingsData
            {
                Interface = "10.0.0.2", Port = 8080, AuthenticationEnabled = true, AuthenticationType = ProxyAuthenticationType.Integrated,
                IPsThatWillNotBeAuthenticated = new[] { "10.0.0.3" }, ChainedProxyData = chained
            };
            Assert.True(f.Proxy.SetProxySettings(settings));
            string stored = f.Proxy.GetChainedProxyPassword();
            // The stored password must not be the plain text that was set.
            Assert.False(string.IsNullOrEmpty(stored) || stored == "pw");
            chained.Password = "<DummyPassword>";
            // Saving again with this string keeps the stored password, so the value read through a
            // fresh part is unchanged.
            f.Proxy.SetProxySettings(settings);

            var proxy = ConfigFixture.Fresh<IProxySettings>();
            var read = proxy.GetProxySettings();
            Assert.Equal("10.0.0.2", read.Interface);
            // A specific interface was set, so the read reports that it does not listen on all
            // interfaces.
            Assert.False(read.ListenToAllInterfaces);
            Assert.Equal(ProxyAuthenticationType.Integrated, read.AuthenticationType);
            Assert.True(read.ChainedProxyData.UseAlternativeCredentials);
            Assert.Equal("<DummyPassword>", read.ChainedProxyData.Password);
            Assert.Equal(stored, proxy.GetChainedProxyPassword());
        }

        [Fact]
        public void RemoteRulesStartFromTheDefaultRuleAndAgentPoliciesBumpTheVersion()
        {
            // A reset folder has exactly one rule, the default one.
            var rules = f.RemoteRules.Load().ToList();
            Assert.Equal(RuleBehavior.Default, rules.Single().RuleInfo.Behavior);
            rules.Insert(0, new RemoteRule { RuleInfo = new RuleInfo { Id = Guid.NewGuid(), Name = "block", Priority = 1, IsEnabled = true }, Action = FinalAction.Block });
            f.RemoteRules.Store(rules);
            // A fresh part reads the new rule first and the default after it.
            Assert.Equal(new[] { "block", rules[1].RuleInfo.Name }, ConfigFixture.Fresh<AgentRulesStore>("Remote Policies").Load().Select(r => r.RuleInfo.Name));

            // Each Store raises the version by exactly one and rewrites the file content.
            long version = f.AgentPolicies.GetRawData().Version;
            f.AgentPolicies.Store(new AgentPolicies { Policies = new List<AgentPolicy>() });
            var raw = f.AgentPolicies.GetRawData();
            Assert.Equal(version + 1, raw.Version);
            Assert.NotEmpty(raw.FileContent);
        }

        [Fact]
        public void RelayStatusComesFromATcpConnectionToTheRelay()
        {
            var relay = ConfigFixture.Fresh<IRelaySettingsManager>();
            // Port 0 gets a free port. The status must be readable while the listener accepts
            // connections.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var settings = new RelaySettings { RelayName = "localhost", RelayPort = ((IPEndPoint)listener.LocalEndpoint).Port, RelayIsEnabled = true };
            relay.SetRelaySettings(settings);
            Assert.NotNull(ConfigFixture.Fresh<IRelaySettingsManager>().GetRelayStatus());
            listener.Stop();
            // Once the listener is stopped, the connection fails and the check throws
            // SocketException.
            Assert.Throws<SocketException>(() => relay.CheckConnectivity(settings));
        }

        [Fact]
        public void StartUpTaskAlertsListOnlyTheOnesNotDismissed()
        {
            // Builds one alert element whose id, name and link come from the given id; none starts
            // dismissed.
            Func<string, string> alert = id => string.Format("<TaskAlert><id>{0}</id><alertName>{0}</alertName><link>/{0}</link><helpMessage /><priority>1</priority><isDismissed>false</isDismissed></TaskAlert>", id);
            File.WriteAllText(Path.Combine(f.Data, "startuptasksalerts.xml"), "<TaskAlerts><TaskAlertList>" + alert("database") + alert("licence") + "</TaskAlertList></TaskAlerts>");
            // Dismissing through one fresh part and listing through another shows that the
            // dismissal was saved.
            ConfigFixture.Fresh<IStartUpTaskAlertSettings>().DisableStartupTaskAlert("database");
            Assert.Equal(new[] { "licence" }, ConfigFixture.Fresh<IStartUpTaskAlertSettings>().GetStartUpTaskAlertList().Select(a => a.id));
        }
    }
}
