/*
 * Runs as a shared MEF service module that, once started, schedules a recurring task to poll the
 * filter for its rules timestamp. The communicator is created lazily on the first poll and kept in
 * a field. On the first successful poll, or whenever the filter reports a zero timestamp, a
 * private event runs every imported planner in ascending Order. Each planner receives that
 * communicator. Communication exceptions are logged as warnings through logChannelErr, which a
 * successful timestamp read resets to false.
 */
using BeldaTia.Common;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Logging;
using System.Collections.Generic;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;

namespace BeldaTia.FilterComm
{
    [Export(typeof(IServiceModule))]
    [Export(typeof(FilterConnectivityPlanner))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class FilterConnectivityPlanner : IServiceModule
    {
        /// <summary>
        /// A value of -1 means no scheduled task exists; Stop relies on this.
        /// </summary>
        private int taskId = -1;
        private IFilterConfigurationCommunicator communicator;
        private IScheduler scheduler;
        private IFilterConfigurationCommunicatorFactory communicatorFactory;
        /// <summary>
        /// Stays false until the planners have run once; after that they run again only when the
        /// filter reports timestamp 0.
        /// </summary>
        private bool rulesSentToFilterOnStartup;

        [ImportingConstructor]
        public FilterConnectivityPlanner(IScheduler scheduler, IFilterConfigurationCommunicatorFactory communicatorFactory, [ImportMany] IEnumerable<IFilterPlanner> planners)
        {
            this.scheduler = scheduler;
            this.communicator = null;
            this.communicatorFactory = communicatorFactory;
            RegisterPlanners(planners);
        }

        private class FilterConnectedEventArgs : EventArgs
        {
            public IFilterConfigurationCommunicator Communicator
            {
                get;
                set;
            }
        }

        private event EventHandler<FilterConnectedEventArgs> filterConnect;
        private ErrState logChannelErr = new ErrState();


        public void AttemptReconnect(int taskId, object state)
        {
            try
            {
                InitializeCommunicatorIfNeeded();

                var filterRuleTimestamp = communicator.GetRulesTimeStamp();
                logChannelErr.State = false;

                // For example, the first successful poll runs the planners, later polls returning
                // a nonzero timestamp skip them, and a poll returning 0 runs them again.
                if (!rulesSentToFilterOnStartup || filterRuleTimestamp == 0)
                {
                    if (filterConnect != null)
                    {
                        filterConnect(this, new FilterConnectedEventArgs() { Communicator = communicator });
                    }
                    // Set only after every handler returns, so if a planner throws one of the
                    // caught communication exceptions, the next poll retries all planners.
                    rulesSentToFilterOnStartup = true;
                }
            }
            catch (Common.Data.FilterCommunicationException e)
            {
                Log.LogIf(logChannelErr, TraceEventType.Warning, 0, "filter communication channel is disconnected: {0}", e.Message);
            } catch (Common.Data.FilterApplicationCommunicationException e) {
                Log.LogIf(logChannelErr, TraceEventType.Warning, 0, "filter communication error: {0}", e.Message);
            }
        }

        private void InitializeCommunicatorIfNeeded()
        {
            if (communicator == null)
            {
                // If OpenCommunicationChannel throws, communicator stays assigned; its channel
                // opens on the next call that needs it.
                communicator = communicatorFactory.GetCommunicator();
                communicator.OpenCommunicationChannel();
            }
        }

        private void RegisterPlanners(IEnumerable<IFilterPlanner> planners)
        {
            foreach (IFilterPlanner p in planners.OrderBy(p => p.Order))
            {
                // Handlers fire in subscription order, so sorting by Order sets execution order;
                // each lambda captures its own p from the C# foreach.
                this.filterConnect += (e, s) =>
                {
                    Log.Trace.TraceEvent(TraceEventType.Information, 0, "executing filter planner {0}...", p.Id);
                    p.OnFilterConnected(s.Communicator);
                    Log.Trace.TraceEvent(TraceEventType.Information, 0, "filter planner {0} completed.", p.Id);
                };
            }
        }

        private void SetConnectivityTestingScheduler()
        {
            var trigger = new CustomTimeTrigger() { RunEvery = Constants.FilterConfigReconnectTimeSpan };
            // The scheduler calls AttemptReconnect with the task id and null state once every
            // RunEvery interval.
            taskId = scheduler.AddTask(trigger, AttemptReconnect, null);
        }

        public void Start()
        {
            SetConnectivityTestingScheduler();
        }

        public void Stop()
        {
            if (taskId != -1)
            {
                scheduler.RemoveTask(taskId);
                // Resetting the id makes a second Stop call do nothing.
                taskId = -1;
            }
        }
    }
}
