namespace BeldaTia.Core
{
    using System.Collections.Generic;
    using System.ServiceModel;

    using BeldaTia.Common;

    /// <summary>
    /// Defines the reporter service
    /// </summary>
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface IReporterService
    {
        /// <summary>
        /// Gets the report data tables.
        /// </summary>
        /// <param name="reportId">The report id.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="rdlcPath">The path of the RDLC file.</param>
        /// <param name="reportParams">The report params.</param>
        [OperationContract]
        List<ReportDataTables> GetReportDataTables(
            string reportId, ReporterBasicFilter filter, ref string rdlcPath, ref List<ReportParam> reportParams);

        /// <summary>
        /// Adds the scheduled report.
        /// </summary>
        /// <param name="reportId">The report id.</param>
        [OperationContract]
        bool AddScheduledReport(string reportId);

        /// <summary>
        /// Removes the scheduled report.
        /// </summary>
        /// <param name="reportId">The report id.</param>
        [OperationContract]
        bool RemoveScheduledReport(string reportId);
    }
}
