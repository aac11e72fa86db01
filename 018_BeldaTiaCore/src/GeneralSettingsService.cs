/*
 * Serves the general settings operations by passing each call to the imported IGeneralSettings
 * store. MEF composition in the constructor fills all four imported parts, so every method relies
 * on that composition having succeeded. Each call runs inside an ActivityTracerScope, logs any
 * exception as a warning and rethrows the same exception. Most setters, after the store write, ask
 * FilterComm to reload the general configuration. SetLicenseKey also notifies CallHome with the
 * previous key and then runs the ADM config update. The setters for user pages language,
 * anonimization, database and search terms settings only write the store.
 */
using System;
using System.ServiceModel;
using BeldaTia.Common;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Data;
using System.Diagnostics;
using System.ComponentModel.Composition;

namespace BeldaTia.Core
{
    /// <summary>
    /// Each instance builds its own dependencies in the constructor rather than receiving them.
    /// Creating one therefore needs CatalogManager's catalog to supply parts for all four [Import]
    /// properties below, or construction throws.
    /// </summary>
    [ErrorBehavior(typeof(ErrorHandler))]
    public class GeneralSettingsService : IGeneralSettingsService
    {
        #region Import members
        /// <summary>
        /// Backing store for every read and write in this class. It stays null until ComposeParts
        /// in the constructor assigns it.
        /// </summary>
        [Import]
        public IGeneralSettings GeneralSettings { get; set; }

        /// <summary>
        /// Used only to trigger ReloadGeneralConfiguration after a store write. The setters that
        /// skip the reload never touch it.
        /// </summary>
        [Import]
        public IFilterComm FilterComm { get; set; }

        /// <summary>
        /// Used only by SetLicenseKey, which passes it the key that was replaced.
        /// </summary>
        [Import]
        public ICallHome CallHome { get; set; }

        /// <summary>
        /// Used only by SetLicenseKey, as its last step after the reload and the CallHome
        /// notification.
        /// </summary>
        [Import]
        public IAgentConfigADMUpdater ConfigADMUpdater { get; set; }
        #endregion

        /// <summary>
        /// Fills the [Import] properties through MEF composition. On failure it logs a warning and
        /// rethrows, so no instance with unset imports reaches a caller.
        /// </summary>
        public GeneralSettingsService()
        {
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception err)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to initialize GeneralSettingsService {0}", err);
                throw;
            }
        }

        #region IGeneralSettingsService Members

        /// <summary>
        /// Reads straight from the store. The tracing scope is disposed on every exit from the
        /// using block, including the rethrow path.
        /// </summary>
        public AccessControlData GetAccessControlData()
        {
            using (new ActivityTracerScope(Log.Trace, "Read access control data"))
            {
                try
                {
                    return GeneralSettings.GetAccessControlData();
                }
                catch (Exception err)
                {
                    // This shape repeats in every method of the class: log a warning with the
                    // exception text, then rethrow with a bare throw. The caller still sees the
                    // original exception and its stack trace.
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read access control data {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Writes through the store, then triggers a filter reload. The reload runs whatever the
        /// store returns, including false, and that boolean is returned unchanged.
        /// </summary>
        public bool UpdateAccessControlData(AccessControlData data)
        {
            using (new ActivityTracerScope(Log.Trace, "Update access control data"))
            {
                try
                {
                    var result = GeneralSettings.UpdateAccessControlData(data);

                    // If the reload throws, the store write has already taken effect; the caller
                    // gets the exception instead of the result.
                    FilterComm.ReloadGeneralConfiguration();

                    return result;
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to update access control data {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Plain pass-through read of the safe search flag.
        /// </summary>
        public bool GetSafeSearchState()
        {
            using (new ActivityTracerScope(Log.Trace, "Read safe search state"))
            {
                try
                {
                    return GeneralSettings.GetSafeSearchState();
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read safe search state {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Same write-then-reload sequence as UpdateAccessControlData, applied to the safe search
        /// flag.
        /// </summary>
        public bool SetSafeSearchState(bool newState)
        {
            using (new ActivityTracerScope(Log.Trace, "Read safe search state"))
            {
                try
                {
                    var result = GeneralSettings.SetSafeSearchState(newState);

                    FilterComm.ReloadGeneralConfiguration();

                    return result;
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read safe search state {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns whatever the store holds. LicensingService treats null, empty or "evaluation" in
        /// any case as a key that skips its product checks.
        /// </summary>
        public string GetLicenseKey()
        {
            using (new ActivityTracerScope(Log.Trace, "Read license key"))
            {
                try
                {
                    return GeneralSettings.GetLicenseKey();
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read the license key {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// The order of steps matters. The old key must be read before the write replaces it,
        /// because CallHome.LicenseKeyChange receives the previous value. A throw at any step
        /// leaves the steps before it done and skips the rest. For example, if the reload throws,
        /// the new key is stored but neither CallHome nor the ADM update runs.
        /// </summary>
        public bool SetLicenseKey(string newKey)
        {
            using (new ActivityTracerScope(Log.Trace, "Set license key"))
            {
                try
                {
                    // Must stay before the write; afterwards the store would return the new key.
                    string oldKey = GeneralSettings.GetLicenseKey();

                    bool result = GeneralSettings.SetLicenseKey(newKey);

                    FilterComm.ReloadGeneralConfiguration();

                    // Runs even when the store write returned false.
                    CallHome.LicenseKeyChange(oldKey);

                    ConfigADMUpdater.UpdateConfigADM();

                    return result;
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to set the license key {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Plain pass-through read of the application information.
        /// </summary>
        public ApplicationInfo GetApplicationInfo()
        {
            using (new ActivityTracerScope(Log.Trace, "Read application information"))
            {
                try
                {
                    return GeneralSettings.GetApplicationInfo();
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read the application information {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Plain pass-through read of the user pages language.
        /// </summary>
        public SupportedLanguages GetUserPagesLanguage()
        {
            using (new ActivityTracerScope(Log.Trace, "Read user pages language"))
            {
                try
                {
                    return GeneralSettings.GetUserPagesLanguage();
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read user pages language {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Writes only. Unlike most setters here, it does not ask the filter to reload.
        /// </summary>
        public bool SetUserPagesLanguage(SupportedLanguages language)
        {
            using (new ActivityTracerScope(Log.Trace, "Set user pages language"))
            {
                try
                {
                    return GeneralSettings.SetUserPagesLanguage(language);
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to set user pages language {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the stored value untouched; this method checks no range.
        /// </summary>
        public int GetDataRetention()
        {
            using (new ActivityTracerScope(Log.Trace, "Get data retention value"))
            {
                try
                {
                    return GeneralSettings.GetDataRetention();
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to get data retention value {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Passes the value to the store without any bounds check in this layer, then reloads the
        /// filter.
        /// </summary>
        public bool SetDataRetention(int value)
        {
            using (new ActivityTracerScope(Log.Trace, "Set data retention"))
            {
                try
                {
                    var result = GeneralSettings.SetDataRetention(value);

                    FilterComm.ReloadGeneralConfiguration();

                    return result;
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to set data retention {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Same pass-through read as GetDataRetention, for the detailed retention value.
        /// </summary>
        public int GetDetailedDataRetention()
        {
            using (new ActivityTracerScope(Log.Trace, "Get detailed data retention value"))
            {
                try
                {
                    return GeneralSettings.GetDetailedDataRetention();
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to get detailed data retention value {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Same write-then-reload sequence as SetDataRetention, with no range check here.
        /// </summary>
        public bool SetDetailedDataRetention(int value)
        {
            using (new ActivityTracerScope(Log.Trace, "Set detailed data retention"))
            {
                try
                {
                    var result = GeneralSettings.SetDetailedDataRetention(value);

                    FilterComm.ReloadGeneralConfiguration();

                    return result;
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to set detailed data retention {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Plain pass-through read of the file scanning cache value.
        /// </summary>
        public int GetFileScanningCache()
        {
            using (new ActivityTracerScope(Log.Trace, "Read file scanning cache"))
            {
                try
                {
                    return GeneralSettings.GetFileScanningCache();
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read file scanning cache {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Stores the cache value unchecked, then triggers the filter reload.
        /// </summary>
        public bool SetFileScanningCache(int value)
        {
            using (new ActivityTracerScope(Log.Trace, "Save file scanning cache"))
            {
                try
                {
                    var result = GeneralSettings.SetFileScanningCache(value);

                    FilterComm.ReloadGeneralConfiguration();

                    return result;
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to save file scanning cache {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Plain pass-through read of the temporary white list hours.
        /// </summary>
        public int GetTemporaryWhiteListHours()
        {
            using (new ActivityTracerScope(Log.Trace, "Read temporary white list hours"))
            {
                try
                {
                    return GeneralSettings.GetTemporaryWhiteListHours();
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read temporary white list hours {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Stores the hours unchecked (zero or negative values are forwarded as they are), then
        /// reloads the filter.
        /// </summary>
        public bool SetTemporaryWhiteListHours(int value)
        {
            using (new ActivityTracerScope(Log.Trace, "Save temporary white list hours"))
            {
                try
                {
                    var result = GeneralSettings.SetTemporaryWhiteListHours(value);

                    FilterComm.ReloadGeneralConfiguration();

                    return result;
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to save temporary white list hours {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the stored string without parsing it.
        /// </summary>
        public string GetProxyArrayIpAddress()
        {
            using (new ActivityTracerScope(Log.Trace, "Read proxy array IP address"))
            {
                try
                {
                    return GeneralSettings.GetProxyArrayIpAddress();
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read proxy array IP address {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// The string goes to the store without being parsed or validated as an address here; the
        /// filter reload follows.
        /// </summary>
        public bool SetProxyArrayIpAddress(string value)
        {
            using (new ActivityTracerScope(Log.Trace, "Save proxy array IP address"))
            {
                try
                {
                    var result = GeneralSettings.SetProxyArrayIpAddress(value);

                    FilterComm.ReloadGeneralConfiguration();

                    return result;
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to save proxy array IP address {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Plain pass-through read of the web categorization flag.
        /// </summary>
        public bool GetWebCategorizationState()
        {
            using (new ActivityTracerScope(Log.Trace, "Read web categorization state"))
            {
                try
                {
                    return GeneralSettings.GetWebCategorizationState();
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read web categorization state {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Write-then-reload, the same as the other boolean setters.
        /// </summary>
        public bool SetWebCategorizationState(bool newState)
        {
            using (new ActivityTracerScope(Log.Trace, "Save web categorization state"))
            {
                try
                {
                    var result = GeneralSettings.SetWebCategorizationState(newState);

                    FilterComm.ReloadGeneralConfiguration();

                    return result;
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to save web categorization state {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// The trace labels call these the SMTP settings; the object comes straight from the store.
        /// </summary>
        public NotificationsSettingsData GetAlertingSettings()
        {
            using (new ActivityTracerScope(Log.Trace, "Read SMTP settings"))
            {
                try
                {
                    return GeneralSettings.GetAlertingSettings();
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read SMTP settings {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Saves the alerting settings, then reloads the filter. The store's boolean is returned
        /// whether true or false.
        /// </summary>
        public bool SetAlertingSettings(NotificationsSettingsData settings)
        {
            using (new ActivityTracerScope(Log.Trace, "Save SMTP settings"))
            {
                try
                {
                    var result = GeneralSettings.SetAlertingSettings(settings);

                    FilterComm.ReloadGeneralConfiguration();

                    return result;
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to save SMTP settings {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Has a separate read path from GetAlertingSettings. It returns whatever string the store
        /// yields.
        /// </summary>
        public string GetAlertingServerPassword()
        {
            using (new ActivityTracerScope(Log.Trace, "Read SMTP server password"))
            {
                try
                {
                    return GeneralSettings.GetAlertingServerPassword();
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read SMTP server password {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Plain pass-through read of the anonimization settings.
        /// </summary>
        public AnonimizationSettings GetAnonimizationSettings()
        {
            using (new ActivityTracerScope(Log.Trace, "Read anonimization settings"))
            {
                try
                {
                    return GeneralSettings.GetAnonimizationSettings();
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read anonimization settings {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Writes only; no filter reload follows, so nothing here signals the filter about the
        /// change.
        /// </summary>
        public bool SetAnonimizationSettings(AnonimizationSettings settings)
        {
            using (new ActivityTracerScope(Log.Trace, "Save anonimization settings"))
            {
                try
                {
                    var result = GeneralSettings.SetAnonimizationSettings(settings);

                    return result;
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to save anonimization settings {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Forwards both arguments unchanged. What firstPassword selects is decided by the store.
        /// </summary>
        public bool ValidateAnonimizationPassword(bool firstPassword, string password)
        {
            using (new ActivityTracerScope(Log.Trace, "Validate anonimization pass"))
            {
                try
                {
                    return GeneralSettings.ValidateAnonimizationPassword(firstPassword, password);
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to validate anonimization pass {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Plain pass-through read of the info modal flags.
        /// </summary>
        public InfoModalFlags GetInfoModalFlags()
        {
            using (new ActivityTracerScope(Log.Trace, "Read info modal flags"))
            {
                try
                {
                    return GeneralSettings.GetInfoModalFlags();
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read info modal flags {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Plain pass-through read of the database settings.
        /// </summary>
        public DatabaseSettings GetDatabaseSettings()
        {
            using (new ActivityTracerScope(Log.Trace, "Read database settings"))
            {
                try
                {
                    return GeneralSettings.GetDatabaseSettings();
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read database settings {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Writes only, with no filter reload. Compare the retention and cache setters, which do
        /// reload.
        /// </summary>
        public bool SetDatabaseSettings(DatabaseSettings settings)
        {
            using (new ActivityTracerScope(Log.Trace, "Save database settings"))
            {
                try
                {
                    var result = GeneralSettings.SetDatabaseSettings(settings);

                    return result;
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to save database settings {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the full settings object; the state accessors below derive from it.
        /// </summary>
        public SearchTermsMonitoringSettings GetSearchTermsMonitoringSettings()
        {
            using (new ActivityTracerScope(Log.Trace, "Read search terms settings"))
            {
                try
                {
                    return GeneralSettings.GetSearchTermsMonitoringSettings();
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read search terms settings {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Saves the whole object as given, with no reload.
        /// </summary>
        public bool SetSearchTermsMonitoringSettings(SearchTermsMonitoringSettings settings)
        {
            using (new ActivityTracerScope(Log.Trace, "Save search terms settings"))
            {
                try
                {
                    return GeneralSettings.SetSearchTermsMonitoringSettings(settings);
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to save search terms settings {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Derives the flag from the full settings object. If the store returned null, reading
        /// Enabled throws, and that exception goes through the same log-and-rethrow path.
        /// </summary>
        public bool GetSearchTermsMonitoringState()
        {
            using (new ActivityTracerScope(Log.Trace, "Read search terms monitoring state"))
            {
                try
                {
                    var settings = GeneralSettings.GetSearchTermsMonitoringSettings();
                    return settings.Enabled;
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read search terms monitoring settings settings {0}", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Read-modify-write: it fetches the whole settings object, changes only Enabled and saves
        /// it back. The other search terms fields are written back with the values just read. Like
        /// SetSearchTermsMonitoringSettings, it does not reload the filter.
        /// </summary>
        public bool SetSearchTermsMonitoringState(bool state)
        {
            using (new ActivityTracerScope(Log.Trace, "Save search terms monitoring state"))
            {
                try
                {
                    var settings = GeneralSettings.GetSearchTermsMonitoringSettings();
                    settings.Enabled = state;

                    return GeneralSettings.SetSearchTermsMonitoringSettings(settings);
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to save search terms monitoring state {0}", err);
                    throw;
                }
            }
        }

        #endregion
    }
}
