/*
 * Translates the common model's TimeIntervalType into the contract's ThresholdTimeInterval. It
 * uses a table filled in each instance's constructor with the daily, hourly, monthly and weekly
 * pairs.
 */
using System.Collections.Generic;
using ThresholdTimeInterval = Contracts.ThresholdTimeInterval;
using BeldaTia.Common.Data;
using BeldaTia.FilterComm.ContractsConverter;

namespace BeldaTia.FilterComm.ContractsConverter
{
    class TimeIntervalConverter
    {
        private Dictionary<TimeIntervalType, ThresholdTimeInterval> intervals;

        public TimeIntervalConverter()
        {
            intervals = new Dictionary<TimeIntervalType, ThresholdTimeInterval>();

            intervals.Add(TimeIntervalType.Daily, ThresholdTimeInterval.day);
            intervals.Add(TimeIntervalType.Hourly, ThresholdTimeInterval.hour);
            intervals.Add(TimeIntervalType.Monthly, ThresholdTimeInterval.month);
            intervals.Add(TimeIntervalType.Weekly, ThresholdTimeInterval.week);
        }

        public ThresholdTimeInterval ConvertTimeInterval(TimeIntervalType input)
        {
            // An interval type outside those four pairs makes the indexer throw
            // KeyNotFoundException.
            return intervals[input];
        }
    }
}
