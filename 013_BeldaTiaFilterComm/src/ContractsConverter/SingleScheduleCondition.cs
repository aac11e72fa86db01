/*
 * Expresses one schedule filter, a time-of-day range on a set of weekdays, in both output models.
 * For the contract model, the range's start and end are converted to seconds since midnight, and a
 * TimeOfDayCondition is ANDed with a DaysOfWeekCondition. Each of those children decides on its
 * own whether it is empty. For the remote model, one request filter holding a DayCondition and a
 * TimeCondition is added to the parent's AndFilter list. InitializeRemoteParentFilterIfNeeded
 * creates that list first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts;
using BeldaTia.Common.Data;
using BeldaTia.FilterComm.ContractsConverter;
using DayOfWeek = System.DayOfWeek;

namespace BeldaTia.FilterComm.ContractsConverter
{
    class SingleScheduleCondition : Condition
    {
        private SchedulerFilter schedule;

        public SingleScheduleCondition(SchedulerFilter filter)
        {
            schedule = filter;
            // Emptiness comes from the day list alone: a schedule with no days is marked empty
            // whatever its time range.
            IsEmpty = !filter.Days.Any();
        }

        public override string AsProtectorCondition(List<Contracts.Condition> allConditions)
        {
            AndCondition schedules = new AndCondition();
            uint startTime = ConvertToSeconds(schedule.TimeRange.Start);
            uint endTime = ConvertToSeconds(schedule.TimeRange.End);
            // The children judge emptiness themselves. TimeOfDayCondition drops a reversed range
            // or a range spanning the whole day. DaysOfWeekCondition drops a day list that is
            // empty or covers all seven days. An all-day, every-day schedule therefore yields no
            // child condition from either.
            schedules.Add(new TimeOfDayCondition(startTime, endTime));
            schedules.Add(new DaysOfWeekCondition(schedule.Days));
            return schedules.AsProtectorCondition(allConditions);
        }

        protected override void InitializeRemoteParentFilterIfNeeded(RequestFilter parentFilter)
        {
            if (parentFilter.AndFilter == null)
            {
                parentFilter.AndFilter = new List<RequestFilter>();
            }
        }

        protected override void AddToInitializedRemoteCondition(RequestFilter parentFilter)
        {
            parentFilter.AndFilter.Add(GenerateScheduleRequestFilter());
        }

        private static uint ConvertToSeconds(DateTime time)
        {
            // Only the hour, minute and second of time are used. They are placed on a default
            // DateTime's date and measured from that date's midnight, so 09:30:15 gives 9×3600 +
            // 30×60 + 15 = 34215.
            var startTime = new DateTime();
            var midnight = new DateTime(startTime.Year, startTime.Month, startTime.Day, 0, 0, 0);
            var endTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, time.Hour, time.Minute,
                time.Second);
            var t = endTime - midnight;
            var totalseconds = (uint) t.TotalSeconds;
            return totalseconds;
        }

        private RequestFilter GenerateScheduleRequestFilter()
        {
            RequestFilter filter = CreateEmptyRequestFilter();
            filter.Days = new List<BeldaTia.Common.Data.DayCondition> {GenerateDayCondition()};
            filter.Times = new List<BeldaTia.Common.Data.TimeCondition> {GenerateTimeCondition()};
            return filter;
        }

        private BeldaTia.Common.Data.TimeCondition GenerateTimeCondition()
        {
            // The remote form keeps the original DateTime values rather than the seconds used in
            // the contract path.
            return new BeldaTia.Common.Data.TimeCondition
            {
                Begin = schedule.TimeRange.Start,
                End = schedule.TimeRange.End
            };
        }

        private BeldaTia.Common.Data.DayCondition GenerateDayCondition()
        {
            BeldaTia.Common.Data.DayCondition days = new BeldaTia.Common.Data.DayCondition();
            foreach (var t in schedule.Days)
            {
                // Each listed day sets its own DayType field. A repeated day just sets the same
                // field again.
                switch (t)
                {
                    case System.DayOfWeek.Friday:
                        days.Friday = new DayType();
                        break;
                    case System.DayOfWeek.Monday:
                        days.Monday = new DayType();
                        break;
                    case System.DayOfWeek.Saturday:
                        days.Saturday = new DayType();
                        break;
                    case System.DayOfWeek.Sunday:
                        days.Sunday = new DayType();
                        break;
                    case System.DayOfWeek.Thursday:
                        days.Thrusday = new DayType();
                        break;
                    case System.DayOfWeek.Tuesday:
                        days.Tuesday = new DayType();
                        break;
                    case System.DayOfWeek.Wednesday:
                        days.Wednesday = new DayType();
                        break;
                }
            }
            return days;
        }
    }
}
