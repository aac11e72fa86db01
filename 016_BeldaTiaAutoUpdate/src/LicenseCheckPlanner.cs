/*
 * Runs online license validation at regular intervals through the shared scheduler. Start
 * registers a task that repeats every OnlinceLicenseVerificationTimeSpan and calls Verify, which
 * runs ValidateEngines and logs any exception. Stop removes the task and resets taskId, so a
 * second Stop does nothing.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using BeldaTia.Common;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.AutoUpdate
{
    [Export(typeof(IServiceModule))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class LicenseCheckPlanner : IServiceModule
    {
        private  LicenseVerifier verifier;
        private IScheduler scheduler;
        private TimeSpan verifyTimeSpan;
        /// <summary>
        /// -1 marks that no scheduler task is registered.
        /// </summary>
        int taskId = -1;

        [ImportingConstructor]
        public LicenseCheckPlanner(IScheduler scheduler, LicenseVerifier verifier)
        {
            this.verifier = verifier;
            this.scheduler = scheduler;
            verifyTimeSpan = Constants.OnlinceLicenseVerificationTimeSpan;
        }

        public void Start()
        {
            var trigger = new CustomTimeTrigger() { RunEvery = verifyTimeSpan};
            // No state object is passed, so Verify receives null.
            taskId = scheduler.AddTask(trigger, Verify, null);
        }

        public void Stop()
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "Stopping license online validation planner");
            if (taskId!=-1)
            {
                scheduler.RemoveTask(taskId);
                taskId = -1;
            }
        }


        /// <summary>
        /// Exceptions are caught and logged so the scheduler's callback never sees a failed check.
        /// </summary>
        public void Verify(int taskId, object state)
        {
            try
            {
                verifier.ValidateEngines();
            }
            catch (Exception e)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to check license online, error message: {0}", e);
            }
        }
    }
}
