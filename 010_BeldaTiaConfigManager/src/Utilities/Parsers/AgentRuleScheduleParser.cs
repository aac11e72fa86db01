/*
 * Converts a 168-character weekly schedule of '0'/'1' hour flags, Sunday first and 24 flags per
 * day, into RequestFilter objects. ParseSchedule validates the string and splits it into seven day
 * records. A fully active week gives an empty list, and a week where every day repeats one pattern
 * gives a single hours-only filter. Otherwise ParseDaysHours groups days with identical patterns
 * into day filters, adding time ranges for days that are only partly active. Bad input raises the
 * two exception types declared at the end.
 */
namespace BeldaTia.ConfigManager.Utilities.Parsers
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using BeldaTia.Common.Data;

    #endregion

    public static class AgentRuleScheduleParser
    {
        #region Constants and Fields

        private const int daysInWeek = 7;

        private const int hoursInDay = 24;

        /// <summary>
        /// 7 * 24 = 168; ValidateSchedule rejects any string of another length, so every day slice
        /// below is a full 24 characters.
        /// </summary>
        private const int scheduleLength = daysInWeek * hoursInDay;

        private const char activeDay = '1';

        private const char inactiveDay = '0';

        #endregion

        #region Public Methods

        public static List<RequestFilter> ParseSchedule(string schedule)
        {
            ValidateSchedule(schedule);
            
            // all week active
            if (schedule.All(c => c == activeDay))
            {
                return new List<RequestFilter>();
            }

            IEnumerable<AgentRuleScheduleDay> scheduleTable = ExtractScheduleTable(schedule);
            // Validation rules out an all-zero week and the line above handles an all-one week, so
            // a shared pattern here is always partly active.
            if (IsSameHoursPattern(scheduleTable))
            {
                return ExtractHours(scheduleTable.First()).ToList();
            }

            return ParseDaysHours(scheduleTable).ToList();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Character i * 24 onward is day i. Enumeration is lazy, so each pass over the result
        /// builds fresh day objects; comparisons elsewhere use the Schedule strings rather than
        /// object identity.
        /// </summary>
        private static IEnumerable<AgentRuleScheduleDay> ExtractScheduleTable(string schedule)
        {
            for (var i = 0; i < daysInWeek; i++)
            {
                yield return new AgentRuleScheduleDay { Schedule = new string(schedule.Skip(i * hoursInDay).Take(hoursInDay).ToArray()), Day = ParseDayOfWeek(i) };
            }
        }

        /// <summary>
        /// Gives a non-null DayType only when the day is in the given group and has at least one
        /// active hour, so DayCondition marks exactly the grouped days.
        /// </summary>
        private static DayType GetDay(IEnumerable<AgentRuleScheduleDay> schedule, DayOfWeek day)
        {
            if (!schedule.Any(d => d.Day == day))
            {
                return null;
            }

            if (!schedule.First(d => d.Day == day).Schedule.Any(c => c == activeDay))
            {
                return null;
            }

            return new DayType();
        }

        private static bool IsCompleteDays(IEnumerable<AgentRuleScheduleDay> days)
        {
            return days.All(d => d.Schedule.All(c => c == inactiveDay) || d.Schedule.All(c => c == activeDay));
        }

        /// <summary>
        /// Index 0 is Sunday, matching the slice order of the input string; indexes outside 0..6
        /// throw.
        /// </summary>
        private static DayOfWeek ParseDayOfWeek(int index)
        {
            switch (index)
            {
                case 0:
                    return DayOfWeek.Sunday;
                case 1:
                    return DayOfWeek.Monday;
                case 2:
                    return DayOfWeek.Tuesday;
                case 3:
                    return DayOfWeek.Wednesday;
                case 4:
                    return DayOfWeek.Thursday;
                case 5:
                    return DayOfWeek.Friday;
                case 6:
                    return DayOfWeek.Saturday;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static IEnumerable<DayCondition> ParseDays(IEnumerable<AgentRuleScheduleDay> schedule)
        {
            yield return new DayCondition
                             {
                                 Sunday = GetDay(schedule, DayOfWeek.Sunday),
                                 Monday = GetDay(schedule, DayOfWeek.Monday),
                                 Tuesday = GetDay(schedule, DayOfWeek.Tuesday),
                                 Wednesday = GetDay(schedule, DayOfWeek.Wednesday),
                                 Thrusday = GetDay(schedule, DayOfWeek.Thursday),
                                 Friday = GetDay(schedule, DayOfWeek.Friday),
                                 Saturday = GetDay(schedule, DayOfWeek.Saturday)
                             };
        }

        /// <summary>
        /// Each pass picks the busiest remaining day, with ties going to the earliest day from
        /// Sunday. It groups that day with every day sharing its exact pattern, emits one filter
        /// for the group and drops the group. Days with no active hours are never emitted. Example:
        /// Monday to Friday active for hours 8 to 16 and the weekend off gives one filter for
        /// Mon–Fri with 08:00–16:59:59.999.
        /// </summary>
        private static IEnumerable<RequestFilter> ParseDaysHours(IEnumerable<AgentRuleScheduleDay> schedule)
        {
            while (schedule.Any(d => d.Schedule.Any(c => c == activeDay)))
            {
                var maxDayCount = schedule.Max(s => s.Schedule.Count(c => c == activeDay));
                var maxDay = schedule.First(s => s.Schedule.Count(c => c == activeDay) == maxDayCount);

                var sameDays = schedule.Where(s => s.Schedule.Count(c => c == activeDay) == maxDayCount && s.Schedule == maxDay.Schedule);
                // Keeps only days outside the current group, so the loop ends once no remaining
                // day has an active hour.
                schedule = schedule.Where(s => s.Schedule.Count(c => c == activeDay) != maxDayCount || s.Schedule != maxDay.Schedule);

                // Because the group's days share one pattern with at least one active hour, they
                // are complete only if fully active; such days need no time ranges.
                if (IsCompleteDays(sameDays))
                {
                    yield return ExtractDays(sameDays);
                    continue;
                }

                yield return ExtractDaysHoursFilter(sameDays);
            }
        }

        private static RequestFilter ExtractDays(IEnumerable<AgentRuleScheduleDay> sameDays)
        {
            return new RequestFilter { Days = ParseDays(sameDays).ToList() };
        }

        /// <summary>
        /// Produces a filter with time ranges but no Days, which therefore applies to every day of
        /// the week.
        /// </summary>
        private static IEnumerable<RequestFilter> ExtractHours(AgentRuleScheduleDay day)
        {
            yield return new RequestFilter { OrFilter = new List<RequestFilter> { new RequestFilter { Times = ParseHours(day).ToList() } } };
        }

        /// <summary>
        /// Every day in the group has the same pattern, so the first day's hours stand for all of
        /// them.
        /// </summary>
        private static RequestFilter ExtractDaysHoursFilter(IEnumerable<AgentRuleScheduleDay> days)
        {
            var days1 = ExtractDays(days);
            days1.OrFilter =
                new List<RequestFilter> { new RequestFilter { Times = ParseHours(days.First()).ToList() } };
            return days1;
        }

        /// <summary>
        /// Each run of consecutive '1's becomes one range. Example: hours 4 to 6 active give Begin
        /// 04:00 and End 06:59:59.999, with the end one millisecond before the next hour.
        /// </summary>
        private static IEnumerable<TimeCondition> ParseHours(AgentRuleScheduleDay day)
        {
            var schedule = new StringBuilder(day.Schedule).ToString();
            while (schedule.Any(c => c == '1'))
            {
                var firstActiveHour = schedule.IndexOf(activeDay);

                var consequentHours = schedule.Skip(firstActiveHour).TakeWhile(c => c == '1').Count();

                // Overwrites everything up to the end of the run with '0' while keeping the length
                // at 24, so the next IndexOf finds the following run.
                schedule = string.Format("{0}{1}", new string(inactiveDay, firstActiveHour + consequentHours), new string(schedule.Skip(firstActiveHour + consequentHours).ToArray()));

                yield return
                    new TimeCondition
                    {
                        Begin = DateTime.Today.AddHours(firstActiveHour), 
                        End = DateTime.Today.AddHours(firstActiveHour + consequentHours).AddMilliseconds(-1)
                    };
            }
        }

        private static bool IsSameHoursPattern(IEnumerable<AgentRuleScheduleDay> schedule)
        {
            var firstDay = schedule.First();
            return schedule.All(d => d.Schedule == firstDay.Schedule);
        }

        /// <summary>
        /// Null or whitespace counts as empty; a wrong length, any character other than '0' or '1',
        /// or an all-zero week counts as invalid.
        /// </summary>
        private static void ValidateSchedule(string schedule)
        {
            if (string.IsNullOrWhiteSpace(schedule))
            {
                throw new EmptyScheduleException();
            }

            if (schedule.Count() != scheduleLength || schedule.Any(c => c != inactiveDay && c != activeDay) || schedule.All(c => c == inactiveDay))
            {
                throw new InvalidScheduleException();
            }
        }
        #endregion

        private sealed class AgentRuleScheduleDay
        {
            #region Public Properties

            public DayOfWeek Day { get; set; }

            public string Schedule { get; set; }

            #endregion
        }
    }

    public sealed class EmptyScheduleException : Exception
    {
    }

    public sealed class InvalidScheduleException : Exception
    {
    }
}
