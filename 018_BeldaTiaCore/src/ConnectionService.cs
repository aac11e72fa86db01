using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.ComponentModel.Composition;

using BeldaTia.Common;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Data;

namespace BeldaTia.Core
{
    /// <summary>
    /// Connection service is used to communicate to and from the 
    /// filter about the connections
    /// </summary>
    [ErrorBehavior(typeof(ErrorHandler))]
    public class ConnectionService : IConnectionService
    {
        /// <summary>
        /// This is the Filter Comm object - that talks to the
        /// filter and fetches the status of all active connections
        /// </summary>
        [Import]
        public IFilterComm FilterComm { get; set; }

        /// <summary>
        /// Default Ctor . Initializes composition parts imported by this object
        /// </summary>
        public ConnectionService()
        {
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to initialize ConnectionService {0}", ex);

                throw;
            }
        }

        /// <summary>
        /// This method will retrieve the active connections for the interval
        /// </summary>
        /// <param name="interval">Interval</param>
        /// <returns>Active connections</returns>
        public IEnumerable<ConnectionData> GetConnections(TimeSpan interval)
        {
            using (var tracer = new ActivityTracerScope(Log.Trace, "Getting the active connections"))
            {
                try
                {
                    // The interval is forwarded unchanged, so how zero or negative spans behave
                    // depends on the filter.
                    return FilterComm.GetConnections(interval);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to get the active connections {0}", ex);

                    throw;
                }
            }
        }

        /// <summary>
        /// This method will kill a active connection
        /// </summary>
        /// <param name="killPass">Kill Pass</param>
        /// <param name="killID">Kill Id</param>
        /// <returns></returns>
        public bool KillActiveConnection(uint killPass, uint killID)
        {
            // The trace shows killID first and then killPass in brackets, which is the reverse of
            // the parameter order.
            using (var tracer = new ActivityTracerScope(Log.Trace, string.Format("Terminating active connection {0} ({1})", killID, killPass)))
            {
                try
                {
                    // Both values go to the filter in parameter order (pass, then id); swapping
                    // them would target the wrong connection. The bool result is the filter's
                    // answer.
                    return FilterComm.KillActiveConnection(killPass, killID);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to terminate active connections {0}", ex);

                    throw;
                }
            }
        }

        /// <summary>
        /// Reads a single counter from the filter, chosen by type.
        /// </summary>
        public uint GetFilterStatistics(FilterStatisticsType type)
        {
            using (var tracer = new ActivityTracerScope(Log.Trace, string.Format("Getting statistics from filter {0}", type)))
            {
                try
                {
                    return FilterComm.GetFilterStatistics(type);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed get statistics from filer {0}", ex);

                    throw;
                }
            }
        }
    }
}
