/*
 * Exposes web insight reports over WCF: value nuggets, averages, trends, top users, top
 * unproductive users, week reports and date ranges, each forwarded to an imported IWebInsights.
 * The two operations that return usernames pass each one through the imported anonymizer before
 * replying; the others return the calculator's result as it is. Every operation runs in a trace
 * activity scope and logs a warning before rethrowing. One instance serves all clients, and unlike
 * the other services here, calls may run concurrently.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.ServiceModel;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    /// <summary>
    /// Multiple concurrency lets several calls run at once on this single instance, so WebInsights
    /// and DataAnonymizer are used from several threads at the same time.
    /// </summary>
    [ErrorBehavior(typeof (ErrorHandler))]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class WebInsightsService : IWebInsightsService
    {
        #region Interface implementation

        /// <summary>
        /// Performs all the calculations; this class adds only tracing, logging and username
        /// anonymization.
        /// </summary>
        [Import]
        public IWebInsights WebInsights { get; set; }

        /// <summary>
        /// Used only by GetTopUsers and GetTopUnproductiveUsers, to replace each returned username.
        /// </summary>
        [Import]
        public IDataAnonymizer DataAnonymizer { get; set; }

        /// <summary>
        /// Composition fills both imports; a failure is logged and rethrown, so construction fails
        /// instead of leaving unset properties.
        /// </summary>
        public WebInsightsService()
        {
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception e)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to initialize WebInsightsService {0}", new object[] { e });
                throw;
            }
        }

        /// <summary>
        /// The type, metric and userIds are passed through unchanged, and the result comes straight
        /// from WebInsights.
        /// </summary>
        public WebInsigthsResult CalculateValueNugget(WebInsightsType type, WebInsightsMetric metric, IList<long> userIds)
        {
            using (new ActivityTracerScope(Log.Trace, "Calculate value nugget"))
            {
                try
                {
                    return WebInsights.CalculateValueNugget(type, metric, userIds);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to calculate value nugget", new object[] { e }); 
                    throw;
                }
            }
        }

        public long CalculateAverage(WebInsightsType type, WebInsightsMetric metric, IList<long> userIds)
        {
            using (new ActivityTracerScope(Log.Trace, "Calculate average"))
            {
                try
                {
                    return WebInsights.CalculateAverage(type, metric, userIds);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to calculate average", new object[] { e });
                    throw;
                }
            }
        }

        public IEnumerable<WebInsightsTrendData> GetTrends(WebInsightsType type, WebInsightsMetric metric, IList<long> userIds)
        {
            using (new ActivityTracerScope(Log.Trace, "Getting trends"))
            {
                try
                {
                    return WebInsights.GetTrends(type, metric, userIds);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to get trends", new object[] { e });
                    throw;
                }
            }            
        }

        public IEnumerable<TopUserResultData> GetTopUsers(WebInsightsType type, WebInsightsMetric metric, int count, IList<long> userIds)
        {
            using (new ActivityTracerScope(Log.Trace, "Get top users"))
            {
                try
                {
                    // ToList materializes the results inside the try, so errors while producing
                    // them are logged here, and it provides List.ForEach to rewrite each entry in
                    // place. Example: if three results come back, each keeps its position but its
                    // Username is replaced by the anonymizer's output for EntityType.User.
                    var resultData = WebInsights.GetTopUsers(type, metric, count, userIds).ToList();
                    resultData.ForEach(rd => rd.Username = DataAnonymizer.AnonymizeEntity(EntityType.User, rd.Username));
                    return resultData;
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to get top users", new object[] { e });
                    throw;
                }
            }
        }

        public IEnumerable<UnproductiveUserResultData> GetTopUnproductiveUsers(WebInsightsType type, int count, IList<long> userIds)
        {
            using (new ActivityTracerScope(Log.Trace, "Get top unproductive users"))
            {
                try
                {
                    // Same pattern as GetTopUsers: materialize the results, then overwrite each
                    // Username with its anonymized form before returning the list.
                    var resultData = WebInsights.GetTopUnproductiveUsers(type, count, userIds).ToList();
                    resultData.ForEach(urd => urd.Username = DataAnonymizer.AnonymizeEntity(EntityType.User, urd.Username));
                    return resultData;
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to get top unproductive users", new object[] { e });
                    throw;                
                }
            }
        }

        public IEnumerable<WebInsightsTrendData> GetWeekReport(WebInsightsMetric metric, WeekReportType weekType, IList<long> userIds)
        {
            using (new ActivityTracerScope(Log.Trace, "Get week report"))
            {
                try
                {
                    // weekType is passed through; unlike the other report calls, this one takes no
                    // WebInsightsType.
                    return WebInsights.GetWeekReport(metric, weekType, userIds);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to get week report", new object[] { e });
                    throw;
                }
            }
        }

        public DateRange GetDateRange(WebInsightsType type)
        {
            using (new ActivityTracerScope(Log.Trace, "Get date range"))
            {
                try
                {
                    // The range depends only on the insights type; no user list is involved.
                    return WebInsights.GetDateRange(type);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to get date range", new object[] { e });
                    throw;
                }
            }
        }

        #endregion
    }
}
