/*
 * Receives messages from the MiddleMan queue, passes each converted RequestMessage to every
 * imported IMessageProcessor, and batches the same requests for the DataReceiver. A
 * BackgroundWorker runs the collector loop, which waits for MiddleManReader.RetreiveMessage inside
 * a Task while polling, so pending batches can still be flushed during long waits. When the
 * DataReceiver reports it did not run, ProcessData forwards the batch to the data queue, where
 * DataCollectorService later reads it. Stop must close the reader first so the blocked wait
 * returns and the worker can finish.
 */
using System;
using System.Collections.Generic;
using System.Messaging;
using System.Threading;
using System.Threading.Tasks;
using BeldaTia.Common;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Data;
using System.ComponentModel;
using System.Diagnostics;
using System.ComponentModel.Composition;
using Log = BeldaTia.Common.Log;
using Settings = BeldaTia.MessageCollector.Properties.Settings;

namespace BeldaTia.MessageCollector
{
    [CollectorService(CollectorService = true)]
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IServiceModule))]
    public class MessageCollectorService : IServiceModule
    {
        [ImportMany]
        public IEnumerable<IMessageProcessor> MessageProcessors { get; set; }

        [Import]
        public IDataReceiver DataReceiver { get; set; }

        /// <summary>
        /// Requests whose Site equals either value are dropped before reaching the processors or
        /// the batch.
        /// </summary>
        private const string monitorIsaFirstUrl = "monitor.isa";
        private const string monitorIsaSecondUrl = "1.1.1.1";

        private MiddleManReader middleManReader;

        private DataQueue dataQueue;

        private DateTime lastProcess = DateTime.Now;
        /// <summary>
        /// The pending batch; it is touched only from the worker thread.
        /// </summary>
        private List<RequestMessage> requests = new List<RequestMessage>();

        private BackgroundWorker workerThread;
        private ManualResetEvent workerIsDone;

        private BinaryMessageFormatter binaryMessageFormatter;

        public void Start()
        {
            using (new ActivityTracerScope(Log.Trace, "Starting message collector service"))
            {
                MessagingProviderSelector.Select();
                dataQueue = new DataQueue();

                binaryMessageFormatter = new BinaryMessageFormatter();
                workerIsDone = new ManualResetEvent(false);

                workerThread = new BackgroundWorker();
                workerThread.WorkerSupportsCancellation = true;
                workerThread.DoWork += MessageCollectorThread;
                workerThread.RunWorkerAsync();
            }
        }

        public void Stop()
        {
            using (new ActivityTracerScope(Log.Trace, "Stopping message collector service"))
            {
                // Closing the reader calls StopWaitOnQueue, which releases the blocked wait in the
                // retrieval task; the property creates a reader first if none exists.
                MiddleManReader.Close();

                // The worker sets workerIsDone only after its final flush, so the data queue is
                // closed after pending requests were handed on.
                if (workerThread.IsBusy)
                {
                    workerThread.CancelAsync();
                    workerIsDone.WaitOne();
                }

                dataQueue.Close();

                // The next access through the property builds and initialises a new reader.
                middleManReader = null;
            }
        }

        private void MessageCollectorThread(object sender, DoWorkEventArgs e)
        {
            using (new ActivityTracerScope(Log.Trace, "Message collector thread"))
            {
                while (!workerThread.CancellationPending)
                {
                    try
                    {
                        //wait for a new message from the middle man queue
                        Task<MiddleManMessage> task = Task.Factory.StartNew(() => 
                        {
                            MiddleManMessage message = null;
                            try
                            {
                                // Exceptions are logged inside the task and become a null result,
                                // so a failed retrieval reads the same as no message.
                                message = MiddleManReader.RetreiveMessage();
                            }
                            catch (Exception ex)
                            {
                                Log.Trace.TraceEvent(TraceEventType.Error, 0, "RetreiveMessage task has thrown an exception: {0}", ex);
                            }
                            return message;
                        });

                        //check whether new messages should be saved, while waiting for a new message
                        while (!workerThread.CancellationPending)
                        {
                            // The task is awaited in slices of TaskWaitTime, and a due batch is
                            // flushed between slices, so time-based saving works even when no
                            // message arrives.
                            if (ShouldSaveRequestMessages())
                                ProcessData();

                            if (task.Wait(Settings.Default.TaskWaitTime))
                                break;
                        }

                        // A wait left by cancellation has no finished task, so no message is
                        // handled on that pass.
                        if (task.Status == TaskStatus.RanToCompletion)
                        {
                            //wow, we have got a message...

                            MiddleManMessage middleManMessage = task.Result;
                            if (middleManMessage != null)
                            {
                                RequestMessage requestMessage = ConversionMethods.CreateRequestMessage(middleManMessage.Properties);

                                //ignore messages meant to monitor.isa
                                if (requestMessage != null &&
                                    !requestMessage.Site.Equals(monitorIsaFirstUrl) && !requestMessage.Site.Equals(monitorIsaSecondUrl))
                                {
                                    //send the message to the processors to do it's work
                                    SendMessageToProcessors(requestMessage);

                                    //send the message to the data queue, so it can be processed later for the statistics
                                    SendMessageToDataQueue(requestMessage);
                                }
                            }
                        }

                        //in the end of the day, to be friends with the processor
                        if (Settings.Default.ReadFromMSMQWaitTime > 0)
                            Thread.Sleep(Settings.Default.ReadFromMSMQWaitTime);
                    }
                    catch (Exception ex)
                    {
                        Log.Trace.TraceEvent(TraceEventType.Error, 0, "Message collector thread thrown an exception: {0}", ex);
                    }
                }

                //save the requests still waiting in the batch before finishing
                ProcessData();

                // Lets Stop's WaitOne return once the final flush is done.
                workerIsDone.Set();
            }
        }

        /// <summary>
        /// Adds the request and flushes at once when the batch is full or overdue; while cancelling
        /// the flush is left to the final one after the loop.
        /// </summary>
        private void SendMessageToDataQueue(RequestMessage requestMessage)
        {
            try
            {
                requests.Add(requestMessage);

                //this (saving data) is needed, as we can not rely on a timer, in cases where we do not have any new messages

                //check if all messages have arrived, or there has elapsed some time
                if (!workerThread.CancellationPending && ShouldSaveRequestMessages())
                    ProcessData();
            }
            catch (MessageQueueException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to save the request message to the database or the data message queue, error code: {0}, exception: {1}", ex.ErrorCode, ex);
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to save the request message to the database or the data message queue: {0}", ex);
            }
        }

        /// <summary>
        /// E.g. with MessagesInBatch of 3, adding the third request makes this true regardless of
        /// elapsed time.
        /// </summary>
        private bool ShouldSaveRequestMessages()
        {
            return (requests.Count >= Settings.Default.MessagesInBatch ||
                DateTime.Now - lastProcess >= Settings.Default.BatchWaitTime);
        }

        /// <summary>
        /// The DataReceiver gets the whole batch first; if it returns false or throws, each request
        /// is sent to the data queue as a binary-formatted message labelled with its Site. The
        /// finally block clears the batch and restarts the window whether or not forwarding
        /// succeeded.
        /// </summary>
        private void ProcessData()
        {
            if (requests.Count > 0)
            {
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Requests to process: {0}", requests.Count);

                //process the requests
                bool collectorExecuted = false;

                try
                {
                    collectorExecuted = DataReceiver.AddRequestMessages(requests);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to add request messages in data receiver: {0}", ex);
                }

                try
                {
                    //No dataCollector executed? The go forwards

                    if (!collectorExecuted)
                    {
                        Log.Trace.TraceEvent(TraceEventType.Information, 0, "Adding {0} messages to the data message queue.", requests.Count);

                        foreach (RequestMessage message in requests)
                        {
                            Message messageMSMQ = new Message(message, binaryMessageFormatter);
                            dataQueue.Queue.Send(messageMSMQ, message.Site);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to add request messages in data message queue: {0}", ex);
                }
                finally
                {
                    lastProcess = DateTime.Now;
                    requests.Clear();
                }
            }
        }

        /// <summary>
        /// Each processor's exceptions are logged, so one failing processor does not keep the
        /// others from seeing the message.
        /// </summary>
        private void SendMessageToProcessors(RequestMessage message)
        {
            foreach (IMessageProcessor messageProcessor in MessageProcessors)
            {
                try
                {
                    messageProcessor.ProcessMessage(message);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Message processor: {0} failed to process the request message: {1}", messageProcessor, ex);
                }
            }
        }

        /// <summary>
        /// Created lazily on first use, which opens the MiddleMan connection.
        /// </summary>
        private MiddleManReader MiddleManReader
        {
            get
            {
                if (middleManReader == null)
                    middleManReader = new MiddleManReader();

                return middleManReader;
            }
        }
    }
}
