/*
 * Holds one scheduled callback with its trigger, state and flags, and works out when it runs next.
 * Each computed time is written back into Trigger.RunAt, so the trigger object itself serves as
 * the schedule's anchor and changes as runs go by; when no time lies after now, or the next time
 * is past ExpireAt, the task disables itself. ScheduleTask dispatches on the trigger's runtime
 * type to a calculation for one-shot, custom interval, daily, weekly or monthly triggers. Run
 * invokes the callback, counts consecutive failures and then either disables the task or schedules
 * it again.
 */
using System;
using System.Diagnostics;
using BeldaTia.Common;

namespace BeldaTia.Scheduler
{
    internal class Task
    {
        #region Class Members

        /// <summary>
        /// Consecutive failures tolerated: the third in a row disables the task, and any successful
        /// call resets the count to zero.
        /// </summary>
        private const int exceptionsAllowed = 3;
        /// <summary>
        /// Static counter shared by all tasks; ids start at 0 and rise by one per construction.
        /// </summary>
        private static int NextId;

        public int Id;
        public Trigger Trigger;
        public TriggerAction Action;
        public object State;
        public bool Enabled;
        /// <summary>
        /// Set by the scheduler loop when queueing and cleared at the end of Run; the loop skips
        /// tasks while it is set.
        /// </summary>
        public bool IsRunning;
        private int exceptionsCaught;

        #endregion

        #region Constructor

        /// <summary>
        /// The first run time is computed here, so a trigger with nothing ahead of now yields a
        /// task that is already disabled.
        /// </summary>
        public Task(Trigger trigger, TriggerAction action, object state)
        {
            Id = NextId++;
            Trigger = trigger;
            Action = action;
            State = state;
            Enabled = true;
            IsRunning = false;
            exceptionsCaught = 0;
            ScheduleTask();
        }

        #endregion

        /// <summary>
        /// Enabled must be set first because ScheduleTask does nothing for a disabled task; if no
        /// future time exists, the task is disabled again.
        /// </summary>
        public void Enable()
        {
            Enabled = true;
            ScheduleTask();
        }

        public void Disable()
        {
            Enabled = false;
        }

        /// <summary>
        /// Scheduler.RemoveTask drops the dictionary entry itself after this call.
        /// </summary>
        public void Remove()
        {
            Disable();
        }

        /// <summary>
        /// True only when the task is enabled and a time later than now was found; as a side effect
        /// RunAt is moved to that time or the task is disabled.
        /// </summary>
        public bool ScheduleTask()
        {
            bool taskedScheduled = false;

            if (Enabled)
            {
                taskedScheduled = GetNextTriggerTimeSpan().HasValue;
            }

            return taskedScheduled;
        }

        public void Run()
        {
            Log.Trace.TraceInformation("Trying to run task with id {0}", Id);

            // Checked again because the task may have been disabled, updated or expired between
            // being queued and reaching this thread.
            if (Enabled && Trigger.RunAt <= DateTime.Now && (!Trigger.ExpireAt.HasValue || Trigger.ExpireAt >= DateTime.Now))
            {
                Log.Trace.TraceInformation("Running scheduled task with id {0}", Id);

                IsRunning = true;
                try
                {
                    // A null Action also throws here and is caught, so it counts as a failure like
                    // any other.
                    Action(Id, State);
                    exceptionsCaught = 0;
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Scheduled task callback {0} thrown an exception: {1}", Action, e);
                    exceptionsCaught++;
                }

                if (exceptionsCaught >= exceptionsAllowed)
                {
                    Log.Trace.TraceInformation("Scheduled task with id {0} thrown exceptions to many times. This task will be disabled.", Id);
                    // The task stays in the scheduler's dictionary but is not selected again until
                    // EnableTask or UpdateTask.
                    Remove();
                }
                else if (ScheduleTask())
                {
                    Log.Trace.TraceInformation("Scheduled task set to run again at {0}", Trigger.RunAt);
                }

                // Cleared only after rescheduling; clearing earlier would let the loop see the
                // old, past RunAt and queue the task again.
                IsRunning = false;
            }
        }

        #region Private Methods

        /// <summary>
        /// Requires a time strictly after now; an equal or earlier time, or none, disables the
        /// task. ScheduleTask only tests the returned span for HasValue.
        /// </summary>
        private TimeSpan? GetNextTriggerTimeSpan()
        {
            TimeSpan? nextTriggeerSpan = null;
            DateTime now = DateTime.Now;

            DateTime? triggerTime = GetNextTrigger();
            if (triggerTime.HasValue && (triggerTime.HasValue && (triggerTime.Value > now)))
            {
                nextTriggeerSpan = triggerTime.Value - now;
                Trigger.RunAt = triggerTime.Value;
            }
            else
            {
                Disable();
            }

            return nextTriggeerSpan;
        }

        /// <summary>
        /// Subtype checks come before the fallback, which treats the trigger as a single fixed
        /// time.
        /// </summary>
        private DateTime? GetNextTrigger()
        {
            DateTime? nextTriggerTime = null;
            if (Trigger is CustomTimeTrigger)
            {
                nextTriggerTime = GetNextTrigger(Trigger as CustomTimeTrigger);
            }
            else if (Trigger is DailyTrigger)
            {
                nextTriggerTime = GetNextTrigger(Trigger as DailyTrigger);
            }
            else if (Trigger is WeeklyTrigger)
            {
                nextTriggerTime = GetNextTrigger(Trigger as WeeklyTrigger);
            }
            else if (Trigger is MonthlyTrigger)
            {
                nextTriggerTime = GetNextTrigger(Trigger as MonthlyTrigger);
            }
            else
            {
                nextTriggerTime = GetNextTrigger(Trigger);
            }

            // A next time beyond ExpireAt becomes null, which makes the caller disable the task.
            if (nextTriggerTime.HasValue && (nextTriggerTime.HasValue && (Trigger.ExpireAt.HasValue && (Trigger.ExpireAt.HasValue && nextTriggerTime.Value > Trigger.ExpireAt.Value))))
            {
                nextTriggerTime = null;
            }

            return nextTriggerTime;
        }

        /// <summary>
        /// RunAt is used only while not yet past, so once that time has gone by no further time is
        /// found and the task is disabled.
        /// </summary>
        private static DateTime? GetNextTrigger(Trigger trigger)
        {
            DateTime? nextTriggerTime = null;

            if ((trigger != null) && (trigger.RunAt >= DateTime.Now))
            {
                nextTriggerTime = trigger.RunAt;
            }

            return nextTriggerTime;
        }

        /// <summary>
        /// Smallest whole number of steps from startTime that reaches now or later. Example: start
        /// 08:00, step 1 hour, now 10:20: 2h20m over 1h is 2.33, rounded up to 3, giving 11:00.
        /// Because RunAt is overwritten with each result and used as the next startTime, later runs
        /// stay on the same grid.
        /// </summary>
        private static DateTime GetNextIntervalTime(DateTime startTime, TimeSpan timeSpan)
        {
            double spanSinceStart = Math.Ceiling((DateTime.Now - startTime).TotalSeconds / timeSpan.TotalSeconds);
            DateTime intervalTime = startTime.AddSeconds(timeSpan.TotalSeconds * spanSinceStart);

            return intervalTime;
        }

        /// <summary>
        /// A future RunAt is used as is; otherwise the next RunEvery step after now.
        /// </summary>
        private static DateTime? GetNextTrigger(CustomTimeTrigger trigger)
        {
            DateTime? nextTriggerTime = null;

            if (trigger != null)
            {
                nextTriggerTime = trigger.RunAt;
                if (trigger.RunAt <= DateTime.Now)
                {
                    nextTriggerTime = GetNextIntervalTime(trigger.RunAt, trigger.RunEvery);
                }
            }

            return nextTriggerTime;
        }

        /// <summary>
        /// Example: RunAt Monday 07:00, DaysInterval 2, now Tuesday 09:00: 26 hours over 48 rounds
        /// up to one step, giving Wednesday 07:00.
        /// </summary>
        private static DateTime? GetNextTrigger(DailyTrigger trigger)
        {
            DateTime? nextTriggerTime = null;

            if (trigger != null)
            {
                nextTriggerTime = trigger.RunAt;
                if (trigger.RunAt <= DateTime.Now)
                {
                    nextTriggerTime = GetNextIntervalTime(trigger.RunAt, new TimeSpan(trigger.DaysInterval, 0, 0, 0));
                }
            }

            return nextTriggerTime;

        }

        /// <summary>
        /// A future RunAt is used without checking its weekday. Week boundaries follow the current
        /// thread's culture.
        /// </summary>
        private static DateTime? GetNextTrigger(WeeklyTrigger trigger)
        {
            DateTime? nextTriggerTime = null;

            if (trigger != null)
            {
                nextTriggerTime = trigger.RunAt;
                if (trigger.RunAt <= DateTime.Now)
                {
                    DateTime weekStart = nextTriggerTime.Value.StartOfWeek();
                    // When RunAt lies in an earlier week, jump forward by whole WeeksInterval-week
                    // steps to the first point at or after now; inside the current week RunAt
                    // stays put.
                    if (weekStart.Date != DateTime.Now.StartOfWeek().Date)
                    {
                        nextTriggerTime = GetNextIntervalTime(trigger.RunAt, new TimeSpan(trigger.WeeksInterval * Constants.DaysInWeek, 0, 0, 0));
                    }

                    // Starting from that week's first day at RunAt's time of day, step one day at
                    // a time until after now, so today counts only if its trigger time is still
                    // ahead.
                    DateTime weekDay = nextTriggerTime.Value.StartOfWeek();
                    while (weekDay <= DateTime.Now)
                    {
                        weekDay = weekDay.AddDays(1);
                    }

                    // Example, Monday-first culture, days Monday and Thursday, RunAt Monday 09:00,
                    // now Tuesday 12:00 of the same week: the day loop stops at Wednesday 09:00
                    // and the scan returns Thursday 09:00.
                    DateTime? nextDay = GetTriggerWeekDay(trigger, weekDay);
                    // If nothing allowed is left this week, or the hit falls in the next week,
                    // take the first allowed day of the week WeeksInterval weeks later; with no
                    // weekday flags set, that is null and the task is disabled.
                    if (!nextDay.HasValue || nextDay.Value.StartOfWeek().Date != nextTriggerTime.Value.StartOfWeek().Date) // get next time available
                    {
                        nextTriggerTime = GetTriggerWeekDay(trigger, nextTriggerTime.Value.StartOfWeek().AddWeeks(trigger.WeeksInterval));
                    }
                    else
                    {
                        nextTriggerTime = nextDay;
                    }
                }
            }

            return nextTriggerTime;
        }

        /// <summary>
        /// A future RunAt is used as is. Otherwise only RunAt's time of day is kept and the date is
        /// rebuilt in the current month, with DayOfMonth clamped to the month's length, e.g. 31
        /// becomes 30 in April.
        /// </summary>
        private static DateTime? GetNextTrigger(MonthlyTrigger trigger)
        {
            DateTime? nextTriggerTime = null;

            if (trigger != null)
            {
                nextTriggerTime = trigger.RunAt;
                if (trigger.RunAt <= DateTime.Now)
                {
                    int dayOfTheMonth = ((DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month) >= trigger.DayOfMonth) ? trigger.DayOfMonth : DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month));
                    nextTriggerTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, dayOfTheMonth, trigger.RunAt.Hour, trigger.RunAt.Minute, trigger.RunAt.Second, trigger.RunAt.Millisecond);
                    // Already past in this month, so move one month on; AddMonths clamps the day
                    // if the new month is shorter.
                    if (nextTriggerTime < DateTime.Now)
                    {
                        nextTriggerTime = nextTriggerTime.Value.AddMonths(1);
                    }

                    // Advance month by month to one whose flag is set in MonthsOfYear.
                    while (!CheckTriggerMonth(trigger, nextTriggerTime.Value))
                    {
                        nextTriggerTime = nextTriggerTime.Value.AddMonths(1);
                    }

                    // Restores a day lost to clamping when the chosen month is long enough.
                    // Example: DayOfMonth 31, April 30 still ahead but April not allowed, May
                    // allowed: AddMonths yields May 30, set back here to May 31.
                    if (nextTriggerTime.Value.Day != trigger.DayOfMonth)
                    {
                        if (DateTime.DaysInMonth(nextTriggerTime.Value.Year, nextTriggerTime.Value.Month) >= trigger.DayOfMonth)
                        {
                            nextTriggerTime = new DateTime(nextTriggerTime.Value.Year, nextTriggerTime.Value.Month, trigger.DayOfMonth, nextTriggerTime.Value.Hour, nextTriggerTime.Value.Minute, nextTriggerTime.Value.Second, nextTriggerTime.Value.Millisecond);
                        }
                    }
                }
            }

            return nextTriggerTime;
        }

        /// <summary>
        /// Scans day by day from weekDay up to and including EndOfWeek, which is the first day of
        /// the following week at the same time of day, and returns the first allowed day or null.
        /// </summary>
        private static DateTime? GetTriggerWeekDay(WeeklyTrigger trigger, DateTime weekDay)
        {
            DateTime? nextDay = null;

            DateTime weekEnd = weekDay.EndOfWeek();
            while (weekDay <= weekEnd)
            {
                if (CheckTriggerWeekDay(trigger, weekDay))
                {
                    nextDay = weekDay;
                    break;
                }

                weekDay = weekDay.AddDays(1);
            }

            return nextDay;
        }

        /// <summary>
        /// True when the weekday of dateTime has its matching DaysOfTheWeek flag set in DaysOfWeek;
        /// each DayOfWeek is paired with the flag of the same name.
        /// </summary>
        private static bool CheckTriggerWeekDay(WeeklyTrigger trigger, DateTime dateTime)
        {
            bool triggerOnWeekday = false;

            if (dateTime.DayOfWeek == DayOfWeek.Monday && (trigger.DaysOfWeek & DaysOfTheWeek.Monday) == DaysOfTheWeek.Monday)
            {
                triggerOnWeekday = true;
            }
            else if (dateTime.DayOfWeek == DayOfWeek.Tuesday && (trigger.DaysOfWeek & DaysOfTheWeek.Tuesday) == DaysOfTheWeek.Tuesday)
            {
                triggerOnWeekday = true;
            }
            else if (dateTime.DayOfWeek == DayOfWeek.Wednesday && (trigger.DaysOfWeek & DaysOfTheWeek.Wednesday) == DaysOfTheWeek.Wednesday)
            {
                triggerOnWeekday = true;
            }
            else if (dateTime.DayOfWeek == DayOfWeek.Thursday && (trigger.DaysOfWeek & DaysOfTheWeek.Thursday) == DaysOfTheWeek.Thursday)
            {
                triggerOnWeekday = true;
            }
            else if (dateTime.DayOfWeek == DayOfWeek.Friday && (trigger.DaysOfWeek & DaysOfTheWeek.Friday) == DaysOfTheWeek.Friday)
            {
                triggerOnWeekday = true;
            }
            else if (dateTime.DayOfWeek == DayOfWeek.Saturday && (trigger.DaysOfWeek & DaysOfTheWeek.Saturday) == DaysOfTheWeek.Saturday)
            {
                triggerOnWeekday = true;
            }
            else if (dateTime.DayOfWeek == DayOfWeek.Sunday && (trigger.DaysOfWeek & DaysOfTheWeek.Sunday) == DaysOfTheWeek.Sunday)
            {
                triggerOnWeekday = true;
            }

            return triggerOnWeekday;
        }

        /// <summary>
        /// True when the month number of dateTime has its matching MonthsOfTheYear flag set in
        /// MonthsOfYear.
        /// </summary>
        private static bool CheckTriggerMonth(MonthlyTrigger trigger, DateTime dateTime)
        {
            bool triggerOnMonth = false;

            if (dateTime.Month == 1 && (trigger.MonthsOfYear & MonthsOfTheYear.January) == MonthsOfTheYear.January)
            {
                triggerOnMonth = true;
            }
            else if (dateTime.Month == 2 && (trigger.MonthsOfYear & MonthsOfTheYear.February) == MonthsOfTheYear.February)
            {
                triggerOnMonth = true;
            }
            else if (dateTime.Month == 3 && (trigger.MonthsOfYear & MonthsOfTheYear.March) == MonthsOfTheYear.March)
            {
                triggerOnMonth = true;
            }
            else if (dateTime.Month == 4 && (trigger.MonthsOfYear & MonthsOfTheYear.April) == MonthsOfTheYear.April)
            {
                triggerOnMonth = true;
            }
            else if (dateTime.Month == 5 && (trigger.MonthsOfYear & MonthsOfTheYear.May) == MonthsOfTheYear.May)
            {
                triggerOnMonth = true;
            }
            else if (dateTime.Month == 6 && (trigger.MonthsOfYear & MonthsOfTheYear.June) == MonthsOfTheYear.June)
            {
                triggerOnMonth = true;
            }
            else if (dateTime.Month == 7 && (trigger.MonthsOfYear & MonthsOfTheYear.July) == MonthsOfTheYear.July)
            {
                triggerOnMonth = true;
            }
            else if (dateTime.Month == 8 && (trigger.MonthsOfYear & MonthsOfTheYear.August) == MonthsOfTheYear.August)
            {
                triggerOnMonth = true;
            }
            else if (dateTime.Month == 9 && (trigger.MonthsOfYear & MonthsOfTheYear.September) == MonthsOfTheYear.September)
            {
                triggerOnMonth = true;
            }
            else if (dateTime.Month == 10 && (trigger.MonthsOfYear & MonthsOfTheYear.October) == MonthsOfTheYear.October)
            {
                triggerOnMonth = true;
            }
            else if (dateTime.Month == 11 && (trigger.MonthsOfYear & MonthsOfTheYear.November) == MonthsOfTheYear.November)
            {
                triggerOnMonth = true;
            }
            else if (dateTime.Month == 12 && (trigger.MonthsOfYear & MonthsOfTheYear.December) == MonthsOfTheYear.December)
            {
                triggerOnMonth = true;
            }

            return triggerOnMonth;
        }
        #endregion
    }
}
