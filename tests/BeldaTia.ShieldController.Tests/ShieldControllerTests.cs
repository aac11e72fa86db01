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
    /// <summary>
    /// INetwork has no exporter yet (the directory issue); this one lets the shield controller
    /// compose. The test sets no excepted client, so nothing of it is called.
    /// </summary>
    [Export(typeof(INetwork))]
    public class NoNetwork : INetwork
    {
        public IEnumerable<NetworkEntityData> LoadUsers() { throw new NotSupportedException(); }
        public IEnumerable<NetworkEntityData> LoadGroups() { throw new NotSupportedException(); }
        public IEnumerable<NetworkEntityData> LoadUsersInGroup(string groupName) { throw new NotSupportedException(); }
        public IEnumerable<NetworkEntityData> LoadUsersInGroup(string groupName, ref bool problemOccurred) { throw new NotSupportedException(); }
        public NetworkEntityData ValidateUserOrGroup(string name) { throw new NotSupportedException(); }
        public NetworkEntityData ValidateGroup(string name) { throw new NotSupportedException(); }
        public NetworkEntityData ValidateUser(string name) { throw new NotSupportedException(); }
        public string GetUserEmail(string name) { throw new NotSupportedException(); }
        public IEnumerable<SqlServerData> GetSqlServerList() { throw new NotSupportedException(); }
        public IEnumerable<string> GetDatabaseList(string serverInstance, string username, string password) { throw new NotSupportedException(); }
        public IEnumerable<string> GetDatabaseList(string serverInstance) { throw new NotSupportedException(); }
        public IPRange ParseIpv4MultiFormat(string ipAddresses) { throw new NotSupportedException(); }
    }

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
            Environment.SetEnvironmentVariable("PATH", Path.Combine(repo, "stubs", "netsh") + ":" + Environment.GetEnvironmentVariable("PATH"));
            CatalogManager.Instance.ComposeParts(this);
        }

        private string[] RulesAfterStart(IServiceModule module, Func<string[], bool> done)
        {
            string rulesFile = Path.Combine(run, "shield.rules");
            module.Start();
            string[] rules = new string[0];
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
            ProxyConfiguration.SetProxyConfiguration(settings);
            string[] held = RulesAfterStart(module, rules => rules.Length == 6);

            string proxy = Path.Combine(run, "LandeTroProxy.exe");
            foreach (string port in new[] { "80", "443" })
            {
                Assert.Single(held, rule => rule.StartsWith("forward redirect") && rule.Contains($"port={port}-{port} to=127.0.0.1:8081"));
                Assert.Single(held, rule => rule.StartsWith("connect redirect") && rule.Contains($"port={port}-{port} to=127.0.0.1:8081"));
                Assert.Single(held, rule => rule.StartsWith("connect accept") && rule.Contains($"port={port}-{port} application={proxy}"));
            }
            Assert.Contains("forwarding=enabled", File.ReadAllText(Path.Combine(run, "netsh.log")));

            module.Stop();
            Assert.Empty(File.ReadAllLines(Path.Combine(run, "shield.rules")));
        }
    }
}
