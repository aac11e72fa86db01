/*
 * Static helpers for the importer. They map versions to display names, read installation values
 * from the registry, detect the settings version of a file or folder, format option flags, and
 * control Windows services. Version detection has three routes: a settings file is scanned for a
 * SettingsContainerV marker; a folder gives a build number from Data\Version.xml or from a SQLite
 * configuration database; and if neither exists, marker files under Data decide. Build numbers are
 * turned into SettingsVersion names and then parsed into the enum. The service helpers report
 * failures as a message or false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Xml;
using BeldaTia.Common.Utils;
using BeldaTia.Upgrade.Common;

namespace BeldaTia.SettingsImporterTool
{
    static class ImporterHelper
    {
        /// <summary>
        /// Every unmatched value, including NotAvailable, falls through to the same "Not Available"
        /// text.
        /// </summary>
        public static string GetFriendlyVersionName(SettingsVersion version)
        {
            switch (version)
            {
                case SettingsVersion.V2013SR1:
                    return "LANDETRO WebMonitor 2013 SR1";
                case SettingsVersion.V2015:
                    return "LANDETRO WebMonitor 2015 Gold/SR1";
                case SettingsVersion.V2015SR2:
                    return "LANDETRO WebMonitor 2015 SR2";
                case SettingsVersion.V2015SR3:
                    return "LANDETRO WebMonitor 2015 SR3";
                case SettingsVersion.V2016:
                    return "LANDETRO WebMonitor 10";
                case SettingsVersion.V2016SR1:
                    return "LANDETRO WebMonitor 10 SR1";
                case SettingsVersion.V11:
                    return "LANDETRO WebMonitor 11";
                case SettingsVersion.NotAvailable:
                default:
                    return "Not Available";
            }
        }

        public static SettingsOptions GetOptionsFromTag(string tag)
        {
            // Enum.Parse is case-sensitive here and throws ArgumentException for an unknown name.
            // Comma-separated names such as "A, B" combine into one flags value.
            return (SettingsOptions)Enum.Parse(typeof(SettingsOptions), tag);
        }

        public static string DetectInstallationPath()
        {
            RegistryHelper registryHelper = new RegistryHelper();
            // Only one trailing backslash is stripped here. Callers that compare paths trim again.
            var path = registryHelper.GetValue(@"SOFTWARE\LANDETRO\WebMonitor", "Path");
            if (path.EndsWith(@"\"))
            {
                path = path.Substring(0, path.Length - 1);
            }
            return path;
        }

        public static bool DetectIsTMGEdition()
        {
            RegistryHelper registryHelper = new RegistryHelper();
            var wMonVer = registryHelper.GetValue(@"SOFTWARE\LANDETRO\WebMonitor", "WMonVer");
            if (string.IsNullOrEmpty(wMonVer)) return false;
            // True only when the value reads x64, ignoring case. A missing or empty value gives
            // false.
            if (wMonVer.ToLowerInvariant().Equals("x64")) return true;
            return false;
        }

        public static SettingsVersion DetectVersionFromPath(string path)
        {
            // Stays NotAvailable unless one of the routes below finds a version.
            SettingsVersion settingsVersion = SettingsVersion.NotAvailable;
            string settingsContainerVersion = string.Empty;

            // in case it is a file, not a folder
            if (File.Exists(path))
            {
                // find " SettingsContainerV together with v20, v21 etc. placed at the beggining of the file
                using (TextReader reader = new StreamReader(path))
                {
                    var fileContents = reader.ReadLine();
                    // Reads line by line and stops at the first line that yields a version, or at
                    // end of file.
                    while (fileContents != null && string.IsNullOrEmpty(settingsContainerVersion))
                    {
                        int versionPos = fileContents.IndexOf("SettingsContainerV");
                        // The line must reach at least four characters past the marker before a
                        // version is read from it.
                        if (versionPos != -1 && versionPos + 21 < fileContents.Length)
                        {
                            int quotePos = fileContents.IndexOf('"', versionPos + "SettingsContainerV".Length);
                            if (quotePos != -1)
                            {
                                // The substring starts at versionPos + 17, the V that ends the
                                // marker, and runs to the closing quote, so SettingsContainerV11"
                                // yields V11, the enum member name.
                                settingsContainerVersion = fileContents.Substring(versionPos + 17, quotePos - (versionPos + 17));
                            }
                        }

                        fileContents = reader.ReadLine();
                    }
                }
            }
            else
            {
                string buildNumber = string.Empty;
                // Data\Version.xml is tried first; configuration.db is read only when it is
                // absent.
                string dataVersion = Path.Combine(path, @"Data\Version.xml");
                if (File.Exists(dataVersion))
                {
                    // load xml
                    XmlDocument document = new XmlDocument();
                    document.Load(dataVersion);
                    var namesapce = new XmlNamespaceManager(document.NameTable);
                    // Binds the prefix ns to the root element's namespace so the XPath can match
                    // elements in a default namespace. //ns:BuildNumber takes the first match at
                    // any depth.
                    namesapce.AddNamespace("ns", document.DocumentElement.NamespaceURI);

                    // get BuildNumber
                    XmlNode buildNumberNode = document.DocumentElement.SelectSingleNode("//ns:BuildNumber", namesapce);
                    // A missing BuildNumber node leaves buildNumber empty, which later resolves to
                    // NotAvailable.
                    if (buildNumberNode != null) buildNumber = buildNumberNode.InnerText;
                }
                else
                {
                    string configDBpath = Path.Combine(path, @"Interface\App_data\configuration.db");
                    if (File.Exists(configDBpath))
                    {
                        buildNumber = ReadBuildVersionFromDb(configDBpath);
                    }
                    else
                    {
                        // no other possibilities found - we're dealing with an .xml version
                        settingsVersion = TryDetectBeldaTia2015VersionsFromPath(path);
                    }
                }

                // In the marker-file route buildNumber stays empty, so this returns the string
                // NotAvailable. settingsVersion is already set there, so the parse below is
                // skipped and the marker result is kept.
                settingsContainerVersion = ResolveVersionFromBuildNumber(buildNumber);
            }

            // version could be detected in the following situations
            if (!string.IsNullOrEmpty(settingsContainerVersion) && settingsVersion == SettingsVersion.NotAvailable)
            {
                // A name that is not an enum member gives NotAvailable instead of an exception.
                if (!Enum.TryParse<SettingsVersion>(settingsContainerVersion, out settingsVersion))
                {
                    settingsVersion = SettingsVersion.NotAvailable;
                }
            }

            return settingsVersion;
        }

        private static SettingsVersion TryDetectBeldaTia2015VersionsFromPath(string path)
        {
            // Markers are checked from V2015SR3 down and the first match wins, so a folder holding
            // both the SR3 and SR2 files is V2015SR3.
            if (File.Exists(Path.Combine(path, "Data", "Report_WebServicesAccessApplications.xml")))
            {
                return SettingsVersion.V2015SR3;
            }
            if (File.Exists(Path.Combine(path, "Data", "Report_DashboardActivityApplications.xml")))
            {
                return SettingsVersion.V2015SR2;
            }
            if (File.Exists(Path.Combine(path, "Data", "FilterRules.xml")))
            {
                return SettingsVersion.V2015;
            }

            return SettingsVersion.NotAvailable;
        }

        public static string ReadBuildVersionFromDb(string configDBpath)
        {
            string connectionString = string.Format(
                "Data Source={0};Version=3;",
                configDBpath
                );

            // ExecuteScalar returns the first column of the first row, so only one Version_Build
            // value is read.
            string commandText = "SELECT Value FROM Config where Item = 'Version_Build'";

            var value = ExecuteSQLiteScalar(
                connectionString,
                commandText);

            return value.ToString();
        }

        public static string ResolveVersionFromBuildNumber(string buildNumber)
        {
            int buildNumInt;
            if (int.TryParse(buildNumber, out buildNumInt))
            {
                // Thresholds rise in order, and the first one the number falls below picks the
                // name. For example, 20150401 is not below 20150320 but is below 20150518, so it
                // gives V2015SR2. 20170731 still gives V2016SR1 because that test uses <=.
                // Anything larger gives V11.
                if (buildNumInt < 20130910)
                {
                    return "NotAvailable";
                }
                if (buildNumInt < 20140729)
                {
                    // V2013SR1 last version that works
                    return "V2013SR1";
                }
                if (buildNumInt < 20150320)
                {
                    // V2015 - JSON config
                    return "V2015";
                }
                if (buildNumInt < 20150518)
                {
                    // V2015SR2 - dashboard activity report
                    return "V2015SR2";
                }
                if (buildNumInt < 20151019)
                {
                    // V2015SR3 - web services reports
                    return "V2015SR3";
                }
                if (buildNumInt < 20170516)
                {
                    // V2016 - No BeldaTiaInterface, ACL atf
                    return "V2016";
                }
                if (buildNumInt <= 20170731)
                {
                    // V2016SR1 - Backup and restore
                    return "V2016SR1";
                }

                // all others (20170802)

                return "V11";
            }

            // Empty or non-numeric input, such as the empty buildNumber from the marker-file
            // route, ends here.
            return "NotAvailable";
        }

        private static object ExecuteSQLiteScalar(string connectionString, string commandText)
        {
            if (string.IsNullOrEmpty(commandText))
            {
                throw new ArgumentException("commandText parameter value cannot be null or empty");
            }
            object result = null;
            // Both using blocks dispose the command and connection even when the query throws.
            using (var connection = new System.Data.SQLite.SQLiteConnection(connectionString))
            {
                using (var command = new System.Data.SQLite.SQLiteCommand(commandText, connection))
                {
                    connection.Open();
                    result = command.ExecuteScalar();
                }
            }

            return result;
        }

        public static string GetOptionsList(SettingsOptions options)
        {
            // Only exact equality takes these shortcuts. A partial mix falls through to the loop.
            if (options == SettingsOptions.AllSettings)
            {
                return "AllSettings";
            }
            if (options == SettingsOptions.None)
            {
                return "None";
            }

            StringBuilder sb = new StringBuilder();

            foreach (var optType in Enum.GetNames(typeof(SettingsOptions)))
            {
                var curOptType = (SettingsOptions)Enum.Parse(typeof(SettingsOptions), optType);
                // None and AllSettings are handled above. The other names in this group are never
                // listed, even when their bits are set.
                switch (curOptType)
                {
                    case SettingsOptions.None:
                    case SettingsOptions.AllSettings:
                    case SettingsOptions.BypassLocalTraffic:
                    case SettingsOptions.BypassTunelling:
                    case SettingsOptions.AccessConfiguration:
                        break;

                    default:
                        // A flag is listed only when all of its bits are present in options, e.g.
                        // options = A | B gives "A, B, " before trimming.
                        if ((options & curOptType) == curOptType)
                        {
                            sb.AppendFormat("{0}, ", optType);
                        }

                        break;
                }
            }
            // Drops the trailing ", ", so "A, B, " becomes "A, B". If no flag matched, the result
            // is empty.
            if (sb.Length > 1)
            {
                sb.Remove(sb.Length - 2, 2);
            }

            return sb.ToString();
        }

        public static string RestartService(string serviceName, int timeoutMilliseconds)
        {
            ServiceController service = new ServiceController(serviceName);
            try
            {
                // Both stop and start share one timeout budget measured in Environment.TickCount
                // milliseconds.
                int millisec1 = Environment.TickCount;
                TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

                if (service.CanStop)
                {
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                }

                // count the rest of the timeout
                int millisec2 = Environment.TickCount;
                // Gives start only the time the stop left over. For example, with 30000 ms and a
                // stop that took 12000 ms, start waits up to 18000 ms.
                timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds - (millisec2 - millisec1));

                // Start is called even when the service could not be stopped.
                service.Start();
                service.WaitForStatus(ServiceControllerStatus.Running, timeout);
            }
            catch (Exception ex)
            {
                // A timeout from WaitForStatus or any service error comes back as its message. An
                // empty string means the restart succeeded.
                return ex.Message;
            }

            return string.Empty;
        }

        public static bool IsServiceRunning(string serviceName)
        {
            ServiceController service = new ServiceController(serviceName);
            try
            {
                // Reading Status throws for a service that does not exist, and that case returns
                // false.
                return service.Status == ServiceControllerStatus.Running;
            }
            catch
            {
                return false;
            }
        }

        public static List<ServiceController> GetDetectedWebMonitorServices()
        {
            List<ServiceController> services = ServiceController.GetServices().ToList();
            // Keeps only the two known service names, compared ignoring case.
            List<ServiceController> webMonitorServices = services.Where(s =>
                string.Compare(s.ServiceName, "LANDETROProxy", StringComparison.InvariantCultureIgnoreCase) == 0 ||
                string.Compare(s.ServiceName, "BeldaTiaService", StringComparison.InvariantCultureIgnoreCase) == 0).ToList();

            return webMonitorServices;
        }
    }
}
