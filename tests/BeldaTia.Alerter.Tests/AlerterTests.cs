/*
 * Runs the alerting parts against real helper processes and reads back what they send. The shell
 * scripts reset the run folder and start the directory, the SMTP server and the filter engine.
 * CatalogManager then composes the parts, and each mail is read from the SMTP server's folder on
 * disk. xUnit creates AlerterFixture once and shares it across all AlerterTests, so rules, alerts,
 * counters and mails pile up between tests, and MailsWith filters by text so that one test's
 * assertions ignore the others' mail. SeatsFigures answers the licence and user-count calls, and
 * its static MonitoredUsers is set by a test just before each seats check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using Xunit;

namespace BeldaTia.Alerter.Tests
{
    /// <summary>
    /// The licence and the live figures that the seats check reads (018 and 014 export the real
    /// ones): a licence of 2 users and as many monitored users as MonitoredUsers says.
    /// </summary>
    public class SeatsFigures : RealProxy
    {
        /// <summary>
        /// Static, so every proxy created by JustInTime reads the same value on each
        /// GetMonitoredUsers call; a test changes it between checks to move the live count.
        /// </summary>
        public static long MonitoredUsers;
        private readonly Type type;

        /// <summary>
        /// The public parameterless constructor builds a proxy over LicensingController, and the
        /// Licensing export hands that proxy out.
        /// </summary>
        public SeatsFigures() : this(typeof(LicensingController)) { }
        private SeatsFigures(Type type) : base(type) { this.type = type; }

        /// <summary>
        /// Every read returns this instance's transparent proxy, so any call on the exported
        /// LicensingController is routed to Invoke.
        /// </summary>
        [Export(typeof(LicensingController))]
        public LicensingController Licensing { get { return (LicensingController)GetTransparentProxy(); } }

        /// <summary>
        /// Each read builds a new proxy over IJustInTimeDataProvider. It shares nothing with the
        /// licensing proxy except the static count.
        /// </summary>
        [Export(typeof(IJustInTimeDataProvider))]
        public IJustInTimeDataProvider JustInTime { get { return (IJustInTimeDataProvider)new SeatsFigures(typeof(IJustInTimeDataProvider)).GetTransparentProxy(); } }

        /// <summary>
        /// Dispatches on the method name alone. The licensing-information getter yields a limit of
        /// 2 users, GetMonitoredUsers yields the current static count, and any other call returns
        /// null.
        /// </summary>
        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            object result = null;
            if (call.MethodName == "get_LincensingInformation")
                result = new LicensingInformation { Limitations = new LicensingLimitations { UsersCount = 2 } };
            else if (call.MethodName == "GetMonitoredUsers")
                result = MonitoredUsers;
            // The message carries no out arguments and reuses the call's context, so the caller
            // sees result as the member's return value.
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }

    /// <summary>
    /// Lays the installer's part in the run folder (the parent of MONO_REGISTRY_PATH), starts the
    /// SMTP server and filter engine stand-ins and the directory there, creates the statistics database and composes
    /// the parts through CatalogManager as the service does.
    /// </summary>
    public class AlerterFixture : IDisposable
    {
        /// <summary>
        /// The parent directory of the MONO_REGISTRY_PATH file. Every script receives it, and the
        /// mail folder lives under it.
        /// </summary>
        public readonly string Run = Path.GetDirectoryName(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));
        /// <summary>
        /// Three levels up from the test assembly's folder; script paths are resolved against it.
        /// </summary>
        private readonly string repo = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(AlerterFixture).Assembly.Location), "..", "..", ".."));

        /// <summary>
        /// These stay null until ComposeParts in the constructor fills them, and MEF fails
        /// composition if any single import finds no matching export.
        /// </summary>
        [Import] public IAlerter Alerter { get; set; }
        [Import] public ILicensedSeatsAlerter SeatsAlerter { get; set; }
        [Import] public IAlertingServiceDataManager DataManager { get; set; }
        [Import] public IActionAlertsSettings AlertRules { get; set; }
        [Import] public INotificationsSettings Notifications { get; set; }
        [Import] public IGeneralSettings Settings { get; set; }
        [Import] public IDataLayer DataLayer { get; set; }
        [Import] public INotificationCenterController NotificationCenter { get; set; }
        [Import] public IFilterRulesSettings Rules { get; set; }
        /// <summary>
        /// ImportMany gathers every exported module and processor; the tests pick AlertingService
        /// and LicensedSeatsMonitor out of these lists.
        /// </summary>
        [ImportMany] public IEnumerable<IServiceModule> Modules { get; set; }
        [ImportMany] public IEnumerable<IMessageProcessor> Processors { get; set; }

        public AlerterFixture()
        {
            // The reset must exit with 0, while the directory script's exit code is deliberately
            // not checked.
            Assert.Equal(0, Bash("setup/setup.sh", "--reset {0}"));
            // Another run's directory, when it holds the port, has the same entries.
            Bash("setup/ldap.sh", "{0} start");
            Assert.Equal(0, Bash("stubs/SmtpServer/smtp-server.sh", "{0} start"));
            Assert.Equal(0, Bash("stubs/FilterEngine/filter-engine.sh", "{0} start"));
            // The steps after this line use DataLayer, Settings, Notifications and Alerter, so
            // they have to come after composition.
            CatalogManager.Instance.ComposeParts(this);
            // Creates the statistics schema that GetAlerts reads in the tests.
            Assert.True(DataLayer.CreateDatabaseSchema(Settings.GetDatabaseSettings()));
            var mail = Settings.GetAlertingSettings();
            // Every admin mail from the rules and the seats check goes to this single recipient,
            // which the tests then assert on.
            mail.RecipientsEmails = new[] { "admins@corp.example" };
            Notifications.SetNotificationsSettings(mail);
            ((IServiceModule)Alerter).Start();
        }

        /// <summary>
        /// {0} in arguments becomes the quoted run folder, so "{0} start" runs the script with the
        /// run folder followed by start. The method waits for the script to exit and returns its
        /// exit code, and the caller decides whether to assert on it.
        /// </summary>
        private int Bash(string script, string arguments)
        {
            var process = Process.Start(new ProcessStartInfo("bash", string.Format("\"{0}/{1}\" {2}", repo, script, string.Format(arguments, "\"" + Run + "\""))) { UseShellExecute = false });
            process.WaitForExit();
            return process.ExitCode;
        }

        /// <summary>The mails the SMTP server received: recipient, subject, body.</summary>
        public List<Tuple<string, string, string>> Mails(int atLeast = 0)
        {
            // The SMTP server writes each received mail as one file in this folder.
            var folder = Path.Combine(Run, "mail", "new");
            // Polls up to 100 times at 100 ms, about 10 s, until at least atLeast files exist.
            // With the default of 0 it returns at once, and after a timeout it reads whatever
            // files are there.
            for (int i = 0; i < 100 && Directory.GetFiles(folder).Length < atLeast; i++)
            {
                Thread.Sleep(100);
            }
            return Directory.GetFiles(folder).Select(File.ReadAllText).Select(text =>
            {
                // Headers and body split at the first blank line; a mail with no blank line gets
                // an empty body.
                var parts = text.Split(new[] { "\n\n" }, 2, StringSplitOptions.None);
                // Each header line splits at its first ": ", and lines without one are dropped.
                // The lookup keeps repeated headers and First takes the first of them, so a mail
                // lacking X-RcptTo or Subject makes First throw.
                var headers = parts[0].Split('\n').Select(l => l.Split(new[] { ": " }, 2, StringSplitOptions.None)).Where(h => h.Length == 2).ToLookup(h => h[0], h => h[1].Trim());
                return Tuple.Create(headers["X-RcptTo"].First(), headers["Subject"].First(), parts.Length > 1 ? parts[1] : "");
            }).ToList();
        }

        /// <summary>
        /// Runs once after the last test. It stops the alerter and then the helper scripts, and
        /// ignores their exit codes.
        /// </summary>
        public void Dispose()
        {
            ((IServiceModule)Alerter).Stop();
            Bash("stubs/SmtpServer/smtp-server.sh", "{0} stop");
            Bash("stubs/FilterEngine/filter-engine.sh", "{0} stop");
            Bash("setup/ldap.sh", "{0} stop");
        }
    }

    /// <summary>
    /// All tests share one fixture, so each test gives its rules its own ids (101, 102 and 201).
    /// </summary>
    public class AlerterTests : IClassFixture<AlerterFixture>
    {
        private readonly AlerterFixture f;

        public AlerterTests(AlerterFixture fixture)
        {
            f = fixture;
        }

        /// <summary>
        /// Polls up to 50 times at 100 ms for mails whose subject or body contains text. When
        /// atLeast is positive it returns as soon as that many have arrived. When atLeast is 0 it
        /// waits until the 21st try, about 2 s, so that late mails are counted before an Empty or
        /// Single check. With atLeast 2 and only one mail arriving, it spends about 5 s and returns
        /// that one mail.
        /// </summary>
        private List<Tuple<string, string, string>> MailsWith(string text, int atLeast = 0)
        {
            for (int i = 0; i < 50; i++)
            {
                var mails = f.Mails().Where(m => m.Item2.Contains(text) || m.Item3.Contains(text)).ToList();
                if (mails.Count >= atLeast && (atLeast > 0 || i == 20))
                {
                    return mails;
                }
                Thread.Sleep(100);
            }
            return f.Mails().Where(m => m.Item2.Contains(text) || m.Item3.Contains(text)).ToList();
        }

        /// <summary>
        /// Builds a web-filtering block of the given user and category with a fixed address and
        /// sizes; the category rules count these messages.
        /// </summary>
        private static RequestMessage Blocked(string user, string category)
        {
            return new RequestMessage
            {
                Type = MessageType.Block, Timestamp = DateTime.Now, Username = user, ComputerIP = "10.0.0.10",
                Category = category, MIMEType = "text/html", RealType = "html", BytesIn = 100, BytesOut = 10,
                Policy = new PolicyInfo { Name = "Work", BasicPolicyType = BasicPolicyType.WebFiltering }
            };
        }

        /// <summary>
        /// Adds an enabled weekly blocked-category rule that mails the admin recipient. Its admin
        /// and user texts are built from the name so that MailsWith can find each mail, and the
        /// store must accept the rule.
        /// </summary>
        private void AddRule(int id, string name, AlertMonitoringType monitoring, string category, long count, bool alertUser = false)
        {
            Assert.True(f.AlertRules.AddActionAlert(new ActionAlertSettings
            {
                Id = id, Name = name, Enabled = true, MonitoringType = monitoring, TimeIntervalType = TimeIntervalType.Weekly,
                AlertType = ActionAlertType.BlockedCategoriesAlertSettings, Categories = new List<string> { category }, BlockedCount = count,
                AlertEmailAddresses = new List<string> { "admins@corp.example" }, AlertMessage = name + " admin text",
                AlertUser = alertUser, AlertUserMessage = name + " user text", ExcludedUsers = new List<UserEntity>(),
                ContentTypes = new List<ContentType>(), Bandwidth = new AlertBandwidth()
            }));
        }

        /// <summary>
        /// SendEmailMessage queues a mail for two recipients, while TestSMPTSettings sends at once
        /// and reports success.
        /// </summary>
        [Fact]
        public void QueuedAndTestMailsReachTheServerAndAWrongServerFailsTheTest()
        {
            f.Alerter.SendEmailMessage(new EmailMessage { Subject = "Queued", Body = "queued body", ToEmailAddresses = new[] { "a@corp.example", "b@corp.example" } });
            var settings = f.Settings.GetAlertingSettings();
            Assert.True(f.Alerter.TestSMPTSettings(new EmailMessage { Subject = "Test", Body = "test body", ToEmailAddresses = new[] { "c@corp.example" } }, settings));

            // The SMTP server writes one file per recipient, so the queued mail for two recipients
            // shows up as two mails.
            Assert.Equal(new[] { "c@corp.example" }, MailsWith("test body", 1).Select(m => m.Item1));
            Assert.Equal(new[] { "a@corp.example", "b@corp.example" }, MailsWith("queued body", 2).Select(m => m.Item1).OrderBy(r => r));

            // Port 2526 on the same settings must make the test send return false.
            settings.Port = 2526;
            Assert.False(f.Alerter.TestSMPTSettings(new EmailMessage { Subject = "Test", Body = "nowhere", ToEmailAddresses = new[] { "c@corp.example" } }, settings));
        }

        [Fact]
        public void RulesPastTheirThresholdMailOncePerWindowAndWriteAnAlert()
        {
            // With a threshold of 2 for all users and 3 per user, three blocks of one user in
            // Gambling cross the first rule on the second hit and the second rule on the third.
            // The blocked News message matches neither rule.
            AddRule(101, "All gambling", AlertMonitoringType.AllUsers, "Gambling", 2);
            AddRule(102, "Alice gambling", AlertMonitoringType.PerUser, "Gambling", 3, alertUser: true);
            // Exactly one AlertingService is composed, and it is the same object as the only
            // message processor.
            var service = f.Modules.OfType<AlertingService>().Single();
            Assert.Same(service, f.Processors.Single());
            service.Start();
            // Lower bound for the triggered time. The 1 s margin at the check below covers a time
            // printed without fractions of a second.
            var before = DateTime.Now;
            for (int i = 0; i < 3; i++)
            {
                service.ProcessMessage(Blocked("alice", "Gambling"));
            }
            service.ProcessMessage(Blocked("bob", "News"));

            Assert.Equal(new[] { "admins@corp.example" }, MailsWith("All gambling admin text", 1).Select(m => m.Item1));
            var perUser = MailsWith("Alice gambling", 2);
            // The per-user rule mails both the admin recipient and the user, because alertUser is
            // set.
            Assert.Equal(new[] { "admins@corp.example", "alice@corp.example" }, perUser.Select(m => m.Item1).OrderBy(r => r));
            var mail = perUser.Single(m => m.Item1 == "alice@corp.example");
            Assert.Contains("Alice gambling user text", mail.Item3);
            // The mail shows the rule, the user, its categories and the configured count with the hits.
            Assert.Contains("Alice gambling", mail.Item2);
            Assert.Contains("Alert name: Alice gambling", mail.Item3);
            Assert.Contains("Username: alice", mail.Item3);
            Assert.Contains("Categories: Gambling", mail.Item3);
            Assert.Contains("Blocked count: 3 (3)", mail.Item3);
            var triggered = mail.Item3.Split('\n').Select(l => l.Trim()).Single(l => l.StartsWith("Triggered time: ")).Substring("Triggered time: ".Length);
            Assert.InRange(DateTime.Parse(triggered), before.AddSeconds(-1), DateTime.Now);
            // The all-users rule must still have mailed only once after its count went from 2 to
            // 3, which MailsWith checks after waiting about 2 s.
            service.Stop();
            Assert.Single(MailsWith("All gambling admin text"));

            // Today's alerts, first 100 records: one per triggered rule, and the per-user alert
            // carries the user name.
            var alerts = f.DataLayer.GetAlerts(new DateRange { Start = DateTime.Today, End = DateTime.Today }, new PageInfo { StartRecord = 0, RecordCount = 100 }).ToList();
            Assert.Equal(new[] { "Alice gambling", "All gambling" }, alerts.Select(a => a.Name).OrderBy(n => n));
            Assert.Equal("alice", alerts.Single(a => a.Name == "Alice gambling").User);
        }

        [Fact]
        public void CountersSavedOnStopCountOnAfterTheNextStart()
        {
            // Threshold 3: two hits before the restart and one after it.
            AddRule(201, "Games twice", AlertMonitoringType.AllUsers, "Games", 3);
            // A new service over the composed data manager, separate from the composed
            // AlertingService.
            var service = new AlertingService(f.DataManager);
            service.Start();
            service.ProcessMessage(Blocked("carol", "Games"));
            service.ProcessMessage(Blocked("carol", "Games"));
            // Stop drops what the worker has not taken yet.
            Thread.Sleep(1000);
            // Stop saves the counters to AlertingServiceData.bin under the run folder's
            // Data/Alerting.
            service.Stop();
            Assert.Empty(MailsWith("Games twice"));
            Assert.True(File.Exists(Path.Combine(f.Run, "Data", "Alerting", "AlertingServiceData.bin")));

            // The restarted service loads the saved count of 2, so a single further hit reaches 3
            // and sends one mail.
            var restarted = new AlertingService(f.DataManager);
            restarted.Start();
            restarted.ProcessMessage(Blocked("carol", "Games"));
            Assert.Single(MailsWith("Games twice", 1));
            restarted.Stop();
        }

        [Fact]
        public void TheSeatsCheckMailsTheAdminsOnlyWhenUsersExceedTheLicence()
        {
            // Exactly one composed module is the seats monitor.
            Assert.Single(f.Modules.OfType<LicensedSeatsMonitor>());
            SeatsFigures.MonitoredUsers = 2;
            // With 2 monitored users and 2 licensed seats nothing is sent, which the Single below
            // confirms.
            f.SeatsAlerter.OnUsedLicensesCheck();
            // 5 users against 2 seats gives the 3 over that the mail reports.
            SeatsFigures.MonitoredUsers = 5;
            f.SeatsAlerter.OnUsedLicensesCheck();

            var mail = MailsWith("Licensed seats exceeded", 1).Single();
            Assert.Equal("admins@corp.example", mail.Item1);
            Assert.Contains("3 users over the 2 licensed seats", mail.Item3);
        }

        private AlertLogData Request(string user, string site)
        {
            // An access-request alert whose Details carry the user in literal braces, made by
            // doubling them in the format, followed by the quoted site. The requester's mail
            // address is derived from the user name.
            return new AlertLogData
            {
                Name = "Access request", AlertType = ActionAlertType.Unknown, TriggerDate = DateTime.Now, User = user,
                NotificationMessage = user + " asks for " + site, EmailAddress = user + "@corp.example",
                Details = string.Format("{{user={0}}} requested access to website \"{1}\"", user, site)
            };
        }

        [Fact]
        public void AllowAddsATemporaryRuleAndApprovesDenyRemovesAndBothMailTheRequester()
        {
            var all = new PageInfo { StartRecord = 0, RecordCount = int.MaxValue };
            // Counts every alert and adds 1. The test expects its three alerts to receive ids
            // first, first + 1 and first + 2, in order.
            long first = f.DataLayer.GetAlerts(new AlertsFilter(), all, null).Count() + 1;
            f.DataLayer.AddAlert(Request("alice", "http://www.games.com/play"));
            f.DataLayer.AddAlert(Request("bob", "http://www.news.com/"));
            f.DataLayer.AddAlert(Request("zed", "http://www.shop.com/"));
            Func<long, List<AlertLogData>> alert = id => f.DataLayer.GetAlerts(new AlertsFilter { AlertIDs = new List<long> { id } }, all, null).ToList();
            var expires = DateTime.Now.AddHours(2);

            // Approves the first and third requests; the call returns the requests it could not
            // allow as (id, user) pairs.
            var failed = f.NotificationCenter.AllowTemporaryAccess(new NotificationsCenterData { ExpiresAt = expires,
                AccessApprovalAlerts = new List<AccessApprovalAlertData> { new AccessApprovalAlertData { AlertID = first }, new AccessApprovalAlertData { AlertID = first + 2 } } });
            // The third request is expected to fail, and it stays unapproved.
            Assert.Equal(new[] { Tuple.Create(first + 2, "zed") }, failed);
            Assert.True(alert(first).Single().IsApproved);
            Assert.False(alert(first + 2).Single().IsApproved);
            // An allowed request adds a temporary-allow filter rule named after the user.
            var rule = f.Rules.GetRulesInfo().Single(r => r.Name == "Temporary access for alice");
            Assert.Equal(RuleBehavior.TemporaryAllow, rule.Behavior);
            var approved = MailsWith("Allowed access request", 1).Single();
            Assert.Equal("alice@corp.example", approved.Item1);
            // The mail names the host without its www prefix or path.
            Assert.Contains("{ games.com }", approved.Item3);

            f.NotificationCenter.DenyTemporaryAccess(new NotificationsCenterData { ExpiresAt = expires,
                AccessApprovalAlerts = new List<AccessApprovalAlertData> { new AccessApprovalAlertData { AlertID = first + 1 } } });
            // Denying deletes the alert itself and mails the requester.
            Assert.Empty(alert(first + 1));
            var denied = MailsWith("Denied access request", 1).Single();
            Assert.Equal("bob@corp.example", denied.Item1);
            Assert.Contains("{ news.com } was denied", denied.Item3);
        }
    }
}
