/*
 * Drives engine auto-update and licence checking against local servers. The fixture resets the run
 * folder and uses reflection to point the auto-update settings at a vendor server on port 8096. It
 * then composes the parts, sets the notification recipient and starts the SMTP server, the vendor
 * server and the filter engine. Before any test runs, it waits for the licence to list WebGrade
 * and for the port to accept connections. Each test instance clears the local update folder and
 * the vendor's wg folder and takes a snapshot of existing mails. It lays packages on the vendor
 * side, runs an update and checks the resulting files, status, deployed database and new mail
 * subjects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;
using Xunit;

namespace BeldaTia.AutoUpdate.Tests
{
    /// <summary>
    /// A DateTimeFactory whose Now returns the settable Time, which starts at construction; the
    /// licence test moves it forward to cross the allowed time.
    /// </summary>
    public class Clock : DateTimeFactory
    {
        public DateTime Time = DateTime.Now;

        public DateTime Now()
        {
            return Time;
        }
    }

    /// <summary>
    /// Lays the installer's part in the run folder (the parent of MONO_REGISTRY_PATH), composes the
    /// parts through CatalogManager as the service does, and starts the vendor servers' stand-in
    /// (port 8096), the SMTP stand-in, which keeps the mails in
    /// <run>/mail, and the filter engine stand-in, whose evaluation licence the licensing takes.
    /// </summary>
    public class AutoUpdateFixture : IDisposable
    {
        private static readonly string binFolder = Path.GetDirectoryName(typeof(AutoUpdateFixture).Assembly.Location);
        private readonly string repo = Path.GetFullPath(Path.Combine(binFolder, "..", "..", ".."));
        public readonly string Run = Path.GetDirectoryName(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));
        /// <summary>
        /// Kept so that Dispose can kill both processes.
        /// </summary>
        private readonly Process vendor;
        private readonly Process engine;

        [Import] public IAutoUpdateManager Manager { get; set; }
        [Import] public IAutoUpdateSettingsManager Status { get; set; }
        [Import] public LicensingController Licensing { get; set; }
        [Import] public LicenseVerifier Verifier { get; set; }
        [Import] public INotificationsSettings Notifications { get; set; }
        [Import] public IScheduler Scheduler { get; set; }

        public AutoUpdateFixture()
        {
            // Unlike the alerter fixture, Bash here asserts a 0 exit code for every script.
            Bash("setup/setup.sh", "--reset", Run);
            // The auto-update's settings, pointed at the stand-in's port of the tests.
            var settings = (ApplicationSettingsBase)typeof(LicenseWebVerifier).Assembly.GetType("BeldaTia.AutoUpdate.Properties.Settings").GetProperty("Default").GetValue(null, null);
            // Settings.Default is the shared settings instance, so these in-memory changes reach
            // every reader in this process.
            settings["LicenseUrl"] = "http://localhost:8096/license";
            settings["Server"] = "http://localhost:8096/updates/";
            CatalogManager.Instance.ComposeParts(this);
            var notifications = Notifications.GetNotificationsSettings();
            // Recipient of the update success and failure mails.
            notifications.RecipientsEmails = new List<string> { "admin@127.0.0.1" };
            Notifications.SetNotificationsSettings(notifications);

            Bash("stubs/SmtpServer/smtp-server.sh", Run, "start");
            vendor = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}/stubs/VendorServer/vendor-server.py\" \"{1}\" 8096", repo, Run)) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            vendor.BeginErrorReadLine();
            string filter = Path.Combine(Run, "filter");
            // Process.Start fails if the working directory is missing, so the folder is created
            // first.
            Directory.CreateDirectory(filter);
            engine = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\"", Path.Combine(repo, "bin", "FilterEngine.exe"))) { WorkingDirectory = filter, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            engine.BeginOutputReadLine();
            // Polls up to 300 times at 100 ms, about 30 s, until the licence lists WebGrade,
            // reloading the key on each try. Errors are ignored while the engine is still
            // starting.
            for (int i = 0; i < 300 && !Licensing.LincensingInformation.GetValidEngines().Contains(EngineType.WebGrade); i++)
            {
                Thread.Sleep(100);
                try { Licensing.HandleLicenseKeyChange(); } catch (Exception) { }
            }
            // Waits up to about 10 s for the vendor server to accept connections.
            for (int i = 0; i < 100 && !Listening(); i++)
            {
                Thread.Sleep(100);
            }
        }

        private void Bash(string script, params string[] arguments)
        {
            // Quotes the script path and each argument separately, then joins them with spaces.
            var process = Process.Start(new ProcessStartInfo("bash", string.Join(" ", new[] { Path.Combine(repo, script) }.Concat(arguments).Select(a => "\"" + a + "\""))) { UseShellExecute = false });
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
        }

        private static bool Listening()
        {
            // A completed connection means the port is listening; a refusal shows up as
            // SocketException.
            try { using (new TcpClient("127.0.0.1", 8096)) return true; } catch (SocketException) { return false; }
        }

        /// <summary>The mails received so far, by file.</summary>
        public Dictionary<string, string> Mails()
        {
            string folder = Path.Combine(Run, "mail", "new");
            // Maps each mail file to its subject, or returns an empty map when the folder does not
            // exist yet. A file without a Subject line makes First throw.
            return !Directory.Exists(folder) ? new Dictionary<string, string>() : Directory.GetFiles(folder).ToDictionary(m => m,
                m => File.ReadAllLines(m).First(l => l.StartsWith("Subject: ")).Substring("Subject: ".Length));
        }

        /// <summary>Whether an engine instance folder holds a deployed database with this content.</summary>
        public bool Deployed(string data)
        {
            // Searches every webgrade.db under the run folder's Engines and compares the whole
            // file text.
            return Directory.GetFiles(Path.Combine(Run, "Engines"), "webgrade.db", SearchOption.AllDirectories).Any(f => File.ReadAllText(f) == data);
        }

        public void Dispose()
        {
            vendor.Kill();
            engine.Kill();
            // The engine must have exited before the SMTP server is stopped.
            engine.WaitForExit();
            Bash("stubs/SmtpServer/smtp-server.sh", Run, "stop");
        }
    }

    public class AutoUpdateTests : IClassFixture<AutoUpdateFixture>
    {
        private readonly AutoUpdateFixture f;
        private readonly string local;
        private readonly string server;
        private readonly Dictionary<string, string> mails;

        public AutoUpdateTests(AutoUpdateFixture fixture)
        {
            f = fixture;
            // Local update folder of the engine and the folder the vendor server serves updates
            // from. Both are emptied for each test, so every test starts with no local version.
            local = Path.Combine(f.Run, "Updates", "WebGrade");
            server = Path.Combine(f.Run, "vendor", "updates", "wg");
            foreach (var folder in new[] { local, server })
            {
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
            Directory.CreateDirectory(server);
            // Snapshot of existing mails; NewMails returns only the subjects that arrive after it.
            mails = f.Mails();
        }

        private static byte[] Zip(params KeyValuePair<string, byte[]>[] files)
        {
            using (var memory = new MemoryStream())
            {
                // The archive is disposed before ToArray, because its central directory is written
                // on dispose.
                using (var archive = new ZipArchive(memory, ZipArchiveMode.Create))
                {
                    foreach (var file in files)
                    {
                        using (var entry = archive.CreateEntry(file.Key).Open()) entry.Write(file.Value, 0, file.Value.Length);
                    }
                }
                return memory.ToArray();
            }
        }

        /// <summary>An engine archive: its database and the configuration 009 deploys it with.</summary>
        private static byte[] Engine(string data)
        {
            // The database text plus a configuration file holding two relative paths.
            return Zip(new KeyValuePair<string, byte[]>("webgrade.db", Encoding.ASCII.GetBytes(data)),
                new KeyValuePair<string, byte[]>("NetSTAR/etc/gcf1.conf", Encoding.ASCII.GetBytes("DB_PATH=var/data\nSERVICE_LOG_PATH=var/logs\n")));
        }

        private static string Md5(byte[] data)
        {
            // Base64 of the MD5 hash, the form used by the Md5 line of a revision file.
            return Convert.ToBase64String(MD5.Create().ComputeHash(data));
        }

        private static string Revision(int version, string md5)
        {
            // For version 1 this gives "Version=1\nOldestpatch=0\nMd5=<hash>\n".
            return string.Format("Version={0}\nOldestpatch=0\nMd5={1}\n", version, md5);
        }

        /// <summary>The full update of a version into a folder: the package and its version file.</summary>
        private static void LayFullUpdate(string folder, int version, byte[] engine, string md5)
        {
            string revision = Revision(version, md5);
            // The same revision text goes inside the package and into a file beside it.
            File.WriteAllBytes(Path.Combine(folder, "WebGrade_full.zip"), Zip(
                new KeyValuePair<string, byte[]>("WebGrade.zip", engine),
                new KeyValuePair<string, byte[]>("WebGrade_current_revision.txt", Encoding.ASCII.GetBytes(revision))));
            File.WriteAllText(Path.Combine(folder, "WebGrade_current_revision.txt"), revision);
        }

        private int LocalVersion()
        {
            return VersionInfoSettings.ReadVersionInfo<VersionInfo>(Path.Combine(local, "WebGrade_current_revision.txt"), false).Version;
        }

        private List<string> NewMails()
        {
            return f.Mails().Where(m => !mails.ContainsKey(m.Key)).Select(m => m.Value).ToList();
        }

        /// <summary>
        /// The tests assert right after this returns, so they rely on the update having finished
        /// within the call.
        /// </summary>
        private void Update()
        {
            ((AutoUpdateManager)f.Manager).UpdateEngineDatabase(EngineType.WebGrade);
        }

        [Fact]
        public void AnEngineUpdateIsDownloadedCheckedExtractedReloadedAndMailed()
        {
            var engine = Engine("full update");
            LayFullUpdate(server, 1, engine, Md5(engine));
            // One second of slack for the LastUpdated comparison.
            var start = DateTime.Now.AddSeconds(-1);

            Update();

            Assert.Equal(engine, File.ReadAllBytes(Path.Combine(local, "WebGrade.zip")));
            Assert.Equal("full update", File.ReadAllText(Path.Combine(local, "WebGrade", "webgrade.db")));
            Assert.Equal(1, LocalVersion());
            var status = f.Status.GetAutoUpdateStatus(EngineType.WebGrade);
            Assert.Equal(StatusMessage.Successfully, status.StatusMessage);
            Assert.True(status.LastUpdated >= start);
            Assert.True(f.Deployed("full update"));
            Assert.Equal(new[] { "WebMonitor: WebGrade was updated" }, NewMails());
        }

        [Fact]
        public void ADifferentialUpdateIsAppliedToTheEngineArchive()
        {
            // Local state of version 1: its revision, the full package and the current archive.
            Directory.CreateDirectory(local);
            var oldEngine = Engine("before the diff");
            var newEngine = Engine("after the diff");
            LayFullUpdate(local, 1, oldEngine, Md5(oldEngine));
            File.WriteAllBytes(Path.Combine(local, "WebGrade.zip"), oldEngine);
            File.WriteAllBytes(Path.Combine(server, "new.zip"), newEngine);
            // Encodes (-e) a patch from the old archive as source (-s) to the new one; the name
            // carries the from and to versions, 1 and 2.
            var xdelta = Process.Start(new ProcessStartInfo("xdelta3", string.Format("-e -s \"{0}\" \"{1}\" \"{2}\"",
                Path.Combine(local, "WebGrade.zip"), Path.Combine(server, "new.zip"), Path.Combine(server, "WebGrade_1_2.xdelta"))) { UseShellExecute = false });
            xdelta.WaitForExit();
            // Only the revision file announces version 2, and its hash is that of the new archive.
            File.WriteAllText(Path.Combine(server, "WebGrade_current_revision.txt"), Revision(2, Md5(newEngine)));

            Update();

            Assert.Equal(newEngine, File.ReadAllBytes(Path.Combine(local, "WebGrade.zip")));
            Assert.Equal(2, LocalVersion());
            // The applied patch is not left in the local folder.
            Assert.False(File.Exists(Path.Combine(local, "WebGrade_1_2.xdelta")));
            Assert.True(f.Deployed("after the diff"));
        }

        [Fact]
        public void ACorruptArchiveIsRefusedAndTheFailureMailed()
        {
            var engine = Engine("corrupt");
            // The hash is taken from a different archive, so the check must refuse the download.
            LayFullUpdate(server, 1, engine, Md5(Engine("something else")));

            Update();

            Assert.Equal(StatusMessage.DownloadFailed, f.Status.GetAutoUpdateStatusMessage(EngineType.WebGrade));
            Assert.False(f.Deployed("corrupt"));
            Assert.Equal(new[] { "WebMonitor: the update of WebGrade failed" }, NewMails());
        }

        [Fact]
        public void AnEngineTheLicenceLeavesOutIsNotUpdated()
        {
            var engine = Engine("unlicensed");
            LayFullUpdate(server, 1, engine, Md5(engine));
            // Disables the licensed engines. The finally block turns them back on so that later
            // tests see WebGrade licensed.
            f.Licensing.ToggleEnginesState(false);
            try
            {
                f.Manager.StartUpdateForEngine(EngineType.WebGrade);
                // StartUpdateForEngine is given 3 s before the checks.
                Thread.Sleep(3000);
            }
            finally
            {
                f.Licensing.ToggleEnginesState(true);
            }

            // No local folder means nothing was even downloaded.
            Assert.False(Directory.Exists(local));
            Assert.False(f.Deployed("unlicensed"));
        }

        [Fact]
        public void TheRefusedLicenceCheckDisablesTheEnginesOnceTheAllowedTimeHasPassed()
        {
            // The planner with the parts MEF gives it (the service gets it among every module).
            var planner = new LicenseCheckPlanner(f.Scheduler, f.Verifier);
            var clock = new Clock();
            ((LicenseWebVerifier)f.Verifier).ChangeLicenseCheckCounter(new DateTimeLicenseCheckCounter(clock));
            try
            {
                // The stand-in answers, with nothing: the licence is refused, not unreachable.
                var validity = ((LicenseWebVerifier)f.Verifier).IsLicenseValid();
                Assert.False(validity.IsLicenseValid || validity.WasExceptionThrown);
                // Refused checks at the start and at 1 minute short of 7 days keep WebGrade
                // enabled.
                planner.Verify(0, null);
                clock.Time = clock.Time.AddDays(7).AddMinutes(-1);
                planner.Verify(0, null);
                Assert.Contains(EngineType.WebGrade, f.Licensing.LincensingInformation.GetValidEngines());

                // Exactly 7 days after the first refused check, the next check removes WebGrade
                // from the valid engines.
                clock.Time = clock.Time.AddMinutes(1);
                planner.Verify(0, null);
                Assert.DoesNotContain(EngineType.WebGrade, f.Licensing.LincensingInformation.GetValidEngines());
            }
            finally
            {
                f.Licensing.ToggleEnginesState(true);
            }
        }
    }
}
