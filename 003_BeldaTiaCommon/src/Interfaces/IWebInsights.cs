using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
	/// <summary>
	/// Metrics are computed over the period given by WebInsightsType and limited to the users
	/// listed in userIds.
	/// </summary>
	public interface IWebInsights
	{
		/// <summary>
		/// Calculate easily comparable values based on the metric and how frequent should the calculations be made.
		/// </summary>
		/// <param name="type">Frequency of calculations.</param>
		WebInsigthsResult CalculateValueNugget(WebInsightsType type, WebInsightsMetric metric, IList<long> userIds);

		/// <summary>
		/// Returns the average of the metric over the period, as a long, so any fraction is lost.
		/// </summary>
		long CalculateAverage(WebInsightsType type, WebInsightsMetric metric, IList<long> userIds);

		/// <summary>
		/// Gather trend data for the metric for the specified period of time.
		/// </summary>
		/// <param name="type">Period of time for which to gather trend data.</param>
		/// <param name="metric">Type of information to trend.</param>
		/// <returns>Series of datetime-value pairs.</returns>
		IEnumerable<WebInsightsTrendData> GetTrends(WebInsightsType type, WebInsightsMetric metric, IList<long> userIds);

		/// <summary>
		/// Gather the top users for the specified period of time.
		/// </summary>
		/// <param name="type">Period of time for which to gather the top users.</param>
		/// <returns>Series of top user-usage pairs.</returns>
		IEnumerable<TopUserResultData> GetTopUsers(WebInsightsType type, WebInsightsMetric metric, int count, IList<long> userIds);

		/// <summary>
		/// Gather the top unproductive users for the specified period of time.
		/// </summary>
		/// <param name="type">Period of time for which to gather the top unproductive users.</param>
		/// <returns>Series of top user-usage pairs.</returns>
		IEnumerable<UnproductiveUserResultData> GetTopUnproductiveUsers(WebInsightsType type, int count, IList<long> userIds);

		/// <summary>
		/// Gather week report http sessions.
		/// </summary>
		/// <param name="metric">Metric which session to get</param>
		/// <param name="weekType">Which working week will be used this or previous</param>
		/// <returns>Series of top user-usage pairs.</returns>
		IEnumerable<WebInsightsTrendData> GetWeekReport(WebInsightsMetric metric, WeekReportType weekType, IList<long> userIds);

		/// <summary>
		/// Gets the credible date range for a given WebInsightsType argument or returns pair Min and Max date if there is no credible date range.
		/// </summary>
		DateRange GetDateRange(WebInsightsType type);
	}
}
