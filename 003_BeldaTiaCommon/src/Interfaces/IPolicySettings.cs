/*
 * Declares the contract for reading and changing filter policies and the security-area switches.
 * Policies in the list-based methods are picked by PolicySettingType and Guid. Each policy kind
 * has a getter that returns a data object and an updater that takes the same type back. Changes
 * report through a bool. The whitelist and blacklist getters take no id, while the other
 * per-policy getters need one.
 */
namespace BeldaTia.Common.Interfaces
{
    using System;
    using System.Collections.Generic;
    using BeldaTia.Common.Data;

    public interface IPolicySettings
    {
        #region Filter policies

        IEnumerable<PolicySettingsInformation> GetPolicies(PolicySettingType type);

        /// <summary>
        /// Takes the policies of one type as a sequence whose order is the one to apply.
        /// </summary>
        bool ReorderPolicies(PolicySettingType type, IEnumerable<PolicySettingsInformation> list);

        bool RemovePolicy(PolicySettingType type, Guid id);

        /// <summary>
        /// flag is the new state of the policy picked by type and id.
        /// </summary>
        bool SetPolicyState(PolicySettingType type, Guid id, bool flag);

        WhitelistPolicyData GetWhitelistPolicy();

        bool UpdateWhitelistPolicy(WhitelistPolicyData policy);

        BlacklistPolicyData GetBlacklistPolicy();

        bool UpdateBlacklistPolicy(BlacklistPolicyData policy);

        IEnumerable<CategoryType> GetWebsiteContentCategories();

        #endregion

        #region Policies

        WebFilteringPolicyData GetWebFilteringPolicy(Guid id);

        bool UpdateWebFilteringPolicy(WebFilteringPolicyData policy);

        StreamingMediaPolicyData GetStreamingMediaPolicy(Guid id);

        bool UpdateStreamingMediaPolicy(StreamingMediaPolicyData policy);

        WebBrowsingPolicyData GetWebBrowsingPolicy(Guid id);

        bool UpdateWebBrowsingPolicy(WebBrowsingPolicyData policy);

        IMControlPolicyData GetIMControlPolicy(Guid id);

        bool UpdateIMControlPolicy(IMControlPolicyData policy);

        IEnumerable<FileTypeCategory> GetScanningFileCategories();

        DownloadPolicyData GetDownloadPolicy(Guid id);

        bool UpdateDownloadPolicy(DownloadPolicyData policy);

        SecurityPolicyData GetSecurityPolicy(Guid id);

        bool UpdateSecurityPolicy(SecurityPolicyData policy);

        #endregion

        #region Security AREA

        bool GetAntiphishingState();
        bool SetAntiphishingState(bool newState);

        PolicyViolationNotificationData GetAntiphishingNotificationData();
        bool SetAntiphishingNotificationData(PolicyViolationNotificationData notificationData);

        bool GetGaldeRelState();
        bool SetGaldeRelState(bool newState);

        PolicyViolationNotificationData GetGaldeRelNotificationData();
        bool SetGaldeRelNotificationData(PolicyViolationNotificationData notificationData);

        //NOTE: Virus Scanning
        bool GetAntivirusEngineState(AntivirusEngine engine);
        /// <summary>
        /// Antivirus state and options are kept per engine, so each call names the engine it reads
        /// or changes.
        /// </summary>
        bool SetAntivirusEngineState(AntivirusEngine engine, bool newState);

        AntivirusScanningEngineOptions GetAntivirusEngineOptions(AntivirusEngine engine);
        bool SetAntivirusEngineOptions(AntivirusEngine engine, AntivirusScanningEngineOptions options);

		RemoteFilteringPolicyVersionAndData GetRemoteFilteringPolicyVersionAndData();
		/// <summary>
		/// Called when the stored remote rules change, so the version and data are read again.
		/// </summary>
		void OnRemoteRulesChanged();
		RemoteFilteringPolicyData GetRemoteFilteringPolicy(Guid id);
		/// <summary>
		/// Builds remote filtering data from web filtering data, giving an object of the type
		/// UpdateRemoteFilteringPolicy accepts.
		/// </summary>
		RemoteFilteringPolicyData CloneWebToRemoteFilteringData(WebFilteringPolicyData webFilteringPolicyData);
		bool UpdateRemoteFilteringPolicy(RemoteFilteringPolicyData policy);
		

		#endregion
	}
}
