using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// Exports every setting as one gzipped SettingsContainer (the settings importer tool's .gz
    /// file) and imports such a file, applying only the chosen option groups.
    /// </summary>
    [Export(typeof(ISettingsImporter))]
    public class SettingsImporter : ISettingsImporter
    {
        /// <summary>
        /// The engines that have auto-update settings.
        /// </summary>
        private static readonly EngineType[] AutoUpdateEngines = { EngineType.AntiPhishing, EngineType.BitDefender, EngineType.BrightCloud, EngineType.InstantMessaging, EngineType.Kaspersky, EngineType.Vipre, EngineType.StreamingMedia, EngineType.GaldeRel };

        [Import]
        public IGeneralSettings GeneralSettings { get; set; }

        [Import]
        public IPolicySettings PolicySettings { get; set; }

        [Import]
        public IReportSettings ReportSettings { get; set; }

        [Import]
        public IAuthorizationSettings AuthorizationSettings { get; set; }

        [Import]
        public IAutoUpdateSettings AutoUpdateSettings { get; set; }

        [Import]
        public ILoggingSettings LoggingSettings { get; set; }

        [Import]
        public INotificationsSettings NotificationsSettings { get; set; }

        [Import]
        public IActionAlertsSettings ActionAlertsSettings { get; set; }

        [Import]
        public IProxySettings ProxySettings { get; set; }

        /// <summary>
        /// The container is always tagged V2013, whatever build is running.
        /// </summary>
        public byte[] ExportSettings()
        {
            // Each report listed by GetReportEntries is read again in full by its reportId.
            var container = new SettingsContainer
            {
                SettingsVersion = SettingsVersion.V2013,
                ReportSettings = ReportSettings.GetReportEntries().Select(entry => ReportSettings.GetReportData(entry.reportId)).ToList(),
                AuthenticationSettings = new AuthenticationSettings { Enabled = AuthorizationSettings.GetAuthenticationState(), AuthorizationRulesList = AuthorizationSettings.GetAuthorizationRulesSettings().ToList() },
                AutoUpdateSettings = AutoUpdateEngines.Select(engine => new KeyValuePair<EngineType, EngineAutoUpdateSettings>(engine, AutoUpdateSettings.GetAutoUpdateSettings(engine))).ToList(),
                DatabaseSettings = GeneralSettings.GetDatabaseSettings(),
                LoggingOptions = LoggingSettings.GetLoggingSettings(),
                NotificationsSettings = NotificationsSettings.GetNotificationsSettings(),
                DataRetentionSettings = GeneralSettings.GetDataRetention(),
                DetailedDataRetentionSettings = GeneralSettings.GetDetailedDataRetention(),
                ProxyArrayIpAddress = GeneralSettings.GetProxyArrayIpAddress(),
                FileScanningCacheSettings = GeneralSettings.GetFileScanningCache(),
                SupportedLanguagesSettings = GeneralSettings.GetUserPagesLanguage(),
                TemporaryWhiteListHoursSettings = GeneralSettings.GetTemporaryWhiteListHours(),
                AnonimizationSettings = GeneralSettings.GetAnonimizationSettings(),
                WebCategorizationStateSettings = GeneralSettings.GetWebCategorizationState(),
                WebFilteringPoliciesSettings = GetPolicies(PolicySettingType.WebFiltering, PolicySettings.GetWebFilteringPolicy),
                WebBrowsingPoliciesSettings = GetPolicies(PolicySettingType.WebBrowsing, PolicySettings.GetWebBrowsingPolicy),
                IMControlPoliciesSettings = GetPolicies(PolicySettingType.IMPolicies, PolicySettings.GetIMControlPolicy),
                StreamingMediaPoliciesSettings = GetPolicies(PolicySettingType.SMPolicies, PolicySettings.GetStreamingMediaPolicy),
                SafeSearchSettings = GeneralSettings.GetSafeSearchState(),
                SearchTermsMonitoringSettings = GeneralSettings.GetSearchTermsMonitoringSettings(),
                SecurityPoliciesSettings = GetPolicies(PolicySettingType.VSPolicies, PolicySettings.GetSecurityPolicy),
                AntivirusEngineStateSettings = Enum.GetValues(typeof(AntivirusEngine)).Cast<AntivirusEngine>().Distinct().Select(engine => new KeyValuePair<AntivirusEngine, bool>(engine, PolicySettings.GetAntivirusEngineState(engine))).ToList(),
                AntivirusScanningEngineOptionsSettings = Enum.GetValues(typeof(AntivirusEngine)).Cast<AntivirusEngine>().Distinct().Select(engine => new KeyValuePair<AntivirusEngine, AntivirusScanningEngineOptions>(engine, PolicySettings.GetAntivirusEngineOptions(engine))).ToList(),
                AntiphishingStateSettings = PolicySettings.GetAntiphishingState(),
                AntiphishingNotificationSettings = PolicySettings.GetAntiphishingNotificationData(),
                GaldeRelStateSettings = PolicySettings.GetGaldeRelState(),
                GaldeRelNotificationSettings = PolicySettings.GetGaldeRelNotificationData(),
                DownloadPoliciesSettings = GetPolicies(PolicySettingType.DCPolicies, PolicySettings.GetDownloadPolicy),
                BlacklistPolicySettings = PolicySettings.GetBlacklistPolicy(),
                WhitelistPolicySettings = PolicySettings.GetWhitelistPolicy(),
                RemoteFilteringPolicies = GetPolicies(PolicySettingType.RemoteFiltering, PolicySettings.GetRemoteFilteringPolicy),
                ActionAlertSettings = ActionAlertsSettings.GetActionAlertsSettings().ToList(),
                ProxySettings = ProxySettings.GetProxySettings(),
                ProxyHttpsSettings = ProxySettings.GetProxyHttpsSettings(),
                ProxyCacheSettings = ProxySettings.GetProxyCacheSettings()
            };

            // The container goes through a temporary .gz file, the form the tool saves.
            string filePath = Path.GetTempFileName();
            // The bytes are read back before the finally deletes the temporary file.
            try
            {
                new GZipDataContractSerializerUtility<SettingsContainer>().Serialize(container, filePath);
                return File.ReadAllBytes(filePath);
            }
            finally
            {
                // Runs even when serialization throws, so no temporary file is left behind.
                File.Delete(filePath);
            }
        }

        /// <summary>
        /// Groups are applied in the order below, each only when its flag is set. If a later group
        /// throws, the earlier ones stay applied. A chosen group whose list is null in the file
        /// throws at its foreach.
        /// </summary>
        public void ImportSettings(byte[] settings, SettingsImporterOptions options)
        {
            SettingsContainer container;
            string filePath = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(filePath, settings);
                // The container is read before the finally deletes the file. A bad file throws
                // from here, so nothing is imported and nothing is logged.
                container = new GZipDataContractSerializerUtility<SettingsContainer>().Deserialize(filePath);
            }
            finally
            {
                File.Delete(filePath);
            }
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "Importing settings: {0}", options);

            if (options.HasFlag(SettingsImporterOptions.AllReportSettings))
            {
                foreach (ReportData report in container.ReportSettings)
                {
                    // A report id not yet known is added and a known one is updated, so reports
                    // that are not in the file are kept.
                    if (ReportSettings.GetReportData(report.reportId) != null)
                        ReportSettings.UpdateReport(report);
                    else
                        ReportSettings.AddReport(report, false);
                }
            }
            if (options.HasFlag(SettingsImporterOptions.AuthenticationSettings))
            {
                // The current rules are copied with ToList before they are removed, so the loop
                // does not walk a list it is changing. The file's rules then replace them all, and
                // the on/off state is set last.
                foreach (var rule in AuthorizationSettings.GetAuthorizationRulesSettings().ToList())
                    AuthorizationSettings.RemoveAuthorizationRule(rule.Id);
                foreach (var rule in container.AuthenticationSettings.AuthorizationRulesList)
                    AuthorizationSettings.AddAuthorizationRule(rule);
                AuthorizationSettings.SetAuthenticationState(container.AuthenticationSettings.Enabled);
            }
            if (options.HasFlag(SettingsImporterOptions.AutoUpdateSettings))
            {
                foreach (var engine in container.AutoUpdateSettings)
                    AutoUpdateSettings.SetAutoUpdateSettings(engine.Key, engine.Value);
            }
            if (options.HasFlag(SettingsImporterOptions.DatabaseSettings))
                GeneralSettings.SetDatabaseSettings(container.DatabaseSettings);
            if (options.HasFlag(SettingsImporterOptions.LoggingSettings))
                LoggingSettings.UpdateLoggingSettings(container.LoggingOptions);
            if (options.HasFlag(SettingsImporterOptions.NotificationsSettings))
                NotificationsSettings.SetNotificationsSettings(container.NotificationsSettings);
            // One flag covers all seven general options below.
            if (options.HasFlag(SettingsImporterOptions.OptionsSettings))
            {
                GeneralSettings.SetDataRetention(container.DataRetentionSettings);
                GeneralSettings.SetDetailedDataRetention(container.DetailedDataRetentionSettings);
                GeneralSettings.SetProxyArrayIpAddress(container.ProxyArrayIpAddress);
                GeneralSettings.SetFileScanningCache(container.FileScanningCacheSettings);
                GeneralSettings.SetUserPagesLanguage(container.SupportedLanguagesSettings);
                GeneralSettings.SetTemporaryWhiteListHours(container.TemporaryWhiteListHoursSettings);
                GeneralSettings.SetAnonimizationSettings(container.AnonimizationSettings);
            }
            if (options.HasFlag(SettingsImporterOptions.WebCategorizationSettings))
                GeneralSettings.SetWebCategorizationState(container.WebCategorizationStateSettings);
            if (options.HasFlag(SettingsImporterOptions.WebFilteringPolicies))
                ImportPolicies(PolicySettingType.WebFiltering, container.WebFilteringPoliciesSettings, PolicySettings.UpdateWebFilteringPolicy);
            if (options.HasFlag(SettingsImporterOptions.WebBrowsingPolicies))
                ImportPolicies(PolicySettingType.WebBrowsing, container.WebBrowsingPoliciesSettings, PolicySettings.UpdateWebBrowsingPolicy);
            if (options.HasFlag(SettingsImporterOptions.InstantMessagingPolicies))
                ImportPolicies(PolicySettingType.IMPolicies, container.IMControlPoliciesSettings, PolicySettings.UpdateIMControlPolicy);
            if (options.HasFlag(SettingsImporterOptions.StreamingMediaPolicies))
                ImportPolicies(PolicySettingType.SMPolicies, container.StreamingMediaPoliciesSettings, PolicySettings.UpdateStreamingMediaPolicy);
            if (options.HasFlag(SettingsImporterOptions.SearchEnginePolicies))
            {
                GeneralSettings.SetSafeSearchState(container.SafeSearchSettings);
                GeneralSettings.SetSearchTermsMonitoringSettings(container.SearchTermsMonitoringSettings);
            }
            if (options.HasFlag(SettingsImporterOptions.VirusScanningPolicies))
            {
                // The engine options travel with the virus-scanning policies, while the engine
                // on/off states belong to SecurityEngines below.
                ImportPolicies(PolicySettingType.VSPolicies, container.SecurityPoliciesSettings, PolicySettings.UpdateSecurityPolicy);
                foreach (var engine in container.AntivirusScanningEngineOptionsSettings)
                    PolicySettings.SetAntivirusEngineOptions(engine.Key, engine.Value);
            }
            if (options.HasFlag(SettingsImporterOptions.SecurityEngines))
            {
                foreach (var engine in container.AntivirusEngineStateSettings)
                    PolicySettings.SetAntivirusEngineState(engine.Key, engine.Value);
                PolicySettings.SetAntiphishingState(container.AntiphishingStateSettings);
                PolicySettings.SetAntiphishingNotificationData(container.AntiphishingNotificationSettings);
                PolicySettings.SetGaldeRelState(container.GaldeRelStateSettings);
                PolicySettings.SetGaldeRelNotificationData(container.GaldeRelNotificationSettings);
            }
            if (options.HasFlag(SettingsImporterOptions.DownloadControlPolicies))
                ImportPolicies(PolicySettingType.DCPolicies, container.DownloadPoliciesSettings, PolicySettings.UpdateDownloadPolicy);
            if (options.HasFlag(SettingsImporterOptions.AlwaysBlocked))
                PolicySettings.UpdateBlacklistPolicy(container.BlacklistPolicySettings);
            if (options.HasFlag(SettingsImporterOptions.AlwaysAllowed))
                PolicySettings.UpdateWhitelistPolicy(container.WhitelistPolicySettings);
            if (options.HasFlag(SettingsImporterOptions.RemoteFilteringPolicies))
                ImportPolicies(PolicySettingType.RemoteFiltering, container.RemoteFilteringPolicies, PolicySettings.UpdateRemoteFilteringPolicy);
            if (options.HasFlag(SettingsImporterOptions.AllAlerts))
            {
                // Same pattern as the authorization rules: take a snapshot, remove every current
                // alert, then add the file's alerts.
                foreach (var alert in ActionAlertsSettings.GetActionAlertsSettings().ToList())
                    ActionAlertsSettings.RemoveActionAlert(alert.Id);
                foreach (var alert in container.ActionAlertSettings)
                    ActionAlertsSettings.AddActionAlert(alert);
            }
            if (options.HasFlag(SettingsImporterOptions.GeneralProxySettings))
                ProxySettings.SetProxySettings(container.ProxySettings);
            if (options.HasFlag(SettingsImporterOptions.HTTPSSettings))
                ProxySettings.SetProxyHttpsSettings(container.ProxyHttpsSettings);
            if (options.HasFlag(SettingsImporterOptions.ProxyCacheSettings))
                ProxySettings.SetProxyCacheSettings(container.ProxyCacheSettings);
        }

        /// <summary>
        /// Fetches each policy again in full by ID, in the order GetPolicies returns them.
        /// </summary>
        private List<T> GetPolicies<T>(PolicySettingType type, Func<Guid, T> getPolicy)
        {
            return PolicySettings.GetPolicies(type).Select(policy => getPolicy(policy.ID)).ToList();
        }

        /// <summary>
        /// The imported policies replace the current ones: those of the same ID are updated, the
        /// others added as new, and current policies the file lacks are removed (the default one
        /// stays).
        /// </summary>
        private void ImportPolicies<T>(PolicySettingType type, List<T> policies, Func<T, bool> updatePolicy) where T : BasePolicyData
        {
            // The snapshot is taken before any removal and later decides which imported policies
            // are new.
            var current = PolicySettings.GetPolicies(type).ToList();
            // The default policy is never removed, even when the file lacks it.
            foreach (var policy in current.Where(c => !c.IsDefault && !policies.Any(p => p.ID == c.ID)))
                PolicySettings.RemovePolicy(type, policy.ID);
            foreach (T policy in policies)
            {
                if (!current.Any(c => c.ID == policy.ID))
                    policy.ID = Guid.Empty;
                // The bool result of the update is not checked.
                updatePolicy(policy);
            }
        }
    }
}
