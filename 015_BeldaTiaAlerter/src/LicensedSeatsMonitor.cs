/*
 * Schedules a daily license seat check. Start registers a daily trigger at 22:30 with the injected
 * scheduler. Each firing calls UsedLicenseSeatsCheck, which passes the work to the injected
 * ILicensedSeatsAlerter. The class is exported as a shared MEF part, so all importers get one
 * instance. Stop does nothing, and it does not remove the scheduled task.
 */
using System;
using System.ComponentModel.Composition;
using BeldaTia.Common.Interfaces;
using System.Diagnostics;
using BeldaTia.Common;

namespace BeldaTia.Alerter
{
    [Export(typeof(IServiceModule))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class LicensedSeatsMonitor:IServiceModule
    {
        /// <summary>
        /// Holds 22:30 as the run time; the date part is left at year 1, month 1, day 1.
        /// </summary>
        private static readonly DateTime LicenseVerificationTime =
               new DateTime(1, 1, 1, 22, 30, 0);

        private IScheduler scheduler;
        private ILicensedSeatsAlerter licenseAlerter;

        [ImportingConstructor]
        public LicensedSeatsMonitor(IScheduler scheduler,
                                 ILicensedSeatsAlerter licenseAlerter)
        {
            this.scheduler = scheduler;
            this.licenseAlerter = licenseAlerter;
        }

        public void Start()
        {
            using (var tracerScope = new ActivityTracerScope(Log.Trace, 
                "Starting license status inspector service"))
            {
                try
                {
                    // ExpireAt null and DaysInterval 1 ask for a daily repetition with no end
                    // date.
                    scheduler.AddTask(new DailyTrigger
                                      {
                                          RunAt = LicenseVerificationTime,
                                          ExpireAt = null,
                                          DaysInterval = 1
                                      }, UsedLicenseSeatsCheck, null);
                }
                catch
                {
                    // Logs the failure, then rethrows so the caller of Start still sees the
                    // scheduling error.
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0,
                          "Failed to schedule license status inspection");
                    throw;
                }

            }
        }

        /// <summary>
        /// Has the scheduler callback shape; the task id and the null state passed to AddTask are
        /// ignored.
        /// </summary>
        protected void UsedLicenseSeatsCheck(int id, object obj)
        {
            licenseAlerter.OnUsedLicensesCheck();
        }

        public void Stop()
        {
            // No cleanup required
        }
    }
}
