/*
 * Runs the composed scheduler against real time: each test adds tasks whose callbacks record when,
 * or how often, they ran, then waits or polls and checks the firing times, the next run the
 * scheduler computes, and that a failing task stops running. One SchedulerFixture is shared by
 * every test of the class. The scheduler is therefore started once before the first test and
 * stopped after the last, and tasks added by one test stay scheduled during the next.
 */
using System;
using System.ComponentModel.Composition;
using System.Threading;
using BeldaTia.Common;
using BeldaTia.Common.Interfaces;
using Xunit;

namespace BeldaTia.Scheduler.Tests
{
    /// <summary>
    /// The scheduler as the service gets it: composed by CatalogManager and started as a module.
    /// </summary>
    public class SchedulerFixture : IDisposable
    {
        [Import]
        public IScheduler Scheduler { get; set; }

        public SchedulerFixture()
        {
            CatalogManager.Instance.ComposeParts(this);
            ((IServiceModule)Scheduler).Start();
        }

        public void Dispose()
        {
            ((IServiceModule)Scheduler).Stop();
        }
    }

    public class SchedulerTests : IClassFixture<SchedulerFixture>
    {
        private readonly IScheduler scheduler;

        public SchedulerTests(SchedulerFixture fixture)
        {
            scheduler = fixture.Scheduler;
        }

        private static DaysOfTheWeek Today()
        {
            // Shifts 1 left by the DayOfWeek value, Sunday being 0: on a Wednesday (3) this gives
            // 8, the flag of that single day.
            return (DaysOfTheWeek)(1 << (int)DateTime.Now.DayOfWeek);
        }

        [Fact]
        public void EachTriggerKindFiresAtItsTimeAndAnExpiredOneDoesNot()
        {
            DateTime now = DateTime.Now;
            DateTime soon = now.AddSeconds(2);
            // Every trigger but the first starts in the past, spaced so its next run falls at
            // soon: the custom one ten one-minute periods back, the daily one three days, the
            // weekly one two weeks and the monthly one two months back on today's day.
            var triggers = new Trigger[]
            {
                new Trigger { RunAt = soon },
                new CustomTimeTrigger { RunAt = now.AddMinutes(-10).AddSeconds(2), RunEvery = TimeSpan.FromMinutes(1) },
                new DailyTrigger { RunAt = soon.AddDays(-3), DaysInterval = 1 },
                new WeeklyTrigger { RunAt = soon.AddDays(-14), WeeksInterval = 1, DaysOfWeek = Today() },
                new MonthlyTrigger { RunAt = soon.AddMonths(-2), DayOfMonth = now.Day, MonthsOfYear = (MonthsOfTheYear)0xFFF },
            };
            var fired = new DateTime?[triggers.Length];
            var events = new ManualResetEvent[triggers.Length];

            for (int i = 0; i < triggers.Length; i++)
            {
                events[i] = new ManualResetEvent(false);
                scheduler.AddTask(triggers[i], (id, state) =>
                {
                    int index = (int)state;
                    // Keeps only the first firing time, since the recurring triggers run again
                    // afterwards.
                    fired[index] = fired[index] ?? DateTime.Now;
                    events[index].Set();
                }, i);
            }

            bool expiredRan = false;
            // Expires one second after now, a second before its run is due, so its callback must
            // not run.
            scheduler.AddTask(new Trigger { RunAt = soon, ExpireAt = now.AddSeconds(1) }, (id, state) => expiredRan = true);

            Assert.True(WaitHandle.WaitAll(events, TimeSpan.FromSeconds(20)));
            for (int i = 0; i < triggers.Length; i++)
            {
                Assert.True(fired[i].Value >= soon.AddMilliseconds(-50), "trigger " + triggers[i].GetType().Name + " fired early");
            }
            Assert.False(expiredRan);
        }

        [Fact]
        public void AWeeklyTriggerThatJustRanRunsAgainAfterItsIntervalOfWeeks()
        {
            // Today and Sunday, the first day of the week, every two weeks: the next run is the
            // Sunday that starts the week two weeks on.
            DateTime runAt = DateTime.Now.AddSeconds(-1);
            int id = scheduler.AddTask(new WeeklyTrigger { RunAt = runAt, WeeksInterval = 2, DaysOfWeek = Today() | DaysOfTheWeek.Sunday }, (taskId, state) => { });

            // On a Wednesday (DayOfWeek 3) this is 14 - 3 = 11 days after today's date, at runAt's
            // time of day; on a Sunday it is 14 days.
            Assert.Equal(runAt.Date.AddDays(14 - (int)runAt.DayOfWeek).Add(runAt.TimeOfDay), scheduler.GetNextUpdateRunAt(id));
        }

        [Fact]
        public void ATaskIsDisabledAfterThreeFailuresInARow()
        {
            int calls = 0;
            scheduler.AddTask(new CustomTimeTrigger { RunAt = DateTime.Now.AddSeconds(1), RunEvery = TimeSpan.FromSeconds(1) },
                (id, state) =>
                {
                    Interlocked.Increment(ref calls);
                    throw new InvalidOperationException("failing task");
                });

            DateTime deadline = DateTime.Now.AddSeconds(30);
            // Polls until the third call or a 30-second limit. The further seven-second sleep
            // gives a task still enabled and run every second time for more calls, so exactly
            // three shows it was disabled.
            while (calls < 3 && DateTime.Now < deadline)
            {
                Thread.Sleep(200);
            }
            Thread.Sleep(7000);

            Assert.Equal(3, calls);
        }
    }
}
