/*
 * Declares plain UI-side enums without serialization attributes, several of which parallel the
 * service-contract enums; where the numbers line up, a numeric cast between the pair keeps the
 * meaning.
 */
namespace LANDETRO.WebMonitor.UI.Services.Models
{
    public enum BandwidthDirection
    {
        AllBandwidth = 0,
        Download = 1,
        Upload = 2
    }

    public enum BandwidthMeasureUnit
    {
        B = 0,
        KB = 1,
        MB = 2,
        GB = 3
    }

    /// <summary>
    /// Implicit values 0 to 4 follow the same order as WebSessionStatus, so the two enums match by
    /// number.
    /// </summary>
    public enum ConnectionStatus
    {
        ReceivingFromClient,
        WaitingForServerResponse,
        ReceivingFromServer,
        Completed,
        Terminated
    }

    /// <summary>
    /// Numbers differ from FinalAction, where None is 0: Allow is 0 here but 1 there, so a plain
    /// cast turns FinalAction.Allow into Block.
    /// </summary>
    public enum FilterAction
    {
        Allow,
        Block,
        Warn,
        PassThrough
    }

    public enum LicenseEdition
    {
        NotAvailable = 0,
        WebFiltering = 1,
        WebSecurity = 2,
        Unified = 3
    }

    public enum LogType
    {
        All,
        Websites,
        Applications
    }

    public enum MainGroupingType
    {
        All = 0,
        Downloads = 1,
        Uploads = 2,
        Websites = 3,
        Applications = 4
    }

    public enum Metric
    {
        Bandwidth = 0,
        Download = 1,
        Upload = 2,
        SecurityHits = 3,
        BlockedHits = 4,
        SurfTime = 5,
        UnProductiveHits = 6,
        Hits = 7
    }

    public enum NetworkConfiguration
    {
        SimpleProxyMode = 0,
        GatewayMode = 1
    }

    /// <summary>
    /// Values run 0 to 4 in sequence, unlike the flag values 1, 2, 4, 8, 16 of AlertType, so
    /// Warning is 2 here but 4 there.
    /// </summary>
    public enum NotificationType
    {
        Info = 0,
        Success = 1,
        Warning = 2,
        Critical = 3,
        AccessRequest = 4
    }

    public enum RuleType
    {
        Regular = 0,
        Default = 1,
        AlwaysAllow = 2,
        AlwaysBlock = 3,
        TemporaryAllowAccess = 4
    }

    public enum SmtpServiceName
    {
        GoogleMail,
        YahooMail,
        Outlook,
        CustomMail
    }
}
