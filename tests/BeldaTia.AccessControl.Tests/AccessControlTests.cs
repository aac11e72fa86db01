/*
 * Runs the access-control parts against a real installation: the fixture resets a run folder and
 * starts a directory server once for the whole class, and each test gets its parts by MEF
 * composition. The tests check what the network part reads from the directory, how authorization
 * rules turn an address or SID into rights and shown users, and that switching Windows
 * authentication rewrites both web config files. Rules are never removed, so each rule test uses
 * its own addresses.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using Xunit;

namespace BeldaTia.AccessControl.Tests
{
    /// <summary>
    /// Lays the installer's part in the run folder of this test run (the parent of
    /// MONO_REGISTRY_PATH) and starts its directory, as the start commands do.
    /// </summary>
    public class InstallationFixture : IDisposable
    {
        /// <summary>
        /// Three folders above the test assembly's folder, so an assembly in &lt;repo&gt;/a/b/c
        /// gives &lt;repo&gt;; the setup scripts and the WebServer.config template are found from
        /// it.
        /// </summary>
        public static readonly string Repo = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(InstallationFixture).Assembly.Location), "..", "..", ".."));
        /// <summary>
        /// MONO_REGISTRY_PATH must be set; the run folder is its parent, and its WebUI folder holds
        /// the config files the last test reads.
        /// </summary>
        public static readonly string Run = Path.GetDirectoryName(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));

        public static int Bash(string arguments)
        {
            // Runs bash directly with the given arguments on the test's own console and blocks
            // until it exits.
            var process = Process.Start(new ProcessStartInfo("bash", arguments) { UseShellExecute = false });
            process.WaitForExit();
            return process.ExitCode;
        }

        public InstallationFixture()
        {
            // A failed reset fails the whole class before any test runs, since xUnit builds the
            // fixture first.
            Assert.Equal(0, Bash(string.Format("\"{0}/setup/setup.sh\" --reset \"{1}\"", Repo, Run)));
            // Another run's directory, when it holds the port, has the same entries.
            Bash(string.Format("\"{0}/setup/ldap.sh\" \"{1}\" start", Repo, Run));
        }

        public void Dispose()
        {
            Bash(string.Format("\"{0}/setup/ldap.sh\" \"{1}\" stop", Repo, Run));
        }
    }

    public class AccessControlTests : IClassFixture<InstallationFixture>
    {
        /// <summary>
        /// The SID prefix of the directory's accounts; an account's SID ends in its relative id, as
        /// bob's in 1105.
        /// </summary>
        private const string Sids = "S-1-5-21-3623811015-3361044348-30300820-";

        [Import]
        public INetwork Network { get; set; }

        [Import]
        public IAuthorization Authorization { get; set; }

        [Import]
        public IAuthorizationSettings AuthorizationSettings { get; set; }

        [Import]
        public IWebServerManager WebServerManager { get; set; }

        [Import]
        public IDataLayer DataLayer { get; set; }

        [Import]
        public IGeneralSettings GeneralSettings { get; set; }

        public AccessControlTests()
        {
            // Fills the Import properties from the shared catalog; xUnit makes a new instance for
            // each test, so this runs before each one.
            CatalogManager.Instance.ComposeParts(this);
        }

        private AuthorizationRule RuleFor(string ipAddress, string sid = null)
        {
            // The name is always someone, so these tests reach a rule only through the address or,
            // with Windows authentication on, the SID.
            return Authorization.GetAuthorizationRule(new LoginUserIdentity { Name = "someone", Sid = sid, IPAddress = ipAddress });
        }

        private void AddRule(string applyTo, AuthorizationAccess access, params WindowsAccount[] viewDataFor)
        {
            // Adds an enabled rule whose single account name is an address, a range or a user;
            // with no viewDataFor arguments ViewDataFor gets an empty array.
            AuthorizationSettings.AddAuthorizationRule(new AuthorizationRuleSettings
            {
                Id = Guid.NewGuid(),
                Name = applyTo,
                Enabled = true,
                ApplyTo = new[] { new WindowsAccount { Name = applyTo } },
                ViewDataFor = viewDataFor,
                AuthorizationAccess = access
            });
        }

        [Fact]
        public void UsersGroupsAndAGroupsMembersComeFromTheDirectory()
        {
            Assert.Equal(new[] { "alice", "bob", "carol", "dave" }, Network.LoadUsers().Select(u => u.Name).OrderBy(n => n));
            Assert.Equal(new[] { "Managers", "Staff" }, Network.LoadGroups().Where(g => g.Type == NetworkEntityType.Group).Select(g => g.Name).OrderBy(n => n));

            bool problemOccurred = false;
            Assert.Equal(new[] { "alice", "bob" }, Network.LoadUsersInGroup("Managers", ref problemOccurred).Select(u => u.Name).OrderBy(n => n));
            Assert.False(problemOccurred);
            // The flag, still false after the known group, must turn true for an unknown one,
            // which yields no members.
            Assert.Empty(Network.LoadUsersInGroup("Nobody", ref problemOccurred));
            Assert.True(problemOccurred);
        }

        [Fact]
        public void AUsersEmailComesFromTheDirectory()
        {
            // A domain-qualified name is found; dave exists without an e-mail and nobody does not
            // exist, and both give null.
            Assert.Equal("alice@corp.example", Network.GetUserEmail(@"CORP\alice"));
            Assert.Null(Network.GetUserEmail("dave"));
            Assert.Null(Network.GetUserEmail("nobody"));
        }

        [Fact]
        public void ANameIsValidatedAgainstTheDirectory()
        {
            NetworkEntityData bob = Network.ValidateUserOrGroup("bob");
            Assert.Equal(NetworkEntityType.User, bob.Type);
            Assert.Equal(Sids + "1105", bob.Sid);
            // Lookup ignores case, as staff finds Staff; ValidateGroup refuses a user, and a
            // wildcard pattern matches nothing.
            Assert.Equal(NetworkEntityType.Group, Network.ValidateUserOrGroup("staff").Type);
            Assert.Null(Network.ValidateGroup("bob"));
            Assert.Equal("Staff", Network.ValidateGroup("Staff").Name);
            Assert.Null(Network.ValidateUser("b*"));
        }

        [Fact]
        public void LoopbackGetsFullRights()
        {
            // No rule is added, yet the loopback address must get all seven rights.
            AuthorizationAccess access = RuleFor("127.0.0.1").AuthorizationAccess;
            Assert.True(access.ViewDashboards && access.ViewRealTimeTraffic && access.ViewQuarantine && access.ViewReports
                && access.EditReports && access.ViewSettings && access.ViewQuotas);
        }

        [Fact]
        public void AnAddressInARulesRangeGetsItsRights()
        {
            AddRule("10.1.0.10-10.1.0.20", new AuthorizationAccess { ViewReports = true, EditReports = true, ViewQuotas = true });

            AuthorizationRule inRange = RuleFor("10.1.0.15");
            Assert.True(inRange.AuthorizationAccess.ViewReports && inRange.AuthorizationAccess.EditReports);
            // Quotas need dashboards.
            Assert.False(inRange.AuthorizationAccess.ViewQuotas || inRange.AuthorizationAccess.ViewSettings);
            // A rule without view-data accounts shows no user list at all: null, not empty.
            Assert.Null(inRange.ViewDataForUsers);
            Assert.False(RuleFor("10.1.0.21").AuthorizationAccess.ViewReports);
        }

        [Fact]
        public void AGroupsMembersBecomeTheEntitiesWhoseDataIsShown()
        {
            // The statistics database, with a request of each of three directory users.
            Assert.True(DataLayer.CreateDatabaseSchema(GeneralSettings.GetDatabaseSettings()));
            // Carol, who is not in Managers, also gets a request, so her absence below shows the
            // list follows the group rather than the stored data.
            Assert.True(DataLayer.AddRequestMessages(new[] { "alice", "bob", "carol" }.Select(user => new RequestMessage
            {
                Type = MessageType.RequestLog, Timestamp = DateTime.Now, Start = DateTime.Now, End = DateTime.Now, Username = user,
                ComputerIP = "10.0.0.1", Site = "www.example.com", Domain = "example.com", URLPath = "/", Category = "News and Media",
                MIMEType = "text/html", RealType = "html"
            }).ToList()));
            AddRule("10.2.0.5", new AuthorizationAccess { ViewDashboards = true }, new WindowsAccount { Name = "Managers" });

            AuthorizationRule rule = RuleFor("10.2.0.5");
            Assert.True(rule.AuthorizationAccess.ViewDashboards);
            // The rule holds entity ids, turned into names here through the statistics database.
            Assert.Equal(new[] { "alice", "bob" }, rule.ViewDataForUsers.Select(id => DataLayer.GetEntityData(EntityType.User, id).Name).OrderBy(n => n));
        }

        [Fact]
        public void WithWindowsAuthenticationADirectoryUserIsMatchedBySid()
        {
            AddRule("carol", new AuthorizationAccess { ViewSettings = true });
            // Windows authentication is on only around the checks; the finally turns it off so
            // later tests on the shared installation see it off.
            AuthorizationSettings.SetAuthenticationState(true);
            try
            {
                // Same address, two SIDs: only carol's, 1106, gets the right her rule grants.
                Assert.True(RuleFor("10.3.0.1", Sids + "1106").AuthorizationAccess.ViewSettings);
                Assert.False(RuleFor("10.3.0.1", Sids + "1107").AuthorizationAccess.ViewSettings);
            }
            finally
            {
                AuthorizationSettings.SetAuthenticationState(false);
            }
        }

        [Fact]
        public void SwitchingWindowsAuthenticationRewritesBothConfigFiles()
        {
            // WebServer.config as UIStarterModule writes it from the template 018 embeds.
            string webUI = Path.Combine(InstallationFixture.Run, "WebUI");
            // Overwriting resets the file on each run, so the test starts from the template
            // whatever earlier runs wrote.
            File.Copy(Path.Combine(InstallationFixture.Repo, "018_BeldaTiaCore", "src", "WebServer.config"), Path.Combine(webUI, "WebServer.config"), true);
            Func<string, string, string> read = (file, xpath) =>
            {
                var document = new XmlDocument();
                document.Load(Path.Combine(webUI, file));
                // Joins every matched node's value with spaces; no match gives an empty string,
                // and a union lists its nodes in document order.
                return string.Join(" ", document.SelectNodes(xpath).Cast<XmlNode>().Select(node => node.Value));
            };
            const string authentication = "configuration/location[@path='WebMonitor']/system.webServer/security/authentication/";

            WebServerManager.UpdateWindowsAuthenticationState(true);
            // Turning it on must disable anonymous and enable Windows authentication, in the order
            // the file lists them, and make Web.config deny ?, the anonymous users.
            Assert.Equal("false true", read("WebServer.config", authentication + "anonymousAuthentication/@enabled | " + authentication + "windowsAuthentication/@enabled"));
            Assert.Equal("?", read("Web.config", "configuration/system.web/authorization/deny/@users"));

            WebServerManager.UpdateWindowsAuthenticationState(false);
            Assert.Equal("true false", read("WebServer.config", authentication + "anonymousAuthentication/@enabled | " + authentication + "windowsAuthentication/@enabled"));
            // Turning it off swaps the pair back, and the read of the authorization element's
            // children must give an empty string.
            Assert.Equal("", read("Web.config", "configuration/system.web/authorization/*"));
        }
    }
}
