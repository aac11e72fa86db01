/*
 * Gathers the shared constants of the config manager in one place: file and folder names, flag
 * strings, the identifiers of the default policies, the key names of the configuration key-value
 * table, and limits for policies, URI matching and schedules. The static constructor fills
 * ConfigTableDefaults with a default string for each listed key, so numbers and on/off flags are
 * stored as text too. QuarantineDbHelper joins QuarantineDbFileName to the application data path,
 * and AgentRuleSiteParser uses UriWildcard and SubDomainSeparator to clean a site value before it
 * builds a Uri.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BeldaTia.ConfigManager
{
    public class Constants
    {
        public const string RemoteFilteringFileVersionConfig = "RemoteFilteringFileVersion";
        /// <summary>
        /// Some names carry a Data\ subfolder with a backslash separator while others are bare file
        /// names, so code that joins them to a base folder must know which kind it has.
        /// </summary>
        public const string RemoteFilteringFileName = @"Data\RemoteFilteringPolicies.xml";
        public const string RemoteFilteringPoliciesDataFileName = "RemoteFilteringPoliciesData.gz";
        public const string SiteCategoryGroupsFileName = "SiteCategoryGroups.xml";
        public const string FileTypeGroupsFileName = "FileTypeGroups.xml";
        public const string ReportTemplatesFileName = "ReportTemplates.xml";
        public const string ReportsCustomFileName = "Reports.xml";
        public const string ReportsDefaultFileName = "ReportsDefault.xml";
        public const string ReportsHistoryFileName = "ReportsHistory.xml";
        public const string AuthenticationSettingsFileName = "AuthenticationSettings.xml";
        public const string LoggingSettingsFileName = "LoggingSettings.xml";
        public const string AgentListenerLogsFolderName = "AgentLogs";
        public const string AgentListenerSettingsFileName = "AgentListenerSettings.xml";
        public const string InstallFolderPlaceholder = "?INSTALL_FOLDER?";
        public const string DataFolderName = "Data";
        /// <summary>
        /// Also used at 146 as the default for DetailedDataRetentionConfig, so changing it changes
        /// that stored default ("100" today) as well.
        /// </summary>
        public const int ReportHistoryMaxItems = 100;
        public const string ProxySettingsFileName = "ProxyConfig.xml";
        public const string ActionAlertsSettingsFileName = @"Data\Alerting\ActionAlertsSettings.xml";
        public const string SearchTermsMonitoringSettingsFileName = @"Data\SearchTermsMonitoringSettings.xml";
        public const string SearchTermsSettingsFileName = @"Data\SearchTermsSettings.xml";
        public const string DatabaseSettingsFileName = @"Data\DatabaseSettings.xml";
        /// <summary>
        /// Two flag vocabularies exist: TrueString/FalseString, used at 204, and
        /// EnabledString/DisableString, used for most on/off keys; a reader of a key must expect
        /// the same pair its default uses.
        /// </summary>
        public const string TrueString = "true";
        public const string FalseString = "false";
        public const string EnabledString = "Enabled";
        public const string DisableString = "Disabled";
        /// <summary>
        /// Default value of every password key (192, 200, 201), so an unset password reads back as
        /// this placeholder rather than as an empty string.
        /// </summary>
        public const string DummyPassword = "<DummyPassword>";
        public const string AlertingSettingsChangedEvent = "BeldaTiaAlertingSettingsChangedEvent";
        public const string DefaultIp = "0.0.0.0";
        /// <summary>
        /// A fixed HTTP/1.1 GET request: each header line ends in CRLF, a blank CRLF line ends the
        /// headers, and Content-Length 0 means no body follows.
        /// </summary>
        public const string HttpRequestToGoogle = "GET http://www.google.com/ HTTP/1.1 \r\nContent-Type: text/html\r\nContent-Length: 0\r\n\r\n";
        /// <summary>
        /// An HTTP response's status line begins with these four characters.
        /// </summary>
        public const string HttpResponseString = "HTTP";
        public const string FirebirdDefaultUsername = "SYSDBA";
        public const string FirebirdDefaultPassword = "masterkey";
        public const string ConfigurationDbFileName = "configuration.db";
        public const string QuarantineDbFileName = "quarantine.db";
        public const string StartUpTaskAlertsXmlFile = @"Data\startuptasksalerts.xml";
        /// <summary>
        /// Also a config key, with an empty default at 208, although it is declared outside the
        /// config key region.
        /// </summary>
        public const string IISExpressProcessInfo = "IISExpressProcessInfo";
        public const char IISExpressProcessInfoSeparator = ':';
        public const string AgentsInfoDataFileName = "AgentsInfoData.xml";

        /// <summary>
        /// These are static readonly rather than const because a Guid cannot be a compile-time
        /// constant; each is parsed once, when the type is initialised.
        /// </summary>
        public static readonly Guid WebFilteringDefaultPolicyID = new Guid("092A42A5-3C93-4cda-AF05-C0445F6466A1");
        public static readonly Guid StreamingMediaDefaultPolicyID = new Guid("825D2867-1816-4D73-9CBE-B88D1FB9A1BD");
        public static readonly Guid IMDefaultPolicyID = new Guid("A661C127-84AB-4b1d-9C6B-F2179BB0DA16");
        public static readonly Guid DownloadControlDefaultPolicyID = new Guid("0235DA35-DA17-4c48-A441-680FF7DFE5F6");
        public static readonly Guid SecurityDefaultPolicyID = new Guid("0CD87F82-5975-4552-ACAB-B9A1FEAD1CD1");

        #region Config table key names
        /// <summary>
        /// The string values, not the field names, are the table keys, and the two do not always
        /// match: this field holds Webgrade_Online_Lookup, as do the three update keys at 88 to 90.
        /// </summary>
        public const string WebCategorizationConfig = "Webgrade_Online_Lookup";
        public const string TemporaryWhiteListHoursConfig = "General_Temp_Whitelist_Hours";
        public const string ProxyArrayConfig = "Proxy_Array";
        public const string FileScanningCacheConfig = "General_Download_Cache_Hours";
        public const string DataRetentionConfig = "General_Data_Retention_Days";
        public const string DetailedDataRetentionConfig = "Detailed_Data_Retention_Days";
        public const string UserPagesLanguageConfig = "Download_Status_Window_Language";
        public const string LicenseKeyConfig = "Lic_Key";
        public const string SafeSearchConfig = "Enforce_Safe_Search";

        //For GaldeRel
        public const string GaldeRelConfig = "GaldeRel";
        /// <summary>
        /// These keys share the GaldeRel_ prefix; the feature key itself defaults to Disabled (162)
        /// while its update check defaults to Enabled with an interval of "1".
        /// </summary>
        public const string TTUpdatesEnabledConfig = "GaldeRel_Check_For_Updates";
        public const string TTUpdatesCheckIntervalConfig = "GaldeRel_Check_Hours";
        public const string TTUpdatesNotifyConfig = "GaldeRel_Update_Success_Notifications";
        public const string TTBlockNotifyUsersEnabled = "GaldeRel_Notify_Users";
        public const string TTBlockNotifyAdminsEnabled = "GaldeRel_Notify_Admins";
        public const string TTBlockAdminNotificationMessage = "GaldeRel_Admin_Notification_Message";
        public const string TTBlockUserNotificationMessage = "GaldeRel_User_Notification_Message";


        // For Antiphishing
        public const string AntiphishingConfig = "Antiphishing";
        public const string AntiPHUpdatesEnabledConfig = "Antiphishing_Check_For_Updates";
        public const string AntiPHUpdatesCheckIntervalConfig = "Antiphishing_Check_Hours";
        public const string AntiPHUpdatesNotifyConfig = "Antiphishing_Update_Success_Notifications";
        public const string AntiPHBlockNotifyUsersEnabled = "Antiphishing_Notify_Users";
        public const string AntiPHBlockNotifyAdminsEnabled = "Antiphishing_Notify_Admins";
        public const string AntiPHBlockAdminNotificationMessage = "Antiphishing_Admin_Notification_Message";
        public const string AntiPHBlockUserNotificationMessage = "Antiphishing_User_Notification_Message";

        //For Brightcloud
        public const string BrightcloudUpdatesEnabledConfig = "Webgrade_Auto_Updates";
        public const string BrightcloudUpdatesCheckIntervalConfig = "Webgrade_Update_Check_Hours";
        public const string BrightcloudUpdatesNotifyConfig = "Webgrade_Update_Success_Notifications";

        //For Instant Messaging
        public const string IMUpdatesEnabledConfig = "InstantMessaging_Check_For_Updates";
        public const string IMUpdatesCheckIntervalConfig = "InstantMessaging_Check_Hours";
        public const string IMUpdatesNotifyConfig = "InstantMessaging_Update_Success_Notifications";

        //For Streaming Media
        public const string SMUpdatesEnabledConfig = "StreamingMedia_Check_For_Updates";
        public const string SMUpdatesCheckIntervalConfig = "StreamingMedia_Check_Hours";
        public const string SMUpdatesNotifyConfig = "StreamingMedia_Update_Success_Notifications";

        // Antivirus ids
        public const string KasperskyAntivirusId = "kaspersky";
        public const string BitdefenderAntivirusId = "bitdefender";
        public const string VipreAntivirusId = "norman";

        // For Alert System
        public const string AlerterFromEmailConfig = "Notifications_Email_Address";
        public const string AlerterServerNameConfig = "Notifications_Smtp_Server";
        public const string AlerterServerPortConfig = "Notifications_Smtp_Port";
        public const string AlerterRequiresAuthenConfig = "Notifications_Smtp_Requires_Authentication";
        public const string AlerterUsernameConfig = "Notifications_Smtp_Username";
        public const string AlerterPasswordConfig = "Notifications_Smtp_Password";
        public const string AlerterEnableSslConfig = "Notifications_Smtp_Enable_SSL";

        // For HTTPS
        public const string HttpsWarningPageConfig = "HTTPS_Warning_Page";
        public const string HttpsScanningConfig = "HTTPS_Scanning";

        //For Certificate
        public const string AnonymizationStatusConfig = "AnonymizationStatus";
        public const string AnonymizationFirstPasswordConfig = "Password1";
        public const string AnonymizationSecondPasswordConfig = "Password2";

        // For proxy authentication type
        public const string ProxyAuthenticationTypeNone = "None";
        public const string ProxyAuthenticationTypeBasic = "Basic";
        public const string ProxyAuthenticationTypeIntegrated = "Negotiate";

        // For DAL update
        public const string DalUpdatePending = "DalUpdatePending";
        public const string DalUpdateStatus = "DalUpdateStatus";

        /// <summary>
        /// Null until the static constructor runs. Const fields are inlined at compile time, so
        /// reading them does not trigger it; reading this field or one of the Guid fields does. The
        /// default comparer makes key lookups ordinal and case-sensitive.
        /// </summary>
        public static Dictionary<string, string> ConfigTableDefaults = null;

        /// <summary>
        /// Dictionary.Add throws on a key that is already present, so adding a default twice would
        /// make the whole type fail to initialise, not just that entry; each key must appear once.
        /// </summary>
        static Constants()
        {
            ConfigTableDefaults = new Dictionary<string, string>();

            // For Safe Search
            ConfigTableDefaults.Add(Constants.SafeSearchConfig, Constants.DisableString);

            ConfigTableDefaults.Add(Constants.LicenseKeyConfig, "Evaluation");
            ConfigTableDefaults.Add(Constants.UserPagesLanguageConfig, "English");
            ConfigTableDefaults.Add(Constants.DataRetentionConfig, "365");
            // ReportHistoryMaxItems.ToString() yields "100", so this default follows that
            // constant.
            ConfigTableDefaults.Add(Constants.DetailedDataRetentionConfig, Constants.ReportHistoryMaxItems.ToString());
            ConfigTableDefaults.Add(Constants.FileScanningCacheConfig, "27");
            ConfigTableDefaults.Add(Constants.TemporaryWhiteListHoursConfig, "52");
            // An empty string is a real default here and at 191 and 208, not a missing key;
            // readers must treat it as "no value" on their own.
            ConfigTableDefaults.Add(Constants.ProxyArrayConfig, "");
            ConfigTableDefaults.Add(Constants.WebCategorizationConfig, EnabledString);

            // Antiphishing
            ConfigTableDefaults.Add(Constants.AntiPHUpdatesEnabledConfig, EnabledString);
            ConfigTableDefaults.Add(Constants.AntiPHUpdatesCheckIntervalConfig, "2");
            ConfigTableDefaults.Add(Constants.AntiPHUpdatesNotifyConfig, EnabledString);
            ConfigTableDefaults.Add(Constants.AntiPHBlockNotifyUsersEnabled, DisableString);
            ConfigTableDefaults.Add(Constants.AntiPHBlockNotifyAdminsEnabled, DisableString);
            // The notification defaults are whole sentences stored as the value; the admin and
            // user texts differ only in wording.
            ConfigTableDefaults.Add(Constants.AntiPHBlockAdminNotificationMessage, "LANDETRO WebMonitor blocked access to a known phishing site.");
            ConfigTableDefaults.Add(Constants.AntiPHBlockUserNotificationMessage, "LANDETRO WebMonitor protected you from accessing a known phishing site.");

            // GaldeRel
            ConfigTableDefaults.Add(Constants.GaldeRelConfig, Constants.DisableString);
            ConfigTableDefaults.Add(Constants.TTUpdatesEnabledConfig, EnabledString);
            ConfigTableDefaults.Add(Constants.TTUpdatesCheckIntervalConfig, "1");
            ConfigTableDefaults.Add(Constants.TTUpdatesNotifyConfig, EnabledString);
            ConfigTableDefaults.Add(Constants.TTBlockNotifyUsersEnabled, DisableString);
            ConfigTableDefaults.Add(Constants.TTBlockNotifyAdminsEnabled, DisableString);
            ConfigTableDefaults.Add(Constants.TTBlockAdminNotificationMessage, "LANDETRO WebMonitor blocked access to a known GaldeRel site.");
            ConfigTableDefaults.Add(Constants.TTBlockUserNotificationMessage, "LANDETRO WebMonitor protected you from accessing a known GaldeRel site.");

            // Brightcloud
            ConfigTableDefaults.Add(Constants.BrightcloudUpdatesEnabledConfig, EnabledString);
            ConfigTableDefaults.Add(Constants.BrightcloudUpdatesCheckIntervalConfig, "9");
            ConfigTableDefaults.Add(Constants.BrightcloudUpdatesNotifyConfig, EnabledString);

            // Instant Messaging
            ConfigTableDefaults.Add(Constants.IMUpdatesEnabledConfig, EnabledString);
            ConfigTableDefaults.Add(Constants.IMUpdatesCheckIntervalConfig, "24");
            ConfigTableDefaults.Add(Constants.IMUpdatesNotifyConfig, EnabledString);

            // Streaming Media
            ConfigTableDefaults.Add(Constants.SMUpdatesEnabledConfig, EnabledString);
            ConfigTableDefaults.Add(Constants.SMUpdatesCheckIntervalConfig, "24");
            ConfigTableDefaults.Add(Constants.SMUpdatesNotifyConfig, EnabledString);

            // For Alert System
            ConfigTableDefaults.Add(Constants.AlerterFromEmailConfig, "WebMonitor@127.0.0.1");
            ConfigTableDefaults.Add(Constants.AlerterServerNameConfig, "127.0.0.1");
            ConfigTableDefaults.Add(Constants.AlerterServerPortConfig, "25");
            ConfigTableDefaults.Add(Constants.AlerterRequiresAuthenConfig, Constants.DisableString);
            ConfigTableDefaults.Add(Constants.AlerterUsernameConfig, "");
            ConfigTableDefaults.Add(Constants.AlerterPasswordConfig, Constants.DummyPassword);
            ConfigTableDefaults.Add(Constants.AlerterEnableSslConfig, Constants.DisableString);

            ConfigTableDefaults.Add(Constants.HttpsWarningPageConfig, Constants.EnabledString);
            ConfigTableDefaults.Add(Constants.HttpsScanningConfig, Constants.EnabledString);
            
            // For Certificate
            ConfigTableDefaults.Add(Constants.AnonymizationStatusConfig, Constants.DisableString);
            ConfigTableDefaults.Add(Constants.AnonymizationFirstPasswordConfig, Constants.DummyPassword);
            ConfigTableDefaults.Add(Constants.AnonymizationSecondPasswordConfig, Constants.DummyPassword);

            // For DAL 
            ConfigTableDefaults.Add(Constants.DalUpdatePending, Constants.FalseString);
            ConfigTableDefaults.Add(Constants.DalUpdateStatus, "0");

            // This key is declared at the top of the class, outside the config key region, but it
            // still gets a default of "1" here.
            ConfigTableDefaults.Add(Constants.RemoteFilteringFileVersionConfig, "1");
            ConfigTableDefaults.Add(Constants.IISExpressProcessInfo, "");
        }

        #endregion

        // For Policies
        public const int MaxNumberOfBlockedPolicies = 2;
        public const int MaxNumberOfAllowedPolicies = 2;
        public const int MinPolicyPriority = 1;

        // For URI and Wildcard
        public const int HttpsEndPosition = 9;
        public const int HttpEndPosition = 8;
        public const char UriQuerySeparator = '?';
        public const char UriPathSeparator = '/';
        /// <summary>
        /// AgentRuleSiteParser strips one leading "*" and then one leading "." from a site value:
        /// "*.example.com" becomes "example.com", and the leading "*" switches the domain match to
        /// EndsWith.
        /// </summary>
        public const string UriWildcard = "*";
        public const string SubDomainSeparator = ".";
        /// <summary>
        /// A path equal to "/" counts as no path; AgentRuleSiteParser keeps its own copy of this
        /// value and adds no path condition for it.
        /// </summary>
        public const string EmptyPath = "/";
        public const int WildcardPosition = 0;

        // For Schedule time
        public const char ActiveDay = '1';
        public const char InactiveDay = '0';
        /// <summary>
        /// Hours are not zero-padded: string.Format(BeginTimeFormat, 9) gives "9:00:00" and
        /// EndTimeFormat with 17 gives "17:59:59", unlike the padded full-day values at 236 and
        /// 237.
        /// </summary>
        public const string BeginTimeFormat = "{0}:00:00";
        public const string EndTimeFormat ="{0}:59:59";
        /// <summary>
        /// HoursInDay times DaysInWeek gives 168 hour slots in a week.
        /// </summary>
        public const int HoursInDay = 24;
        public const int DaysInWeek = 7;
        public const int ScheduleMinTimeIntervals = 1;
        /// <summary>
        /// These two bounds span a whole day, from the first second of hour 0 to the last second of
        /// hour 23.
        /// </summary>
        public const string ScheduleFullActiveBeginTime = "00:00:00";
        public const string ScheduleFullActiveEndTime = "23:59:59";
    }

    /// <summary>
    /// The priorities that temporary rules are added with; a rule added with one of them is
    /// sorted to its place at once.
    /// </summary>
    public enum TemporaryRulePriorities
    {
        /// <summary>
        /// Enabling has the lower number of the two and equals MinPolicyPriority.
        /// </summary>
        PriorityForEnabling = 1,
        PriorityForDownloading = 2
    }
}
