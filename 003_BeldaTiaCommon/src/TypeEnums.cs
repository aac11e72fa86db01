/*
 * Enums shared by reporting: the report kind, the render format, how a scheduled report repeats,
 * which date range it covers, and the DAL method a request names. Apart from ReportType, each is a
 * data contract, and several add alias names the Reporter parses. An alias shares its target's
 * number, so it never takes a number of its own.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common
{
    #region Type Enums

    public enum ReportType
    {
        [EnumMember]
        Bandwidth = 0,

        [EnumMember]
        Activity = 1,

        [EnumMember]
        Security = 2
    }

    #endregion

    #region Black Box Enums

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum ReportRenderFormat : int
    {
        /// <summary>
        /// None is 0, the default, so an unset format is None rather than any real output.
        /// </summary>
        [EnumMember]
        None = 0,

        [EnumMember]
        Excel = 1,

        [EnumMember]
        PDF = 2,

        [EnumMember]
        Word = 3,

        [EnumMember]
        Image = 4,

        // Names read by the Reporter; not on the wire.
        EXCEL = Excel,
        /// <summary>
        /// PICT is a second name for Image, 4. EXCEL and WORD differ from Excel and Word only in
        /// case, which default Enum.Parse treats as different.
        /// </summary>
        PICT = Image,
        WORD = Word,
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum ScheduledRunType : int
    {
        /// <summary>
        /// No, 0, is the default, so a schedule left unset reads as No; the others give the repeat
        /// interval, from once to yearly.
        /// </summary>
        [EnumMember]
        No = 0,

        [EnumMember]
        RunOnce = 1,

        [EnumMember]
        Daily = 2,

        [EnumMember]
        Weekly = 3,

        [EnumMember]
        Monthly = 4,

        [EnumMember]
        Yearly = 5
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum DateRangeType : int
    {
        /// <summary>
        /// Custom is 0, the default, and has the aliases CustomRange and UserSelected; the other
        /// ten are named fixed ranges, 1 to 10.
        /// </summary>
        [EnumMember]
        Custom = 0,

        [EnumMember]
        Today = 1,

        [EnumMember]
        Yesterday = 2,

        [EnumMember]
        ThisWeek = 3,

        [EnumMember]
        LastWeek = 4,

        [EnumMember]
        ThisMonth = 5,

        [EnumMember]
        LastMonth = 6,

        [EnumMember]
        LastHour = 7,

        [EnumMember]
        Last24Hours = 8,

        [EnumMember]
        Last3Months = 9,

        [EnumMember]
        Last6Months = 10,

        // Names read by the Reporter; not on the wire.
        CustomRange = Custom,
        UserSelected = Custom,
    }

    /// <summary>
    /// Numbers are sent over the wire; new methods go at the end with the next number, now 28.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum DALMethod : int
    {
        /// <summary>
        /// Members run 0 to 27 with no gaps, in declaration order.
        /// </summary>
        [EnumMember]
        GetCount = 0,

        [EnumMember]
        GetHitsCount = 1,

        [EnumMember]
        GetEntitiesStatistics = 2,

        [EnumMember]
        GetWebRequests = 3,

        [EnumMember]
        GetWebRequestsWithNoSitesDuplicatesPerSec = 4,

        [EnumMember]
        GetEntityData = 5,

        [EnumMember]
        GetSurfTime = 6,

        [EnumMember]
        GetChartDataCustom = 7,

        [EnumMember]
        GetChartDataHours = 8,

        [EnumMember]
        GetChartDataDays = 9,

        [EnumMember]
        CalculateSum = 10,

        [EnumMember]
        CalculatePeakDay = 11,

        [EnumMember]
        GetTopEntity = 12,

        [EnumMember]
        GetRank = 13,

        [EnumMember]
        GetFirstHitTime = 14,

        [EnumMember]
        GetLastHitTime = 15,

        [EnumMember]
        GetSearchChartDataCustom = 16,

        [EnumMember]
        GetSearchChartDataHours = 17,

        [EnumMember]
        GetSearchChartDataDays = 18,

        [EnumMember]
        GetSearchEntitiesStatistics = 19,

        [EnumMember]
        GetSearchHitsCount = 20,

        [EnumMember]
        GetSearchRequests = 21,

        [EnumMember]
        GetSearchEntityList = 22,

        [EnumMember]
        GetUserSurfTimeActivity = 23,

        [EnumMember]
        GetTopVirusStatistics = 24,

        [EnumMember]
        GetSecurityChartDataDays = 25,

        [EnumMember]
        GetVirusStatistics = 26,

        /// <summary>
        /// GetSearchHit, 27, is the last marked member; the aliases below reuse existing numbers,
        /// so they don't take the next one.
        /// </summary>
        [EnumMember]
        GetSearchHit = 27,

        // Names read by the Reporter; not on the wire.
        WebRequestsPerSecond = GetWebRequests,
        /// <summary>
        /// Each alias maps to a marked method, so a name parsed by the Reporter resolves to the
        /// marked name's number; for example, GetWebRequestsChartDataPerDay is 9.
        /// </summary>
        WebRequestsPerSecondNoSitesDuplicates = GetWebRequestsWithNoSitesDuplicatesPerSec,
        GetWebRequestsChartData = GetChartDataCustom,
        GetWebRequestsChartDataPerHour = GetChartDataHours,
        GetWebRequestsChartDataPerDay = GetChartDataDays,
        GetSearchChartData = GetSearchChartDataCustom,
        GetSearchChartDataPerHour = GetSearchChartDataHours,
        GetSearchChartDataPerDay = GetSearchChartDataDays,
        GetTopVirus = GetTopVirusStatistics,
        GetSecurityChartDataPerDay = GetSecurityChartDataDays,
    }

    #endregion
}
