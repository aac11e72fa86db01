/*
 * Runs callbacks at times computed by Task objects, using one background loop plus the thread
 * pool. Public methods change the id-to-Task dictionary under syncObject and set resetEvent, so
 * the loop re-examines tasks at once rather than after its 5 second wait. Each pass copies the due
 * tasks under the lock, marks them running and queues each on the thread pool, where Task.Run
 * checks it again and invokes it. Start launches the loop; Stop cancels it, wakes it and blocks
 * until the loop sets workerIsDone, so Stop must follow Start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using BeldaTia.Common;
using BeldaTia.Common.Interfaces;


namespace BeldaTia.Scheduler
{
    /// <summary>
    /// Shared creation policy gives one instance per composition container, under both exported
    /// interfaces.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IScheduler))]
    [Export(typeof(IServiceModule))]
    public class Scheduler : IScheduler, IServiceModule
    {
        /// <summary>
        /// Milliseconds the loop sleeps when nothing signals; a task falling due meanwhile may
        /// start up to this late.
        /// </summary>
        private const int waitTime = 5000;

        /// <summary>
        /// Keyed by Task.Id; read and changed only while holding syncObject.
        /// </summary>
        private Dictionary<int, Task> scheduledTasks;

        private BackgroundWorker workerThread;
        private readonly object syncObject;
        /// <summary>
        /// Set after every task change and by Stop to cut the loop's wait short.
        /// </summary>
        private ManualResetEvent resetEvent;
        private ManualResetEvent workerIsDone;

        #region Constructor

        public Scheduler()
        {
            scheduledTasks = new Dictionary<int, Task>();
            syncObject = new object();

            workerThread = new BackgroundWorker();
            workerThread.WorkerSupportsCancellation = true;
            workerThread.DoWork += ScheduleTasks;
            resetEvent = new ManualResetEvent(false);
            workerIsDone = new ManualResetEvent(false);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The Task constructor already computes the first run time, moving Trigger.RunAt forward
        /// or disabling the task if nothing lies ahead, so the RunAt logged below may differ from
        /// the value passed in.
        /// </summary>
        public int AddTask(Trigger trigger, TriggerAction action, object state = null)
        {
            using (new ActivityTracerScope(Log.Trace, "Adding new scheduler task"))
            {
                Log.Trace.TraceInformation("Adding new task of type {0} and action {1}", trigger, (action == null) ? "" : string.Format("{0} - {1}", action.Method, action.Target));
                Task task = new Task(trigger, action, state);

                lock (syncObject)
                {
                    scheduledTasks.Add(task.Id, task);
                    resetEvent.Set();
                }

                Log.Trace.TraceInformation("Added new task with id {0} will run at {1}", task.Id, task.Trigger.RunAt);

                return task.Id;
            }
        }

        /// <summary>
        /// Unknown ids are ignored. A null action or state keeps the current one, so neither can be
        /// cleared here. Enable re-enables a disabled task and recomputes RunAt from the new
        /// trigger.
        /// </summary>
        public void UpdateTask(int taskId, Trigger trigger, TriggerAction action = null, object state = null)
        {
            using (new ActivityTracerScope(Log.Trace, "Updating scheduler task"))
            {
                lock (syncObject)
                {
                    Log.Trace.TraceInformation("Updating task with id {0}, type {1} and action {2}", taskId, trigger, action);
                    if (scheduledTasks.ContainsKey(taskId))
                    {
                        scheduledTasks[taskId].Trigger = trigger;
                        if (action != null)
                        {
                            scheduledTasks[taskId].Action = action;
                        }
                        if (state != null)
                        {
                            scheduledTasks[taskId].State = state;
                        }

                        scheduledTasks[taskId].Enable();
                        resetEvent.Set();

                        Log.Trace.TraceInformation("Updated task will run at {0}", scheduledTasks[taskId].Trigger.RunAt);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the task's trigger by one that repeats every interval counted from lastRun;
        /// the action and state are kept.
        /// </summary>
        public void UpdateTask(int taskId, TimeSpan interval, DateTime lastRun)
        {
            // Example: lastRun 10:00, interval 30 minutes gives RunAt 10:30; if 10:30 has passed
            // by the time Enable runs, the next 30-minute step after now is used.
            UpdateTask(taskId, new CustomTimeTrigger { RunAt = lastRun.Add(interval), RunEvery = interval });
        }

        /// <summary>
        /// The time the task runs next, or DateTime.MinValue for an unknown id.
        /// </summary>
        public DateTime GetNextUpdateRunAt(int taskId)
        {
            lock (syncObject)
            {
                Task task;
                // A disabled task still reports its stored RunAt.
                return scheduledTasks.TryGetValue(taskId, out task) ? task.Trigger.RunAt : DateTime.MinValue;
            }
        }

        public void RemoveTask(int taskId)
        {
            using (new ActivityTracerScope(Log.Trace, "Removing scheduler task"))
            {
                lock (syncObject)
                {
                    if (scheduledTasks.ContainsKey(taskId))
                    {
                        // Disabling first means a run already queued on the pool finds Enabled
                        // false in Task.Run and skips the callback.
                        scheduledTasks[taskId].Remove();
                        scheduledTasks.Remove(taskId);
                        resetEvent.Set();

                        Log.Trace.TraceInformation("Removed task with id {0}", taskId);
                    }
                }
            }
        }

        public void EnableTask(int taskId)
        {
            using (new ActivityTracerScope(Log.Trace, "Enabling scheduler task"))
            {
                lock (syncObject)
                {
                    if (scheduledTasks.ContainsKey(taskId))
                    {
                        // If the trigger has no time ahead, the task ends up disabled again.
                        scheduledTasks[taskId].Enable();
                        resetEvent.Set();

                        Log.Trace.TraceInformation("Enabled task with id {0}", taskId);
                    }
                }
            }

        }

        public void DisableTask(int taskId)
        {
            using (new ActivityTracerScope(Log.Trace, "Disabling scheduler task"))
            {
                lock (syncObject)
                {
                    if (scheduledTasks.ContainsKey(taskId))
                    {
                        scheduledTasks[taskId].Disable();
                        resetEvent.Set();

                        Log.Trace.TraceInformation("Disabled task with id {0}", taskId);
                    }
                }
            }
        }

        #endregion

        #region IService Methods

        public void Start()
        {
            using (new ActivityTracerScope(Log.Trace, "Starting scheduler"))
            {
                // Calling Start again while the loop is busy makes RunWorkerAsync throw.
                workerThread.RunWorkerAsync();
            }
        }

        public void Stop()
        {
            using (new ActivityTracerScope(Log.Trace, "Stopping scheduler"))
            {
                workerThread.CancelAsync();
                // Wakes the loop so it sees CancellationPending now instead of after its wait.
                resetEvent.Set();
                workerIsDone.WaitOne();
            }    
        }

        #endregion

        #region Private Methods

        private void ScheduleTasks(object sender, DoWorkEventArgs e)
        {
            using (new ActivityTracerScope(Log.Trace, "Running scheduler"))
            {
                while (!workerThread.CancellationPending)
                {
                    List<Task> taskToRun = null;

                    lock (syncObject)
                    {
                        // ToList runs inside the lock because Where is lazy; enumerating the
                        // dictionary after release could meet concurrent adds or removals. Due
                        // means enabled, not running, RunAt reached and ExpireAt not passed.
                        taskToRun = scheduledTasks.Values.Where(
                            task => task.Enabled && !task.IsRunning && task.Trigger.RunAt <= DateTime.Now
                            && (!task.Trigger.ExpireAt.HasValue || task.Trigger.ExpireAt >= DateTime.Now)).ToList();
                    }

                    // Cleared after the snapshot so the wait below ends on a later change, Stop,
                    // or the timeout.
                    resetEvent.Reset();

                    foreach (Task task in taskToRun)
                    {
                        // Set before queueing so the next pass does not queue the same task again
                        // before a pool thread reaches it.
                        task.IsRunning = true;
                        ThreadPool.QueueUserWorkItem(RunTask, task);
                    }

                    resetEvent.WaitOne(waitTime);

                }

                // Lets Stop return.
                workerIsDone.Set();
            }
        }

        private void RunTask(object state)
        {
            using (new ActivityTracerScope(Log.Trace, "Running scheduled task"))
            {
                Task task = state as Task;
                if (task != null)
                {
                    // Runs on a pool thread without syncObject held, so a slow callback does not
                    // block the public methods.
                    task.Run();
                }
            }
        }

        #endregion
    }
}
