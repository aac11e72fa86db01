/*
 * Keeps, per report id, a list of generated report files and persists the whole list as
 * ReportsHistory.xml in the application's Data folder. MEF shares one instance, which loads the
 * file in its constructor. Additions and prunings are written back by serializing the full list.
 * Reads and adds drop entries whose file no longer exists on disk, and adds keep at most 100
 * entries per report, newest first. Changes to the list run under syncObject.
 */
namespace BeldaTia.ConfigManager
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;

    using BeldaTia.Common;
    using BeldaTia.Common.Interfaces;

    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IReportsHistory))]
    public class ReportsHistory : IReportsHistory
    {
        private List<ReportHistory> ReportsHistoryList { get; set; }

        private string FilePath
        {
            get
            {
                return Path.Combine(new GeneralSettings().GetApplicationPath(), "Data", "ReportsHistory.xml");
            }
        }

        public ReportsHistory()
        {
            this.LoadHistoryData();
        }

        private void LoadHistoryData()
        {
            try
            {
                // A missing file is first created holding an empty list, so the deserialization
                // below reads a file that exists.
                if (!File.Exists(this.FilePath))
                {
                    this.ReportsHistoryList = new List<ReportHistory>();
                    this.SaveHistoryData();
                }

                this.ReportsHistoryList = (List<ReportHistory>)Serializer.DeserializeObjectDataContract(this.FilePath, typeof(List<ReportHistory>));
            }
            catch (SerializationException se)
            {
                Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unable to deserialize history data: " + se);
                this.ReportsHistoryList = new List<ReportHistory>();
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unable to load history data: " + ex);
                throw ex;
            }
        }

        private void SaveHistoryData()
        {
            Serializer.SerializeObjectDataContract(this.ReportsHistoryList, this.FilePath);
        }

        public ReportHistory GetReportHistory(string reportId)
        {
            if (string.IsNullOrWhiteSpace(reportId))
            {
                Log.Trace.TraceEvent(TraceEventType.Error, 0, "Report id null or empty!");
                return null;
            }

            // SingleOrDefault throws InvalidOperationException if two records share this id.
            ReportHistory res = this.ReportsHistoryList.SingleOrDefault(rh => rh.ReportId == reportId);

            if (res != null)
            {
                lock (this.syncObject)
                {
                    // Entries whose report file was deleted are dropped. A record left with no
                    // entries is removed from the list but still returned to the caller, and the
                    // file is rewritten only when something was pruned.
                    var count = res.GeneratedReports.RemoveAll(hi => !File.Exists(hi.FilePath));
                    if (res.GeneratedReports.Count == 0)
                    {
                        this.ReportsHistoryList.Remove(res);
                    }
                    if (count > 0)
                    {
                        this.SaveHistoryData();
                    }
                }
            }
            return res;
        }

        public void AddReportHistoryItem(string reportId, HistoryItem historyItem)
        {
            try
            {
                lock (this.syncObject)
                {
                    var reportHistory = this.ReportsHistoryList.SingleOrDefault(rh => rh.ReportId == reportId);
                    if (reportHistory == null)
                    {
                        this.AddNewReportHistory(reportId, historyItem);
                    }
                    else
                    {
                        this.AddNewHistoryItem(reportHistory, historyItem);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unable to add report with id {0} to the history data: {1}", reportId, ex);
                throw ex;
            }
        }

        private void AddNewHistoryItem(ReportHistory reportHistory, HistoryItem historyItem)
        {
            lock (this.syncObject)
            {
                // Index 0 keeps the newest report first, so the cap below trims the oldest.
                // AddReportHistoryItem already holds the lock; Monitor locks are re-entrant, so
                // this nested lock does not block.
                reportHistory.GeneratedReports.Insert(0, historyItem);

                // The new item is dropped too if its file does not exist yet.
                reportHistory.GeneratedReports.RemoveAll(hi => !File.Exists(hi.FilePath));
                // Example: 103 entries after pruning gives RemoveRange(100, 3), dropping the three
                // oldest.
                if (reportHistory.GeneratedReports.Count > 100)
                {
                    reportHistory.GeneratedReports.RemoveRange(100, reportHistory.GeneratedReports.Count - 100);
                }

                this.SaveHistoryData();
            }
        }

        private void AddNewReportHistory(string reportId, HistoryItem historyItem)
        {
            // A new record starts with the single item and skips the file-existence check used for
            // existing records.
            var reportHistory = new ReportHistory { ReportId = reportId, GeneratedReports = new List<HistoryItem> { historyItem } };
            lock (this.syncObject)
            {
                this.ReportsHistoryList.Add(reportHistory);
                this.SaveHistoryData();
            }
        }

        private object syncObject = new object();
    }
}
