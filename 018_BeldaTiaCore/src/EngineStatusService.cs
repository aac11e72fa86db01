using System;
using System.ComponentModel.Composition;
using System.ServiceModel;

using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    /// <summary>
    /// EngineStatusService implementation
    /// </summary>
    [ErrorBehavior(typeof(ErrorHandler))]
    public class EngineStatusService : IEngineStatusService
    {
        #region Imports
        /// <summary>
        /// Gets or sets the Filter communicator
        /// </summary>
        [Import]
        public IFilterComm FilterComm { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public EngineStatusService()
        {
            // Initialize the catalog manager
            try
            {
                // Fills the imported FilterComm. Every method below calls it, so a composition
                // failure aborts construction instead of leaving an instance that would fail on
                // its first call.
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception e)
            {
                // Log any exceptions and re-throw
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to initialize EngineStatusService {0}", e);
                throw;
            }
        }
        #endregion

        #region IEngineStatusService Members
        /// <summary>
        /// Gets the engine update status in a string format ready for UI
        /// </summary>
        /// <param name="type">Statistic type</param>
        /// <returns>The engine status</returns>
        public string GetEngineStatusString(EngineStatusType type)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Get engine status string, type {0}", type)))
            {
                try
                {
                    // Exceptions from the filter communicator are logged here and rethrown.
                    // ErrorHandler turns a FilterCommException into the filter communication
                    // fault; any other exception gets the default fault.
                    return FilterComm.GetEngineStatusString(type);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to get engine status string {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the engine update status
        /// </summary>
        /// <param name="type">Engine type</param>
        /// <returns>The engine status</returns>
        public EngineStatus GetEngineStatus(EngineType type)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Get engine status, type {0}", type)))
            {
                try
                {
                    // The engine type is part of the trace text, so status reads for different
                    // engines can be told apart in the log.
                    return FilterComm.GetEngineStatus(type);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to get engine status {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the engine update status
        /// </summary>
        /// <param name="type">Engine type</param>
        /// <returns>The engine update status</returns>
        public string GetEngineUpdateStatus(EngineType type)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Get engine update status, type {0}", type)))
            {
                try
                {
                    return FilterComm.GetEngineUpdateStatus(type);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to get engine update status {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Requests the engine to update itself
        /// </summary>
        /// <param name="type">Engine type</param>
        public void StartUpdateForEngine(EngineType type)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Start engine update, type {0}", type)))
            {
                try
                {
                    // There is no return value, so the caller learns of a failed request only from
                    // the exception rethrown below.
                    FilterComm.StartUpdateForEngine(type);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to start engine update {0}", e);
                    throw;
                }
            }
        }
        #endregion
    }
}
