/*
 * Static helpers that cut times down to month, week, day or hour starts, map web-insights metric
 * and security enums onto stored metric and policy types, and total chart and entity values. The
 * IDataLayer extensions convert their argument and forward to the data layer's own overloads, so
 * callers can pass a SecurityType directly. The chart helpers walk the whole sequence on every
 * call and compare keys by exact DateTime equality or ordering, so the hour passed in should be
 * truncated the same way as the chart keys, for example with GetHourRounded.
 */
using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Dal
{
    internal static class WebInsightsUtils
    {
        public static DateTime GetFirstDayInMonth(DateTime day)
        {
            // Time of day is dropped and Kind becomes Unspecified: the 17th at 14:30 gives the 1st
            // at 00:00.
            return new DateTime(day.Year, day.Month, 1);
        }

        public static DateTime GetFirstDayInWeek(DateTime day)
        {
            // DayOfWeek counts Sunday as 0, so weeks start on Sunday: a Wednesday (3) steps back
            // three days, and a Sunday input returns that same day at midnight; Date keeps the
            // input's Kind.
            return day.AddDays(-1 * (int) day.DayOfWeek).Date;
        }

        public static DateTime GetStartOfDay(DateTime day)
        {
            // Same calendar day at midnight, but unlike Date the Kind is reset to Unspecified.
            return new DateTime(day.Year, day.Month, day.Day);
        }

        public static Metric ConvertMetric(WebInsightsMetric iMetric)
        {
            // Every case returns a Metric, so this never throws; two web metrics share one stored
            // metric and unlisted values fall back to AvailabilityRate.
            switch (iMetric)
            {
                case WebInsightsMetric.AvailabilityRate:
                    return Metric.AvailabilityRate;
                case WebInsightsMetric.MeanConnectionTime:
                    return Metric.MeanConnectionTime;
                case WebInsightsMetric.MeanResponseTime:
                    return Metric.MeanResponseTime;
                // MeanSessionResponseTime has no stored metric of its own and is read as
                // MeanDownloadTime.
                case WebInsightsMetric.MeanSessionResponseTime:
                case WebInsightsMetric.MeanDownloadTime:
                    return Metric.MeanDownloadTime;
                case WebInsightsMetric.MeanSessionLength:
                    return Metric.MeanSessionLength;
                case WebInsightsMetric.ResponseCount:
                    return Metric.ResponseCount;
                // The metrics the statistics database holds map to their own stored metric.
                case WebInsightsMetric.Bandwidth:
                    return Metric.Bandwidth;
                case WebInsightsMetric.Download:
                    return Metric.Download;
                case WebInsightsMetric.Upload:
                    return Metric.Upload;
                case WebInsightsMetric.BlockedHits:
                    return Metric.BlockedHits;
                case WebInsightsMetric.SurfTime:
                    return Metric.SurfTime;
                case WebInsightsMetric.Hits:
                    return Metric.Hits;
                default:
                    // Any value not listed above is treated as AvailabilityRate rather than
                    // rejected.
                    return Metric.AvailabilityRate;
            }
        }

        /// <summary>
        /// Infected applications are counted on the scan engine policies, malicious websites on
        /// the malicious site (GaldeRel) policies.
        /// </summary>
        public static BasicPolicyType ConvertSecurityType(SecurityType securityType)
        {
            // Only Infected selects ScanEngines; every other SecurityType, including any added
            // later, selects GaldeRel.
            return securityType == SecurityType.Infected ? BasicPolicyType.ScanEngines : BasicPolicyType.GaldeRel;
        }

        /// <summary>
        /// Security chart of one security type, through the data layer's policy type query.
        /// </summary>
        public static IEnumerable<ChartData> GetSecurityChartData(this IDataLayer dataLayer, DataFilter filter, SecurityType securityType, TimeScaleType chartType)
        {
            return dataLayer.GetSecurityChartData(filter, ConvertSecurityType(securityType), chartType);
        }

        /// <summary>
        /// Security count of one security type, through the data layer's policy type query.
        /// </summary>
        public static int CalculateSecurityCount(this IDataLayer dataLayer, SecurityType securityType, DataFilter filter)
        {
            return dataLayer.CalculateSecurityCount(ConvertSecurityType(securityType), filter);
        }

        /// <summary>
        /// Entities by name. Categories, users and the other entities are shared by applications
        /// and websites, so the data type does not narrow the list.
        /// </summary>
        public static IEnumerable<EntityInfo> GetEntityList(this IDataLayer dataLayer, EntityType type, IEnumerable<string> names, DataType dataType)
        {
            return dataLayer.GetEntityList(type, names);
        }

        public static long GetCurrentHourValue(IEnumerable<ChartData> chart, DateTime currentHour)
        {
            // Returns the first entry whose key equals the hour exactly; later duplicates are
            // ignored, and a missing hour yields 0, the same as a stored zero.
            foreach (var entry in chart)
            {
                if (entry.Key == currentHour)
                    return entry.Value;
            }
            return 0;
        }

        public static long GetPreviousHoursTotalValue(IEnumerable<ChartData> chart, DateTime currentHour)
        {
            long result = 0;
            foreach (var entry in chart)
            {
                // Strictly earlier keys only: with 10:00=5, 11:00=7, 12:00=3 and currentHour 12:00
                // the total is 12, while GetCurrentHourValue gives 3.
                if (entry.Key < currentHour)
                    result += entry.Value;
            }
            return result;
        }

        public static DateTime GetHourRounded(DateTime time)
        {
            // Minutes, seconds and milliseconds are dropped and Kind becomes Unspecified, so
            // 14:59:59 becomes 14:00:00.
            return new DateTime(time.Year, time.Month, time.Day, time.Hour, 0, 0);
        }

        public static long GetTotalSurfTime(IEnumerable<EntityData> dataList)
        {
            // Summed in a long; an empty list gives 0.
            long result = 0;

            foreach (var entityData in dataList)
            {
                result += entityData.Activity.SurfTimeMinutes;
            }
            return result;
        }
    }
}
