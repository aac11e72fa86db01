/*
 * Drains request messages from the data queue in batches and hands each batch to the imported
 * DataReceiver. Start selects the messaging provider, opens the queue and launches a
 * BackgroundWorker whose loop calls ReadData until cancellation. Stop cancels the worker, blocks
 * until it signals completion, and only then closes the queue. ReadData gathers messages one at a
 * time through ReceiveMessage and flushes when the batch is full or when the batch wait time since
 * the last flush has passed.
 */
using System;
using System.Collections.Generic;
using System.Messaging;
using System.Threading;
using Log = BeldaTia.Common.Log;
using Settings = BeldaTia.MessageCollector.Properties.Settings;
using System.ComponentModel.Composition;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using System.ComponentModel;
using System.Diagnostics;

namespace BeldaTia.MessageCollector
{
    [CollectorService(CollectorService = true)]
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IServiceModule))]
    public class DataCollectorService : IServiceModule
    {
        [Import]
        public IDataReceiver DataReceiver { get; set; }

        /// <summary>
        /// Set by the worker only after its loop ends normally; StopWorker blocks on it so the
        /// queue is not closed while ReadData may still use it.
        /// </summary>
        private ManualResetEvent workerCompleted = new ManualResetEvent(false);

        private DataQueue dataQueue;
        private BinaryMessageFormatter formatter = new BinaryMessageFormatter();

        /// <summary>
        /// Start of the current batch window; ReadData stops collecting once BatchWaitTime has
        /// passed since this moment.
        /// </summary>
        private DateTime lastProcess = DateTime.Now;

        private BackgroundWorker workerThread;

        /// <summary>
        /// Limits repeated read failures to one error entry until a batch is flushed again.
        /// </summary>
        private bool errorReported;

        public void Start()
        {
            using (new ActivityTracerScope(Log.Trace, "Starting data collector service"))
            {
                try
                {
                    MessagingProviderSelector.Select();
                    dataQueue = new DataQueue();

                    StartWorker();
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to open the data message queue: {0}", e);
                    throw;
                }
            }
        }

        public void Stop()
        {
            using (new ActivityTracerScope(Log.Trace, "Stopping data collector service"))
            {
                StopWorker();
                dataQueue.Close();
            }
        }

        private void DataProcessorWorker(object sender, DoWorkEventArgs e)
        {
            try
            {
                using (new ActivityTracerScope(Log.Trace, "Data collector thread"))
                {
                    while (!workerThread.CancellationPending)
                        ReadData();

                    workerCompleted.Set();
                }
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Error, 0, "Data collector thread thrown an exception: {0}", ex);
            }

        }

        private void StartWorker()
        {
            // Cleared before the new worker starts, so a later Stop waits for this run and not an
            // earlier one.
            workerCompleted.Reset();

            workerThread = new BackgroundWorker();
            workerThread.WorkerSupportsCancellation = true;
            workerThread.DoWork += DataProcessorWorker;
            workerThread.RunWorkerAsync();
        }

        private void StopWorker()
        {
            workerThread.CancelAsync();
            workerCompleted.WaitOne();
        }

        private void ReadData()
        {
            List<RequestMessage> requests = new List<RequestMessage>();
            try
            {
                // Collecting stops on cancellation, on a full batch, or when the window ends; e.g.
                // if MessagesInBatch were 50, the fiftieth message ends the loop even if time
                // remains.
                while (!workerThread.CancellationPending && 
                    requests.Count < Settings.Default.MessagesInBatch &&
                    DateTime.Now - lastProcess < Settings.Default.BatchWaitTime)
                {
                    try
                    {
                        ReceiveMessage(requests);
                    }
                    catch (MessageQueueException ex)
                    {
                        Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to receive message: {0}", ex);

                        // A stale handle leaves the queue object unusable, so it is reopened and
                        // this pass ends.
                        if (ex.MessageQueueErrorCode == MessageQueueErrorCode.StaleHandle)
                        {
                            dataQueue.Close();
                            dataQueue = new DataQueue();
                            return;
                        }
                    }
                }
                // When not cancelling, a flush runs even with no messages, which restarts the
                // window and clears the error flag; during cancellation an empty batch is skipped.
                if (requests.Count > 0 || !workerThread.CancellationPending)
                {
                    ProcessData(requests);
                    lastProcess = DateTime.Now;
                    errorReported = false;
                }
            }
            catch (Exception ex)
            {
                if (!errorReported)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Exception while reading data: {0}", ex);
                    errorReported = true;
                }
            }
        }

        private void ReceiveMessage(List<RequestMessage> requests)
        {
            // Takes at most one message per call by peeking the queue head; an empty queue makes
            // the caller sleep SingleWaitTime before trying again.
            using (MessageEnumerator reader = dataQueue.Queue.GetMessageEnumerator())
            if (reader.MoveNext())
            {
                Message message = reader.Current;
                message.Formatter = formatter;

                try
                {
                    requests.Add(((RequestMessage)message.Body));
                }
                catch (InvalidOperationException ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to parse data message: {0}", ex);
                }

                // Removed even when the body could not be read, so a bad message cannot stay at
                // the queue head.
                reader.RemoveCurrent();
            }
            else
                Thread.Sleep(Settings.Default.SingleWaitTime);
        }

        private void ProcessData(List<RequestMessage> requests)
        {
            if (requests.Count > 0)
            {
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Requests to process: {0}", requests.Count);

                DataReceiver.AddRequestMessages(requests);
            }
        }
    }
}
