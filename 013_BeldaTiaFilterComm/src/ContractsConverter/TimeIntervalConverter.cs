using System.Collections.Generic;
using Contracts;
using BeldaTia.Common.Data;
using BeldaTia.FilterComm.ContractsConverter;

namespace BeldaTia.FilterComm.ContractsConverter
{
    /// <summary>
    /// Maps threshold periods to the engine's interval enum. Any unmapped value throws
    /// KeyNotFoundException.
    /// </summary>
    class TimeIntervalConverter
    {
        private Dictionary<TimeIntervalType, ThresholdTimeInterval> intervals;

        public TimeIntervalConverter()
        {
            intervals = new Dictionary<TimeIntervalType, ThresholdTimeInterval>();

            intervals.Add(TimeIntervalType.Day, ThresholdTimeInterval.day);
            intervals.Add(TimeIntervalType.Hour, ThresholdTimeInterval.hour);
            intervals.Add(TimeIntervalType.Month, ThresholdTimeInterval.month);
            intervals.Add(TimeIntervalType.Week, ThresholdTimeInterval.week);
        }

        public ThresholdTimeInterval ConvertTimeInterval(TimeIntervalType input)
        {
            return intervals[input];
        }
    }
}
