using System;
using System.Collections.Generic;
using System.Linq;
using LANDETRO.WebMonitor.UI.Services.Models;

namespace LANDETRO.WebMonitor.UI.Services.DataProvider
{
    /// <summary>
    /// What the dashboard data providers share: charts with one point per time-scale unit of the
    /// period, and averages per unit.
    /// </summary>
    public abstract class DataProviderBase
    {
        /// <summary>
        /// One point for each unit of the period, periods the service sent nothing for reading 0.
        /// </summary>
        protected IEnumerable<ChartData> GetChartData(IEnumerable<Dal.ChartData> data, DateRange dateRange, TimeScale timeScale)
        {
            var values = (data ?? Enumerable.Empty<Dal.ChartData>())
                .GroupBy(d => PeriodStart(d.Key, timeScale))
                .ToDictionary(g => g.Key, g => g.Sum(d => d.Value));

            var chart = new List<ChartData>();
            for (var key = PeriodStart(dateRange.StartDate, timeScale); key <= dateRange.EndDate; key = NextPeriod(key, timeScale))
            {
                long value;
                values.TryGetValue(key, out value);
                chart.Add(new ChartData { Key = key, Value = value });
            }

            return chart;
        }

        /// <summary>
        /// The count divided by the number of time-scale units in the filter's period (at least one).
        /// </summary>
        protected int CalculateAverage(int count, Filter filter)
        {
            var periods = 0;
            for (var key = PeriodStart(filter.DateRange.StartDate, filter.TimeScale); key <= filter.DateRange.EndDate; key = NextPeriod(key, filter.TimeScale))
            {
                periods++;
            }

            return count / Math.Max(periods, 1);
        }

        private static DateTime PeriodStart(DateTime time, TimeScale timeScale)
        {
            switch (timeScale)
            {
                case TimeScale.Hour:
                    return new DateTime(time.Year, time.Month, time.Day, time.Hour, 0, 0);
                case TimeScale.Week:
                    return time.Date.AddDays(-(int)time.DayOfWeek);
                case TimeScale.Month:
                    return new DateTime(time.Year, time.Month, 1);
                default:
                    return time.Date;
            }
        }

        private static DateTime NextPeriod(DateTime periodStart, TimeScale timeScale)
        {
            switch (timeScale)
            {
                case TimeScale.Hour:
                    return periodStart.AddHours(1);
                case TimeScale.Week:
                    return periodStart.AddDays(7);
                case TimeScale.Month:
                    return periodStart.AddMonths(1);
                default:
                    return periodStart.AddDays(1);
            }
        }
    }
}
