/*
 * Declares the WCF contract the UI uses to read and change filtering, security and download
 * policies. Generic operations list, remove, reorder and enable or disable policies of the kind
 * chosen by a PolicySettingType. Typed Get and Update pairs load one policy by Guid and send back
 * its edited data, while the whitelist and blacklist are fetched with no id. Further pairs switch
 * the anti-phishing check, the GaldeRel check and each antivirus engine on or off and carry their
 * notification or scanning options. Every change except CloneWebToRemoteFilteringData reports its
 * outcome as a bool.
 */
namespace LANDETRO.WebMonitor.UI.Services.PolicySettings
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// No Namespace is given, so, unlike the enums below, its messages use the WCF default
    /// namespace.
    /// </summary>
    [ServiceContract(ConfigurationName = "PolicySettings.IPolicySettingsService")]
    public interface IPolicySettingsService
    {
        [OperationContract]
        List<PolicySettingsInformation> GetPolicies(PolicySettingType type);

        [OperationContract]
        bool RemovePolicy(PolicySettingType type, Guid id);

        [OperationContract]
        bool ReorderPolicies(PolicySettingType type, List<PolicySettingsInformation> list);

        [OperationContract]
        bool SetPolicyState(PolicySettingType type, Guid id, bool flag);

        [OperationContract]
        WhitelistPolicyData GetWhitelistPolicy();

        [OperationContract]
        bool UpdateWhitelistPolicy(WhitelistPolicyData policy);

        [OperationContract]
        BlacklistPolicyData GetBlacklistPolicy();

        [OperationContract]
        bool UpdateBlacklistPolicy(BlacklistPolicyData policy);

        /// <summary>
        /// The Guid picks one web browsing policy, but the matching Update call takes only the data
        /// object, with no separate id.
        /// </summary>
        [OperationContract]
        WebBrowsingPolicyData GetWebBrowsingPolicy(Guid id);

        [OperationContract]
        bool UpdateWebBrowsingPolicy(WebBrowsingPolicyData policy);

        [OperationContract]
        StreamingMediaPolicyData GetStreamingMediaPolicy(Guid id);

        [OperationContract]
        bool UpdateStreamingMediaPolicy(StreamingMediaPolicyData policy);

        [OperationContract]
        IMControlPolicyData GetIMControlPolicy(Guid id);

        [OperationContract]
        bool UpdateIMControlPolicy(IMControlPolicyData policy);

        [OperationContract]
        WebFilteringPolicyData GetWebFilteringPolicy(Guid id);

        [OperationContract]
        bool UpdateWebFilteringPolicy(WebFilteringPolicyData policy);

        [OperationContract]
        List<CategoryType> GetWebsiteContentCategories();

        [OperationContract]
        List<FileTypeCategory> GetScanningFileCategories();

        [OperationContract]
        SecurityPolicyData GetSecurityPolicy(Guid id);

        [OperationContract]
        bool UpdateSecurityPolicy(SecurityPolicyData policy);

        [OperationContract]
        DownloadPolicyData GetDownloadPolicy(Guid id);

        [OperationContract]
        bool UpdateDownloadPolicy(DownloadPolicyData policy);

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

        [OperationContract]
        bool GetAntivirusEngineState(AntivirusEngine engine);

        [OperationContract]
        bool SetAntivirusEngineState(AntivirusEngine engine, bool newState);

        [OperationContract]
        AntivirusScanningEngineOptions GetAntivirusEngineOptions(AntivirusEngine engine);

        [OperationContract]
        bool SetAntivirusEngineOptions(AntivirusEngine engine, AntivirusScanningEngineOptions options);

        [OperationContract]
        RemoteFilteringPolicyData GetRemoteFilteringPolicy(Guid id);

        /// <summary>
        /// Returns void but is not marked IsOneWay, so WCF still waits for the reply and a service
        /// fault still reaches the caller.
        /// </summary>
        [OperationContract]
        void CloneWebToRemoteFilteringData(WebFilteringPolicyData webFilteringPolicyData);

        [OperationContract]
        bool UpdateRemoteFilteringPolicy(RemoteFilteringPolicyData policy);
    }

    /// <summary>
    /// Uses the same 0 and 1 for User and Group as NetworkEntityType and adds IPAddress as 2;
    /// PolicyUserType in the models numbers these names from 1.
    /// </summary>
    [DataContract(Name = "UserEntityType", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum UserEntityType
    {
        [EnumMember]
        User = 0,
        [EnumMember]
        Group = 1,
        [EnumMember]
        IPAddress = 2
    }

    /// <summary>
    /// KB is 0, so a unit field left unset reads as KB; in the same way, the time units and period
    /// below default to Minutes and Day.
    /// </summary>
    [DataContract(Name = "BrowsingPolicyDataUnits", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum BrowsingPolicyDataUnits
    {
        [EnumMember]
        KB = 0,
        [EnumMember]
        MB = 1
    }

    [DataContract(Name = "BrowsingPolicyTimeUnits", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum BrowsingPolicyTimeUnits
    {
        [EnumMember]
        Minutes = 0,
        [EnumMember]
        Hours = 1
    }

    [DataContract(Name = "BrowsingPolicyTimePeriod", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum BrowsingPolicyTimePeriod
    {
        [EnumMember]
        Day = 0,
        [EnumMember]
        Week = 1,
        [EnumMember]
        Month = 2
    }

    [DataContract(Name = "StreamingMediaType", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum StreamingMediaType
    {
        [EnumMember]
        StreamingCategories = 0,
        [EnumMember]
        Applications = 1,
        [EnumMember]
        Generic = 2
    }

    /// <summary>
    /// Selects the list that GetPolicies, RemovePolicy, ReorderPolicies and SetPolicyState act on;
    /// a number with no EnumMember, such as 7, cannot be serialized.
    /// </summary>
    [DataContract(Name = "PolicySettingType", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum PolicySettingType
    {
        [EnumMember]
        WebBrowsing = 0,
        [EnumMember]
        WebFiltering = 1,
        [EnumMember]
        IMPolicies = 2,
        [EnumMember]
        SMPolicies = 3,
        [EnumMember]
        DCPolicies = 4,
        [EnumMember]
        VSPolicies = 5,
        [EnumMember]
        RemoteFiltering = 6
    }

    /// <summary>
    /// Mirrors PolicyActionType in the models member for member, values 0 to 6 included.
    /// </summary>
    [DataContract(Name = "PolicyAction", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum PolicyAction
    {
        [EnumMember]
        Allow = 0,
        [EnumMember]
        Block = 1,
        [EnumMember]
        BlockAndQuarantine = 2,
        [EnumMember]
        BlockAndDelete = 3,
        [EnumMember]
        Warn = 4,
        [EnumMember]
        WarnAndAllow = 5,
        [EnumMember]
        AccessRequest = 6
    }

    /// <summary>
    /// Numbered from 0, whereas EngineType numbers the same three engines from 1, so casting this
    /// enum's second member (1) to EngineType lands on EngineType's first member.
    /// </summary>
    [DataContract(Name = "AntivirusEngine", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum AntivirusEngine
    {
        [EnumMember]
        BitDefender = 0,
        [EnumMember]
        Kaspersky = 1,
        [EnumMember]
        Vipre = 2
    }

    /// <summary>
    /// Block is 3 here, while RemoteFilteringPolicyAction puts Block at 1 and Warn at 2, so casting
    /// a remote Warn (2) to this enum gives Quarantine; map between them by name.
    /// </summary>
    [DataContract(Name = "WebFilteringPolicyAction", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum WebFilteringPolicyAction
    {
        [EnumMember]
        Allow = 0,
        [EnumMember]
        Warn = 1,
        [EnumMember]
        Quarantine = 2,
        [EnumMember]
        Block = 3
    }

    [DataContract(Name = "RemoteFilteringPolicyAction", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum RemoteFilteringPolicyAction
    {
        [EnumMember]
        Allow = 0,
        [EnumMember]
        Block = 1,
        [EnumMember]
        Warn = 2
    }
}
