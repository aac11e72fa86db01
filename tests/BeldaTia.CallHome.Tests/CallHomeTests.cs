/*
 * Runs the product's call-home code against a local listener and checks what it posts. The fixture
 * resets the run folder with the setup script. It opens an HTTP listener on a free port and writes
 * that port as the update proxy in the registry. It then composes the parts, seeds the statistics
 * database and starts the filter engine. A background thread records each request's raw address
 * and form fields in Requests under a lock. The tests trigger a post and read the newest matching
 * record back through Last or LastTelemetry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Core;
using Microsoft.Win32;
using Xunit;

namespace BeldaTia.CallHome.Tests
{
    /// <summary>
    /// Lays the installer's part in the run folder (the parent of MONO_REGISTRY_PATH), points the
    /// updates proxy setting at a listener on this machine that keeps every request it gets (the
    /// vendor's servers are reached through it), starts the filter engine stand-in, fills the
    /// statistics database with yesterday's requests and composes the parts through
    /// CatalogManager as the service does.
    /// </summary>
    public class CallHomeFixture : IDisposable
    {
        /// <summary>
        /// Three folders above the test assembly's folder; the setup script and the engine
        /// executable are found from here.
        /// </summary>
        private readonly string repo = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(CallHomeFixture).Assembly.Location), "..", "..", ".."));
        /// <summary>
        /// The setup script resets this folder, and the filter engine's working folder is made
        /// inside it.
        /// </summary>
        private readonly string run = Path.GetDirectoryName(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));
        /// <summary>
        /// Stopped in Dispose, which also makes the blocked GetContext call in Serve fail and end
        /// that thread.
        /// </summary>
        private readonly HttpListener vendor = new HttpListener();
        /// <summary>
        /// Started last in the constructor and killed in Dispose.
        /// </summary>
        private readonly Process engine;

        /// <summary>Each request the vendor got: its address and its form fields.</summary>
        public readonly List<KeyValuePair<string, Dictionary<string, string>>> Requests = new List<KeyValuePair<string, Dictionary<string, string>>>();

        /// <summary>
        /// Null until ComposeParts runs in the constructor; every later step of the constructor
        /// relies on them being set.
        /// </summary>
        [Import] public ICallHome CallHome { get; set; }
        [Import] public IDataLayer DataLayer { get; set; }
        [Import] public IDataReceiver DataReceiver { get; set; }
        [Import] public IGeneralSettings Settings { get; set; }
        [Import] public IPolicySettings Policies { get; set; }
        [Import] public IFilterComm FilterComm { get; set; }
        [Import] public IRC4Encryptor RC4Encryptor { get; set; }

        public CallHomeFixture()
        {
            // The paths are quoted so that folders with spaces reach the script as single
            // arguments.
            var setup = Process.Start(new ProcessStartInfo("bash", string.Format("\"{0}/setup/setup.sh\" --reset \"{1}\"", repo, run)) { UseShellExecute = false });
            setup.WaitForExit();
            // A failed setup fails the fixture, so neither test runs on a half-built folder.
            Assert.Equal(0, setup.ExitCode);

            // Binding to port 0 lets the system pick a free port; the listener is stopped at once
            // so the HttpListener can take that port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // The "*" host accepts any Host header. Requests reach it through the proxy setting,
            // so RawUrl holds the full absolute vendor address, which is what Last matches on.
            vendor.Prefixes.Add(string.Format("http://*:{0}/", port));
            vendor.Start();
            // A background thread does not keep the test process alive after the run.
            new Thread(Serve) { IsBackground = true }.Start();
            // CreateSubKey opens the key if it exists and creates it otherwise. These values are
            // written before the parts are composed at the next step.
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\LANDETRO\WebMonitor\Updates(AdminsOnly)"))
            {
                key.SetValue("UpdateProxyIP", "127.0.0.1");
                key.SetValue("UpdateProxyPORT", port.ToString());
            }

            CatalogManager.Instance.ComposeParts(this);
            // The schema must exist before the request messages can be stored.
            Assert.True(DataLayer.CreateDatabaseSchema(Settings.GetDatabaseSettings()));
            // The rows are dated the day before the run; the telemetry's daily count of 4 comes
            // from the four messages added here.
            DateTime yesterday = DateTime.Today.AddDays(-1);
            // One allowed request for alice, and three blocks for carol: one GaldeRel block at
            // 10:00 and two ScanEngines blocks at 12:00 and 12:05.
            Assert.True(DataReceiver.AddRequestMessages(new List<RequestMessage>
            {
                new RequestMessage { Type = MessageType.RequestLog, Timestamp = yesterday.AddHours(9), Start = yesterday.AddHours(9), End = yesterday.AddHours(9).AddMinutes(2),
                    Username = "alice", ComputerIP = "10.0.0.10", Site = "www.news.com", Domain = "news.com", Category = "News and Media", URLPath = "/", BytesIn = 1000, BytesOut = 100 },
                Blocked(yesterday.AddHours(10), "Malware Sites", BasicPolicyType.GaldeRel),
                Blocked(yesterday.AddHours(12), "Malware Sites", BasicPolicyType.ScanEngines),
                Blocked(yesterday.AddHours(12).AddMinutes(5), "Malware Sites", BasicPolicyType.ScanEngines)
            }));

            // CreateDirectory does nothing if the folder already exists.
            string engineFolder = Path.Combine(run, "filter");
            Directory.CreateDirectory(engineFolder);
            engine = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\"", Path.Combine(repo, "bin", "FilterEngine.exe")))
            {
                WorkingDirectory = engineFolder,
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Output is redirected and drained asynchronously, so the engine never stalls on a
            // full output pipe.
            engine.BeginOutputReadLine();
        }

        /// <summary>
        /// Builds a block log for carol. The security policy is named after its basic type, for
        /// example "GaldeRel".
        /// </summary>
        private static RequestMessage Blocked(DateTime time, string category, BasicPolicyType type)
        {
            return new RequestMessage
            {
                Type = MessageType.BlockLog, Timestamp = time, Username = "carol", ComputerIP = "10.0.0.12",
                Site = "evil.example.com", Domain = "example.com", Category = category, URLPath = "/",
                ActionType = BlockActionType.Blocked,
                Policy = new PolicyInfo { Name = type.ToString(), Type = PolicyType.Security, BasicPolicyType = type }
            };
        }

        /// <summary>
        /// Answers each request and keeps its body until the listener stops, when GetContext throws
        /// and the thread returns.
        /// </summary>
        private void Serve()
        {
            while (vendor.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = vendor.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                // The form is split on '&', and each pair is split at its first '=' only. That
                // keeps base64 padding: "hashdata=QUJD==" yields "hashdata" with the value
                // "QUJD==". Values are stored as sent, with no URL decoding.
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                // Requests is shared with the test thread, which reads it through Last under the
                // same lock.
                lock (Requests)
                {
                    Requests.Add(new KeyValuePair<string, Dictionary<string, string>>(context.Request.RawUrl,
                        body.Split('&').Select(p => p.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1])));
                }
                // Every request gets 200; BuyNow's result is asserted to be that code.
                context.Response.StatusCode = 200;
                context.Response.Close();
            }
        }

        /// <summary>
        /// Returns the form of the newest request sent to that exact absolute address. Linq's Last
        /// throws InvalidOperationException when none has arrived.
        /// </summary>
        public Dictionary<string, string> Last(string url)
        {
            lock (Requests)
            {
                return Requests.Last(r => r.Key == url).Value;
            }
        }

        /// <summary>The telemetry report of the last post, decrypted.</summary>
        public XmlDocument LastTelemetry()
        {
            // The report travels base64-encoded in the hashdata field of the newest post to the
            // licence address.
            byte[] encrypted = Convert.FromBase64String(Last("http://update.vendor.example/license/product.key")["hashdata"]);
            var document = new XmlDocument();
            // The bytes of the key string and of the decrypted result both use Encoding.Default.
            document.LoadXml(Encoding.Default.GetString(RC4Encryptor.Decrypt(Encoding.Default.GetBytes("TELEMETRY_KEY_PLACEHOLDER"), encrypted)));
            Assert.Equal("Data", document.DocumentElement.Name);
            return document;
        }

        public void Dispose()
        {
            // Stopping the listener ends Serve. The engine is killed and awaited so it has exited
            // before the fixture is gone.
            vendor.Stop();
            engine.Kill();
            engine.WaitForExit();
        }
    }

    /// <summary>
    /// Both tests share one fixture, so Requests keeps growing across them and Last always picks
    /// the latest match.
    /// </summary>
    public class CallHomeTests : IClassFixture<CallHomeFixture>
    {
        private readonly CallHomeFixture f;

        public CallHomeTests(CallHomeFixture fixture)
        {
            f = fixture;
        }

        [Fact]
        public void ATelemetryReportWithTheInstallationsCountsReachesTheVendor()
        {
            // Two sites and one IP range of four addresses; the report must count the range as 4
            // users, not 1.
            var whitelist = f.Policies.GetWhitelistPolicy();
            whitelist.Websites = new[] { "a.example.com", "b.example.com" };
            whitelist.Users = new[] { new UserEntity { EntityType = UserEntityType.IPAddress, Value = "10.0.0.1-10.0.0.4" } };
            Assert.True(f.Policies.UpdateWhitelistPolicy(whitelist));

            // The call returns the HTTP status the local listener sent back.
            Assert.Equal(200, f.CallHome.BuyNow());

            // BuyNow posts a notice to the call-home address and a separate telemetry report to
            // the licence address.
            Assert.Equal("BuyNow", f.Last("http://update.vendor.example/callhome/")["type"]);
            XmlDocument report = f.LastTelemetry();
            // Only the first child of the Data root is deserialized as TelemetryData; the hourly
            // figures are read from the raw XML below.
            var telemetry = (TelemetryData)new XmlSerializer(typeof(TelemetryData)).Deserialize(new XmlNodeReader(report.DocumentElement.FirstChild));
            Assert.Equal("3.0", telemetry.Version);
            Assert.Equal("Workgroup", telemetry.SysInfo.JoinStatus);
            Assert.True(telemetry.SysInfo.RAMMemory > 0);
            Assert.Equal("net", telemetry.BeldatiaData.BeldatiaType);
            Assert.Equal(2, telemetry.BeldatiaData.WhiteListSitesNumber);
            Assert.Equal(4, telemetry.BeldatiaData.WhiteListUsersNumber);
            Assert.Equal(4, telemetry.BeldatiaData.DailyEventsNumber);
            // The statistics tables hold one row per day, which the hourly figures give as hour 0:
            // phishing, GaldeRel and virus blocks, and per category allowed, blocked, down, up.
            Assert.Equal("0;1;2", report.SelectSingleNode("//hours/h[@h='0']/WebSecurityData").InnerText);
            // The two 12:00 and 12:05 blocks are counted under hour 0, so hour 12 reads all zeros.
            Assert.Equal("0;0;0", report.SelectSingleNode("//hours/h[@h='12']/WebSecurityData").InnerText);
            // Category 10 holds alice's single allowed request: 1 allowed, 0 blocked, and her 1000
            // bytes in and 100 bytes out.
            Assert.Equal("1;0;1000;100", report.SelectSingleNode("//hours/h[@h='0']/WebActivityData/c[@id='10']").InnerText);
        }

        [Fact]
        public void ALicenceKeyChangeSendsItsNoticeAndLeavesTheKeyUnlicensed()
        {
            // Read before the change, because the notice must carry the previous key as
            // oldlicense.
            string oldKey = f.Settings.GetLicenseKey();

            // A separately constructed service is used, not the composed one. The notice is read
            // right after, so it must have been posted by the time SetLicenseKey returns.
            Assert.True(new GeneralSettingsService().SetLicenseKey("ABCDE-12345-FGHIJ"));

            var notice = f.Last("http://update.vendor.example/callhome/");
            Assert.Equal("LicenseKeyChange", notice["type"]);
            Assert.Equal("ABCDE-12345-FGHIJ", notice["license"]);
            Assert.Equal(oldKey, notice["oldlicense"]);
            Assert.Equal("WMON_net", notice["prodcode"]);
            // The engine no longer reports Active once the key has changed to one it has not
            // licensed.
            Assert.NotEqual(LicensingStatus.Active, f.FilterComm.GetLicensingInformation().Status);
        }
    }
}
