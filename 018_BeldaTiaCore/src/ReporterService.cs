/*
 * Forwards report data retrieval and report scheduling calls to the imported IReporter for
 * IReporterService. Each call runs in a labelled ActivityTracerScope, and any exception is logged
 * and rethrown. The constructor fills the import through CatalogManager before any method can be
 * called.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel.Composition;
using BeldaTia.Common;
using BeldaTia.Common.Interfaces;


namespace BeldaTia.Core
{
    [ErrorBehavior(typeof(ErrorHandler))]
    public class ReporterService : IReporterService
    {
        /// <summary>
        /// A private import set by ComposeParts. All three operations go through it.
        /// </summary>
        [Import]
        private IReporter Reporter { get; set; }


        public ReporterService()
        {
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception e)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to initialize QuarantineService {0}", e);
                throw;
            }
        }

        #region IReporterService Members

        /// <summary>
        /// rdlcPath and reportParams are passed by reference straight through, so anything
        /// IReporter assigns to them reaches the caller. This holds even when IReporter throws
        /// after assigning.
        /// </summary>
        public List<ReportDataTables> GetReportDataTables(string reportId, ReporterBasicFilter filter, ref string rdlcPath, ref List<ReportParam> reportParams)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Read report data tables for report {0}", reportId)))
            {
                try
                {
                    return Reporter.GetReportDataTables(reportId, filter, ref rdlcPath, ref reportParams);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read report data tables {0}", e);
                    throw;
                }
            }
        }

        public bool AddScheduledReport(string reportId)
        {
            // Unlike GetReportDataTables, the scheduling labels leave out reportId. The id is only
            // passed on to IReporter.
            using (new ActivityTracerScope(Log.Trace, "Add scheduled report"))
            {
                try
                {
                    return Reporter.AddScheduledReport(reportId);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to add scheduled report {0}", e);
                    throw;
                }
            }
        }

        public bool RemoveScheduledReport(string reportId)
        {
            using (new ActivityTracerScope(Log.Trace, "Delete scheduled report"))
            {
                try
                {
                    return Reporter.RemoveScheduledReport(reportId);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to delete scheduled report {0}", e);
                    throw;
                }
            }
        }
        #endregion
    }
}
