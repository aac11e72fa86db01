/*
 * Contract for keeping report definitions keyed by string id. Changes return a bool, and AddReport
 * also tells whether the XML generator is calling.
 */
namespace BeldaTia.Common.Interfaces
{
    using System.Collections.Generic;

    public interface IReportSettings
    {
        List<ReportEntry> GetReportEntries();

        bool AddReport(ReportData reportData, bool isCallFromXmlGenerator);

        bool UpdateReport(ReportData reportData);

        bool RemoveReport(string reportId);

        ReportData GetReportData(string reportId);

        bool SetFavorite(string reportId, bool favorite);
    }
}
