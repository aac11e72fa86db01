/*
 * Contract for the general application settings store. Most settings come in Get/Set pairs where
 * the setter returns a bool outcome. The alerting server password and the database password have
 * their own getters, apart from their settings objects. It also exposes paths, feature flags, the
 * data import status, IIS Express process details and an event raised on database import errors.
 */
using System;
using System.Diagnostics;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
	/// <summary>
	/// Interface implemented by all the managers that need to store and load general settings information
	/// </summary>
    public interface IGeneralSettings
    {
		AccessControlData GetAccessControlData();
		bool UpdateAccessControlData(AccessControlData data);
        ApplicationInfo GetApplicationInfo();
        string GetApplicationPath();
        string GetApplicationDataPath();
        /// <summary>
        /// Folder of the downloaded files kept for scanning.
        /// </summary>
        string GetFileScanningDirectory();
        SearchTermsSettingsData GetSearchTermsSettingsData();
        bool GetSafeSearchState();
        bool SetSafeSearchState(bool newState);
        string GetLicenseKey();
		bool SetLicenseKey (string newKey);
        SupportedLanguages GetUserPagesLanguage();
        bool SetUserPagesLanguage(SupportedLanguages language);
        int GetDataRetention();
        bool SetDataRetention(int value);
        int GetDetailedDataRetention();
        bool SetDetailedDataRetention(int value);
        int GetFileScanningCache();
        bool SetFileScanningCache(int value);
        int GetTemporaryWhiteListHours();
        bool SetTemporaryWhiteListHours(int value);
        string GetProxyArrayIpAddress();
        bool SetProxyArrayIpAddress(string value);
        bool GetWebCategorizationState();
        bool SetWebCategorizationState(bool newState);
        bool GetShowDownloadStatusForBrowsersOnly();
        bool IsApprovalNotificationsEnabled();
        
        NotificationsSettingsData GetAlertingSettings();
        bool SetAlertingSettings(NotificationsSettingsData settings);
        string GetAlertingServerPassword();

        AnonimizationSettings GetAnonimizationSettings();
        bool SetAnonimizationSettings(AnonimizationSettings settings);
        bool ValidateAnonimizationPassword(bool firstPassword, string password);

        InfoModalFlags GetInfoModalFlags();

        DatabaseSettings GetDatabaseSettings();
        bool SetDatabaseSettings(DatabaseSettings settings);
        string GetDatabasePassword();

        void SetDalUpdateStatus(DataImporterStatusType status);
        DataImporterStatusType GetDalUpdateStatus();

		/// <summary>
		/// Action has no parameters, so handlers learn only that an import error happened and must
		/// call the getters, such as GetDalUpdateStatus, for details.
		/// </summary>
		event Action DatabaseImportError;

		SearchTermsMonitoringSettings GetSearchTermsMonitoringSettings();
		bool SetSearchTermsMonitoringSettings(SearchTermsMonitoringSettings settings);

		/// <summary>
		/// The setter takes a live Process, but GetIISExpressProcessInfo returns a
		/// CustomProcessInfo, so callers get a separate type back rather than the Process they
		/// passed in; ClearIISExpressProcessInfo resets it.
		/// </summary>
		void SetIISExpressProcessInfo(Process settings);
		void ClearIISExpressProcessInfo();
		CustomProcessInfo GetIISExpressProcessInfo();	
	}
}
