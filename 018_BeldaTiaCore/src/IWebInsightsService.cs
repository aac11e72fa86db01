/*
 * WCF contract for web-usage reports: a headline figure, an average, trends, rankings of top and
 * unproductive users, a weekly report and the covered date range, each chosen by type or metric
 * and a list of user ids.
 */
using System.Collections.Generic;
using System.ServiceModel;

using BeldaTia.Common.Data;

namespace BeldaTia.Core {
    /// <summary>
    /// The Namespace value becomes the XML namespace of the WSDL and SOAP messages, so changing it
    /// breaks clients generated against the old one.
    /// </summary>
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface IWebInsightsService {
        [OperationContract]
        WebInsigthsResult CalculateValueNugget(WebInsightsType type, WebInsightsMetric metric, IList<long> userIds);

        [OperationContract]
        long CalculateAverage(WebInsightsType type, WebInsightsMetric metric, IList<long> userIds);

        [OperationContract]
        IEnumerable<WebInsightsTrendData> GetTrends(WebInsightsType type, WebInsightsMetric metric, IList<long> userIds);

        [OperationContract]
        IEnumerable<TopUserResultData> GetTopUsers(WebInsightsType type, WebInsightsMetric metric, int count, IList<long> userIds);

        [OperationContract]
        IEnumerable<UnproductiveUserResultData> GetTopUnproductiveUsers(WebInsightsType type, int count, IList<long> userIds);

        [OperationContract]
        IEnumerable<WebInsightsTrendData> GetWeekReport(WebInsightsMetric metric, WeekReportType weekType, IList<long> userIds);

        [OperationContract]
        DateRange GetDateRange(WebInsightsType type);
    }
}
