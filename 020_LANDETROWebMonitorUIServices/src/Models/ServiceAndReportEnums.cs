/*
 * Plain enums that name download and patch states, surf-time units, report intervals, top-list
 * criteria and metrics, user kinds, service and version kinds, and week choices. They hold no
 * logic and no serialization attributes, so each member's value comes only from its position.
 */
namespace LANDETRO.WebMonitor.UI.Services.Models
{
    public enum StatusMessage
    {
        DownloadInProgress,
        DownloadNotStarted,
        DownloadFinished,
        DownloadFailed,
        DownloadCanceled,
        ApplyingPatch,
        UpToDate
    }

    public enum SurfTimeUnits
    {
        Minutes,
        Hours
    }

    /// <summary>
    /// Implicit values Hourly=0 to Monthly=3 match RemoteRulesSettings.TimeIntervalType, but
    /// WebInsightsType numbers the same names in reverse, Monthly=0 to Hourly=3.
    /// </summary>
    public enum TimeIntervalType
    {
        Hourly,
        Daily,
        Weekly,
        Monthly
    }

    public enum TopCriteria
    {
        Users,
        WebApplications,
        WebCategories
    }

    public enum TopMetric
    {
        ByUsers,
        ByBandwidth
    }

    public enum UserType
    {
        User,
        Group,
        IPAddress,
        UserOrGroup
    }

    /// <summary>
    /// Implicit values Core=0 to TMG=3 match the ServicesController contract's BeldaTiaService, so
    /// reordering members breaks any cast between the two.
    /// </summary>
    public enum BeldaTiaService
    {
        Core,
        Proxy,
        ISA,
        TMG
    }

    public enum BeldaTiaVersionType
    {
        Standalone,
        ISA2006,
        TMG,
        StandaloneX64,
        AllVersions
    }

    public enum WeekType
    {
        ThisWeek,
        PreviousWeek
    }
}
