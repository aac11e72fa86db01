/*
 * Holds the settings of one version in memory as a map from a backslash-separated relative path to
 * that file's bytes, and writes a chosen subset back out. Load fills the map either from one XML
 * settings file, whose File elements carry a Path attribute and Base64 content, or by scanning an
 * installation folder for the patterns in GroupFiles. The save methods pick the loaded files of
 * the chosen groups through Select and Matches. They either write them to a folder with a
 * Data\Version.xml stamp or pack them into one XML document that Load reads back. Load must run
 * before any save, since the saves only see what the map holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BeldaTia.Common;
using BeldaTia.Common.Configurations;
using BeldaTia.Upgrade.Common;

namespace BeldaTia.Upgrade.Core
{
    /// <summary>
    /// The settings of one version as the files of its installation folder, each group of
    /// SettingsOptions being some of those files. A settings file holds the same files in one
    /// XML document whose type names the version ("SettingsContainerV11").
    /// </summary>
    internal class SettingsUpgrader : IUpgrader
    {
        /// <summary>
        /// The files of each group, relative to the installation folder.
        /// </summary>
        private static readonly Dictionary<SettingsOptions, string[]> GroupFiles = new Dictionary<SettingsOptions, string[]>
        {
            { SettingsOptions.Reports, new[] { @"Data\Reports.xml", @"Data\ReportsHistory.xml", @"Data\Report_*.xml" } },
            { SettingsOptions.Authorizations, new[] { @"Data\AuthenticationSettings.xml" } },
            { SettingsOptions.AutoUpdates, new[] { @"Data\AutoUpdateSettings.xml" } },
            { SettingsOptions.Database, new[] { @"Data\DatabaseSettings.xml" } },
            { SettingsOptions.Notifications, new[] { @"Data\EmailServerSettingsData.xml", @"Data\Alerting\ActionAlertsSettings.xml", @"Data\startuptasksalerts.xml" } },
            { SettingsOptions.SearchEngine, new[] { @"Data\SafeSearch.xml", @"Data\SearchTermsSettings.xml", @"Data\SearchTermsMonitoringSettings.xml", @"Data\GoogleRoutingRules.xml" } },
            { SettingsOptions.RemoteFiltering, new[] { @"Data\RemoteFilteringPolicies.xml", @"Data\RemoteRules.xml" } },
            { SettingsOptions.PolicyGeneral, new[] { @"Data\configuration.db", @"Data\FilterRules.xml", @"Data\applicationcontrolpolicies.xml", @"Data\CustomFileTypes.xml" } },
            { SettingsOptions.AccessConfiguration, new[] { @"Data\configuration.db" } },
            { SettingsOptions.ProxyGeneral, new[] { @"Data\ProxyConfig.xml" } },
            { SettingsOptions.ProxyHttps, new[] { @"Data\ProxyConfig.xml" } },
            { SettingsOptions.ProxyCache, new[] { @"Data\ProxyConfig.xml" } },
            { SettingsOptions.ProxyConfig, new[] { @"Data\ProxyConfig.xml", "proxypac.pac" } },
            { SettingsOptions.BypassLocalTraffic, new[] { @"Data\ProxyConfig.xml" } },
            { SettingsOptions.BypassTunelling, new[] { @"Data\ProxyConfig.xml" } },
            { SettingsOptions.AgentListener, new[] { @"Data\AgentListenerSettings.xml" } },
            { SettingsOptions.AgentInfo, new[] { @"Data\AgentsInfoData.xml" } },
            { SettingsOptions.Licensing, new[] { @"Data\Licensing.xml" } },
        };

        /// <summary>
        /// The first build of each version that keeps Data\Version.xml (the 2013 and 2015 ones
        /// are told apart by their files).
        /// </summary>
        private static readonly Dictionary<SettingsVersion, string> VersionBuilds = new Dictionary<SettingsVersion, string>
        {
            { SettingsVersion.V2016, "20151019" },
            { SettingsVersion.V2016SR1, "20170516" },
            { SettingsVersion.V11, "20170802" },
        };

        /// <summary>
        /// Listed in no group, so Load never reads it; Save writes a new one for the version being
        /// saved instead.
        /// </summary>
        private const string VersionFile = @"Data\Version.xml";

        /// <summary>
        /// Up to 2013 SR1 the configuration database lay in the web interface's folder.
        /// </summary>
        private const string InterfaceConfigurationDb = @"Interface\App_data\configuration.db";

        private readonly SettingsVersion version;

        /// <summary>
        /// Keys keep backslashes on every platform and compare without case, so two names differing
        /// only in case share one entry, the last one read.
        /// </summary>
        private readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

        public SettingsUpgrader(SettingsVersion version)
        {
            this.version = version;
        }

        public void Load(string path)
        {
            // Clearing first means a second Load replaces the first source rather than merging
            // with it.
            files.Clear();
            if (File.Exists(path))
            {
                foreach (XElement file in XDocument.Load(path).Root.Elements("File"))
                {
                    files[(string)file.Attribute("Path")] = Convert.FromBase64String(file.Value);
                }
                return;
            }

            // Several groups share files such as Data\ProxyConfig.xml and Data\configuration.db;
            // Distinct makes each pattern scanned once.
            foreach (string pattern in GroupFiles.Values.SelectMany(f => f).Distinct())
            {
                // A pattern with no folder part, such as proxypac.pac, is looked up in the
                // installation folder itself; a missing folder just means none of its files are
                // loaded.
                string folder = Path.Combine(path, Path.GetDirectoryName(LocalPath(pattern)));
                if (Directory.Exists(folder))
                {
                    foreach (string file in Directory.GetFiles(folder, Path.GetFileName(LocalPath(pattern))))
                    {
                        // The key keeps the pattern's folder prefix and takes the real file name,
                        // so Data\Report_*.xml finding Report_Weekly.xml stores
                        // Data\Report_Weekly.xml.
                        files[pattern.Substring(0, pattern.Length - Path.GetFileName(LocalPath(pattern)).Length) + Path.GetFileName(file)] = File.ReadAllBytes(file);
                    }
                }
            }
            // For 2013 SR1 the interface folder's database overwrites any copy read from Data and
            // is stored under the Data key that the groups name; loading from a settings file
            // returned earlier and skips this.
            if (version == SettingsVersion.V2013SR1 && File.Exists(Path.Combine(path, LocalPath(InterfaceConfigurationDb))))
            {
                files[@"Data\configuration.db"] = File.ReadAllBytes(Path.Combine(path, LocalPath(InterfaceConfigurationDb)));
            }
        }

        public void ConvertAndSaveToFolder(string path, SettingsOptions options)
        {
            // Writes the same loaded files but stamps the next version's Version.xml; for V11, the
            // last version, GetNextVersion returns V11 again, so this then matches SaveToFolder.
            Save(path, options, UpgraderFactory.GetNextVersion(version));
        }

        public void SaveToFolder(string path, SettingsOptions options)
        {
            Save(path, options, version);
        }

        public void SaveToFile(string path, SettingsOptions options)
        {
            var xsi = XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance");
            // The xsi:type carries the version name, e.g. SettingsContainerV2015 for V2015, and
            // each chosen file becomes a File element with its key as Path and its bytes in
            // Base64, the shape Load reads.
            new XDocument(new XElement("SettingsContainer",
                new XAttribute(XNamespace.Xmlns + "xsi", xsi.NamespaceName),
                new XAttribute(xsi + "type", "SettingsContainer" + version),
                Select(options).Select(file => new XElement("File", new XAttribute("Path", file.Key), Convert.ToBase64String(file.Value))))).Save(path);
        }

        /// <summary>
        /// Writes the chosen groups' files into the folder, with the version file of the version
        /// they are saved as.
        /// </summary>
        private void Save(string path, SettingsOptions options, SettingsVersion savedVersion)
        {
            foreach (var file in Select(options))
            {
                string filePath = Path.Combine(path, LocalPath(file.Key));
                // Files may sit in subfolders such as Data\Alerting, which are created on demand.
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                File.WriteAllBytes(filePath, file.Value);
            }
            string versionPath = Path.Combine(path, LocalPath(VersionFile));
            // Only V2016, V2016SR1 and V11 get a version file; saving as an older version writes
            // none.
            if (VersionBuilds.ContainsKey(savedVersion))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(versionPath));
                Serializer.SerializeObjectDataContract(new Versioning { Version = savedVersion.ToString(), BuildNumber = VersionBuilds[savedVersion] }, versionPath);
            }
            Logger.Write(string.Format("Saved {0} settings ({1}) to {2}", savedVersion, options, path));
        }

        private IEnumerable<KeyValuePair<string, byte[]>> Select(SettingsOptions options)
        {
            // A group counts only when all its bits are in options. Each key is one bit, so
            // ProxySetup picks the six proxy and bypass groups, giving ProxyConfig.xml and
            // proxypac.pac, but not AccessConfiguration.
            var chosen = GroupFiles.Where(group => (options & group.Key) == group.Key).SelectMany(group => group.Value).ToList();
            // Filtering the loaded files rather than the patterns yields each file once even when
            // several chosen groups list it, and never yields a file that was not loaded.
            return files.Where(file => chosen.Any(pattern => Matches(file.Key, pattern)));
        }

        private static bool Matches(string file, string pattern)
        {
            // The first star splits the pattern: the part before it must start the name and the
            // part after it must end it, so Data\Report_*.xml matches Data\Report_Daily.xml but
            // not Data\Reports.xml.
            int star = pattern.IndexOf('*');
            if (star < 0)
            {
                return string.Equals(file, pattern, StringComparison.OrdinalIgnoreCase);
            }
            return file.StartsWith(pattern.Substring(0, star), StringComparison.OrdinalIgnoreCase) && file.EndsWith(pattern.Substring(star + 1), StringComparison.OrdinalIgnoreCase);
        }

        private static string LocalPath(string path)
        {
            // Only paths used on disk are converted; the stored keys keep their backslashes.
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
