/*
 * Turns command line arguments into an action, a path and a mask of settings flags, using an
 * NDesk.Options OptionSet whose callbacks write straight into this object's properties. Parse
 * builds the set, runs it, and returns false after printing usage if parsing throws or if any
 * argument is left unrecognized. Callers must check that result before reading the properties.
 * Flag switches OR their value into ImporterOptions, so several switches combine into one mask
 * that the import call sends as is.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using NDesk.Options;
using BeldaTia.SettingsImporterTool.Properties;
using BeldaTia.SettingsImporterTool.SettingsImporterService;

namespace BeldaTia.SettingsImporterTool
{
    public class Options
    {
        #region Properties

        public string Path { get; set; }
        /// <summary>
        /// Stays at Export, the enum's zero value, when neither -e nor -i is passed. If both are
        /// passed, the later one wins, since each callback overwrites the property.
        /// </summary>
        public ImporterAction ImporterAction { get; set; }
        /// <summary>
        /// Starts as None, and each flag switch ORs its bits in. For example, -d -t gives
        /// DatabaseSettings|LoggingSettings = 8|16 = 24.
        /// </summary>
        public SettingsImporterOptions ImporterOptions { get; set; }

        #endregion

        #region Public functions

        public bool Parse(IEnumerable<string> arguments, TextWriter writer)
        {
            var options = new OptionSet();
            options.Add("e|export", Resources.ExportAllSettings,
                        v => ImporterAction = ImporterAction.Export);
            options.Add("i|import", Resources.ImportAllSettings,
                        v => ImporterAction = ImporterAction.Import);
            // The trailing = makes a value required, as in --path=value. This is the only option
            // here that takes a value.
            options.Add("path=", Resources.PathToSettings,
                        v => Path = v);

            options.Add("R|reports", Resources.ImportAllReport, v => ImporterOptions |= SettingsImporterOptions.AllReportSettings);
            options.Add("a|authorization", Resources.ImportAuthorization, v => ImporterOptions |= SettingsImporterOptions.AuthenticationSettings);
            options.Add("u|autoupdate", Resources.ImportAutoUpdate, v => ImporterOptions |= SettingsImporterOptions.AutoUpdateSettings);
            options.Add("d|database", Resources.ImportDatabase, v => ImporterOptions |= SettingsImporterOptions.DatabaseSettings);
            options.Add("t|loggingoptions", Resources.ImportLoggingSettings, v => ImporterOptions |= SettingsImporterOptions.LoggingSettings);
            options.Add("n|notifications", Resources.ImportNotifications, v => ImporterOptions |= SettingsImporterOptions.NotificationsSettings);
            options.Add("o|options", Resources.ImportOptions, v => ImporterOptions |= SettingsImporterOptions.OptionsSettings);
            options.Add("w|webcategorization", Resources.ImportWebCategorization, v => ImporterOptions |= SettingsImporterOptions.WebCategorizationSettings);
            // AllGeneralSettings is 254, the bits from 2 through 128. So -G adds everything from
            // authorization to web categorization but not reports (1).
            options.Add("G|allgeneral", Resources.ImportAllGeneral, v => ImporterOptions |= SettingsImporterOptions.AllGeneralSettings);
            options.Add("f|webfiltering", Resources.ImportWebFiltering, v => ImporterOptions |= SettingsImporterOptions.WebFilteringPolicies);
            options.Add("b|webbrowsing", Resources.ImportWebBrowsing, v => ImporterOptions |= SettingsImporterOptions.WebBrowsingPolicies);
            options.Add("m|instantmessaging", Resources.ImportInstantMessaging, v => ImporterOptions |= SettingsImporterOptions.InstantMessagingPolicies);
            options.Add("s|streamingmedia", Resources.ImportStreamingMedia, v => ImporterOptions |= SettingsImporterOptions.StreamingMediaPolicies);
            options.Add("g|searchengine", Resources.ImportSearchEngine, v => ImporterOptions |= SettingsImporterOptions.SearchEnginePolicies);
            options.Add("v|virusscanning", Resources.ImportVirusScanning, v => ImporterOptions |= SettingsImporterOptions.VirusScanningPolicies);
            options.Add("y|securityengines", Resources.ImportSecurityEngines, v => ImporterOptions |= SettingsImporterOptions.SecurityEngines);
            options.Add("l|downloadcontrol", Resources.ImportDownloadControl, v => ImporterOptions |= SettingsImporterOptions.DownloadControlPolicies);
            options.Add("x|alwaysblocked", Resources.ImportAlwaysBlocked, v => ImporterOptions |= SettingsImporterOptions.AlwaysBlocked);
            options.Add("j|alwaysallowed", Resources.ImportAlwaysAllowed, v => ImporterOptions |= SettingsImporterOptions.AlwaysAllowed);
            options.Add("r|remotefiltering", Resources.ImportRemoteFiltering, v => ImporterOptions |= SettingsImporterOptions.RemoteFilteringPolicies);
            // AllPolicySettings is 524032, the bits from 256 through 262144, which covers every
            // single policy switch above.
            options.Add("P|allpolicy", Resources.ImportAllPolicy, v => ImporterOptions |= SettingsImporterOptions.AllPolicySettings);
            options.Add("L|allalerts", Resources.ImportAllAlerts, v => ImporterOptions |= SettingsImporterOptions.AllAlerts);
            options.Add("q|proxygeneral", Resources.ImportProxyGeneral, v => ImporterOptions |= SettingsImporterOptions.GeneralProxySettings);
            options.Add("h|proxyhttps", Resources.ImportProxyHttps, v => ImporterOptions |= SettingsImporterOptions.HTTPSSettings);
            options.Add("z|proxycache", Resources.ImportProxyCache, v => ImporterOptions |= SettingsImporterOptions.ProxyCacheSettings);
            // AllProxySettings is 7340032, which equals 1048576 + 2097152 + 4194304, the three
            // proxy switches.
            options.Add("X|allproxy", Resources.ImportAllProxy, v => ImporterOptions |= SettingsImporterOptions.AllProxySettings);
            // AllSettings is 8388606, which is All minus the report bit. By contrast, -A sets All,
            // 8388607, which includes reports as well.
            options.Add("S|allsettings", Resources.ImportAllSettingsNoReports, v => ImporterOptions |= SettingsImporterOptions.AllSettings);
            options.Add("A|all", Resources.ImportAll, v => ImporterOptions |= SettingsImporterOptions.All);

            bool valid = false;
            // Starts empty so that it is defined even when Parse throws.
            IEnumerable<string> extra = Enumerable.Empty<string>();
            try
            {
                // Runs each matched callback in argument order and returns the arguments no option
                // recognized.
                extra = options.Parse(arguments);
                valid = true;
            }
            catch (Exception exception)
            {
                // The exception detail goes only to the trace source; the user sees just the usage
                // text below.
                Log.Trace.TraceEvent(TraceEventType.Error, 0, "Parsing of arguments failed: {0}.", exception);
            }

            if (!valid)
            {
                //invalid
                PrintUsageOptions(options, writer);
            }
            else if (extra != null && extra.Any())
            {
                //additional arguments
                foreach (var arg in extra.Where(a => !a.Equals(Constants.HelpOption, StringComparison.InvariantCultureIgnoreCase)))
                    writer.WriteLine(string.Format("{0} {1}", arg, Resources.IsNotValidCommandOption));
                PrintUsageOptions(options, writer);
                // Any leftover argument fails the whole parse, even though recognized options have
                // already set their properties.
                valid = false;
            }

            return valid;
        }
        private void PrintUsageOptions(OptionSet optionSet, TextWriter writer)
        {
            // Uses the running assembly's name as the program name in the synopsis line.
            writer.WriteLine(string.Format("{0}{1}: {2} [-e --path={3}] [-i --path={3} [--reports --authorization .. --all]]", Environment.NewLine, Resources.Usage, System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, Resources.Value));
            writer.WriteLine(string.Format("{0}{1}:", Environment.NewLine, Resources.Options));
            // Lists every registered option with its resource text as the description.
            optionSet.WriteOptionDescriptions(writer);
        }

        #endregion

    }
}
