/*
 * Gathers every stored setting into one object with public fields. XmlSerializer writes these
 * fields as child elements named after them, in declaration order. They span reports,
 * authentication, engine updates, database, logging, notifications, retention periods, languages,
 * anonymization, the filtering and browsing policy lists, antivirus engines, downloads, blacklist
 * and whitelist, roaming users, alerts and proxy options.
 */
using System.Collections.Generic;
using System.Timers;
using System.Xml.Serialization;

namespace BeldaTia.Common.Data
{
  /// <summary>
  /// Container for all settings data.
  /// It is expected to be xml-serialized/deserialized.
  /// </summary>
  public class SettingsContainer
  {
    /// <summary>
    /// Renaming or removing a field changes its element name, so existing settings XML will no
    /// longer fill it and it stays at its default.
    /// </summary>
    public SettingsVersion SettingsVersion;
    public List<ReportData> ReportSettings;
    public AuthenticationSettings AuthenticationSettings;
    public List<KeyValuePair<EngineType, EngineAutoUpdateSettings>> AutoUpdateSettings;
    public DatabaseSettings DatabaseSettings;
    public LoggingOptions LoggingOptions;
    public NotificationsSettingsData NotificationsSettings;
    /// <summary>
    /// Integer settings read as 0 when their element is missing from the XML.
    /// </summary>
    public int DataRetentionSettings;
    public int DetailedDataRetentionSettings;
    public string ProxyArrayIpAddress;
    public int FileScanningCacheSettings;
    public SupportedLanguages SupportedLanguagesSettings;
    public int TemporaryWhiteListHoursSettings;
    public AnonimizationSettings AnonimizationSettings;

    // Application Enforcement
    public bool WebCategorizationStateSettings;
    public List<WebFilteringPolicyData> WebFilteringPoliciesSettings;
    public List<WebBrowsingPolicyData> WebBrowsingPoliciesSettings;
    public List<IMControlPolicyData> IMControlPoliciesSettings;
    public List<StreamingMediaPolicyData> StreamingMediaPoliciesSettings;

    public bool SafeSearchSettings;
    public SearchTermsMonitoringSettings SearchTermsMonitoringSettings;

    // Safety
    public List<SecurityPolicyData> SecurityPoliciesSettings;

    // Antivirus
    public List<KeyValuePair<AntivirusEngine, bool>> AntivirusEngineStateSettings;
    public List<KeyValuePair<AntivirusEngine, AntivirusScanningEngineOptions>> AntivirusScanningEngineOptionsSettings;
    public bool AntiphishingStateSettings;
    public PolicyViolationNotificationData AntiphishingNotificationSettings;
    public bool GaldeRelStateSettings;
    public PolicyViolationNotificationData GaldeRelNotificationSettings;

    // Downloads
    public List<DownloadPolicyData> DownloadPoliciesSettings;

    // Filtering Exceptions
    public BlacklistPolicyData BlacklistPolicySettings;
    public WhitelistPolicyData WhitelistPolicySettings;

    // Roaming users
    public List<RemoteFilteringPolicyData> RemoteFilteringPolicies;

    // Alerts
    public List<ActionAlertSettings> ActionAlertSettings;

    /// <summary>
    /// The three proxy groups are separate objects, so a missing element leaves just that one null.
    /// </summary>
    public ProxySettingsData ProxySettings;
    public ProxyHttpsSettingsData ProxyHttpsSettings;

    public ProxyCacheSettingsData ProxyCacheSettings;
  }

}
