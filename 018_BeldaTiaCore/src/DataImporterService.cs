using System;
using System.Diagnostics;
using System.ServiceModel;
using System.ComponentModel.Composition;

using BeldaTia.Common;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Data;

namespace BeldaTia.Core
{
    /// <summary>
    /// Service front for the data importer: starts and stops jobs, reports their progress, and
    /// compares databases.
    /// </summary>
    [ErrorBehavior(typeof(ErrorHandler))]
    public class DataImporterService : IDataImporterService
    {
        /// <summary>
        /// This member stores a reference to the DataImporter instance
        /// </summary>
        [Import]
        public IDataImporter DataImporter { get; set; }

        /// <summary>
        /// Composition must supply DataImporter; failure is logged and rethrown.
        /// </summary>
        public DataImporterService()
        {
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to initialize DataImporterService {0}", ex);

                throw;
            }
        }

        /// <summary>
        /// This method will start a new data importer job
        /// </summary>
        /// <returns>Job id</returns>
        public int StartJob(DataImporterSettings settings)
        {
            using (var activityTracer = new ActivityTracerScope(Log.Trace, "Starting new data importer job"))
            {
                try
                {
                    // The returned job id is the handle the caller must pass to StopJob and
                    // GetJobProgress.
                    return DataImporter.StartJob(settings);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to start the data importer job {0}", ex);

                    throw;
                }
            }
        }

        /// <summary>
        /// This method will stop the passed in job
        /// </summary>
        public void StopJob(int jobId)
        {
            // The job id is not in the trace text, so this activity cannot be matched to a job
            // from the trace alone.
            using (var activityTracer = new ActivityTracerScope(Log.Trace, "Stopping a data importer job"))
            {
                try
                {
                    DataImporter.StopJob(jobId);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to stop the data importer job {0}", ex);

                    throw;
                }
            }
        }

        /// <summary>
        /// This method will get the progress of the passed in job
        /// </summary>
        /// <returns>DataImporterProgress data object</returns>
        public DataImporterProgress GetJobProgress(int jobId)
        {
            using (var activityTracer = new ActivityTracerScope(Log.Trace, "Getting progress for data importer job"))
            {
                try
                {
                    return DataImporter.GetJobProgress(jobId);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to get progress for data importer job {0}", ex);

                    throw;
                }
            }
        }

        /// <summary>
        /// This method will check if a database is same as another
        /// </summary>
        /// <param name="settings">DatabaseSettings to compare against external database</param>
        /// <returns>True/False</returns>
        public bool IsDbSourceSameAsDestination(DatabaseSettings settings)
        {
            // Unlike the other calls, this one has no tracer scope and no try block, so failures
            // reach the ErrorBehavior handler without being logged here.
            return DataImporter.IsDbSourceSameAsDestination(settings);
        }

        public bool IsAnyJobPending()
        {
            return DataImporter.IsAnyJobPending();
        }
    }
}
