/*
 * Exposes over WCF the general application settings as Get/Set pairs. These cover access control,
 * safe search, license key, user page language, data retention periods, file scanning cache,
 * temporary whitelist hours, proxy array address, web categorization, alerting, anonymization,
 * database and search term monitoring. Each setter returns a bool success flag instead of throwing
 * for a rejected value. GetApplicationInfo and GetInfoModalFlags are read-only, and so is
 * GetAlertingServerPassword, which has no matching setter in this contract.
 */
namespace BeldaTia.Core
{
    using System.ServiceModel;

    using BeldaTia.Common.Data;

    /// <summary>
    /// No Namespace is set, so WCF uses its default contract namespace rather than the one the
    /// other service contracts declare, and clients must be generated against that default.
    /// </summary>
    [ServiceContract]
    public interface IGeneralSettingsService
    {
        [OperationContract]
        AccessControlData GetAccessControlData();

        [OperationContract]
        bool UpdateAccessControlData(AccessControlData data);

        [OperationContract]
        bool GetSafeSearchState();

        [OperationContract]
        bool SetSafeSearchState(bool newState);

        [OperationContract]
        string GetLicenseKey();

        [OperationContract]
        bool SetLicenseKey(string newKey);

        [OperationContract]
        ApplicationInfo GetApplicationInfo();

        [OperationContract]
        SupportedLanguages GetUserPagesLanguage();

        [OperationContract]
        bool SetUserPagesLanguage(SupportedLanguages language);

        [OperationContract]
        int GetDataRetention();

        /// <summary>
        /// Retention, cache and whitelist values travel as plain ints, and this contract carries no
        /// unit or range.
        /// </summary>
        [OperationContract]
        bool SetDataRetention(int value);

        [OperationContract]
        int GetDetailedDataRetention();

        [OperationContract]
        bool SetDetailedDataRetention(int value);

        [OperationContract]
        int GetFileScanningCache();

        [OperationContract]
        bool SetFileScanningCache(int value);

        [OperationContract]
        int GetTemporaryWhiteListHours();

        [OperationContract]
        bool SetTemporaryWhiteListHours(int value);

        [OperationContract]
        string GetProxyArrayIpAddress();

        [OperationContract]
        bool SetProxyArrayIpAddress(string value);

        [OperationContract]
        bool GetWebCategorizationState();

        [OperationContract]
        bool SetWebCategorizationState(bool newState);

        [OperationContract]
        NotificationsSettingsData GetAlertingSettings();

        [OperationContract]
        bool SetAlertingSettings(NotificationsSettingsData settings);

        [OperationContract]
        string GetAlertingServerPassword();

        [OperationContract]
        AnonimizationSettings GetAnonimizationSettings();

        [OperationContract]
        bool SetAnonimizationSettings(AnonimizationSettings settings);

        /// <summary>
        /// Takes a bool flag together with the password and returns only whether it validates,
        /// without exposing the stored password.
        /// </summary>
        [OperationContract]
        bool ValidateAnonimizationPassword(bool firstPassword, string password);

        [OperationContract]
        InfoModalFlags GetInfoModalFlags();

        [OperationContract]
        DatabaseSettings GetDatabaseSettings();

        [OperationContract]
        bool SetDatabaseSettings(DatabaseSettings settings);

        [OperationContract]
        SearchTermsMonitoringSettings GetSearchTermsMonitoringSettings();

        [OperationContract]
        bool SetSearchTermsMonitoringSettings(SearchTermsMonitoringSettings settings);

        /// <summary>
        /// Search term monitoring has two separate entry points: a settings object and an on/off
        /// state, each with its own setter.
        /// </summary>
        [OperationContract]
        bool GetSearchTermsMonitoringState();

        [OperationContract]
        bool SetSearchTermsMonitoringState(bool state);
    }
}
