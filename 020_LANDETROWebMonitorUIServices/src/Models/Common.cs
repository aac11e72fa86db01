/*
 * Holds the shared enumerations the UI service models use for filters, report options, sort
 * columns, engine and licensing states, policy actions and scheduling choices. None of them
 * carries serialization attributes. Several mirror enums in the service contracts that use the
 * same names but different numbering, so values crossing between them must be converted by name
 * rather than cast. Where a member has no explicit number, the compiler gives it the previous
 * value plus one, so adding a member in the middle renumbers everything after it.
 */
namespace LANDETRO.WebMonitor.UI.Services.Models
{
    using System.Data.Common;

    #region Enums
    /// <summary>
    /// The first five members are numbered explicitly and the rest continue by one, so Policies is
    /// 5, Threshold is 11 and AgentVersion is 12.
    /// </summary>
    public enum FilterType
    {
        Categories = 0,
        Domains = 1,
        Sites = 2,
        Users = 3,
        EventLog = 4,
        Policies,
        PolicyActions,
        PolicyTypes,
        SearchEngines,
        SearchTerms,
        Viruses,
        Threshold,
        AgentVersion
    }

    /// <summary>
    /// User and Group are 1 and 2 here, while the contract-side UserEntityType and
    /// NetworkEntityType use 0 and 1 for the same names; 0 here means None.
    /// </summary>
    public enum PolicyUserType
    {
        None = 0,
        User = 1,
        Group = 2,
        Ip = 3,
        IpRange = 4
    }

    public enum SQLServerAuthentificationType
    {
        WindowsAuthentification = 0,
        SQLServerAuthentification = 1,
    }

    public enum Language
    {
        English = 0,
        Arabic = 1,
        SimplifiedChinese = 2,
        TraditionalChinese = 3,
        Czech = 4,
        Dutch = 5,
        French = 6,
        German = 7,
        Italian = 8,
        Portugese = 9,
        Polish = 10,
        Russian = 11,
        Spanish = 12,
        Turkish = 13
    }

    public enum UpdateFrequencyType
    {
        FrequencyCheckEveryNoMinutes = 0,
        FrequencyDailyAt = 1
    }

    public enum WPADIPAddressType
    {
        DNS = 0,
        DHCP = 1
    }

    public enum TemporaryPolicyType
    {
        For = 0,
        Until = 1
    }

    public enum LicensingStatus
    {
        Evaluation = 0,
        Active = 1,
        CheckFailed = 2,
        MaintenanceExpired = 3,
        ExpiredEvaluation = 4,
        DifferentVersion = 5,
        DifferentEdition = 6
    }

    public enum EngineStatus
    {
        Off = 0,
        On = 1,
        Updating = 2
    }

    /// <summary>
    /// Values 1 to 4 are general statuses and 5 to 8 the matching licence statuses, so each licence
    /// value is its general value plus 4, and the first four line up with EngineType 1 to 4. The
    /// last pair breaks that pattern with 9 and 10, while EngineType numbers that engine 5. No
    /// member is 0, so default(EngineStatusType) names no status.
    /// </summary>
    public enum EngineStatusType
    {
        BitDefenderGeneralStatus = 1,
        KasperskyGeneralStatus = 2,
        VipreGeneralStatus = 3,
        BrightCloudStatus = 4,
        BitDefenderLicenceStatus = 5,
        KasperskyLicenceStatus = 6,
        VipreLicenceStatus = 7,
        BrightCloudLicenceStatus = 8,
        AntiPhishingGeneralStatus = 9,
        AntiPhishingLicenseStatus = 10
    }

    /// <summary>
    /// Numbering starts at 1, so a default value of 0 matches no member, and ProductUpdate, having
    /// no number, becomes 9. AntivirusEngine in the policy contract numbers the first three engines
    /// from 0, so a cast between the two shifts each engine by one.
    /// </summary>
    public enum EngineType
    {
        BitDefender = 1,
        Kaspersky = 2,
        Vipre = 3,
        BrightCloud = 4,
        AntiPhishing = 5,
        GaldeRel = 6,
        InstantMessaging = 7,
        StreamingMedia = 8,
        ProductUpdate
    }

    public enum ExportType
    {
        PDF,
        XLS,
        DOC
    }

    public enum MonitoringAlertTrigger
    {
        SitesAccessed,
        Blocks,
        WarningsBypassed
    }

    public enum PageType
    {
        Bandwidth = 0,
        Activity = 1,
        AllowedOnly = 2,
        FilteredOnly = 3,
        Security = 4
    }

    /// <summary>
    /// Has the same names and values 0 to 6 as the PolicyAction data contract enum, so the two can
    /// be matched by name or by number.
    /// </summary>
    public enum PolicyActionType
    {
        Allow = 0,
        Block = 1,
        BlockAndQuarantine = 2,
        BlockAndDelete = 3,
        Warn = 4,
        WarnAndAllow = 5,
        AccessRequest = 6
    }

    /// <summary>
    /// Numbered from 1, while ReportPolicyType orders the same three names from 0: Download is 3
    /// here and 0 there, so convert by name.
    /// </summary>
    public enum PolicyType
    {
        Filter = 1,
        Security = 2,
        Download = 3
    }

    public enum ReportDateRangeType
    {
        Today = 0,
        Yesterday = 1,
        ThisWeek = 2,
        LastWeek = 3,
        ThisMonth = 4,
        LastMonth = 5,
        Custom = 6
    }

    public enum ReportOnData
    {
        All = 0,
        DownloadAllowed = 1,
        UploadFiltered = 2
    }

    public enum ReportPolicyAction
    {
        Blocked = 0,
        Limited = 1,
        Warned = 2
    }

    public enum ReportPolicyType
    {
        Download = 0,
        Filter = 1,
        Security = 2
    }

    public enum ReportScheduleType
    {
        Once = 0,
        Daily = 1,
        Weekly = 2,
        Monthly = 3
    }

    public enum ReportType
    {
        Starred = 0,
        Bandwidth = 1,
        Activity = 2,
        Security = 3
    }

    public enum ReportUserType
    {
        None = 0,
        User = 1,
        Group = 2,
        Ip = 3
    }

    /// <summary>
    /// Block is 0 here but 1 in PolicyActionType, and AccessRequest is 2 here against 6 there.
    /// </summary>
    public enum SecurityPolicyAction
    {
        Block = 0,
        Warn = 1,
        AccessRequest = 2
    }

    /// <summary>
    /// Every member takes its implicit position from 0, so ActivityPageName is 0 and
    /// BandwidthPageName is 12. Inserting or reordering a member changes the number of every member
    /// after it.
    /// </summary>
    public enum SortColumn
    {
        ActivityPageName,
        ActivityPageSurfTime,
        ActivityPageWebRequests,
        ActivityPageFiltered,
        ActivityPageUsers,
        ActivityPageSites,
        ActivityPageAverageTime,
        ActivityPageTime,
        ActivityPageUser,
        ActivityPageIp,
        ActivityPageAction,
        ActivityPageReputationIndex,
        BandwidthPageName,
        BandwidthPageBandwidth,
        BandwidthPageDownload,
        BandwidthPageUpload,
        BandwidthPageWebRequest,
        BandwidthPageTime,
        BandwidthPageUser,
        BandwidthPageIP,
        FilteredActivityPageName,
        FilteredActivityPageBreached,
        FilteredActivityPagePolicies,
        FilteredActivityPageUsers,
        FilteredActivityPageBlocked,
        FilteredActivityPageLimited,
        FilteredActivityPageWarned,
        FilteredActivityPageDate,
        FilteredActivityPageTime,
        FilteredActivityPageUser,
        FilteredActivityPageIp,
        FilteredActivityPagePolicyName,
        FilteredActivityPagePolicyType,
        FilteredActivityPageAction,
        FilteredActivityPageType,
        FilteredActivityPageSecurity,
        FilteredActivityPageFilter,
        FilteredActivityPageDownload,
        QuarantineName,
        QuarantineQuarantined,
        QuarantineSecurity,
        QuarantineFilter,
        QuarantineDownload,
        QuarantineIp,
        QuarantineUrl,
        QuarantinePolicyType,
        QuarantineDate,
        SearchHits,
        SearchEngine,
        SearchTerm,
        SecurityPageName,
        SecurityPageBreached,
        SecurityPageInfected,
        SecurityPageMalicious,
        SecurityPagePhishing,
        SecurityPageUsers,
        SecurityPageVirusName,
        SecurityPageVirusHits,
        SecurityPageTime,
        SecurityPageUser,
        SecurityPageIp,
        SecurityPageReputationIndex,
        SecurityPageBasicPolicyType,
        QuotasName,
        QuotasTime,
        QuotasBandwidth,
        QuotasThresholdType,
        QuotasPolicyName,
        QuotasUserName,
        QuotasThreshold,
        QuotasCurrentThreshold,
        AgentsIP,
        AgentsLastRequestTimeStamp,
        AgentsVersion
    }

    /// <summary>
    /// Default is 0, the value an unset SortOrder holds, and is distinct from Ascending.
    /// </summary>
    public enum SortOrder
    {
        Default,
        Ascending,
        Descending
    }

    public enum SslCertificateType
    {
        Cert = 0x0,
        Pfx = 0x1
    }

    public enum StatisticInfo
    {
        Bandwidth = 0,
        Activity = 1,
        BlockedPolicy = 2,
        BlockedAction = 3,
        BlockedPolicyType = 4,
        Searches = 5
    }

    /// <summary>
    /// The hex literals are 0 to 3 in decimal, ordered from the shortest scale to the longest.
    /// </summary>
    public enum TimeScale
    {
        Hour = 0x00,
        Day = 0x01,
        Week = 0x02,
        Month = 0x03
    }

    public enum ThresholdType
    {
        None = 0,
        Time,
        Bandwidth
    }

    public enum WhitelistPolicyType
    {
        Permanent = 0,
        Temporary = 1
    }

    public enum LoggingStatus
    {
        Enabled = 0,
        Disabled = 1,
        Custom = 2
    }

    public enum RealTimeRequestStatus
    {
        Connecting = 0,
        Downloading = 1,
        Cancelled = 2
    }

    #endregion
}
