using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;
using System.ComponentModel;
using System.Diagnostics;
using System.Data.SQLite;


namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// Settings and configurations for BeldaTia
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared), Export(typeof(IGeneralSettings))]
    public class GeneralSettings : IGeneralSettings
    {
        #region Private fields

        private ApplicationInfo applicationInfo;
        private AnonimizationSettings anonymizationSettings;
        private DatabaseSettings databaseSettings;
        private SearchTermsMonitoringSettings searchTermsSettings;
        private string searchTermsMonitoringSettingsXmlPath;

        #endregion


        #region Public methods

        /// <summary>
        /// Gets the access control data - Used by Manual Proxy
        /// </summary>
        /// <returns>Access Control Data</returns>
        public AccessControlData GetAccessControlData()
        {
            var acInstance = new AccessControl();
            return acInstance.GetData();
        }

        /// <summary>
        /// Updates the access control data - Used by Manual Proxy
        /// </summary>
        /// <param name="data">The data required to updated the configuration.</param>
        /// <returns>True - if all was saved properly.</returns>
        public bool UpdateAccessControlData(AccessControlData data)
        {
            var acInstance = new AccessControl();
            return acInstance.UpdateData(data);
        }

        /// <summary>
        /// Gets whether the WebFilter Safe Search feature is enabled
        /// </summary>
        /// <returns>True if it is enabled or False otherwise.</returns>
        public bool GetSafeSearchState()
        {
            var ret = ConfigHelper.GetItemBoolValue("Enforce_Safe_Search");

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Getting safe search state: {0}", ret);

            return ret;
        }

        /// <summary>
        /// Sets whether the WebFilter Safe Search feature is enabled
        /// </summary>
        /// <param name="newState">New state of Safe Search</param>
        public bool SetSafeSearchState(bool newState)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Setting safe search state: {0}", newState);

            return ConfigHelper.SetItemBoolValue("Enforce_Safe_Search", newState);
        }

        /// <summary>
        /// Gets the WebMonitor License Key from the DAL
        /// </summary>
        public string GetLicenseKey()
        {
            var ret = ConfigHelper.GetItemValue("Lic_Key");

            // The key itself is never logged, only whether it is empty.
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Getting license key: {0}", String.IsNullOrEmpty(ret) ? "<empty>" : "<hidden>");

            return ret;
        }

        /// <summary>
        /// Sets the WebMonitor License Key from the DAL
        /// </summary>
        /// <param name="newKey">New license key</param>
        public bool SetLicenseKey(string newKey)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Setting license key: {0}", String.IsNullOrEmpty(newKey) ? "<empty>" : "<hidden>");

            var ret = ConfigHelper.SetItemValue("Lic_Key", newKey);

            // Updates the cached info only if it has already been built; otherwise the next
            // GetApplicationInfo reads the new key from config.
            if (applicationInfo != null)
            {
                applicationInfo.LicenseKey = newKey;
            }

            return ret;
        }


        public string GetApplicationPath()
        {
             var rh = new Common.Utils.RegistryHelper();
            return rh.GetValue("SOFTWARE\\LANDETRO\\WebMonitor", "Path");
        }

        public string GetApplicationDataPath()
        {
             var rh = new Common.Utils.RegistryHelper();
            return rh.GetValue("SOFTWARE\\LANDETRO\\WebMonitor", "DataPath");
        }

        public string GetFileScanningDirectory()
        {
            return Path.Combine(this.GetApplicationDataPath(), "FileScanning");
        }

        /// <summary>
        /// Gets information about the WebMonitor Application
        /// </summary>
        /// <returns>WebMonitor Information About the Application</returns>
        public ApplicationInfo GetApplicationInfo()
        {
            // Built once and cached for the life of this shared instance; SetLicenseKey keeps
            // LicenseKey in sync, while the other fields are not refreshed.
            if (applicationInfo == null)
            {
                applicationInfo = new ApplicationInfo();
                applicationInfo.ApplicationPath = this.GetApplicationPath();
                applicationInfo.BuildNumber = ConfigHelper.GetItemValue("Version_Build");
                applicationInfo.LicenseKey = ConfigHelper.GetItemValue("Lic_Key");
                applicationInfo.ProductVersion = ConfigHelper.GetItemValue("Version");
                
                var rsh = new Common.Utils.RegistryHelper();
                string versionType = rsh.GetValue("SOFTWARE\\LANDETRO\\WebMonitor", "WMonVer");
                applicationInfo.InstallID = rsh.GetValue("SOFTWARE\\LANDETRO\\WebMonitor", "ID");

                // Throws if the registry value is missing; an unrecognised value throws
                // ArgumentOutOfRangeException and leaves applicationInfo partly filled and cached,
                // so later calls return it without VersionType set.
                switch (versionType.ToLowerInvariant())
                {
                    case "net":
                        applicationInfo.VersionType = BeldaTiaVersionType.Standalone;
                        break;
                    case "x64":
                        applicationInfo.VersionType = BeldaTiaVersionType.Standalone;
                        break;
                    case "isa":
                        applicationInfo.VersionType = BeldaTiaVersionType.ISA2006;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Invalid WebMonitor version type - " + versionType);
                }
                
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Getting application info: {0}", applicationInfo);
            }

            return applicationInfo;
        }

        /// <summary>
        /// Gets the custom action pages language, e.g. the language in which WebMonitor notifies the users.
        /// </summary>
        /// <returns>A SupportedLanguages value, representing the language.</returns>
        public SupportedLanguages GetUserPagesLanguage()
        {
            var rez = ConfigHelper.GetItemValue("Download_Status_Window_Language");

            var ret = ConversionMethods.StringToSupportedLanguages(rez);

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Getting user pages language: {0}", ret);

            return ret;
        }

        /// <summary>
        /// Sets the custom action pages language from the Dal. <seealso cref="GetUserPagesLanguage"/>
        /// </summary>
        public bool SetUserPagesLanguage(SupportedLanguages language)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Setting user pages language: {0}", language);

            // The page files are copied on a background thread while the setting is saved at once,
            // so this method returns before the copy has finished and its result does not reflect
            // copy failures.
            var bw = new BackgroundWorker();
            bw.DoWork += worker_DoWork;
            bw.RunWorkerAsync(language);

            return ConfigHelper.SetItemValue("Download_Status_Window_Language", language.ToString());
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // A boxed enum argument is never null here, but the check guards direct calls with no
            // argument.
            if (e.Argument != null)
            {
                ChangeUserPagesLanguage((SupportedLanguages)e.Argument);
            }
        }

        /// <summary>
        /// Does the actual replacement of the custom pages content with the files from the selected language directory
        /// </summary>
        /// <param name="language">A SupportedLanguages value, specifying the new language.</param>
        private void ChangeUserPagesLanguage(SupportedLanguages language)
        {
            try
            {
                //don't forget to update if new files or a folder structure is added
                var pages = new[] { "DownloadingPage.html", "HTTPSWarning.html", "BlockingMSG.html", "SoftBlockingMSG.html" };

                var langfolder = ConversionMethods.SupportedLanguagesToID(language);

                var userPagesFolder = Path.Combine(this.GetApplicationInfo().ApplicationPath, "UserPages");

                var langFolderPath = Path.Combine(userPagesFolder, langfolder);

                // An unknown language, or one with no folder, leaves the current pages untouched
                // instead of throwing.
                if (String.IsNullOrWhiteSpace(langfolder) || !Directory.Exists(langFolderPath)) return;

                foreach (var page in pages)
                {
                    var newFilePath = Path.Combine(langFolderPath, page);
                    var fileToReplacePath = Path.Combine(userPagesFolder, page);
                    // Pages missing from the language folder keep the file that is already there.
                    // The target's attributes are reset first so that a read-only file does not
                    // make the overwriting copy fail.
                    if (File.Exists(newFilePath))
                    {
                        File.SetAttributes(fileToReplacePath, FileAttributes.Normal);
                        File.Copy(newFilePath, fileToReplacePath, true);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Trace.TraceEvent(TraceEventType.Error, 0, "ChangeUserPagesLanguage thrown an exception: {0}", e);
            }
        }

        /// <summary>
        /// Gets the data retention limit in days.
        /// </summary>
        /// <returns>The database limit tn days</returns>
        public int GetDataRetention()
        {
            var ret = ConfigHelper.GetItemIntValue("General_Data_Retention_Days");

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Getting data retention value: {0}", ret);

            return ret;
        }

        /// <summary>
        /// Sets the data retention limit in days.
        /// </summary>
        /// <param name="value">New database limit</param>
        /// <returns>If all was saved Ok</returns>
        public bool SetDataRetention(int value)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Setting data retention value: {0}", value);

            return ConfigHelper.SetItemIntValue("General_Data_Retention_Days", value);
        }

        /// <summary>
        /// Gets the detailed data retention limit in days.
        /// </summary>
        /// <returns>The detailed database limit tn days</returns>
        public int GetDetailedDataRetention()
        {
            var ret = ConfigHelper.GetItemIntValue("Detailed_Data_Retention_Days");

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Getting detailed data retention value: {0}", ret);

            return ret;
        }

        /// <summary>
        /// Sets the detailed data retention limit in days.
        /// </summary>
        /// <param name="value">New detailed database limit</param>
        /// <returns>If all was saved Ok</returns>
        public bool SetDetailedDataRetention(int value)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Setting detailed data retention value: {0}", value);

            return ConfigHelper.SetItemIntValue("Detailed_Data_Retention_Days", value);
        }

        /// <summary>
        /// Gets the file scanning cache limit in hours.
        /// </summary>
        /// <returns>The file scanning cache limit in hours</returns>
        public int GetFileScanningCache()
        {
            var ret = ConfigHelper.GetItemIntValue("General_Download_Cache_Hours");

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Getting data file scanning cache value: {0}", ret);

            return ret;
        }

        /// <summary>
        /// Sets the file scanning cache limit in hours.
        /// </summary>
        /// <param name="value">New file scanning cache limit</param>
        /// <returns>True - Saved Ok</returns>
        public bool SetFileScanningCache(int value)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Setting data file scanning cache value: {0}", value);

            return ConfigHelper.SetItemIntValue("General_Download_Cache_Hours", value);
        }

        /// <summary>
        /// Gets the temporary white list in hours limit.
        /// </summary>
        /// <returns>The temporary white list in hours limit</returns>
        public int GetTemporaryWhiteListHours()
        {
            var ret = ConfigHelper.GetItemIntValue("General_Temp_Whitelist_Hours");

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Getting temporary white list hours value: {0}", ret);

            return ret;
        }

        /// <summary>
        /// Sets the temporary white list in hours limit.
        /// </summary>
        /// <param name="value">New temporary white list in hours limit</param>
        /// <returns>True - Saved OK</returns>
        public bool SetTemporaryWhiteListHours(int value)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Setting temporary white list hours value: {0}", value);

            return ConfigHelper.SetItemIntValue("General_Temp_Whitelist_Hours", value);
        }

        /// <summary>
        /// Gets the Proxy Array IP Address
        /// </summary>
        /// <returns>The Prox Array IP Address</returns>
        public string GetProxyArrayIpAddress()
        {
            var ret =  ConfigHelper.GetItemValue("Proxy_Array");

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Getting proxy array IP address value: {0}", ret);

            return ret;
        }

        /// <summary>
        /// Sets the Proxy Array IP Address from the Dal
        /// </summary>
        /// <param name="value">New Proxy Array IP Address</param>
        /// <returns>True - Saved OK</returns>
        public bool SetProxyArrayIpAddress(string value)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Setting proxy array IP address value: {0}", value);

            return ConfigHelper.SetItemValue("Proxy_Array", value);
        }

        /// <summary>
        /// Gets the Web Site Categorization - Web Grade status.
        /// </summary>
        /// <returns>The status - Is is enabled</returns>
        public bool GetWebCategorizationState()
        {
            var ret = ConfigHelper.GetItemBoolValue("Webgrade_Online_Lookup");

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Getting web categorization state: {0}", ret);

            return ret;
        }

        /// <summary>
        /// Sets the Web Site Categorization - Web Grade status.
        /// </summary>
        /// <param name="newState">The new status.</param>
        /// <returns>True - Saved OK</returns>
        public bool SetWebCategorizationState(bool newState)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Setting web categorization state: {0}", newState);

            return ConfigHelper.SetItemBoolValue("Webgrade_Online_Lookup", newState);
        }

        /// <summary>
        /// Gets the Alerting settings data
        /// </summary>
        /// <returns>The Alerting settings object</returns>
        public NotificationsSettingsData GetAlertingSettings()
        {
            var n = new NotificationsSettings();
            return n.GetNotificationsSettings();
        }

        /// <summary>
        /// Saves Alerting settings data
        /// </summary>
        /// <param name="settings">The updated NotificationsSettingsData</param>
        /// <returns>True - Saved OK</returns>
        public bool SetAlertingSettings(NotificationsSettingsData settings)
        {
            var n = new NotificationsSettings();
            return n.SetNotificationsSettings(settings);
        }

        /// <summary>
        /// Gets the SMTP server password - Alerting
        /// </summary>
        /// <returns>The Alerting SMTP Server password, from the Dal.</returns>
        public string GetAlertingServerPassword()
        {
            var n = new NotificationsSettings();
            return n.GetNotificationsServerPassword();
        }


        /// <summary>
        /// Current anonymization status and password.
        /// </summary>
        public AnonimizationSettings GetAnonimizationSettings()
        {
            if (anonymizationSettings == null)
            {
                var firstPasswordEncrypted = ConfigHelper.GetItemValue("Password1");
                var secondPasswordEncrypted = ConfigHelper.GetItemValue("Password2");

                // Stored password hashes are read but never exposed; callers see the
                // "<DummyPassword>" placeholder, and SetAnonimizationSettings treats that
                // placeholder as "leave the stored password unchanged".
                anonymizationSettings = new AnonimizationSettings
                {
                    Enabled = ConfigHelper.GetItemBoolValue("AnonymizationStatus"),
                    FirstPassword = "<DummyPassword>",
                    SecondPassword = "<DummyPassword>"
                };
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Getting anonymization state: {0}", anonymizationSettings.Enabled);
            }

            return anonymizationSettings;
        }

        /// <summary>
        /// Saves the anonymization settings.
        /// </summary>
        /// <param name="settings">New anonymization state and password</param>
        public bool SetAnonimizationSettings(AnonimizationSettings settings)
        {
       

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Setting anonymization state: {0}", settings.Enabled);

            ConfigUpdateHelper cuh = new ConfigUpdateHelper();

            // All three writes share one ConfigUpdateHelper so they commit together; only an
            // SQLiteException triggers the rollback, and the exception is rethrown to the caller.
            try
            {
                cuh.SetItemBoolValue("AnonymizationStatus", settings.Enabled);
                // Any value other than the placeholder, compared case-insensitively, is treated as
                // a new password and saved encoded; the placeholder itself keeps the existing
                // Password1 value.
                if (String.Compare(settings.FirstPassword, "<DummyPassword>", true) != 0)
                {
                    cuh.SetItemValue("Password1", EncryptionHelper.EncodePassword(settings.FirstPassword));
                }
                if (String.Compare(settings.SecondPassword, "<DummyPassword>", true) != 0)
                {
                    cuh.SetItemValue("Password2", EncryptionHelper.EncodePassword(settings.SecondPassword));
                }
                cuh.CommitTransaction();
            }
            catch (SQLiteException)
            {
                cuh.RollbackTransaction();
                throw;
            }
            finally
            {
                if (cuh != null) cuh.Dispose();
            }

            // The cache is replaced only after a successful commit, so a failed save leaves the
            // previous cached settings in place.
            anonymizationSettings = new AnonimizationSettings
            {
                Enabled = settings.Enabled,
                FirstPassword = "<DummyPassword>",
                SecondPassword = "<DummyPassword>"
            };

            return true;
        }

        /// <summary>
        /// Validates the typed anonymization password
        /// </summary>
        /// <param name="firstPassword">True - First Password; False - Second Password</param>
        /// <param name="password">The user provided password</param>
        public bool ValidateAnonimizationPassword(bool firstPassword, string password)
        {
            var passwordStored = ConfigHelper.GetItemValue(firstPassword? "Password1" : "Password2");
            // Typing the placeholder itself never validates, even if it would match the stored
            // value, because the placeholder means "unchanged" on the save path.
            var isValid = String.Compare(password, "<DummyPassword>", true) != 0 && EncryptionHelper.EncodePassword(password).Equals(passwordStored);

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Anonymization validation returned: {0}", isValid);

            return isValid;
        }

        /// <summary>
        /// Gets the info dialog flags of the web UI (Data\InfoModalFlags.xml)
        /// </summary>
        public InfoModalFlags GetInfoModalFlags()
        {
            return new InfoModalFlagsSettings(this.GetApplicationDataPath()).GetFlags();
        }


        /// <summary>
        /// Gets database settings
        /// </summary>
        /// <returns>The Dal Settings</returns>
        public DatabaseSettings GetDatabaseSettings()
        {
            if (databaseSettings == null)
            {
                // The same relative path is used by SetDatabaseSettings; both must change
                // together.
                var dbSettingsPath = Path.Combine(this.GetApplicationPath(), "Data\\DatabaseSettings.xml");

                databaseSettings = Serializer.DeserializeObjectDataContract(dbSettingsPath, typeof(DatabaseSettings)) as DatabaseSettings;

                if (databaseSettings == null)
                {
                    // If the file is missing or does not deserialize, defaults are used and no
                    // token replacement or decryption is attempted.
                    databaseSettings = new DatabaseSettings();
                }
                else
                {
                    // replace tokens
                    if (!String.IsNullOrWhiteSpace(databaseSettings.EmbededDatabasePath))
                    {
                        // The token includes its trailing backslash, so the install path must end
                        // with a separator. For example, "%INSTALL_FOLDER%\\Data\\db.fdb" becomes
                        // "C:\\App\\Data\\db.fdb" when the path is "C:\\App\\".
                        databaseSettings.EmbededDatabasePath = databaseSettings.EmbededDatabasePath.Replace("%INSTALL_FOLDER%\\", this.GetApplicationPath());
                    }

                    // Decrypt password
                    if (!String.IsNullOrWhiteSpace(databaseSettings.Password))
                    {
                        databaseSettings.Password = EncryptionHelper.Decrypt(databaseSettings.Password);
                    }
                }

                // set username for embedded
                if (databaseSettings.DatabaseType == DatabaseType.Firebird)
                {
                    // For an embedded database the user name always becomes SYSDBA, whatever the
                    // file says, and also when the file could not be read and defaults were
                    // created.
                    databaseSettings.UserName = "SYSDBA";
                }

                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Getting database settings: {0}", databaseSettings);
            }

            // make sure that passwords is not out
            var ds = new DatabaseSettings
            {
                AuthentificationType = databaseSettings.AuthentificationType,
                DatabaseName = databaseSettings.DatabaseName,
                DatabaseType = databaseSettings.DatabaseType,
                EmbededDatabasePath = databaseSettings.EmbededDatabasePath,
                Password = "<DummyPassword>", // valid anon. password
                SQLServerAddress = databaseSettings.SQLServerAddress,
                UserName = databaseSettings.UserName
            };

            return ds;
        }


        /// <summary>
        /// Changes the database settings
        /// </summary>
        /// <param name="settings">New settings</param>
        /// <returns>True - All Saved Ok</returns>
        public bool SetDatabaseSettings(DatabaseSettings settings)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Setting database settings: {0}", settings);

            var dbSettingsPath = Path.Combine(this.GetApplicationPath(), "Data\\DatabaseSettings.xml");

            //Make sure that we are not saving the DAL password (we already have it in databaseSettings)
            if ("<DummyPassword>".Equals(settings.Password,StringComparison.InvariantCultureIgnoreCase))
            {
                if (databaseSettings == null)
                {
                    // Fills the databaseSettings field as a side effect; the returned copy is
                    // ignored because it carries the placeholder, not the real password.
                    this.GetDatabaseSettings(); //this should take care of databaseSettings
                }

                settings.Password = databaseSettings.Password;
            }

            // Encrypt password
            string pwd = settings.Password;
            // Only the encrypted form goes to the XML file; the plain value is kept in pwd and put
            // back afterwards so the cached object holds the usable password.
            settings.Password = EncryptionHelper.Encrypt(settings.Password);

            Serializer.SerializeObjectDataContract(settings, dbSettingsPath);

            // decrypt password for the memory version
            settings.Password = pwd;

            // The caller's object becomes the cache itself, so later changes the caller makes to
            // it affect what this service returns.
            databaseSettings = settings;
            return true;
        }


        /// <summary>
        /// Gets the database password. Database password is encrypted in the XML
        /// </summary>
        /// <returns>The database password</returns>
        public string GetDatabasePassword()
        {
            if (databaseSettings == null)
            {
                this.GetDatabaseSettings(); //this should take care of databaseSettings
            }

            // For an embedded database the cached password is overwritten, so any decrypted value
            // loaded from the file is replaced here and stays replaced in the cache.
            if (databaseSettings.DatabaseType == DatabaseType.Firebird)
            {
                databaseSettings.Password = "masterkey";
            }

            return databaseSettings.Password;
        }

        public void SetDalUpdateStatus(DataImporterStatusType status)
        {
            ConfigHelper.SetItemIntValue("DalUpdateStatus",(int)status);
            Log.Trace.TraceEvent(TraceEventType.Information,0,
                "General settings is setting data importer status type to: {0}, {1}", Enum.GetName(typeof(DataImporterStatusType), status), (int)status);
        }

        public DataImporterStatusType GetDalUpdateStatus()
        {
            DataImporterStatusType ret = DataImporterStatusType.NotStarted;
            
            var rez = ConfigHelper.GetItemIntValue("DalUpdateStatus");

            Log.Trace.TraceEvent(TraceEventType.Information, 0,
                "General settings retrieved dal update status with id {0}", rez);

            // The stored integer is cast without a range check, so an unknown value yields an
            // undefined enum member rather than Normal.
            ret = (DataImporterStatusType)rez;

       

            return ret;
        }

        /// <summary>
        /// Retreive search terms monitorings settings
        /// </summary>
        public SearchTermsMonitoringSettings GetSearchTermsMonitoringSettings()
        {

            if(this.searchTermsSettings == null)
            {

                // The settings are loaded once and cached; a file that is missing or cannot be
                // read falls back to defaults, which are not written back to disk.
                this.searchTermsSettings = Serializer.DeserializeObject(this.SearchTermsMonitoringSettingsXmlPath, typeof(SearchTermsMonitoringSettings)) as SearchTermsMonitoringSettings;
                if (this.searchTermsSettings == null)
                {
                    this.searchTermsSettings = new SearchTermsMonitoringSettings();
                }
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Getting search terms settings: {0}", this.searchTermsSettings);

            }

            return this.searchTermsSettings;
        }

        /// <summary>
        /// Save search terms monitorings settings
        /// </summary>
        /// <summary>
        /// The search settings together: safe search from its Config item and the monitoring
        /// settings; nothing stores the encrypted Google search switch, so it stays unset.
        /// </summary>
        public SearchTermsSettingsData GetSearchTermsSettingsData()
        {
            return new SearchTermsSettingsData
            {
                SafeSearchSettings = new SafeSearchSettingsData { IsSafeSearchEnabled = this.GetSafeSearchState() },
                SearchTermsMonitoringSettings = this.GetSearchTermsMonitoringSettings()
            };
        }

        public bool SetSearchTermsMonitoringSettings(SearchTermsMonitoringSettings settings)
        {

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Setting search terms settings: {0}", settings);

            Serializer.SerializeObject(settings, SearchTermsMonitoringSettingsXmlPath);

            // The cache is updated only after serialization returns, so an exception while saving
            // leaves the previous settings cached.
            this.searchTermsSettings = settings;

            return true;
        }

        private string SearchTermsMonitoringSettingsXmlPath
        {
            get
            {
                // The path is computed once from the registry and reused for every later read and
                // write.
                if (searchTermsMonitoringSettingsXmlPath == null)
                {
                    string appRootFolder = this.GetApplicationPath();

                    searchTermsMonitoringSettingsXmlPath = Path.Combine(appRootFolder, "Data\\SearchTermsMonitoringSettings.xml");
                }

                return searchTermsMonitoringSettingsXmlPath;

            }
        }

        public event Action DatabaseImportError;

        public void SetIISExpressProcessInfo(Process processInfo)
        {
            new IISExpressProcessInfoManager().SetIISExpressProcessInfo(processInfo);
        }

        public void ClearIISExpressProcessInfo()
        {
            new IISExpressProcessInfoManager().ClearIISExpressProcessInfo();
        }

        public CustomProcessInfo GetIISExpressProcessInfo()
        {
            return new IISExpressProcessInfoManager().GetIISExpressProcessInfo();
        }

        public bool GetShowDownloadStatusForBrowsersOnly()
        {
            return new MiscellaneousSettings(this.GetApplicationPath()).GetShowDownloadStatusForBrowsersOnly();
        }

        public bool IsApprovalNotificationsEnabled()
        {
            return new MiscellaneousSettings(this.GetApplicationPath()).IsApprovalNotificationsEnabled();
        }
        #endregion

    }
}
