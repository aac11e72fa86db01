/*
 * Exposes over WCF the filtering policy configuration. Generic operations list, remove, reorder
 * and enable or disable policies of any PolicySettingType, addressing each one by Guid. Each
 * policy kind then has a Get by Guid and an Update that takes the full policy object. The
 * whitelist and blacklist are fetched without an id, so each exists once. Further sections hold
 * on/off states and notification data for antiphishing and GaldeRel, per-engine antivirus state
 * and options, and remote filtering, which can be seeded from a web filtering policy.
 */
namespace BeldaTia.Core
{
    #region Usings

    using System;
    using System.Collections.Generic;
    using System.ServiceModel;

    using BeldaTia.Common.Data;

    #endregion

    /// <summary>
    /// No Namespace is set, so WCF uses its default contract namespace, unlike most other service
    /// contracts here.
    /// </summary>
    [ServiceContract]
    public interface IPolicySettingsService
    {
        #region Generic Methods

        [OperationContract]
        IEnumerable<PolicySettingsInformation> GetPolicies(PolicySettingType type);

        /// <summary>
        /// Both the PolicySettingType and the Guid are required, so an id is looked up within one
        /// type only.
        /// </summary>
        [OperationContract]
        bool RemovePolicy(PolicySettingType type, Guid id);

        /// <summary>
        /// Receives the whole list of policy information items for the type, so the new order is
        /// taken from the sequence passed.
        /// </summary>
        [OperationContract]
        bool ReorderPolicies(PolicySettingType type, IEnumerable<PolicySettingsInformation> list);

        /// <summary>
        /// The bool flag is the new enabled state for the single policy identified by type and
        /// Guid.
        /// </summary>
        [OperationContract]
        bool SetPolicyState(PolicySettingType type, Guid id, bool flag);

        #endregion

        #region Blacklist & Whitelist Methods

        [OperationContract]
        WhitelistPolicyData GetWhitelistPolicy();

        /// <summary>
        /// Update takes the entire policy object and carries no separate id, since the whitelist is
        /// a single policy.
        /// </summary>
        [OperationContract]
        bool UpdateWhitelistPolicy(WhitelistPolicyData policy);

        [OperationContract]
        BlacklistPolicyData GetBlacklistPolicy();

        [OperationContract]
        bool UpdateBlacklistPolicy(BlacklistPolicyData policy);

        #endregion

        #region Web Browsing Methods

        [OperationContract]
        WebBrowsingPolicyData GetWebBrowsingPolicy(Guid id);

        [OperationContract]
        bool UpdateWebBrowsingPolicy(WebBrowsingPolicyData policy);

        #endregion

        #region Streaming Media Methods

        [OperationContract]
        StreamingMediaPolicyData GetStreamingMediaPolicy(Guid id);

        [OperationContract]
        bool UpdateStreamingMediaPolicy(StreamingMediaPolicyData policy);

        #endregion

        #region IM Control Methods

        [OperationContract]
        IMControlPolicyData GetIMControlPolicy(Guid id);

        [OperationContract]
        bool UpdateIMControlPolicy(IMControlPolicyData policy);

        #endregion

        #region Web Filtering Methods

        [OperationContract]
        WebFilteringPolicyData GetWebFilteringPolicy(Guid id);

        [OperationContract]
        bool UpdateWebFilteringPolicy(WebFilteringPolicyData policy);

        /// <summary>
        /// These two lookups return the choices available for web filtering, content categories and
        /// scanning file categories, and take no arguments.
        /// </summary>
        [OperationContract]
        IEnumerable<CategoryType> GetWebsiteContentCategories();

        [OperationContract]
        IEnumerable<FileTypeCategory> GetScanningFileCategories();

        #endregion

        #region File Security Methods

        [OperationContract]
        SecurityPolicyData GetSecurityPolicy(Guid id);

        [OperationContract]
        bool UpdateSecurityPolicy(SecurityPolicyData policy);

        #endregion

        #region File Download Methods

        [OperationContract]
        DownloadPolicyData GetDownloadPolicy(Guid id);

        [OperationContract]
        bool UpdateDownloadPolicy(DownloadPolicyData policy);

        #endregion

        #region Additional Policies Methods

        /// <summary>
        /// Antiphishing and GaldeRel each pair an on/off state with
        /// PolicyViolationNotificationData, so enabling one and changing its notification are
        /// separate calls.
        /// </summary>
        [OperationContract]
        bool GetAntiphishingState();

        [OperationContract]
        bool SetAntiphishingState(bool newState);

        [OperationContract]
        PolicyViolationNotificationData GetAntiphishingNotificationData();

        [OperationContract]
        bool SetAntiphishingNotificationData(PolicyViolationNotificationData notificationData);

        [OperationContract]
        bool GetGaldeRelState();

        [OperationContract]
        bool SetGaldeRelState(bool newState);

        [OperationContract]
        PolicyViolationNotificationData GetGaldeRelNotificationData();

        [OperationContract]
        bool SetGaldeRelNotificationData(PolicyViolationNotificationData notificationData);

        #endregion

        #region Antivirus

        /// <summary>
        /// Antivirus state and options are kept per AntivirusEngine value, so each engine is
        /// switched and configured on its own.
        /// </summary>
        [OperationContract]
        bool GetAntivirusEngineState(AntivirusEngine engine);

        [OperationContract]
        bool SetAntivirusEngineState(AntivirusEngine engine, bool newState);

        [OperationContract]
        AntivirusScanningEngineOptions GetAntivirusEngineOptions(AntivirusEngine engine);

        [OperationContract]
        bool SetAntivirusEngineOptions(AntivirusEngine engine, AntivirusScanningEngineOptions options);

        #endregion

        [OperationContract]
        RemoteFilteringPolicyData GetRemoteFilteringPolicy(Guid id);

        /// <summary>
        /// Takes a WebFilteringPolicyData as the source and returns void, so the caller receives no
        /// result or success flag.
        /// </summary>
        [OperationContract]
        void CloneWebToRemoteFilteringData(WebFilteringPolicyData webFilteringPolicyData);

        [OperationContract]
        bool UpdateRemoteFilteringPolicy(RemoteFilteringPolicyData policy);
    }
}
