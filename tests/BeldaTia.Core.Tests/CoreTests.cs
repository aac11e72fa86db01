/*
 * These are integration tests that run against an installation which the setup script lays out in
 * the run folder. Each test class that uses the fixture resets that installation once before its
 * first test. The service test starts MainService through its non-public OnStart and reads the
 * logging settings over a basic HTTP channel. It then polls the service log and the web server's
 * root page, stops the service and checks that the page no longer answers. The licensing tests
 * compose the licence parts, start helper scripts, drive key changes and engine toggles while
 * collecting change events, and add and remove registry markers. The product status test starts a
 * server script and retries until the status answers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.WinService;
using Microsoft.Win32;
using Xunit;

namespace BeldaTia.Core.Tests
{
    /// <summary>
    /// Lays the installer's part in the run folder of this test run (the parent of
    /// MONO_REGISTRY_PATH) before anything reads the registry.
    /// </summary>
    public class InstallationFixture
    {
        /// <summary>
        /// The test assembly's folder: the repository root is three levels above it, and every
        /// script path below is built from that root.
        /// </summary>
        public static readonly string BinFolder = Path.GetDirectoryName(typeof(InstallationFixture).Assembly.Location);
        /// <summary>
        /// Every script call and every path the tests check is rooted here, so all classes in this
        /// process share one installation.
        /// </summary>
        public static readonly string RunFolder = Path.GetDirectoryName(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));

        /// <summary>
        /// xUnit creates a class fixture once for each test class that asks for it, so each class
        /// here resets the installation again before its first test.
        /// </summary>
        public InstallationFixture()
        {
            string repo = Path.GetFullPath(Path.Combine(BinFolder, "..", "..", ".."));
            // The script path and the run folder are each quoted so that a path with spaces stays
            // one argument; UseShellExecute false starts bash directly.
            var setup = Process.Start(new ProcessStartInfo("bash", string.Format("\"{0}/setup/setup.sh\" --reset \"{1}\"", repo, RunFolder)) { UseShellExecute = false });
            setup.WaitForExit();
            // A non-zero exit fails the fixture, and with it every test of the class.
            Assert.Equal(0, setup.ExitCode);
        }
    }

    public class CoreTests : IClassFixture<InstallationFixture>
    {
        private const string LoggingSettingsAddress = "http://localhost:8090/WebMonitor/Services/LoggingSettings";
        private const string WebServerAddress = "http://localhost:8085/";

        /// <summary>
        /// Reaches a non-public instance method of MainService by name, so the exact name must
        /// exist there; args are passed as the method's parameters.
        /// </summary>
        private static void Invoke(MainService service, string method, params object[] args)
        {
            typeof(MainService).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, args);
        }

        /// <summary>
        /// The web server's answer, or null while nothing listens on its binding.
        /// </summary>
        private static string WebServerPage(int attempts)
        {
            // The loop tries once, then after each WebException waits 500 ms and tries again while
            // i is below attempts. With 60 that is up to 61 tries over about 30 s, and with 0 a
            // single try. When the filter no longer holds, the second catch returns null; other
            // exception types escape.
            for (int i = 0; ; i++)
            {
                try
                {
                    return new WebClient().DownloadString(WebServerAddress);
                }
                catch (WebException) when (i < attempts)
                {
                    Thread.Sleep(500);
                }
                catch (WebException)
                {
                    return null;
                }
            }
        }

        [Fact]
        public void TheServiceOpensTheWebServicesAndStartsTheWebServer()
        {
            var service = new MainService();
            // The empty string array is wrapped in object[] so that it reaches OnStart as its one
            // argument rather than being taken as the params array itself.
            Invoke(service, "OnStart", new object[] { new string[0] });
            // OnStop sits in finally so the service is stopped even when an assertion in between
            // fails.
            try
            {
                // The send timeout is three minutes, so a slow first answer from the host does not
                // fail the call.
                var binding = new BasicHttpBinding { SendTimeout = TimeSpan.FromMinutes(3) };
                var factory = new ChannelFactory<ILoggingSettingsService>(binding, LoggingSettingsAddress);
                ILoggingSettingsService client = factory.CreateChannel();

                // The host answers with the installation's settings (the web UI's test keeps a change).
                Assert.Equal(LoggingStatus.Enabled, client.GetLoggingSettings().Status);
                // The channel was only needed for the one settings call.
                factory.Close();

                // The warm-up request, sent once every module had started, found the web server
                // listening: its console, which goes to the log, tells of the request.
                string log = Path.Combine(InstallationFixture.RunFolder, "log", "WebMonitorService.csv");
                // This polls the log up to 120 times, 500 ms apart, which is about a minute. It
                // ends early once the shorter text appears; the assertion after it checks the
                // fuller line, so a timeout shows up there.
                for (int i = 0; i < 120 && !File.ReadAllText(log).Contains("IIS Express: Request started"); i++)
                {
                    Thread.Sleep(500);
                }
                Assert.Contains("IIS Express: Request started: \"GET\" http://localhost:8085/", File.ReadAllText(log));

                // UIStarterModule wrote WebUI\WebServer.config with the site's physical path and
                // started the web server on its binding.
                string page = WebServerPage(60);
                // The page must name the WebUI folder under the run folder; a null page, meaning
                // nothing answered in about 30 s, fails this check.
                Assert.Contains(Path.Combine(InstallationFixture.RunFolder, "WebUI"), page);
            }
            finally
            {
                Invoke(service, "OnStop");
            }
            // After the stop, a single try must fail with a WebException, so nothing answers on
            // the web server's address.
            Assert.Null(WebServerPage(0));
        }
    }

    /// <summary>
    /// The licence parts as MEF composes them for the service: the licence handler, the settings
    /// and the modules (the notifications planner among them, with the notifiers).
    /// </summary>
    public class LicensingParts
    {
        /// <summary>
        /// ComposeParts fills these single imports and gathers every exported IServiceModule into
        /// Modules.
        /// </summary>
        [Import] public LicensingController Licensing { get; set; }
        [Import] public IGeneralSettings GeneralSettings { get; set; }
        [Import] public INotificationsSettings NotificationsSettings { get; set; }
        [ImportMany] public IEnumerable<IServiceModule> Modules { get; set; }
    }

    public class LicensingTests : IClassFixture<InstallationFixture>
    {
        /// <summary>
        /// Registry paths under the machine hive that the OEM test creates and removes in the
        /// 32-bit view.
        /// </summary>
        private const string OEMMarker = @"SYSTEM\CurrentControlSet\services\{FFBB0070-057A-40BF-88FB-FFA230758CFA}";
        private const string SecondOEMMarker = @"SYSTEM\CurrentControlSet\services\.NETFramework\{EA2D3D59-BD9A-490A-9D65-CA6C18EF5376}";

        /// <summary>
        /// Runs a repository script with the run folder and an unquoted command, and fails the
        /// calling test on a non-zero exit.
        /// </summary>
        private static void Run(string script, string command)
        {
            string repo = Path.GetFullPath(Path.Combine(InstallationFixture.BinFolder, "..", "..", ".."));
            var process = Process.Start(new ProcessStartInfo("bash", string.Format("\"{0}/{1}\" \"{2}\" {3}", repo, script, InstallationFixture.RunFolder, command)) { UseShellExecute = false });
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
        }

        [Fact]
        public void TheFiltersEvaluationIsReportedAndMailedAndAKeyLeavesTheProductUnlicensed()
        {
            // 15 of the filter's 30 evaluation days have passed.
            string filterFolder = Path.Combine(InstallationFixture.RunFolder, "filter");
            Directory.CreateDirectory(filterFolder);
            // The first-start time is written in the round-trip "o" format. The extra hour keeps
            // the elapsed time past 15 whole days, so 30 minus 15 leaves 15 days.
            File.WriteAllText(Path.Combine(filterFolder, "filter-engine-first-start.txt"), DateTime.UtcNow.AddDays(-15).AddHours(-1).ToString("o", CultureInfo.InvariantCulture));
            var parts = new LicensingParts();
            // The parts come from the same CatalogManager.Instance that the other tests in this
            // process use.
            CatalogManager.Instance.ComposeParts(parts);
            // The settings are read, given a recipient list and written back, so the evaluation
            // notifier has someone to mail.
            NotificationsSettingsData notifications = parts.NotificationsSettings.GetNotificationsSettings();
            notifications.RecipientsEmails = new List<string> { "admin@example.test" };
            parts.NotificationsSettings.SetNotificationsSettings(notifications);
            // The handler may run on any thread; the blocking collection lets the test wait for an
            // event with a timeout through TryTake.
            var changes = new BlockingCollection<LicensingInformation>();
            // The handler is attached before the first key change so that no change event is
            // missed.
            parts.Licensing.LicensingChange += (sender, args) => changes.Add(args.Information);
            // The mail script is started before the filter script and is stopped after it in the
            // finally block.
            Run("stubs/SmtpServer/smtp-server.sh", "start");
            Run("stubs/FilterEngine/filter-engine.sh", "start");
            try
            {
                // HandleLicenseKeyChange is retried while it throws, up to 100 times with 200 ms
                // between tries, which is about 20 s; the 101st failure escapes and fails the
                // test.
                for (int i = 0; ; i++)
                {
                    try
                    {
                        parts.Licensing.HandleLicenseKeyChange();
                        break;
                    }
                    catch (Exception) when (i < 100)
                    {
                        Thread.Sleep(200);
                    }
                }
                // Waits up to 10 s for the first change event raised by the key change.
                Assert.True(changes.TryTake(out LicensingInformation changed, 10000));
                Assert.Equal(LicensingStatus.Evaluation, changed.Status);
                Assert.True(changed.Limitations.EnginesState[EngineType.WebGrade]);
                // A newly created LicensingService must report the same evaluation state as the
                // event.
                LicensingInformation information = new LicensingService().GetLicensingInformation();
                Assert.Equal(LicensingStatus.Evaluation, information.Status);
                Assert.Equal(15, information.EvaluationDaysRemaining);

                // The evaluation notifier mails the administrators at 15 days left.
                string mail = Path.Combine(InstallationFixture.RunFolder, "mail", "new");
                // Waits up to 100 times 100 ms for a first message in the mail folder; the
                // assertions after it fail if none came.
                for (int i = 0; i < 100 && Directory.GetFiles(mail).Length == 0; i++)
                {
                    Thread.Sleep(100);
                }
                // (A planner another class's start left subscribed in this process mails too.)
                Assert.NotEmpty(Directory.GetFiles(mail));
                Assert.All(Directory.GetFiles(mail), f => Assert.Contains("expire in 15 days", File.ReadAllText(f)));

                // Engines forced off keep only the filter on, until they are let on again.
                parts.Licensing.ToggleEnginesState(false);
                // Keeps only the engines whose state is true; forced off, that list must be
                // exactly the filter.
                Assert.Equal(new[] { EngineType.Filter }, parts.Licensing.LincensingInformation.Limitations.EnginesState.Where(e => e.Value).Select(e => e.Key).ToArray());
                parts.Licensing.ToggleEnginesState(true);
                Assert.True(parts.Licensing.LincensingInformation.Limitations.EnginesState[EngineType.WebGrade]);
                // The toggles raised at least one more change event, taken here within 10 s.
                Assert.True(changes.TryTake(out changed, 10000));

                // No key is valid: a key leaves the product unlicensed.
                parts.GeneralSettings.SetLicenseKey("ABCDE-FGHIJ-KLMNO-PQRST");
                // The stored key takes effect through this call; afterwards both the controller
                // and a fresh service must report Invalid.
                parts.Licensing.HandleLicenseKeyChange();
                Assert.Equal(LicensingStatus.Invalid, parts.Licensing.LincensingInformation.Status);
                Assert.Equal(LicensingStatus.Invalid, new LicensingService().GetLicensingInformation().Status);
            }
            finally
            {
                // The processes are stopped in the reverse order of their start, even when an
                // assertion failed.
                Run("stubs/FilterEngine/filter-engine.sh", "stop");
                Run("stubs/SmtpServer/smtp-server.sh", "stop");
            }
        }

        [Fact]
        public void EitherOEMMarkerMakesAnOEMLicenceAndBringsTheOther()
        {
            // Precondition: the reset installation carries no OEM marker.
            Assert.False(new LicensingService().IsOEMLicense());
            // Both markers are created, read and removed in the 32-bit view of the machine hive.
            RegistryKey machine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            // The key handle is closed at once, since only the key's existence matters.
            machine.CreateSubKey(OEMMarker).Close();
            try
            {
                Assert.True(new LicensingService().IsOEMLicense());
                // Checking the licence with the first marker present must have created the second
                // one.
                Assert.NotNull(machine.OpenSubKey(SecondOEMMarker));
            }
            finally
            {
                // throwOnMissingSubKey is false, so removing a marker that is absent does not
                // throw; both are cleared for the other tests of the run.
                machine.DeleteSubKeyTree(OEMMarker, false);
                machine.DeleteSubKeyTree(SecondOEMMarker, false);
            }
        }
    }

    public class ProductStatusTests : IClassFixture<InstallationFixture>
    {
        [Fact]
        public void TheLatestBuildsListComesThroughTheUpdatesProxy()
        {
            string repo = Path.GetFullPath(Path.Combine(InstallationFixture.BinFolder, "..", "..", ".."));
            // Builds the server script call with the run folder and a command, and returns the
            // started bash process.
            Func<string, Process> server = command => Process.Start(new ProcessStartInfo("bash", string.Format("\"{0}/stubs/VendorServer/vendor-server.sh\" \"{1}\" {2}", repo, InstallationFixture.RunFolder, command)) { UseShellExecute = false });
            // Waits for the start script to exit, not for the server to answer; the retry loop
            // below covers that gap.
            server("start").WaitForExit();
            try
            {
                ProductStatus status = null;
                // Retries on WebException up to 50 times, 200 ms apart, which is about 10 s; the
                // 51st failure escapes.
                for (int i = 0; status == null; i++)
                {
                    try
                    {
                        status = new ProductStatusService().GetProductStatus();
                    }
                    catch (WebException) when (i < 50)
                    {
                        Thread.Sleep(200);
                    }
                }
                // The "net" edition's line of the list (WMON11_NET=20180115) against build 20170802.
                Assert.True(status.NewBuildAvailable);
                Assert.False(status.NewBuildIsMajor);
                Assert.Equal("20180115", status.NewBuildVersion);
                Assert.Equal("LANDETRO WebMonitor 2018", status.NewBuildProductVersion);
            }
            finally
            {
                // The server is stopped even when an assertion failed.
                server("stop").WaitForExit();
            }
        }
    }
}
