using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using BeldaTia.Common.Data;
using BeldaTia.WinService;
using Xunit;

namespace BeldaTia.Core.Tests
{
    /// <summary>
    /// Lays the installer's part in the run folder of this test run (the parent of
    /// MONO_REGISTRY_PATH) before anything reads the registry.
    /// </summary>
    public class InstallationFixture
    {
        public static readonly string BinFolder = Path.GetDirectoryName(typeof(InstallationFixture).Assembly.Location);
        public static readonly string RunFolder = Path.GetDirectoryName(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));

        public InstallationFixture()
        {
            string repo = Path.GetFullPath(Path.Combine(BinFolder, "..", "..", ".."));
            var setup = Process.Start(new ProcessStartInfo("bash", string.Format("\"{0}/setup/setup.sh\" --reset \"{1}\"", repo, RunFolder)) { UseShellExecute = false });
            setup.WaitForExit();
            Assert.Equal(0, setup.ExitCode);
        }
    }

    public class CoreTests : IClassFixture<InstallationFixture>
    {
        private const string LoggingSettingsAddress = "http://localhost:8090/WebMonitor/Services/LoggingSettings";
        private const string WebServerAddress = "http://localhost:8085/";

        private static void Invoke(MainService service, string method, params object[] args)
        {
            typeof(MainService).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, args);
        }

        /// <summary>
        /// The web server's answer, or null while nothing listens on its binding.
        /// </summary>
        private static string WebServerPage(int attempts)
        {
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
            Invoke(service, "OnStart", new object[] { new string[0] });
            try
            {
                var binding = new BasicHttpBinding { SendTimeout = TimeSpan.FromMinutes(3) };
                var factory = new ChannelFactory<ILoggingSettingsService>(binding, LoggingSettingsAddress);
                ILoggingSettingsService client = factory.CreateChannel();

                LoggingOptions options = client.GetLoggingSettings();
                Assert.Equal(LoggingStatus.Enabled, options.Status);
                options.Status = LoggingStatus.Disabled;
                options.ExcludedDomains = new[] { "example.org" };
                client.UpdateLoggingSettings(options);

                options = client.GetLoggingSettings();
                Assert.Equal(LoggingStatus.Disabled, options.Status);
                Assert.Equal(new[] { "example.org" }, options.ExcludedDomains);
                factory.Close();

                // UIStarterModule wrote WebUI\WebServer.config with the site's physical path and
                // started the web server on its binding.
                string page = WebServerPage(60);
                Assert.Contains(Path.Combine(InstallationFixture.RunFolder, "WebUI"), page);
            }
            finally
            {
                Invoke(service, "OnStop");
            }
            Assert.Null(WebServerPage(0));
        }
    }
}
