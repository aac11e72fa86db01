/*
 * These are integration tests of report generation over a statistics database that the fixture
 * fills with four requests of today, starting from nine o'clock. Three of the requests are by one
 * user (two to one site, one to another) and one is by a second user. The fixture resets the
 * installation, composes the parts, creates the schema, inserts the requests and starts an
 * aiosmtpd process on a free loopback port. It points the alerting settings at that port and
 * starts the scheduler, alerter and reporter in that order. One test schedules a report two
 * seconds ahead with four distributions and waits for the history, files and mails; the other asks
 * for on-demand tables and parameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using Xunit;

namespace BeldaTia.Reporter.Tests
{
    /// <summary>
    /// Lays the installer's part in the run folder of this test run (the parent of
    /// MONO_REGISTRY_PATH), fills the statistics database through the DAL with the requests of
    /// today, points the alerting settings at an SMTP server (Debian's aiosmtpd, on a free port,
    /// keeping each message in a mailbox folder) and starts the scheduler, the alerter and the
    /// reporter as MEF composes them.
    /// </summary>
    public class ReporterFixture : IDisposable
    {
        [Import]
        public IReporter Reporter { get; set; }

        [Import]
        public IReportSettings Reports { get; set; }

        [Import]
        public IReportsHistory History { get; set; }

        [Import]
        public IDataLayer DataLayer { get; set; }

        [Import]
        public IDataReceiver DataReceiver { get; set; }

        [Import]
        public IGeneralSettings Settings { get; set; }

        [Import]
        public IScheduler Scheduler { get; set; }

        [Import]
        public IAlerter Alerter { get; set; }

        public readonly string Run;
        public readonly string Mailbox;
        private readonly Process smtp;

        public ReporterFixture()
        {
            string bin = Path.GetDirectoryName(typeof(ReporterFixture).Assembly.Location);
            string repo = Path.GetFullPath(Path.Combine(bin, "..", "..", ".."));
            Run = Path.GetDirectoryName(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));
            var setup = Process.Start(new ProcessStartInfo("bash", string.Format("\"{0}/setup/setup.sh\" --reset \"{1}\"", repo, Run)) { UseShellExecute = false });
            setup.WaitForExit();
            Assert.Equal(0, setup.ExitCode);

            // Composition comes before any use of the imports, and the settings it yields give the
            // database settings next.
            CatalogManager.Instance.ComposeParts(this);

            DatabaseSettings settings = Settings.GetDatabaseSettings();
            // The schema must exist before the requests are inserted.
            Assert.True(DataLayer.CreateDatabaseSchema(settings));
            DateTime nine = DateTime.Today.AddHours(9);
            Assert.True(DataReceiver.AddRequestMessages(new[]
            {
                Request(nine, "alice", "www.news.com"),
                Request(nine.AddMinutes(5), "alice", "www.news.com"),
                Request(nine.AddMinutes(10), "alice", "shop.example.com"),
                Request(nine.AddMinutes(1), "bob", "www.news.com")
            }));

            // Binding to port 0 lets the system pick a free port; the listener is stopped at once
            // so that the mail server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Mailbox = Path.Combine(Run, "mailbox");
            // The mail server keeps each message it receives in the mailbox folder; the test reads
            // them from its "new" subfolder.
            smtp = Process.Start(new ProcessStartInfo("/usr/bin/python3", string.Format("-m aiosmtpd -n -l 127.0.0.1:{0} -c aiosmtpd.handlers.Mailbox \"{1}\"", port, Mailbox)) { UseShellExecute = false });
            // The alerting settings point at the local mail server's port, with empty credentials
            // and no recipients.
            Assert.True(Settings.SetAlertingSettings(new NotificationsSettingsData { Name = "127.0.0.1", Port = port, FromEmailAddress = "webmonitor@example.com", Username = "", Password = "", RecipientsEmails = new string[0] }));

            ((IServiceModule)Scheduler).Start();
            ((IServiceModule)Alerter).Start();
            ((IServiceModule)Reporter).Start();
        }

        private static RequestMessage Request(DateTime start, string user, string site)
        {
            // Each request lasts two minutes and takes its computer address from the user.
            return new RequestMessage
            {
                Type = MessageType.RequestLog, Timestamp = start, Start = start, End = start.AddMinutes(2), Username = user,
                ComputerIP = user == "alice" ? "10.0.0.10" : "10.0.0.11", Site = site, Domain = site.Substring(site.IndexOf('.') + 1),
                Category = "News and Media", MIMEType = "text/html", RealType = "html", URLPath = "/", BytesIn = 1000, BytesOut = 100
            };
        }

        /// <summary>
        /// A report of today on the given template, saved through the report settings.
        /// </summary>
        public ReportData SaveReport(string id, string templateId, ScheduledSettings schedule)
        {
            // The report covers today only, includes every action and excludes nothing; a null
            // schedule becomes a default ScheduledSettings.
            var report = new ReportData
            {
                reportId = id, reportTitle = "Report " + id, templateId = templateId,
                ReporterDataFilter = new ReporterDataFilter
                {
                    DateRangeType = DateRangeType.CustomRange, DateRange = new DateRange { Start = DateTime.Today, End = DateTime.Today },
                    Include = new ReporterBasicDataFilter { Action = ActionType.All }, Exclude = new ReporterBasicDataFilter()
                },
                ScheduledSettings = schedule ?? new ScheduledSettings()
            };
            Assert.True(Reports.AddReport(report, false));
            return report;
        }

        /// <summary>
        /// Polls up to 120 times, 500 ms apart, which is about a minute, then asserts the condition
        /// so that a timeout fails the test.
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 120 && !condition(); i++)
            {
                Thread.Sleep(500);
            }
            Assert.True(condition());
        }

        public void Dispose()
        {
            ((IServiceModule)Scheduler).Stop();
            ((IServiceModule)Alerter).Stop();
            // The mail process is killed and awaited once the scheduler and alerter have stopped.
            smtp.Kill();
            smtp.WaitForExit();
        }
    }

    public class ReporterTests : IClassFixture<ReporterFixture>
    {
        private readonly ReporterFixture fixture;

        public ReporterTests(ReporterFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void AScheduledReportIsRenderedSavedRecordedMailedAndSwitchedOff()
        {
            string export = Path.Combine(fixture.Run, "exported");
            Directory.CreateDirectory(export);
            var formats = new[] { ReportRenderFormat.PDF, ReportRenderFormat.Excel, ReportRenderFormat.Word, ReportRenderFormat.Image };
            fixture.SaveReport("users", "TopUsers", new ScheduledSettings
            {
                enabled = true,
                Trigger = new Trigger { RunAt = DateTime.Now.AddSeconds(2) },
                ScheduleReportDistributions = formats.Select(f => new ScheduleReportDistribution
                {
                    enabled = true, SchedulerFormat = f, exportPath = export, emailRecepients = new[] { "admin@example.com" }
                }).ToList()
            });
            Assert.True(fixture.Reporter.AddScheduledReport("users"));

            // The null-conditional steps keep the check false, without throwing, until the history
            // and its list exist.
            ReporterFixture.WaitFor(() => fixture.History.GetReportHistory("users")?.GeneratedReports?.Count == 4);
            // Every file is named after the report title and today's date in yyyyMMdd form.
            string stem = Path.Combine(export, "Report users_" + DateTime.Now.ToString("yyyyMMdd"));
            // The history lists the newest entry first.
            Assert.Equal(formats.Reverse(), fixture.History.GetReportHistory("users").GeneratedReports.Select(h => h.Format));
            // In reverse order, Image, Word, Excel and PDF map to .jpg, .doc, .xls and .pdf.
            Assert.Equal(new[] { ".jpg", ".doc", ".xls", ".pdf" }.Select(e => stem + e), fixture.History.GetReportHistory("users").GeneratedReports.Select(h => h.FilePath));

            // The top users, and under each of them the sites of that user alone.
            string pdf = File.ReadAllText(stem + ".pdf");
            Assert.Contains("(ReporterReportTitle    Report users)", pdf);
            // The first user's row shows 3 hits: all three of that user's requests.
            Assert.Contains("(alice    3    ", pdf);
            Assert.Contains("(SitesPerUser    alice) ' (SitesPerUser) ' (Data_Name    Activity_HitsCount) ' (www.news.com    2) ' (shop.example.com    1) ' (SitesPerUser    bob)", pdf);
            Assert.Contains("ss:Type=\"String\">alice<", File.ReadAllText(stem + ".xls"));
            Assert.Contains("shop.example.com", File.ReadAllText(stem + ".doc"));

            // Each file is mailed as it is written.
            string mails = Path.Combine(fixture.Mailbox, "new");
            // The folder is checked for existence first, since it may not yet exist when the first
            // poll runs; one mail is expected for each of the four files.
            ReporterFixture.WaitFor(() => Directory.Exists(mails) && Directory.GetFiles(mails).Length == 4);
            string mail = string.Join("\n", Directory.GetFiles(mails).Select(File.ReadAllText));
            Assert.Contains("Subject: Scheduled report", mail);
            Assert.Contains("Report users_" + DateTime.Now.ToString("yyyyMMdd") + ".jpg", mail);

            // The one-shot schedule is switched off and the report leaves the scheduler.
            ReporterFixture.WaitFor(() => !fixture.Reports.GetReportData("users").ScheduledSettings.enabled);
            // The report is already out of the scheduler, so removing it again returns false.
            Assert.False(fixture.Reporter.RemoveScheduledReport("users"));
        }

        [Fact]
        public void OnDemandReportsGetTheirDataTablesAndParameters()
        {
            fixture.SaveReport("activity", "WebActivity", null);
            // Both the path and the parameter list are filled in through ref.
            string rdlcPath = "";
            var parameters = new List<ReportParam>();
            List<ReportDataTables> tables = fixture.Reporter.GetReportDataTables("activity", null, ref rdlcPath, ref parameters);

            Assert.Equal(Path.Combine(fixture.Run, "Data\\Reports", "WebActivity.rdlc"), rdlcPath);
            Assert.True(File.Exists(rdlcPath));
            Assert.Equal(new[] { "ReporterReportTitle", "ReporterDateRange", "ReporterGenerationDate" }, parameters.Select(p => p.Name));
            Assert.Equal("Report activity", parameters[0].Value);

            // Hits per hour of the day (hours without hits left out; the statistics hold one row a day,
            // counted at its midnight), and the peak day.
            DataTable activity = tables.Single(t => t.DataTableName == "Activity").DataTable;
            // All four requests fall on one day, so the single row holds today's midnight, a count
            // of 4 as a long, and "Hits".
            Assert.Equal(new object[] { DateTime.Today, 4L, "Hits" }, activity.Rows.Cast<DataRow>().Single().ItemArray);
            Assert.Equal(DateTime.Today, tables.Single(t => t.DataTableName == "PeakDay").DataTable.Rows[0]["Value"]);

            // An unknown report id gives null rather than a list.
            Assert.Null(fixture.Reporter.GetReportDataTables("missing", null, ref rdlcPath, ref parameters));
        }
    }
}
