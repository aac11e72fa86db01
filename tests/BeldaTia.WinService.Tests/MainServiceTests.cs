/*
 * Runs the whole service as its scripts do and checks its effects on the log and the registry. One
 * test starts and stops it with scripts/service.sh, then counts the distinct providers that
 * started and stopped in the CSV log. The other creates one registry key and runs the executable
 * under mono, expecting it to quit early and create a second key. InstallationFixture resets the
 * installation in the run folder once for the class, before either test touches the registry.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace BeldaTia.WinService.Tests
{
    /// <summary>
    /// Lays the installer's part in the run folder of this test run (the parent of
    /// MONO_REGISTRY_PATH) before anything reads the registry.
    /// </summary>
    public class InstallationFixture
    {
        /// <summary>
        /// The test assembly's folder, from which BeldaTia.WinService.exe is started; the
        /// repository lies three folders up.
        /// </summary>
        public static readonly string BinFolder = Path.GetDirectoryName(typeof(InstallationFixture).Assembly.Location);

        public InstallationFixture()
        {
            string repo = Path.GetFullPath(Path.Combine(BinFolder, "..", "..", ".."));
            string run = Path.GetDirectoryName(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));
            var setup = Process.Start(new ProcessStartInfo("bash", string.Format("\"{0}/setup/setup.sh\" --reset \"{1}\"", repo, run)) { UseShellExecute = false });
            setup.WaitForExit();
            Assert.Equal(0, setup.ExitCode);
        }
    }

    public class MainServiceTests : IClassFixture<InstallationFixture>
    {
        private const string OemKey = @"SYSTEM\CurrentControlSet\services\{CCF34E4B-EA84-4B71-ADA0-CE2E6F9EA3DD}";
        private const string SaasKey = @"SYSTEM\CurrentControlSet\services\.NETFramework\{369EA716-48D8-477E-B3FF-ED0F45575AE9}";

        private static void Service(string command)
        {
            string repo = Path.GetFullPath(Path.Combine(InstallationFixture.BinFolder, "..", "..", ".."));
            var info = new ProcessStartInfo("bash", string.Format("\"{0}/scripts/service.sh\" {1}", repo, command)) { UseShellExecute = false };
            info.EnvironmentVariables["RUN_DIR"] = Path.GetDirectoryName(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));
            var script = Process.Start(info);
            script.WaitForExit();
            Assert.Equal(0, script.ExitCode);
        }

        private static string ServiceLog()
        {
            string log = Path.Combine(Path.GetDirectoryName(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH")), "log", "WebMonitorService.csv");
            if (!File.Exists(log))
            {
                return "";
            }
            // FileShare.ReadWrite lets the log be read while the service still holds it open for
            // writing.
            using (var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }

        private static int Providers(string log, string pattern)
        {
            // Counts distinct first groups, so a provider logged twice counts once: two lines
            // naming 'A' and one naming 'B' give 2.
            return Regex.Matches(log, pattern).Cast<Match>().Select(m => m.Groups[1].Value).Distinct().Count();
        }

        [Fact]
        public void TheServiceRunStartsAndStopsEveryModule()
        {
            Service("start");
            try
            {
                // The warm-up request is sent once every module has started; its answer comes after
                // the start has ended.
                for (int i = 0; i < 240 && !ServiceLog().Contains("Receiving response for warmup request"); i++)
                {
                    Thread.Sleep(500);
                }
            }
            finally
            {
                Service("stop");
            }

            string log = ServiceLog();
            Assert.DoesNotContain("Failed to start provider", log);
            Assert.DoesNotContain("Failed to stop provider", log);
            // Eighteen distinct providers must appear both as started and as stopped.
            Assert.Equal(18, Providers(log, "Starting provider '([^']+)'"));
            Assert.Equal(18, Providers(log, "Stopping '([^']+)' provider"));
        }

        [Fact]
        public void TheOemMarkersStopTheStart()
        {
            Registry.LocalMachine.CreateSubKey(OemKey).Close();
            try
            {
                var info = new ProcessStartInfo("mono", string.Format("\"{0}\" debug", Path.Combine(InstallationFixture.BinFolder, "BeldaTia.WinService.exe")))
                {
                    UseShellExecute = false
                };
                info.EnvironmentVariables.Remove("DISPLAY");
                var process = Process.Start(info);

                // Without a display a started service would fail at its message box; a disabled
                // product leaves before starting anything and marks the other key too.
                Assert.True(process.WaitForExit(60000));
                Assert.Equal(0, process.ExitCode);
                Assert.NotNull(Registry.LocalMachine.OpenSubKey(SaasKey));
            }
            finally
            {
                // Deletes both keys, with no error if either is absent, so a failed run leaves
                // neither behind for the next one.
                Registry.LocalMachine.DeleteSubKeyTree(OemKey, false);
                Registry.LocalMachine.DeleteSubKeyTree(SaasKey, false);
            }
        }
    }
}
