/*
 * Runs a stored procedure that processes rows waiting in the ActivityBulkData table, through a
 * single shared instance. StartProcessingData launches one batch of up to 100,000 items on a
 * long-running background task. StartProcessingAllData instead waits for that task, counts the
 * waiting rows and runs enough batches synchronously on the caller's thread. Two flags guarded by
 * one lock stop a background run from starting while another background run or a full run is in
 * progress; ProcessData clears the auto flag when it finishes, whichever path called it.
 */
namespace BeldaTia.Dal.SqlServer {

    using System;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Threading.Tasks;
    using BeldaTia.Dal.Properties;

    public sealed class ActivityBulkDataProcessor {
        private const int maxNumberOfItemsToProcess = 100000;
        private static readonly ActivityBulkDataProcessor instance = new ActivityBulkDataProcessor();
        /// <summary>
        /// Guards both processing flags; it is static, but the private constructor allows only the
        /// one instance.
        /// </summary>
        private static object syncIsProcessing = new object();

        private Task processingTask;

        private ActivityBulkDataProcessor() {

        }

        public static ActivityBulkDataProcessor Instance {
            get {
                return instance;
            }
        }

        private bool IsAutoProcessing {
            get;
            set;
        }

        private bool IsManualProcessing {
            get;
            set;
        }

        /// <summary>
        /// Starts processing data periodically.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public void StartProcessingData(string connectionString) {
            if (string.IsNullOrEmpty(connectionString)) {
                throw new ArgumentException("Invalid connection string (null or empty)");
            }

            lock (syncIsProcessing) {
                // If either flag is set, the call returns without starting anything and without an
                // error.
                if (!this.IsAutoProcessing && !this.IsManualProcessing) {
                    this.IsAutoProcessing = true;
                    // LongRunning asks the scheduler for a dedicated thread rather than a pool
                    // thread, since a batch can run until the configured command timeout.
                    this.processingTask = Task.Factory.StartNew(() => this.ProcessData(connectionString, maxNumberOfItemsToProcess),
                                                          TaskCreationOptions.LongRunning);
                }
            }
        }

        /// <summary>
        /// Starts processing all data.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public void StartProcessingAllData(string connectionString) {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, @"Start processing all data.");

            SqlConnection connection = new SqlConnection();
            try {
                if (this.processingTask != null) {
                    // Blocks until any earlier background batch finishes, so the two paths do not
                    // process the table at the same time.
                    this.processingTask.Wait();
                }

                lock (syncIsProcessing) {
                    // The flag is set before counting, so StartProcessingData calls made during
                    // the full run are ignored.
                    this.IsManualProcessing = true;
                }

                connection.ConnectionString = connectionString;
                connection.Open();

                // Get the total number of records to process.
                int totalNumberOfItemsToProcess = 0;
                SqlCommand command = new SqlCommand(@"SELECT COUNT(*) FROM [ActivityBulkData]", connection);
                object result = command.ExecuteScalar();
                if (result != null && result != DBNull.Value) {
                    // COUNT(*) returns an int in SQL Server, so the unboxing cast matches the
                    // returned type.
                    totalNumberOfItemsToProcess = (int)result;
                }
                connection.Dispose();
                if (totalNumberOfItemsToProcess == 0) {
                    // An empty table ends the run here, and the finally block still clears the
                    // manual flag.
                    return;
                }

                // Calculate how many times processing silently has to be done.
                for (int numberOfProcessingIterations = (totalNumberOfItemsToProcess / maxNumberOfItemsToProcess) + 1; numberOfProcessingIterations > 0; numberOfProcessingIterations--) {
                    this.ProcessData(connectionString, maxNumberOfItemsToProcess);
                }
            } catch (Exception ex) {
                // Errors are logged and not rethrown, so the caller gets no signal that the run
                // failed.
                Log.Trace.TraceEvent(TraceEventType.Error, 0, @"Error while trying to process all data. {0}", ex);
            } finally {
                if (connection != null) {
                    connection.Dispose();
                }

                lock (syncIsProcessing) {
                    this.IsManualProcessing = false;
                }
            }
        }

        /// <summary>
        /// Processes the bulk inserted data.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="itemsToProcess">The number of items to process.</param>
        private void ProcessData(string connectionString, int itemsToProcess) {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, @"Bulk inserted data processing is about to start");

            SqlConnection connection = new SqlConnection();
            SqlTransaction transaction = null;
            try {
                connection.ConnectionString = connectionString;
                connection.Open();
                // The procedure runs inside a transaction, so its changes are committed together
                // or rolled back when an error occurs.
                transaction = connection.BeginTransaction();
                SqlCommand command = new SqlCommand(@"SP_PROCESS_ACTIVITY_BULK_DATA", connection, transaction);
                command.CommandType = System.Data.CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@MaximumBatchSize", itemsToProcess);
                // The timeout setting is a TimeSpan converted to seconds; a five-minute setting
                // gives 300.
                command.CommandTimeout = Convert.ToInt32(Settings.Default.BulkDataProcessingCommandTimeout.TotalSeconds);

                command.ExecuteNonQuery();

                transaction.Commit();
            } catch (Exception ex) {
                Log.Trace.TraceEvent(TraceEventType.Error, 0, @"Error occurred during bulk inserted data processing. {0}", ex);

                try {
                    if (transaction != null) {
                        // A failing rollback is logged separately, after the original error has
                        // already been reported.
                        transaction.Rollback();
                    }
                } catch (Exception ex2) {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, @"Error occurred during the rollback of the bulk inserted data processing transaction. {0}", ex2);
                }
            } finally {
                if (connection != null) {
                    connection.Dispose();
                }

                lock (syncIsProcessing) {
                    // The flag is cleared even after an error, so the next StartProcessingData
                    // call can start a new batch.
                    this.IsAutoProcessing = false;
                }
            }
        }
    }
}
