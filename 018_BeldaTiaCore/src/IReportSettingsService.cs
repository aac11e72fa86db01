namespace BeldaTia.Core
{
    #region Using Directives

    using System.Collections.Generic;
    using System.ServiceModel;

    using BeldaTia.Common;

    #endregion

    /// <summary>
    /// Defines the report settings service interface.
    /// </summary>
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface IReportSettingsService
    {
        /// <returns> The list of all report entries.</returns>
        [OperationContract]
        List<ReportEntry> GetReportEntries();

        /// <summary>
        /// Adds a report.
        /// </summary>
        /// <param name="reportData">The report data.</param>
        /// <param name="isCallFromXmlGenerator">indicates if this call if from XMl Generator or not</param>
        /// <returns>
        /// indicating if the add operation was successful
        /// </returns>
        [OperationContract]
        bool AddReport(ReportData reportData, bool isCallFromXmlGenerator);

        /// <summary>
        /// Updates a report.
        /// </summary>
        /// <param name="reportData">The report data.</param>
        /// <returns>indicating if the update operation was successful</returns>
        [OperationContract]
        bool UpdateReport(ReportData reportData);

        /// <summary>
        /// Removes a report.
        /// </summary>
        /// <param name="reportId">The report id.</param>
        /// <returns>indicating if the remove operation was successful </returns>
        [OperationContract]
        bool RemoveReport(string reportId);

        /// <summary>
        /// Gets the report data.
        /// </summary>
        /// <param name="reportId">The report id.</param>
        /// <returns>the report data</returns>
        [OperationContract]
        ReportData GetReportData(string reportId);

        /// <summary>
        /// Sets the favorite.
        /// </summary>
        /// <param name="reportId">The report id.</param>
        /// <param name="favorite">if set to <c>true</c> [favorite].</param>
        /// <returns>indicating if the operation was successful</returns>
        [OperationContract]
        bool SetFavorite(string reportId, bool favorite);

        /// <summary>
        /// Gets the report history.
        /// </summary>
        /// <param name="reportId">The report id.</param>
        /// <returns>the report history</returns>
        [OperationContract]
        ReportHistory GetReportHistory(string reportId);

        /// <summary>
        /// Adds the report history item.
        /// </summary>
        /// <param name="reportId">The report id.</param>
        /// <param name="historyItem">The history item.</param>
        [OperationContract]
        void AddReportHistoryItem(string reportId, HistoryItem historyItem);
    }
}
