/*
 * Plain enums, without data contract attributes, for blocked-data views, alert setup, bandwidth,
 * actions and policy types. Members without explicit numbers count from 0 in declaration order.
 */
namespace LANDETRO.WebMonitor.UI.Services.Models
{
    public enum BlockedInfoType
    {
        Basic,
        PolicyAction,
        PolicyType
    }

    public enum AlertType
    {
        Monitoring,
        Bandwidth,
        Security
    }

    public enum BandwidthAlertType
    {
        ForAllUsers,
        PerUser
    }

    public enum BandwidthAlertFilter
    {
        NoFilter,
        Categories,
        ContentType
    }

    public enum BandwidthAlertTrigger
    {
        TotalBandwidth,
        Downloads,
        Uploads
    }

    public enum BandwidthAlertThresholdType
    {
        MB,
        GB
    }

    public enum AlertTimeInterval
    {
        Hour,
        Day,
        Week
    }

    /// <summary>
    /// None is 0 and the default, and All and AllBlocked follow the single actions.
    /// </summary>
    public enum ActionType
    {
        None,
        Allowed,
        Blocked,
        Limited,
        Warned,
        WarnedAndContinue,
        All,
        AllBlocked
    }

    /// <summary>
    /// Explicit values 0 to 3 keep each action's number fixed even if members are reordered.
    /// </summary>
    public enum CategoryTypeAction
    {
        Allow = 0,
        Warn = 1,
        Quarantine = 2,
        Block = 3
    }

    public enum BandwidthType
    {
        All,
        Downloads,
        Uploads
    }

    public enum BasicPolicyType
    {
        Antiphishing,
        DownloadControl,
        WebFiltering,
        ScanEngines,
        Blacklist,
        WebBrowsing,
        InstantMessaging,
        StreamingMedia,
        GaldeRel
    }
}
