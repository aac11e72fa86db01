// Stands in for the native web-filter engine's configuration service: it keeps what the core
// service sends (rules and their stamp, routing rules, MIME types, applications, HTTPS warning
// page, browser user agents, engine channels and switches), writes each call to its record file
// (filter-engine-record.txt) and standard output, answers categories from a small table and
// licence calls as a product that was never bought: an evaluation counted from the engine's first
// start (filter-engine-first-start.txt), expired after the evaluation days, invalid for any key
// (given by SetLicense, or stored as Lic_Key in the installation's Data/configuration.db and read
// when the general configuration is reloaded); its engines run only while it is licensed. It
// keeps the figures of the requests it handed out (RequestFeed): counters, users, the last
// connections and the browsing quotas they use (of the browsing-quota policies it reads from
// configuration.db, as it does the key).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Contracts;

namespace FilterEngine
{
    class Engine : ConfigurationsService.Iface
    {
        public const int EvaluationDays = 30;

        /// <summary>
        /// How many past connections the engine keeps (the last requests it handed out).
        /// </summary>
        private const int PastConnectionsKept = 100;

        private readonly object stateLock = new object();
        private readonly string recordPath;
        private readonly string configurationPath;
        private readonly DateTime firstStart;

        private long rulesStamp;
        private List<Rule> rules = new List<Rule>();
        private List<RoutingRule> routingRules = new List<RoutingRule>();
        private List<Contracts.MimeType> mimeTypes = new List<Contracts.MimeType>();
        private List<ApplicationDescription> applications = new List<ApplicationDescription>();
        private List<string> userAgents = new List<string>();
        private readonly Dictionary<AVEngineType, string> avChannels = new Dictionary<AVEngineType, string>();
        private readonly Dictionary<ScanningEngineType, string> loadedEngines = new Dictionary<ScanningEngineType, string>();
        private readonly Dictionary<int, DateTime> updateRequests = new Dictionary<int, DateTime>();
        private bool galdeRelEnabled;
        private bool antiPhishingEnabled;
        private string licenseKey = "";
        private readonly HashSet<string> users = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<HandedOutRequest> pastConnections = new List<HandedOutRequest>();
        private readonly List<HandedOutRequest> browsingRequests = new List<HandedOutRequest>();
        private readonly Dictionary<string, DateTime> quotaResets = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);
        private int requestsCount;
        private int virusesCount;
        private int blockedCount;
        private uint lastConnectionId;

        /// <summary>
        /// The category table: a host and its subdomains, their category names and reputation.
        /// </summary>
        private static readonly Dictionary<string, KeyValuePair<string[], int>> categories = new Dictionary<string, KeyValuePair<string[], int>>
        {
            { "google.com", new KeyValuePair<string[], int>(new[] { "Search Engines" }, 85) },
            { "bing.com", new KeyValuePair<string[], int>(new[] { "Search Engines" }, 84) },
            { "wikipedia.org", new KeyValuePair<string[], int>(new[] { "Reference and Research" }, 90) },
            { "facebook.com", new KeyValuePair<string[], int>(new[] { "Social Networking" }, 80) },
            { "youtube.com", new KeyValuePair<string[], int>(new[] { "Streaming Media", "Entertainment and Arts" }, 82) },
            { "bbc.co.uk", new KeyValuePair<string[], int>(new[] { "News and Media" }, 88) },
            { "example.com", new KeyValuePair<string[], int>(new[] { "Computer and Internet Info" }, 70) },
        };

        public Engine(string folder)
        {
            recordPath = Path.Combine(folder, "filter-engine-record.txt");
            // the engine runs in a folder of the installation (its filter folder)
            configurationPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(folder)), "Data", "configuration.db");
            string firstStartPath = Path.Combine(folder, "filter-engine-first-start.txt");
            if (File.Exists(firstStartPath))
            {
                firstStart = DateTime.Parse(File.ReadAllText(firstStartPath).Trim(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            }
            else
            {
                firstStart = DateTime.UtcNow;
                File.WriteAllText(firstStartPath, firstStart.ToString("o", CultureInfo.InvariantCulture));
            }
        }

        public DateTime FirstStart
        {
            get { return firstStart; }
        }

        public int EvaluationDaysPassed
        {
            get { return (int)(DateTime.UtcNow - firstStart).TotalDays; }
        }

        public bool IsEvaluationExpired
        {
            get { return EvaluationDaysPassed >= EvaluationDays; }
        }

        public bool HasLicenseKey
        {
            get { lock (stateLock) { return licenseKey.Length > 0; } }
        }

        /// <summary>
        /// Features run during the evaluation only: a key is never valid.
        /// </summary>
        public bool IsLicensed
        {
            get { return !HasLicenseKey && !IsEvaluationExpired; }
        }

        /// <summary>
        /// The channel of a running antivirus engine: none while the engine is unlicensed.
        /// </summary>
        public string AVChannel(AVEngineType engine)
        {
            lock (stateLock)
            {
                string channel;
                return IsLicensed && avChannels.TryGetValue(engine, out channel) ? channel : null;
            }
        }

        public bool IsScanningEngineOn(ScanningEngineType engine)
        {
            lock (stateLock)
            {
                bool enabled = engine == ScanningEngineType.GaldeRel ? galdeRelEnabled : antiPhishingEnabled;
                return IsLicensed && enabled && loadedEngines.ContainsKey(engine);
            }
        }

        /// <summary>
        /// Counts a request handed out and keeps it as a past connection, ended now.
        /// </summary>
        public void HandOut(HandedOutRequest request)
        {
            lock (stateLock)
            {
                request.Id = ++lastConnectionId;
                request.End = DateTime.Now;
                users.Add(request.User);
                requestsCount++;
                virusesCount += request.Virus.Length > 0 ? 1 : 0;
                blockedCount += request.Policy.Length > 0 ? 1 : 0;
                pastConnections.Add(request);
                browsingRequests.Add(request);
                if (pastConnections.Count > PastConnectionsKept)
                    pastConnections.RemoveAt(0);
            }
        }

        public int DetectedUsers
        {
            get { lock (stateLock) { return users.Count; } }
        }

        public int RequestsCount
        {
            get { lock (stateLock) { return requestsCount; } }
        }

        /// <summary>
        /// Requests blocked for a virus (by the antivirus scanning of a policy).
        /// </summary>
        public int VirusesCount
        {
            get { lock (stateLock) { return virusesCount; } }
        }

        public int BlockedCount
        {
            get { lock (stateLock) { return blockedCount; } }
        }

        public List<HandedOutRequest> PastConnections()
        {
            lock (stateLock)
            {
                return pastConnections.ToList();
            }
        }

        /// <summary>
        /// The general configuration reloaded: the licence key stored in configuration.db (Config
        /// item Lic_Key), read with sqlite3. The configuration taken anew, the rules stamp is 0, so
        /// the core service sends it again and takes the licence that goes with the key.
        /// </summary>
        public void ReloadLicenseKey()
        {
            string key = ReadConfiguration(".parameter set @item Lic_Key\nSELECT Value FROM Config WHERE Item = @item;\n");
            if (key == null)
            {
                Record("ReloadLicenseKey", "no configuration at {0}", configurationPath);
                return;
            }
            SetLicenseKey(key.Trim());
            lock (stateLock)
            {
                rulesStamp = 0;
            }
            Record("ReloadLicenseKey", "key={0}", HasLicenseKey ? "given" : "none");
        }

        /// <summary>
        /// The browsing quotas of the requests handed out: for each enabled browsing-quota policy
        /// of configuration.db (tb_BrowsingPolicies) and each user of the requests it applies to
        /// (by user name, computer IP or "any"), its threshold and the count of its period (day,
        /// week from Sunday, month) since its last reset: the bytes received (a download quota, in
        /// bytes) or the minutes with a request (a time quota, in minutes), of the requests to its
        /// limited sites or categories ("any" for all) and not to its excluded sites. Empty names
        /// match every policy or user.
        /// </summary>
        public List<BrowsingQuota> BrowsingQuotas(string policyName, string username)
        {
            string policies = ReadConfiguration(".mode tabs\nSELECT p.name, p.enabled, p.bw_threshold, p.time_threshold, p.period, u.name, u.item_type,"
                + " (SELECT group_concat(c.cat_url) FROM tb_BrowsingPoliciesCategories c WHERE lower(c.parent_id) = lower(p.id)),"
                + " (SELECT group_concat(e.url) FROM tb_BrowsingPoliciesExcludedSites e WHERE lower(e.parent_id) = lower(p.id))"
                + " FROM tb_BrowsingPolicies p JOIN tb_BrowsingPoliciesUsers u ON lower(u.parent_id) = lower(p.id);\n") ?? "";
            var quotas = new List<BrowsingQuota>();
            var rows = policies.Split('\n').Select(l => l.TrimEnd('\r').Split('\t')).Where(r => r.Length == 9 && r[1].Equals("true", StringComparison.OrdinalIgnoreCase));
            foreach (var policy in rows.GroupBy(r => r[0]).Where(p => policyName.Length == 0 || p.Key == policyName))
            {
                string[] row = policy.First();
                long bandwidth = long.Parse(row[2], CultureInfo.InvariantCulture);
                long time = long.Parse(row[3], CultureInfo.InvariantCulture);
                if (bandwidth == -1 && time == -1)
                    continue;
                string[] limited = row[7].Split(',');
                string[] excluded = row[8].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                DateTime periodStart = row[4].Equals("week", StringComparison.OrdinalIgnoreCase) ? DateTime.Today.AddDays(-(int)DateTime.Today.DayOfWeek)
                                     : row[4].Equals("month", StringComparison.OrdinalIgnoreCase) ? DateTime.Today.AddDays(1 - DateTime.Today.Day)
                                     : DateTime.Today;
                List<HandedOutRequest> applying;
                lock (stateLock)
                {
                    applying = browsingRequests.Where(r => policy.Any(u => u[5].Equals("any", StringComparison.OrdinalIgnoreCase)
                        || (u[6].Equals("ip", StringComparison.OrdinalIgnoreCase) ? r.ComputerIP : r.User).Equals(u[5], StringComparison.OrdinalIgnoreCase))).ToList();
                }
                foreach (var user in applying.GroupBy(r => r.User, StringComparer.OrdinalIgnoreCase).Where(u => username.Length == 0 || u.Key.Equals(username, StringComparison.OrdinalIgnoreCase)))
                {
                    DateTime since = new[] { periodStart, ResetTime(policy.Key, ""), ResetTime(policy.Key, user.Key) }.Max();
                    var counted = user.Where(r => r.End >= since
                        && (limited.Contains("any") || r.Category.Names.Intersect(limited).Any() || limited.Any(s => IsSite(HostOf(r.Url), s)))
                        && !excluded.Any(s => IsSite(HostOf(r.Url), s)));
                    quotas.Add(new BrowsingQuota
                    {
                        Policy = policy.Key,
                        User = user.Key,
                        Threshold = bandwidth != -1 ? bandwidth : time,
                        Count = bandwidth != -1 ? counted.Sum(r => r.BytesIn.Length > 0 ? long.Parse(r.BytesIn, CultureInfo.InvariantCulture) : 0)
                              : counted.Select(r => r.End.ToString("yyyyMMddHHmm", CultureInfo.InvariantCulture)).Distinct().Count()
                    });
                }
            }
            return quotas;
        }

        /// <summary>
        /// A policy's quota counts anew from now, for one user or (no user) for all.
        /// </summary>
        public void ResetBrowsingQuota(string policyName, string username)
        {
            lock (stateLock)
            {
                quotaResets[policyName + "\t" + username] = DateTime.Now;
            }
        }

        public void RequestUpdate(int engineType)
        {
            lock (stateLock)
            {
                updateRequests[engineType] = DateTime.Now;
            }
            Record("StartAction", "engine={0}", engineType);
        }

        public DateTime? UpdateRequested(int engineType)
        {
            lock (stateLock)
            {
                DateTime when;
                return updateRequests.TryGetValue(engineType, out when) ? when : (DateTime?)null;
            }
        }

        public CategoryData Categorize(string url)
        {
            string host = HostOf(url);
            var entry = categories.FirstOrDefault(c => host == c.Key || host.EndsWith("." + c.Key));
            if (entry.Key == null)
            {
                return new CategoryData { Names = new List<string> { "Uncategorized" }, ReputationIndex = 40 };
            }
            return new CategoryData { Names = entry.Value.Key.ToList(), ReputationIndex = entry.Value.Value };
        }

        public void Record(string call, string format, params object[] args)
        {
            string line = String.Format("{0:yyyy-MM-dd HH:mm:ss.fff}\t{1}\t{2}", DateTime.Now, call,
                                        String.Format(CultureInfo.InvariantCulture, format, args));
            lock (stateLock)
            {
                File.AppendAllText(recordPath, line + Environment.NewLine);
            }
            Console.WriteLine(line);
        }

        #region ConfigurationsService.Iface

        public void SetRules(List<Rule> rules, long rulesStamp)
        {
            lock (stateLock)
            {
                this.rules = rules;
                this.rulesStamp = rulesStamp;
            }
            Record("SetRules", "stamp={0} count={1} rules={2}", rulesStamp, rules.Count, String.Join(" | ", rules.Select(r => r.Name)));
        }

        public void SetRoutingRules(List<RoutingRule> rules)
        {
            lock (stateLock)
            {
                routingRules = rules;
            }
            Record("SetRoutingRules", "count={0} rules={1}", rules.Count, String.Join(" | ", rules.Select(r => r.Name + " -> " + r.Host + ":" + r.Port)));
        }

        public long GetRulesStamp()
        {
            lock (stateLock)
            {
                return rulesStamp;
            }
        }

        public void ReloadUserPages()
        {
            Record("ReloadUserPages", "");
        }

        public void EnableGaldeRel(bool enable)
        {
            lock (stateLock)
            {
                galdeRelEnabled = enable;
            }
            Record("EnableGaldeRel", "enabled={0}", enable);
        }

        public void EnableAntiPhishing(bool enable)
        {
            lock (stateLock)
            {
                antiPhishingEnabled = enable;
            }
            Record("EnableAntiPhishing", "enabled={0}", enable);
        }

        /// <summary>
        /// An engine loads from a folder that exists, the data files in it (their names are
        /// recorded); loading then completes at once.
        /// </summary>
        public void LoadEngine(ScanningEngineType engineType, string path)
        {
            if (!Directory.Exists(path))
            {
                Record("LoadEngine", "engine={0} path={1} failed: no such folder", engineType, path);
                throw new DirectoryNotFoundException("engine folder not found: " + path);
            }
            lock (stateLock)
            {
                loadedEngines[engineType] = path;
            }
            Record("LoadEngine", "engine={0} path={1} files={2}", engineType, path,
                   String.Join(",", Directory.GetFiles(path).Select(Path.GetFileName).OrderBy(n => n)));
        }

        public bool IsEngineLoadComplete(ScanningEngineType engineType)
        {
            lock (stateLock)
            {
                return loadedEngines.ContainsKey(engineType);
            }
        }

        public void SetAVEngineChannelName(AVEngineType engine, string channelName)
        {
            lock (stateLock)
            {
                avChannels[engine] = channelName;
            }
            Record("SetAVEngineChannelName", "engine={0} channel={1}", engine, channelName);
        }

        public void ToggleMimeSniffing(bool enable)
        {
            Record("ToggleMimeSniffing", "enabled={0}", enable);
        }

        public void ToggleAnonymization(bool enable)
        {
            Record("ToggleAnonymization", "enabled={0}", enable);
        }

        public void SetMimeTypes(List<Contracts.MimeType> mimeTypes)
        {
            lock (stateLock)
            {
                this.mimeTypes = mimeTypes;
            }
            Record("SetMimeTypes", "count={0} custom={1}", mimeTypes.Count, mimeTypes.Count(m => m.IsCustom));
        }

        /// <summary>
        /// A key is kept and makes the licence invalid; no key (or "Evaluation", which the product
        /// stores while no key was entered) returns to the evaluation.
        /// </summary>
        public LicenseInformation SetLicense(LicenseType licenseType, string key)
        {
            SetLicenseKey(key);
            Record("SetLicense", "type={0} key={1}", licenseType, HasLicenseKey ? "given" : "none");
            return GetLicenseInformation();
        }

        public LicenseInformation GetLicenseInformation()
        {
            bool invalid = HasLicenseKey;
            bool expired = IsEvaluationExpired;
            bool licensed = !invalid && !expired;
            return new LicenseInformation
            {
                Status = invalid ? LicensingStatus.invalid : expired ? LicensingStatus.evaluationExpired : LicensingStatus.evaluation,
                Edition = licensed ? LicensedEdition.unified : LicensedEdition.notAvailable,
                EvaluationStatus = new EvaluationInformation
                {
                    IsExpired = expired,
                    DaysPassed = EvaluationDaysPassed,
                    EvaluationDays = EvaluationDays
                },
                Limitations = new LicenseLimitations
                {
                    IsUnlimited = licensed,
                    // the back end reads the users count alone (015's seats check): the
                    // evaluation's unlimited users are the largest count
                    UsersCount = licensed ? int.MaxValue : 0,
                    EnginesStatus = new EnginesLicensedStatus
                    {
                        WebCategorizationIsEnabled = licensed,
                        MaliciousControlIsEnabled = licensed,
                        BitdefenderIsEnabled = licensed,
                        KasperskyIsEnabled = licensed
                    }
                },
                MaintenanceStatus = new MaintenanceInformation { HasMaintenance = false, IsExpired = false, ExpirationDate = 0 }
            };
        }

        public void SetApplicationsList(List<ApplicationDescription> applications)
        {
            lock (stateLock)
            {
                this.applications = applications;
            }
            Record("SetApplicationsList", "count={0}", applications.Count);
        }

        public CategoryData GetCategory(string url)
        {
            return Categorize(url);
        }

        public void SetHttpsWarningPageSettings(bool isEnabled, int resendIntervalMinutes)
        {
            Record("SetHttpsWarningPageSettings", "enabled={0} resendIntervalMinutes={1}", isEnabled, resendIntervalMinutes);
        }

        public void SetBrowsersUserAgents(List<string> userAgents)
        {
            lock (stateLock)
            {
                this.userAgents = userAgents;
            }
            Record("SetBrowsersUserAgents", "count={0} agents={1}", userAgents.Count, String.Join(" | ", userAgents));
        }

        public void ToggleBrowsersDownloadWindow(bool enable)
        {
            Record("ToggleBrowsersDownloadWindow", "enabled={0}", enable);
        }

        #endregion

        private void SetLicenseKey(string key)
        {
            lock (stateLock)
            {
                licenseKey = key == null || key.Equals("evaluation", StringComparison.OrdinalIgnoreCase) ? "" : key;
            }
        }

        private DateTime ResetTime(string policyName, string username)
        {
            lock (stateLock)
            {
                DateTime reset;
                return quotaResets.TryGetValue(policyName + "\t" + username, out reset) ? reset : DateTime.MinValue;
            }
        }

        private static bool IsSite(string host, string site)
        {
            return site.Length > 0 && (host == site.ToLowerInvariant() || host.EndsWith("." + site.ToLowerInvariant()));
        }

        /// <summary>
        /// What sqlite3 writes for the commands, run on configuration.db; null when there is none.
        /// </summary>
        private string ReadConfiguration(string commands)
        {
            if (!File.Exists(configurationPath))
                return null;
            var sqlite = new ProcessStartInfo("sqlite3", String.Format("-readonly \"{0}\"", configurationPath))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(sqlite))
            {
                process.StandardInput.Write(".timeout 5000\n" + commands);
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        private static string HostOf(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) && !Uri.TryCreate("http://" + url, UriKind.Absolute, out uri))
            {
                return url.ToLowerInvariant();
            }
            return uri.Host.ToLowerInvariant();
        }
    }

    /// <summary>
    /// A request the engine handed out, as its past connection.
    /// </summary>
    class HandedOutRequest
    {
        public uint Id;
        public DateTime End;
        public string User;
        public string ComputerIP;
        public string Url;
        public CategoryData Category;
        public string BytesIn;
        public string BytesOut;
        public string Policy;
        public string Virus;
    }

    /// <summary>
    /// A user's quota of a browsing-quota policy: its threshold and how much of it is used.
    /// </summary>
    class BrowsingQuota
    {
        public string Policy;
        public string User;
        public long Threshold;
        public long Count;
    }
}
