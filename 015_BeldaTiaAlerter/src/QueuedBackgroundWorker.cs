/*
 * Runs queued actions one at a time, in the order they were queued, on one BackgroundWorker.
 * QueueWorkItem adds to a queue guarded by a lock and signals workerResetEvent, while the worker
 * loop drains the queue and blocks on that event when the queue is empty. Stop requests
 * cancellation and signals the event so a blocked loop wakes up, then it can wait on workerIsDone
 * until the loop exits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;

namespace BeldaTia.Alerter
{
    class QueuedBackgroundWorker
    {
        private const int waitTime = 10 * 1000; //10sec

        private BackgroundWorker worker;
        private Queue<WorkItem> workerQueue;
        private object queueLockObject;

        private ManualResetEvent workerResetEvent;
        private ManualResetEvent workerIsDone; 

        public QueuedBackgroundWorker()
        {
            queueLockObject = new object();
            workerQueue = new Queue<WorkItem>();
            workerResetEvent = new ManualResetEvent(false);
            workerIsDone = new ManualResetEvent(false);

            worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
        }

        public void QueueWorkItem(Action<Object> action, Object stateObject = null)
        {
            lock (queueLockObject)
            {
                workerQueue.Enqueue(new WorkItem()
                {
                    Action = action,
                    StateObject = stateObject
                });
            }
            // Wakes the loop if it is blocked in WaitOne; if it is busy, the event stays set for
            // its next pass.
            workerResetEvent.Set();
        }

        public void Start()
        {
            if (!worker.IsBusy)
            {
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Cancellation is checked only at the end of a loop pass, so a running action finishes
        /// first and any items still queued remain in the queue. With waitToFinish false, the call
        /// returns without waiting.
        /// </summary>
        public void Stop(bool waitToFinish = true)
        {
            if (worker.IsBusy)
            {
                worker.CancelAsync();
                workerResetEvent.Set();
                if (waitToFinish)
                {
                    workerIsDone.WaitOne();
                }
            }
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Cleared at the start of each run, so a Stop issued during this run waits until this
            // loop ends.
            workerIsDone.Reset();
            do            
            {
                WorkItem workItem = null;
                lock (queueLockObject)
                {
                    if (workerQueue.Count > 0)
                    {
                        workItem = workerQueue.Dequeue();
                    }
                    else
                    {
                        // Reset under the lock together with the empty check, so a Set that arrives
                        // after it still leaves the event signalled and is not lost.
                        workerResetEvent.Reset();
                    }
                }

                if (workItem != null)
                {
                    // A throwing action is traced and the loop goes on with the next item.
                    try
                    {
                        workItem.Action.Invoke(workItem.StateObject);
                    }
                    catch (Exception ex)
                    {
                        Log.Trace.TraceEvent(TraceEventType.Error, 0, "Queued work item failed: {0}", ex);
                    }
                }
                else
                {
                    workerResetEvent.WaitOne();
                }
            } while (!worker.CancellationPending);

            workerIsDone.Set();
        }
    }
}
