/*
 * Contract for reading a report's history and appending items, keyed by report id.
 */
namespace BeldaTia.Common.Interfaces
{
    public interface IReportsHistory
    {
        ReportHistory GetReportHistory(string reportId);

        void AddReportHistoryItem(string reportId, HistoryItem historyItem);
    }
}
