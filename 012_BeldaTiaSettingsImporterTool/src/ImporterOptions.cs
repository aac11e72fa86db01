/*
 * Turns the importer's command-line arguments into settings by mapping each switch to a property
 * setter in an NDesk OptionSet built by the constructor. Parse runs that set, fills in defaults
 * for anything left unset, and rejects leftover arguments. Switches for settings areas are OR-ed
 * into Options, so several can be combined. Any exception or unrecognised argument prints usage to
 * the caller's writer and makes Parse return false.
 */
using NDesk.Options;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BeldaTia.Upgrade.Common;

namespace BeldaTia.SettingsImporterTool
{
    public class ImporterOptions
    {
        /// <summary>
        /// Built once in the constructor and shared by Parse and PrintUsage, so the accepted
        /// switches and the printed help always match.
        /// </summary>
        private OptionSet importerOptions;

        public string SourcePath { get; set; }
        public string DestPath { get; set; }
        public bool ShouldExportToFile { get; set; }
        public bool Silent { get; set; }
        /// <summary>
        /// Each of -e and -i overwrites this, so if both are given the one parsed last wins.
        /// </summary>
        public ImporterAction ImporterAction { get; set; }
        /// <summary>
        /// Bit flags built up with |=, e.g. "-R -a" gives Reports | Authorizations. Zero means no
        /// area switch was seen, and AutoCompleteValues replaces it with AllSetup.
        /// </summary>
        public SettingsOptions Options { get; set; }
        public SettingsVersion SourceVersion { get; set; }

        public ImporterOptions()
        {
            // Names separated by "|" are aliases for the same switch. Names ending in "=" take a
            // value that is passed to the handler, while the rest are flags whose handler ignores
            // v.
            this.importerOptions = new OptionSet {
                { "e|export", Properties.Resources.ExportAllSettings, v => {
                    ImporterAction = ImporterAction.Export;
                }},
                { "i|import", Properties.Resources.ImportAllSettings, v => {
                    ImporterAction = ImporterAction.Import;
                }},
                { "sourcepath=", Properties.Resources.SourcePath, v => SourcePath = v },
                { "destpath=", Properties.Resources.DestinationPath, v => DestPath = v },
                { "f|tofile", Properties.Resources.ExportToFile, v => { ShouldExportToFile = true; }},
                { "R|reports", Properties.Resources.ImportAllReport, v => { Options |= SettingsOptions.Reports; }},
                { "a|authorization", Properties.Resources.ImportAuthorization, v => { Options |= SettingsOptions.Authorizations; }},
                { "u|autoupdate", Properties.Resources.ImportAutoUpdate, v => { Options |= SettingsOptions.AutoUpdates; }},
                { "d|database", Properties.Resources.ImportDatabase, v => { Options |= SettingsOptions.Database; }},
                { "n|notifications", Properties.Resources.ImportNotifications, v => { Options |= SettingsOptions.Notifications; }},
                { "g|searchengine", Properties.Resources.ImportSearchEngine, v => { Options |= SettingsOptions.SearchEngine; }},
                { "r|remotefiltering", Properties.Resources.ImportRemoteFiltering, v => { Options |= SettingsOptions.RemoteFiltering; }},
                { "P|allpolicy", Properties.Resources.ImportAllPolicy, v => { Options |= SettingsOptions.PolicyGeneral; }},
                { "q|proxygeneral", Properties.Resources.ImportProxyGeneral, v => { Options |= SettingsOptions.ProxyGeneral; }},
                { "h|proxyhttps", Properties.Resources.ImportProxyHttps, v => { Options |= SettingsOptions.ProxyHttps; }},
                { "z|proxycache", Properties.Resources.ImportProxyCache, v => { Options |= SettingsOptions.ProxyCache; }},
                { "X|allproxy", Properties.Resources.ImportAllProxy, v => { Options |= SettingsOptions.ProxySetup; }},
                { "L|agentlistener", Properties.Resources.ImportAgentListener, v => { Options |= SettingsOptions.AgentListener; }},
                { "t|agentInfo", Properties.Resources.ImportAgentInfo, v => { Options |= SettingsOptions.AgentInfo; }},
                { "c|licensing", Properties.Resources.ImportLicensing, v => { Options |= SettingsOptions.Licensing; }},
                { "S|allsettings", Properties.Resources.ImportAllSettingsNoReports, v => { Options |= SettingsOptions.AllSetup; }},
                { "sourceversion=", Properties.Resources.ImportSourceVersion, v => { SourceVersion = ParseVersion(v); }},
                { "silent", Properties.Resources.SilentExecution, v => { Silent = true; }}
            };

            // These defaults can be set after the table because handlers only run inside Parse.
            // SourceVersion must be Last before parsing, since an empty --sourceversion value
            // keeps whatever is already here.
            SourceVersion = SettingsVersion.Last;
            ShouldExportToFile = false;
            Options = 0;
        }

        public bool Parse(IEnumerable<string> arguments, TextWriter writer)
        {
            bool success = false;
            // Starts empty so it is defined even when the parse below throws.
            IEnumerable<string> rest = Enumerable.Empty<string>();

            Log.Trace.TraceInformation("Parsing arguments: {0}", string.Join(", ", arguments.ToArray()));

            try
            {
                // The result holds the arguments that matched no switch.
                rest = importerOptions.Parse(arguments);
                // Runs only after every switch is applied, so defaults depend on the final values
                // regardless of argument order.
                AutoCompleteValues();
                success = true;
            }
            catch (Exception e)
            {
                // Only the message is logged; the exception is swallowed and reported through the
                // false result and the usage text.
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Parsing of arguments failed: {0}.", e.Message);
            }

            if (!success)
            {
                PrintUsage(writer);
            }
            else if (rest != null && rest.Any())
            {
                // "--help" gets no "not valid" line but still counts as leftover. For example, the
                // single argument "--help" prints only the usage and returns false.
                foreach (string restParam in rest.Where(r => !r.Equals("--help", StringComparison.InvariantCultureIgnoreCase)))
                {
                    writer.WriteLine(string.Format("{0} {1}", restParam, Properties.Resources.IsNotValidCommandOption));
                }
                PrintUsage(writer);
                success = false;
            }

            Log.Trace.TraceInformation("Parsing finished. Success value: {0}", success);
            return success;
        }

        public void PrintUsage(TextWriter writer)
        {
            // Placeholder {3} is reused for every value slot, so each path shows the same
            // localized value label.
            writer.WriteLine(string.Format("{0}{1}: {2} [-e [-f] [--sourcepath={3}] [--destpath={3}]] [-i [--sourcepath={3}] [--destpath={3}] [--reports --authorization .. --all]]",
                Environment.NewLine,
                Properties.Resources.Usage,
                Assembly.GetExecutingAssembly().GetName().Name,
                Properties.Resources.Value));

            writer.WriteLine(string.Format("{0}{1}:", Environment.NewLine, Properties.Resources.Options));
            importerOptions.WriteOptionDescriptions(writer);
        }

        private SettingsVersion ParseVersion(string value)
        {
            // A missing or empty value leaves the current version unchanged instead of failing.
            if (string.IsNullOrEmpty(value))
            {
                return SourceVersion;
            }

            SettingsVersion version = 0;
            try
            {
                // Enum.Parse here is case-sensitive and also accepts numeric strings.
                version = (SettingsVersion)Enum.Parse(typeof(SettingsVersion), value);
            }
            catch
            {
                // An unparseable version fails the parse, so a typo in the version is reported to
                // the user.
                throw;
            }

            return version;
        }

        private void AutoCompleteValues()
        {
            // With export, either missing path defaults to the directory holding the running
            // assembly.
            if (ImporterAction == ImporterAction.Export)
            {
                if (string.IsNullOrEmpty(SourcePath))
                {
                    SourcePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                }
                if (string.IsNullOrEmpty(DestPath))
                {
                    DestPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                }
            }
            // With import only DestPath gets this default, so SourcePath stays as given or null.
            if (ImporterAction == ImporterAction.Import && string.IsNullOrEmpty(DestPath))
            {
                DestPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
            if (Options == 0)
            {
                Options =SettingsOptions.AllSetup;
            }
        }
    }
}
