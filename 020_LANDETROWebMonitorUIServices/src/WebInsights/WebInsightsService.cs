namespace LANDETRO.WebMonitor.UI.Services.WebInsights
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Enumeration of WebInsightsMetric.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "WebInsightsMetric", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum WebInsightsMetric : int
    {
        /// <summary>
        /// Bandwidth metric.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Bandwidth = 0,

        /// <summary>
        /// Download metric.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Download = 1,

        /// <summary>
        /// Upload metric.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Upload = 2,

        /// <summary>
        /// Web Security hits metric.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        WebSecurityHits = 3,

        /// <summary>
        /// Blocked hits metric.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        BlockedHits = 4,

        /// <summary>
        /// Surf Time metric.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        SurfTime = 5,

        /// <summary>
        /// Total hits metric.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Hits = 6,
    }

    /// <summary>
    /// Enumeration of WebInsightsResultType.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "WebInsightsResultType", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum WebInsightsResultType : int
    {
        /// <summary>
        /// Bandwidth result type (in date ranges , top users, top sites).
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Bandwidth = 0,

        /// <summary>
        /// Download result type (in date ranges , top users, top sites).
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Download = 1,

        /// <summary>
        /// Upload result type (in date ranges , top users, top sites).
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Upload = 2,

        /// <summary>
        /// Hits result type (in date ranges , top users, top sites).
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Hits = 3,

        /// <summary>
        /// Blocked Hits result type (in date ranges , top users, top sites).
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        BlockedHits = 4,

        /// <summary>
        /// Web sites result type (in top sites).
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        WebSites = 5,

        /// <summary>
        /// Applications result type (in top sites).
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Applications = 6,

        /// <summary>
        /// Infected result type (in top sites).
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Infected = 7,

        /// <summary>
        /// Malicious result type (in top sites).
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Malicious = 8,

        /// <summary>
        /// Surf Time result type (in date ranges , top users, top sites).
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        SurfTime = 9,
    }

    /// <summary>
    /// WebInsights types.     
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "WebInsightsType", Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum WebInsightsType : int
    {
        [System.Runtime.Serialization.EnumMember]
        Monthly = 0,

        [System.Runtime.Serialization.EnumMember]
        Weekly = 1,

        [System.Runtime.Serialization.EnumMember]
        Daily = 2,

        [System.Runtime.Serialization.EnumMember]
        Hourly = 3,
    }

    /// <summary>
    /// Web Insights Service for LANDETRO WebMonitor
    /// Service Type Implemented: WebServices
    /// Protocols Used: Windows Communication Foundation (WCF)
    /// Exposed Interface(s): IWebInsightsService
    /// Service Application Namespace: http://www.landetro.com/WebMonitor/Services/
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="WebInsights.IWebInsightsService")]
    public interface IWebInsightsService
    {
        /// <summary>
        ///  Calculates Value Nugget for selected metric.
        /// </summary>
        /// <param name="type">Insights Type.</param>
        /// <param name="metric">Insights Metric.</param>
        /// <param name="userIds">User Ids.</param>
        /// <returns>WebInsightsResult with Total/Average Value and LastTime for the specified ranges</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IWebInsightsService/CalculateValueNugge" +
            "t", ReplyAction="http://www.landetro.com/WebMonitor/Services/IWebInsightsService/CalculateValueNugge" +
            "tResponse")]
        WebInsigthsResult CalculateValueNugget(WebInsightsType type, WebInsightsMetric metric, long[] userIds);

        /// <summary>
        /// Calculates the average for selected metric.
        /// </summary>
        /// <param name="type">Insights Type.</param>
        /// <param name="metric">Insights Metric.</param>
        /// <param name="userIds">User Ids.</param>
        /// <returns>Calculated average expressed in total amount of Kbytes/Seconds/etc.</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IWebInsightsService/CalculateAverage", ReplyAction="http://www.landetro.com/WebMonitor/Services/IWebInsightsService/CalculateAverageRe" +
            "sponse")]
        long CalculateAverage(WebInsightsType type, WebInsightsMetric metric, long[] userIds);

        /// <summary>
        /// Gets trends for the selected metric.
        /// </summary>
        /// <param name="type">Insights type.</param>
        /// <param name="metric">Insights Metric.</param>
        /// <param name="userIds">User Ids.</param>
        /// <returns>Trends for the requested days.</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IWebInsightsService/GetTrends", ReplyAction="http://www.landetro.com/WebMonitor/Services/IWebInsightsService/GetTrendsR" +
            "esponse")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "1#")]
        WebInsightsTrendData[] GetTrends(WebInsightsType type, WebInsightsMetric metric, long[] userIds);

        /// <summary>
        /// Gets top users for the selected metric.
        /// </summary>
        /// <param name="type">Insights type.</param>
        /// <param name="metric">Insights metric.</param>
        /// <param name="count">Number of users to list.</param>
        /// <param name="userIds">User Ids.</param>
        /// <returns>Users ranked by selected metric.</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IWebInsightsService/GetTopUsers", ReplyAction="http://www.landetro.com/WebMonitor/Services/IWebInsightsService/GetTopUsers" +
            "Response")]
        TopUserResultData[] GetTopUsers(WebInsightsType type, WebInsightsMetric metric, int count, long[] userIds);

        /// <summary>
        /// Gets top unproductive users.
        /// </summary>
        /// <param name="type">Insights type.</param>
        /// <param name="count">Number of users to list.</param>
        /// <param name="userIds">User Ids.</param>
        /// <returns>List with top unproductive users</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IWebInsightsService/GetTopUnproductiveU" +
            "sers", ReplyAction="http://www.landetro.com/WebMonitor/Services/IWebInsightsService/GetTopUnproductiveU" +
            "sersResponse")]
        UnproductiveUserResultData[] GetTopUnproductiveUsers(WebInsightsType type, int count, long[] userIds);

        /// <summary>
        /// Gets week report.
        /// </summary>
        /// <param name="metric">Insights metric.</param>
        /// <param name="weekType">Week Type.</param>
        /// <param name="userIds">User Ids.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IWebInsightsService/GetWeekReport", ReplyAction="http://www.landetro.com/WebMonitor/Services/IWebInsightsService/GetWeekRep" +
            "ortResponse")]
        WebInsightsTrendData[] GetWeekReport(WebInsightsMetric metric, WeekReportType weekType, long[] userIds);

        /// <summary>
        /// Gets the date range.
        /// </summary>
        /// <param name="type">Insights type.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IWebInsightsService/GetDateRange", ReplyAction="http://www.landetro.com/WebMonitor/Services/IWebInsightsService/GetDateRang" +
            "eResponse")]
        DateRange GetDateRange(WebInsightsType type);
    }
}
