/*
 * Contract for producing report data tables from a report id and filter. The rdlc path and report
 * parameters come back through ref arguments.
 */
namespace BeldaTia.Common.Interfaces
{
    using System.Collections.Generic;

    public interface IReporter
    {
        List<ReportDataTables> GetReportDataTables(string reportId, ReporterBasicFilter filter, ref string rdlcPath, ref List<ReportParam> reportParams);

        bool AddScheduledReport(string reportId);

        bool RemoveScheduledReport(string reportId);

        void SetApplicationPathForAutomatedTests(string path);
    }
}
