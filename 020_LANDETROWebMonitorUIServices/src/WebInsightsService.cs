/*
 * Reads web-usage statistics from a remote insights endpoint and reshapes them into UI models:
 * trend series, a headline nugget, an average, a weekly report and top-user rankings. Every public
 * method opens a fresh client, converts its UI enums to contract enums through the private switch
 * converters, makes one call, closes the client and then maps the reply. User restriction lists
 * pass through GetPermittedUsers on every call that takes them. Any exception, including one
 * raised while mapping the reply, aborts the client and is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANDETRO.WebMonitor.UI.Services.Converters;
using LANDETRO.WebMonitor.UI.Services.Models;
using LANDETRO.WebMonitor.UI.Services.WebInsights;
using UnproductiveCategoryData = LANDETRO.WebMonitor.UI.Services.Models.UnproductiveCategoryData;
using WebInsightsTrendData = LANDETRO.WebMonitor.UI.Services.Models.WebInsightsTrendData;

namespace LANDETRO.WebMonitor.UI.Services
{
    public class WebInsightsService
    {
        /// <summary>
        /// Builds one WebInsightsTrendData per returned time point for the filter's time scale,
        /// metric and user list.
        /// </summary>
        public IEnumerable<WebInsightsTrendData> GetTrends(WebInsightsFilter filter)
        {
            var client = new WebInsightsServiceClient();
            try
            {
                client.Open();
                // The arguments are evaluated after Open, so a null filter or an enum value with
                // no mapping throws inside the try, and the client is aborted.
                var trendData = client.GetTrends(ConvertToType(filter.TimeScale),
                    ConvertToMetric(filter.Metrics), GetPermittedUsers(filter.ViewDataForUsers));
                client.Close();

                var trendDatas = new List<WebInsightsTrendData>();

                // Each entry's key becomes TimeStamp and its first three values become Series0 to
                // Series2. For example, an entry with key t and values 10, 4, 6 gives TimeStamp t,
                // Series0 10, Series1 4 and Series2 6. An entry with fewer than three values makes
                // ElementAt throw ArgumentOutOfRangeException, which reaches the catch below.
                foreach (var result in trendData)
                {
                    var trendDataResult = new WebInsightsTrendData
                                          {
                                              TimeStamp = result.Key, 
                                              Series0 = result.Value.Values.ElementAt(0),
                                              Series1 = result.Value.Values.ElementAt(1),
                                              Series2 = result.Value.Values.ElementAt(2)
                                          };

                    trendDatas.Add(trendDataResult);
                }

                return trendDatas;
            }
            catch (Exception ex)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// One call returns three figures, copied across: ApplicationsOrInfected to AppsOrInfected,
        /// WebsitesOrMalicious to SitesorMalicious, and Total as is.
        /// </summary>
        public WebInsightsNugget GetNuggetValue(WebInsightsFilter filter)
        {
            var client = new WebInsightsServiceClient();
            try
            {
                client.Open();
                var result = client.CalculateValueNugget(ConvertToType(filter.TimeScale),
                    ConvertToMetric(filter.Metrics), GetPermittedUsers(filter.ViewDataForUsers));
                client.Close();

                return new WebInsightsNugget
                       {
                           AppsOrInfected = result.ApplicationsOrInfected,
                           SitesorMalicious = result.WebsitesOrMalicious,
                           Total = result.Total
                       };
            }
            catch (Exception ex)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Returns the service's long result unchanged.
        /// </summary>
        public long GetAverage(WebInsightsFilter filter)
        {
            var client = new WebInsightsServiceClient();
            try
            {
                client.Open();

                var average = client.CalculateAverage(ConvertToType(filter.TimeScale),
                     ConvertToMetric(filter.Metrics), GetPermittedUsers(filter.ViewDataForUsers));
                client.Close();
                return average;
            }
            catch (Exception ex)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Copies the ids into an array for the contract. Null stays null rather than becoming an
        /// empty array, so the two cases remain distinct when sent. For example, ids 3 and 7 become
        /// new long[] { 3, 7 }.
        /// </summary>
        private long[] GetPermittedUsers(IEnumerable<long> userIds)
        {
            return userIds == null ? null : userIds.ToArray();
        }

        /// <summary>
        /// Takes the metric and week directly instead of a filter and sends no time scale. The
        /// reply is mapped exactly as in GetTrends, with the same need for at least three values
        /// per entry.
        /// </summary>
        public IEnumerable<WebInsightsTrendData> GetWeekReport(Metric metric, WeekType weekType,
                                                                           IEnumerable<long> userIds)
        {
            var client = new WebInsightsServiceClient();

            try
            {
                client.Open();
                var trendData = client.GetWeekReport(ConvertToMetric(metric), ConvertToWeekType(weekType), GetPermittedUsers(userIds));
                client.Close();

                var trendDatas = new List<WebInsightsTrendData>();

                foreach (var result in trendData)
                {
                    var trendDataResult = new WebInsightsTrendData
                                          {
                                              TimeStamp = result.Key,
                                              Series0 = result.Value.Values.ElementAt(0),
                                              Series1 = result.Value.Values.ElementAt(1),
                                              Series2 = result.Value.Values.ElementAt(2)
                                          };

                    trendDatas.Add(trendDataResult);
                }

                return trendDatas;
            }
            catch (Exception ex)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Forwards count, six by default, as the number of users to request. Each user's first
        /// three Values entries are unwrapped through their Value property into a three-item tuple,
        /// in the order received. A user with fewer than three entries makes ElementAt throw.
        /// </summary>
        public IEnumerable<WebInsightsTopUserData> GetTopUserData(WebInsightsFilter filter, int count = 6)
        {
            var client = new WebInsightsServiceClient();

            try
            {
                client.Open();
                var topUserDataResult = client.GetTopUsers(ConvertToType(filter.TimeScale),
                    ConvertToMetric(filter.Metrics), count, GetPermittedUsers(filter.ViewDataForUsers));
                client.Close();

                var topUserDatas = new List<WebInsightsTopUserData>();

                foreach (var result in topUserDataResult)
                {
                    var topUserData = new WebInsightsTopUserData
                                      {
                                          ID = result.ID,
                                          UserName = result.Username,
                                          Values =
                                              new Tuple<long, long, long>(
                                              result.Values.ElementAt(0).Value, result.Values.ElementAt(1).Value,
                                              result.Values.ElementAt(2).Value)
                                      };

                    topUserDatas.Add(topUserData);
                }

                return topUserDatas;
            }
            catch (Exception ex)
            {
                client.Abort();
                throw;
            }
        }

        public IEnumerable<WebInsightsUnproductiveUserData> GetTopUnproductiveUserData(TimeScale scale, IEnumerable<long> userIds)
        {
            var client = new WebInsightsServiceClient(); 
            // Fixed at six. Unlike the count parameter of GetTopUserData, callers cannot change
            // it.
            const int count = 6;

            try
            {
                client.Open();
                var topUnproductiveUserDataResult =
                    client.GetTopUnproductiveUsers(ConvertToType(scale), count, GetPermittedUsers(userIds));
                client.Close();

                var topUnproductiveUserDatas = new List<WebInsightsUnproductiveUserData>();

                foreach (var result in topUnproductiveUserDataResult)
                {
                    // UnproductiveCategoryData is a deferred Select over result.Categories. It
                    // runs only when enumerated, after the client has closed, and it builds new
                    // category objects on each enumeration.
                    var topUnproductiveUserData = new WebInsightsUnproductiveUserData
                                                  {
                                                      ID = result.ID,
                                                      UserName = result.Username,
                                                      Value = result.TotalValue,
                                                      UnproductiveCategoryData = result.Categories.Select(cat => new UnproductiveCategoryData
                                                          {
                                                              ID = cat.ID,
                                                              Name = cat.Name,
                                                              Value = cat.Value
                                                          })
                                                  };

                    topUnproductiveUserDatas.Add(topUnproductiveUserData);
                }

                return topUnproductiveUserDatas;
            }
            catch (Exception ex)
            {
                client.Abort();
                throw;
            }
        }

        #region private methods

        /// <summary>
        /// Maps UI metrics one to one onto contract metrics; note that SecurityHits becomes
        /// WebSecurityHits. Any value outside the seven listed, such as an integer cast to Metric,
        /// throws ArgumentOutOfRangeException with no parameter name.
        /// </summary>
        private WebInsightsMetric ConvertToMetric(Metric metric)
        {
            switch (metric)
            {
                case Metric.Bandwidth:
                    return WebInsightsMetric.Bandwidth;
                case Metric.Download:
                    return WebInsightsMetric.Download;
                case Metric.Upload:
                    return WebInsightsMetric.Upload;
                case Metric.BlockedHits:
                    return WebInsightsMetric.BlockedHits;
                case Metric.SecurityHits:
                    return WebInsightsMetric.WebSecurityHits;
                case Metric.Hits:
                    return WebInsightsMetric.Hits;
                case Metric.SurfTime:
                    return WebInsightsMetric.SurfTime;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Hour, Day, Week and Month become Hourly, Daily, Weekly and Monthly. Any other value
        /// throws.
        /// </summary>
        private WebInsightsType ConvertToType(TimeScale scale)
        {
            switch (scale)
            {
                case TimeScale.Hour:
                    return WebInsightsType.Hourly;
                case TimeScale.Day:
                    return WebInsightsType.Daily;
                case TimeScale.Week:
                    return WebInsightsType.Weekly;
                case TimeScale.Month:
                    return WebInsightsType.Monthly;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Only ThisWeek and PreviousWeek are mapped; any other value throws.
        /// </summary>
        private WeekReportType ConvertToWeekType(WeekType weekType)
        {
            switch (weekType)
            {
                case WeekType.ThisWeek:
                    return WeekReportType.ThisWeek;
                case WeekType.PreviousWeek:
                    return WeekReportType.PreviousWeek;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        #endregion
    }
}
