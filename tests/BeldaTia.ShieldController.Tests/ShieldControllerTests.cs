/*
 * Checks the shield module against the rules it writes to shield.rules in the run folder. With the
 * transparent proxy off it writes none. With it on, it writes redirect and accept rules per port
 * plus accept rules per excepted client, and Stop empties the file. xUnit builds a new instance
 * per test, so every test resets the installation, puts the repository's stubs/netsh folder first
 * on PATH and composes Modules anew.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.ConfigManager;
using Xunit;

namespace BeldaTia.ShieldController.Tests
{
    public class ShieldControllerTests
    {
        private readonly string run = Path.GetDirectoryName(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));

        [ImportMany]
        public IEnumerable<IServiceModule> Modules { get; set; }

        /// <summary>
        /// The installer's part in the run folder, with the netsh stand-in on the PATH as env.sh
        /// puts it.
        /// </summary>
        public ShieldControllerTests()
        {
            string repo = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "..", "..", ".."));
            var setup = Process.Start(new ProcessStartInfo("bash", string.Format("\"{0}/setup/setup.sh\" --reset \"{1}\"", repo, run)) { UseShellExecute = false });
            setup.WaitForExit();
            Assert.Equal(0, setup.ExitCode);
            // Prepended, so the netsh in that folder is found before any other on PATH.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(repo, "stubs", "netsh") + ":" + Environment.GetEnvironmentVariable("PATH"));
            CatalogManager.Instance.ComposeParts(this);
        }

        private string[] RulesAfterStart(IServiceModule module, Func<string[], bool> done)
        {
            string rulesFile = Path.Combine(run, "shield.rules");
            module.Start();
            string[] rules = new string[0];
            // Polls every 100 ms, at most 50 times (about five seconds), until done accepts the
            // lines read. With a done that never accepts, it waits the whole time and returns
            // whatever the file holds then.
            for (int i = 0; i < 50 && !done(rules); i++)
            {
                Thread.Sleep(100);
                rules = File.Exists(rulesFile) ? File.ReadAllLines(rulesFile) : new string[0];
            }
            return rules;
        }

        [Fact]
        public void EnabledTransparentProxyIsRedirectedAndDisabledIsNot()
        {
            IServiceModule module = Modules.OfType<BeldaTiaShieldServiceModule>().Single();
            Assert.Empty(RulesAfterStart(module, rules => false));

            ProxyConfiguration settings = ProxyConfiguration.GetProxyConfiguration();
            settings.ProxyInterface = "127.0.0.1";
            settings.TransparentProxyEnabled = true;
            settings.TransparentProxyExceptedClientIPs = new List<string> { "10.0.0.5", "10.0.1.0/24" };
            ProxyConfiguration.SetProxyConfiguration(settings);
            // Ten rules: three per port for 80 and 443 make six, and two excepted clients on both
            // ports make four more.
            string[] held = RulesAfterStart(module, rules => rules.Length == 10);

            string proxy = Path.Combine(run, "LandeTroProxy.exe");
            foreach (string port in new[] { "80", "443" })
            {
                Assert.Single(held, rule => rule.StartsWith("forward redirect") && rule.Contains($"port={port}-{port} to=127.0.0.1:8081"));
                Assert.Single(held, rule => rule.StartsWith("connect redirect") && rule.Contains($"port={port}-{port} to=127.0.0.1:8081"));
                Assert.Single(held, rule => rule.StartsWith("connect accept") && rule.Contains($"port={port}-{port} application={proxy}"));
            }
            // Each excepted client, an address or a subnet, is accepted on both ports.
            Assert.Equal(2, held.Count(rule => rule.StartsWith("forward accept") && rule.Contains("source=10.0.0.5-10.0.0.5")));
            // The /24 subnet is written as the range of its 256 addresses.
            Assert.Equal(2, held.Count(rule => rule.StartsWith("forward accept") && rule.Contains("source=10.0.1.0-10.0.1.255")));
            Assert.Contains("forwarding=enabled", File.ReadAllText(Path.Combine(run, "netsh.log")));

            module.Stop();
            // Stop empties the file but leaves it in place; ReadAllLines would throw on a missing
            // file.
            Assert.Empty(File.ReadAllLines(Path.Combine(run, "shield.rules")));
        }
    }
}
