/*
 * Manages report definitions and report history for IReportSettingsService by forwarding to the
 * imported IReportSettings and IReportsHistory. User and group names inside a report's data filter
 * and search filter are de-anonymized before a report is added or updated, and anonymized when a
 * report is read back. As a result the stored filters hold de-anonymized names, and callers see
 * anonymized ones. Both directions share one pair of traversal methods, which take the per-name
 * mapping as delegates. As in the other services, each public method runs in a labelled
 * ActivityTracerScope and logs and rethrows exceptions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ComponentModel.Composition;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;


namespace BeldaTia.Core
{
    [ErrorBehavior(typeof(ErrorHandler))]
    public class ReportSettingsService : IReportSettingsService
    {
        /// <summary>
        /// The imports are private, yet ComposeParts in the constructor still sets them.
        /// </summary>
        [Import]
        private IReportSettings ReportSettingsSrv { get; set; }
        [Import]
        private IReportsHistory ReportsHistory { get; set; }
        /// <summary>
        /// Used only by the two private filter translations, in both directions.
        /// </summary>
        [Import]
        private IDataAnonymizer DataAnonymizer { get; set; }

        public ReportSettingsService()
        {
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception e)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to initialize ReportSettingsService {0}", e);
                throw;
            }
        }

        #region IReportSettingsService Members

        public List<ReportEntry> GetReportEntries()
        {
            using (new ActivityTracerScope(Log.Trace, "Read reports list"))
            {
                try
                {
                    return ReportSettingsSrv.GetReportEntries();
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read reports list {0}", e);
                    throw;
                }
            }
        }

        public bool AddReport(ReportData reportData, bool isCallFromXmlGenerator)
        {
            // reportData.reportTitle is read while the label is built, before the try. A null
            // reportData throws here and is not logged by this catch.
            using (new ActivityTracerScope(Log.Trace, String.Format("Add new report {0}", reportData.reportTitle)))
            {
                try
                {
                    // The translation runs before the store call and replaces lists on the
                    // caller's reportData. After the call returns, the caller's object holds
                    // de-anonymized names.
                    DeanonymizeReportFilters(reportData);
                    return ReportSettingsSrv.AddReport(reportData, isCallFromXmlGenerator);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to add new report {0}", e);
                    throw;
                }
            }
        }

        public bool UpdateReport(ReportData reportData)
        {
            // Both title and id are read for the label before the try. The same filter translation
            // as in AddReport happens before the update.
            using (new ActivityTracerScope(Log.Trace, String.Format("Save report {0} ({1})", reportData.reportTitle, reportData.reportId)))
            {
                try
                {
                    DeanonymizeReportFilters(reportData);
                    return ReportSettingsSrv.UpdateReport(reportData);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to save report {0}", e);
                    throw;
                }
            }
        }

        public bool RemoveReport(string reportId)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Delete report {0}", reportId)))
            {
                try
                {
                    return ReportSettingsSrv.RemoveReport(reportId);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to delete report {0}", e);
                    throw;
                }
            }
        }

        public ReportData GetReportData(string reportId)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Read report data for report {0}", reportId)))
            {
                try
                {
                    // The read result is anonymized in place before it is returned. If
                    // GetReportData returns null, the translation dereferences it and throws; that
                    // exception is logged and rethrown here.
                    var reportData = ReportSettingsSrv.GetReportData(reportId);
                    AnonymizeReportFilters(reportData);
                    return reportData;
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read report data {0}", e);
                    throw;
                }
            }
        }

        public bool SetFavorite(string reportId, bool favorite)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Set favorite report {0}", reportId)))
            {
                try
                {
                    return ReportSettingsSrv.SetFavorite(reportId, favorite);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to set favorite report {0}", e);
                    throw;
                }
            }
        }

        public ReportHistory GetReportHistory(string reportId)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Read history for report {0}", reportId)))
            {
                try
                {
                    // History is read from IReportsHistory, not IReportSettings. No anonymization
                    // is applied to what it returns.
                    return ReportsHistory.GetReportHistory(reportId);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read report history {0}", e);
                    throw;
                }
            }
        }

        public void AddReportHistoryItem(string reportId, HistoryItem historyItem)
        {
             using (new ActivityTracerScope(Log.Trace, String.Format("Add to report history {0}", reportId)))
            {
                try
                {
                    // historyItem is stored as given; no name translation is done on this path.
                    ReportsHistory.AddReportHistoryItem(reportId, historyItem);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to add to report history {0}", e);
                    throw;
                }
            }
        }

        #endregion

        /// <summary>
        /// Users go through EntityType.User and groups through EntityType.Group, matching how
        /// the other services mask user names.
        /// </summary>
        private void AnonymizeReportFilters(ReportData reportData)
        {
            // The plain filter is handled first, then the search filter. The two are independent,
            // so the order does not change the result.
            UpdateReportFilter(reportData, (u) => DataAnonymizer.AnonymizeEntity(EntityType.User, u),
                (g) => DataAnonymizer.AnonymizeEntity(EntityType.Group, g));

            UpdateReportSearchFilter(reportData, (u) => DataAnonymizer.AnonymizeEntity(EntityType.User, u),
                (g) => DataAnonymizer.AnonymizeEntity(EntityType.Group, g));
        }

        /// <summary>
        /// This is the inverse of AnonymizeReportFilters and is used on the way into the store by
        /// AddReport and UpdateReport. The third argument, true, is passed for every name.
        /// </summary>
        private void DeanonymizeReportFilters(ReportData reportData)
        {
            UpdateReportFilter(reportData, (u) => DataAnonymizer.DeAnonymizeEntity(EntityType.User, u, true),
                (g) => DataAnonymizer.DeAnonymizeEntity(EntityType.Group, g, true));

            UpdateReportSearchFilter(reportData, (u) => DataAnonymizer.DeAnonymizeEntity(EntityType.User, u, true),
                (g) => DataAnonymizer.DeAnonymizeEntity(EntityType.Group, g, true));
        }

        /// <summary>
        /// userPredicate and groupPredicate map each name to its replacement. Each element of a
        /// list is replaced by the mapped value.
        /// </summary>
        private void UpdateReportFilter(ReportData reportData, Func<string, string> userPredicate,
            Func<string, string> groupPredicate)
        {
            // Each level is null-checked separately. A missing filter, Include or Exclude side, or
            // list is skipped rather than created. A null entry inside a list is still passed to
            // the mapping.
            if (reportData.ReporterDataFilter != null)
            {
                if (reportData.ReporterDataFilter.Include != null)
                {
                    if (reportData.ReporterDataFilter.Include.UserIds != null)
                    {
                        // ToList runs the mapping at once, inside the caller's try, and assigns a
                        // new list. The old list object is left untouched. Example: UserIds
                        // ["a","b"] mapped to ["x","y"] leaves reportData pointing at a fresh list
                        // ["x","y"].
                        reportData.ReporterDataFilter.Include.UserIds = reportData.ReporterDataFilter.Include.UserIds.Select(userPredicate).ToList();
                    }

                    if (reportData.ReporterDataFilter.Include.Groups != null)
                    {
                        reportData.ReporterDataFilter.Include.Groups = reportData.ReporterDataFilter.Include.Groups.Select(groupPredicate).ToList();
                    }
                }

                // Exclude is handled exactly like Include, so names on both sides end up in the
                // same form.
                if (reportData.ReporterDataFilter.Exclude != null)
                {
                    if (reportData.ReporterDataFilter.Exclude.UserIds != null)
                    {
                        reportData.ReporterDataFilter.Exclude.UserIds = reportData.ReporterDataFilter.Exclude.UserIds.Select(userPredicate).ToList();
                    }

                    if (reportData.ReporterDataFilter.Exclude.Groups != null)
                    {
                        reportData.ReporterDataFilter.Exclude.Groups = reportData.ReporterDataFilter.Exclude.Groups.Select(groupPredicate).ToList();
                    }
                }
            }
        }

        /// <summary>
        /// This walks ReporterSearchDataFilter the same way UpdateReportFilter walks its filter.
        /// Here the user list is named UserIDs, not UserIds.
        /// </summary>
        private void UpdateReportSearchFilter(ReportData reportData, Func<string, string> userPredicate,
            Func<string, string> groupPredicate)
        {
            if (reportData.ReporterSearchDataFilter != null)
            {
                if (reportData.ReporterSearchDataFilter.Include != null)
                {
                    if (reportData.ReporterSearchDataFilter.Include.UserIDs != null)
                    {
                        reportData.ReporterSearchDataFilter.Include.UserIDs = reportData.ReporterSearchDataFilter.Include.UserIDs.Select(userPredicate).ToList();
                    }

                    if (reportData.ReporterSearchDataFilter.Include.Groups != null)
                    {
                        reportData.ReporterSearchDataFilter.Include.Groups = reportData.ReporterSearchDataFilter.Include.Groups.Select(groupPredicate).ToList();
                    }
                }

                if (reportData.ReporterSearchDataFilter.Exclude != null)
                {
                    if (reportData.ReporterSearchDataFilter.Exclude.UserIDs != null)
                    {
                        reportData.ReporterSearchDataFilter.Exclude.UserIDs = reportData.ReporterSearchDataFilter.Exclude.UserIDs.Select(userPredicate).ToList();
                    }

                    if (reportData.ReporterSearchDataFilter.Exclude.Groups != null)
                    {
                        reportData.ReporterSearchDataFilter.Exclude.Groups = reportData.ReporterSearchDataFilter.Exclude.Groups.Select(groupPredicate).ToList();
                    }
                }
            }
        }
    }
}
