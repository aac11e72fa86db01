/*
 * Keeps an index of reports in two XML lists of ReportEntry: a default file (ReportsDefault.xml)
 * and a custom file (Reports.xml). Each report's full settings live in separate files handled by
 * ReportSettings. Lookups read the default list first, then the custom list, and each public
 * change rewrites a whole list file while holding the instance lock. Reading a list also loads
 * each entry's settings file to recompute its schedule type. The parameterless constructor runs a
 * one-time cleanup that moves built-in ids from the custom file to the default file and drops
 * stale cloned defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using BeldaTia.Common;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// Exported to MEF as IReportSettings with a shared creation policy, so a container gives
    /// importers a single instance.
    /// </summary>
    [Export(typeof(IReportSettings))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class Reports : IReportSettings
    {
        /// <summary>
        /// Static, so the cleanup in the parameterless constructor runs only for the first such
        /// instance in the process. Instances built with a path neither run the cleanup nor set
        /// this flag.
        /// </summary>
        private static bool reportFilesCleanedUp = false;
        /// <summary>
        /// Ids treated as built-in reports. CleanUpCustomReportsFile moves entries with these ids
        /// out of the custom file into the default file.
        /// </summary>
        private static List<string> initialReportIDs = new List<string>() {    
                                                                                "BandwidthUsageTrends", 
                                                                                "DetailedUserBandwidth", 
                                                                                "ActivityUsageTrends", 
                                                                                "BlockingTrends", 
                                                                                "DetailedUserActivity", 
                                                                                "TopActivityUsers",
                                                                                "TopBlockedUsers",         
                                                                                "SearchActivity",
                                                                                "10737314-7baf-4a5e-a9b4-72d3cd7c2a73",
                                                                                "1956aaef-5826-474a-a833-3089d441248c",
                                                                                "298ac14e-be77-4410-a6ed-f2f87f39c4b3",
                                                                                "43ae8618-737b-4fc6-89dd-7f0aee200fd7",
                                                                                "48ee4548-0514-425b-b7de-5ba299e4f3b9",
                                                                                "5fde2e97-bc8c-4f9c-a41e-111ee0438bf2",
                                                                                "6053bf4a-d2ec-4bfb-a2fd-63a738bf842c",
                                                                                "6c16ad80-eb1c-44d0-b046-a64c2f30be83",
                                                                                "997cecea-25af-44df-a511-a7a60c6c2c1f",
                                                                                "a693cd6f-b3d9-4a6f-8c66-5b5f4cca3cb1",
                                                                                "a9ab6b1c-b906-4b4d-95f7-0b4b640ddf84",
                                                                                "b7b36f46-1db6-48de-8d8a-b97863401873",
                                                                                "e67af5bc-f952-46cf-91c2-1ebcfe07749d"           
                                                                           };

        /// <summary>
        /// Custom list path: currentPath\Reports.xml when a path was given, otherwise
        /// ApplicationPath\Data\Reports.xml. This is the same directory ReportSettings uses for the
        /// per-report files.
        /// </summary>
        private string FilePathCustomReports
        {
            get
            {
                GeneralSettings generalSettings = new GeneralSettings();
                if ((currentPath != null) && (currentPath != ""))
                {
                    return Path.Combine(currentPath, "Reports.xml");
                }
                return Path.Combine(generalSettings.GetApplicationInfo().ApplicationPath, "Data", "Reports.xml");
            }
        }

        /// <summary>
        /// Follows the same directory rule as FilePathCustomReports, for ReportsDefault.xml.
        /// </summary>
        private string FilePathDefaultReports
        {
            get
            {
                GeneralSettings generalSettings = new GeneralSettings();
                if ((currentPath != null) && (currentPath != ""))
                {
                    return Path.Combine(currentPath, "ReportsDefault.xml");
                }
                return Path.Combine(generalSettings.GetApplicationInfo().ApplicationPath, "Data", "ReportsDefault.xml");
            }
        }

        private string currentPath;
        /// <summary>
        /// Instance lock held around every read-modify-write of the two list files. ReportSettings
        /// objects created here each have their own separate lock.
        /// </summary>
        private object syncObj;

        /// <summary>
        /// Order matters: the custom cleanup may append entries to the default file, which the
        /// default cleanup then checks. Both cleanups catch and log their own exceptions, so a bad
        /// file does not fail construction.
        /// </summary>
        public Reports()
        {
            syncObj = new object();
            if (!reportFilesCleanedUp)
            {
                CleanUpCustomReportsFile();
                CleanUpDefaultReportsFile();
                reportFilesCleanedUp = true;
            }
        }

        /// <summary>
        /// Skips the one-time cleanup; every file is resolved under path.
        /// </summary>
        public Reports(string path)
        {
            syncObj = new object();
            currentPath = path;
        }

        /// <summary>
        /// Returns default entries followed by custom entries, with ScheduledRunType recomputed for
        /// each entry that has a settings file.
        /// </summary>
        public List<ReportEntry> GetReportEntries()
        {
            return GetReportEntries(true);
        }

        /// <summary>
        /// Fails when the id already exists: in either file normally, or only in the default file
        /// when isCallFromXmlGenerator is set. The settings file is saved before the entry, so a
        /// failed save leaves both lists unchanged. reportData, its ReporterDataFilter and its
        /// ScheduledSettings must be non-null.
        /// </summary>
        public bool AddReport(ReportData reportData, bool isCallFromXmlGenerator = false)
        {

            using (new ActivityTracerScope(Log.Trace, "Get report entries"))
            {

                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Adding report witth id {0} ...", reportData.reportId);

                lock (syncObj)
                {
                    List<ReportEntry> reportEntries = new List<ReportEntry>();
                    bool reportFoundInDefaults = false;
                    // When the id is absent, GetReportEntry leaves reportEntries holding the
                    // custom list, or the default list when isCallFromXmlGenerator is set. That is
                    // exactly the file the list is written back to below.
                    ReportEntry report = GetReportEntry(reportData.reportId, ref reportEntries, ref reportFoundInDefaults, isCallFromXmlGenerator);

                    if (report != null)
                    {
                        return false;
                    }

                    ReportSettings settings = new ReportSettings(currentPath);
                    if (!settings.SaveReportData(reportData))
                    {
                        Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unable to save report data!");
                        return false;
                    }

                    ReportEntry re = new ReportEntry();
                    re.reportId = reportData.reportId;
                    re.reportTitle = reportData.reportTitle;
                    re.templateId = reportData.templateId;
                    re.DateRange = reportData.ReporterDataFilter.DateRange;
                    re.DateRangeType = reportData.ReporterDataFilter.DateRangeType;
                    re.LastRun = null;
                    re.ReportType = reportData.ReportType;
                    re.IsFavorite = reportData.IsFavorite;
                    re.IsCloned = reportData.IsCloned;

                    // Trigger priority: a custom-time or one-time trigger wins, then daily,
                    // monthly, weekly. With none set, ScheduledRunType keeps the value of a new
                    // ReportEntry. Reads through GetReportEntriesFromFile recompute this field
                    // from the settings file, using their own order.
                    if ((reportData.ScheduledSettings.CustomTimeTrigger != null) || (reportData.ScheduledSettings.Trigger != null))
                    {
                        re.ScheduledRunType = ScheduledRunType.RunOnce;
                    }
                    else if (reportData.ScheduledSettings.DailyTrigger != null)
                    {
                        re.ScheduledRunType = ScheduledRunType.Daily;
                    }
                    else if (reportData.ScheduledSettings.MonthlyTrigger != null)
                    {
                        re.ScheduledRunType = ScheduledRunType.Monthly;
                    }
                    else if (reportData.ScheduledSettings.WeeklyTrigger != null)
                    {
                        re.ScheduledRunType = ScheduledRunType.Weekly;
                    }

                    reportEntries.Add(re);
                    
                    if (!isCallFromXmlGenerator)
                    {
                        BeldaTia.Common.Serializer.SerializeObjectDataContract(reportEntries, FilePathCustomReports);
                    }
                    else
                    {
                        BeldaTia.Common.Serializer.SerializeObjectDataContract(reportEntries, FilePathDefaultReports);
                    }

                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Report added successfuly.");
                    return true;
                }
            }
        }

        /// <summary>
        /// Returns false when the id is in neither file. The entry is rebuilt from reportData but
        /// keeps its previous LastRun. The list is written before the settings file is saved, so a
        /// failed save still leaves the new entry in place.
        /// </summary>
        public bool UpdateReport(ReportData reportData)
        {
            using (new ActivityTracerScope(Log.Trace, "Update report."))
            {
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Updating report witth id {0} ...", reportData.reportId);
                lock (syncObj)
                {
                    List<ReportEntry> reportEntries = new List<ReportEntry>();
                    bool reportFoundInDefaults = false;
                    ReportEntry report = GetReportEntry(reportData.reportId, ref reportEntries, ref reportFoundInDefaults);

                    if (report == null)
                    {
                        return false;
                    }

                    ReportEntry re = new ReportEntry();
                    re.reportId = reportData.reportId;
                    re.reportTitle = reportData.reportTitle;
                    re.templateId = reportData.templateId;
                    re.DateRange = reportData.ReporterDataFilter.DateRange;
                    re.DateRangeType = reportData.ReporterDataFilter.DateRangeType;
                    re.LastRun = report.LastRun;
                    re.ReportType = reportData.ReportType;
                    re.IsFavorite = reportData.IsFavorite;
                    re.IsCloned = reportData.IsCloned;

                    if ((reportData.ScheduledSettings.CustomTimeTrigger != null) || (reportData.ScheduledSettings.Trigger != null))
                    {
                        re.ScheduledRunType = ScheduledRunType.RunOnce;
                    }
                    else if (reportData.ScheduledSettings.DailyTrigger != null)
                    {
                        re.ScheduledRunType = ScheduledRunType.Daily;
                    }
                    else if (reportData.ScheduledSettings.MonthlyTrigger != null)
                    {
                        re.ScheduledRunType = ScheduledRunType.Monthly;
                    }
                    else if (reportData.ScheduledSettings.WeeklyTrigger != null)
                    {
                        re.ScheduledRunType = ScheduledRunType.Weekly;
                    }

                    // Remove followed by Add moves the updated entry to the end of its list.
                    // reportFoundInDefaults selects the file the entry came from, so an entry
                    // never changes file here.
                    reportEntries.Remove(report);
                    reportEntries.Add(re);
                    BeldaTia.Common.Serializer.SerializeObjectDataContract(reportEntries, (reportFoundInDefaults) ? FilePathDefaultReports : FilePathCustomReports);

                    // Uses currentPath, like AddReport.
                    ReportSettings settings = new ReportSettings(currentPath);
                    if (!settings.SaveReportData(reportData))
                    {
                        Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unable to save report settings!");
                        return false;
                    }
                    return true;
                }
            }
        }

        /// <summary>
        /// Changes the entry inside the list GetReportEntry returned, so serializing that list
        /// persists the new time without rebuilding the entry.
        /// </summary>
        public bool UpdateLastRun(string reportId, DateTime runTime)
        {
            using (new ActivityTracerScope(Log.Trace, "Update last run."))
            {
                lock (syncObj)
                {
                    List<ReportEntry> reportEntries = new List<ReportEntry>();
                    bool reportFoundInDefaults = false;
                    ReportEntry report = GetReportEntry(reportId, ref reportEntries, ref reportFoundInDefaults);

                    if (report == null)
                    {
                        return false;
                    }

                    report.LastRun = runTime;
                    BeldaTia.Common.Serializer.SerializeObjectDataContract(reportEntries, (reportFoundInDefaults) ? FilePathDefaultReports : FilePathCustomReports);
                    return true;
                }
            }
        }

        /// <summary>
        /// Changes only the index entry; the settings file is untouched. Whenever that settings
        /// file loads, later reads replace this value with one derived from it.
        /// </summary>
        public bool DisableScheduling(string reportId)
        {
            lock (syncObj)
            {
                List<ReportEntry> reportEntries = new List<ReportEntry>();
                bool reportFoundInDefaults = false;
                ReportEntry report = GetReportEntry(reportId, ref reportEntries, ref reportFoundInDefaults);

                if (report == null)
                {
                    return false;
                }

                report.ScheduledRunType = ScheduledRunType.No;
                BeldaTia.Common.Serializer.SerializeObjectDataContract(reportEntries, (reportFoundInDefaults) ? FilePathDefaultReports : FilePathCustomReports);
                return true;
            }
        }

        /// <summary>
        /// Only entries with IsCloned set can be removed. The entry is dropped from its list file
        /// first, then the settings file is deleted. RemoveReportData returns false only for a
        /// rejected id; in that case false is returned after the entry is already gone.
        /// </summary>
        public bool RemoveReport(string reportId)
        {
            using (new ActivityTracerScope(Log.Trace, "Removing report with id: " + reportId))
            {
                lock (syncObj)
                {
                    List<ReportEntry> reportEntries = new List<ReportEntry>();
                    bool reportFoundInDefaults = false;
                    ReportEntry report = GetReportEntry(reportId, ref reportEntries, ref reportFoundInDefaults);


                    if (report == null)
                    {
                        return false;
                    }

                    // do not remove not cloned reports
                    if (report.IsCloned == false)
                    {
                        Log.Trace.TraceEvent(TraceEventType.Warning, 0,	"Report is not cloned, remove disabled!");

                        return false;
                    }

                    reportEntries.Remove(report);
                    BeldaTia.Common.Serializer.SerializeObjectDataContract(reportEntries, (reportFoundInDefaults) ? FilePathDefaultReports : FilePathCustomReports);

                    ReportSettings settings = new ReportSettings(currentPath);
                    if (!settings.RemoveReportData(report.reportId))
                    {
                        Log.Trace.TraceEvent(TraceEventType.Error, 0,
                                             "Unable to remove report settings!");
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Updates the flag in two places: the index entry is written first, then the settings file
        /// is loaded, changed and saved. A missing settings file returns false after the index is
        /// already written. Saving the loaded data also persists the export paths and category ids
        /// adjusted by GetReportData.
        /// </summary>
        public bool SetFavorite(string reportId, bool favorite)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Set report {0} to favorite: {1} ", reportId, favorite)))
            {
                lock (syncObj)
                {
                    List<ReportEntry> reportEntries = new List<ReportEntry>();
                    bool reportFoundInDefaults = false;
                    ReportEntry report = GetReportEntry(reportId, ref reportEntries, ref reportFoundInDefaults);

                    if (report == null)
                    {
                        return false;
                    }

                    report.IsFavorite = favorite;
                    BeldaTia.Common.Serializer.SerializeObjectDataContract(reportEntries, (reportFoundInDefaults) ? FilePathDefaultReports : FilePathCustomReports);

                    ReportSettings settings = new ReportSettings(currentPath);
                    ReportData data = settings.GetReportData(reportId);

                    if (data == null)
                    {
                        Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unable to read report settings!");
                        return false;
                    }

                    data.IsFavorite = favorite;

                    if (!settings.SaveReportData(data))
                    {
                        Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unable to save report settings!");
                        return false;
                    }
                }
            }
            return true;
        }

        public ReportData GetReportData(string reportId)
        {
            ReportSettings settings = new ReportSettings(currentPath);
            return settings.GetReportData(reportId);
        }

        #region Private

        /// <summary>
        /// The default list object is extended in place with the custom entries, so defaults always
        /// come first. synchronizedAccess only decides whether each file read takes the lock.
        /// </summary>
        private List<ReportEntry> GetReportEntries(bool synchronizedAccess = true)
        {
            using (new ActivityTracerScope(Log.Trace, "Get report entries"))
            {
                List<ReportEntry> customReportsEntries = null;
                List<ReportEntry> defaultReportsEntries = null;

                defaultReportsEntries = GetReportEntriesFromFile(FilePathDefaultReports, synchronizedAccess);
                customReportsEntries = GetReportEntriesFromFile(FilePathCustomReports, synchronizedAccess);

                List<ReportEntry> reportEntries = defaultReportsEntries;
                reportEntries.AddRange(customReportsEntries);

                return reportEntries;
            }
        }

        /// <summary>
        /// A missing file is first created as an empty list, so deserialization always has a file
        /// to read. Callers that already hold syncObj pass false.
        /// </summary>
        private List<ReportEntry> GetReportEntriesFromFile(string filePath, bool synchronizedAccess)
        {
            List<ReportEntry> reportEntries = null;

            if (!File.Exists(filePath))
            {
                reportEntries = new List<ReportEntry>();
                BeldaTia.Common.Serializer.SerializeObjectDataContract(reportEntries, filePath);
            }
            if (synchronizedAccess)
            {
                lock (syncObj)
                {
                    reportEntries = (List<ReportEntry>)BeldaTia.Common.Serializer.DeserializeObjectDataContract(filePath, typeof(List<ReportEntry>));
                }
            }
            else
            {
                reportEntries = (List<ReportEntry>)BeldaTia.Common.Serializer.DeserializeObjectDataContract(filePath, typeof(List<ReportEntry>));
            }

            // For each entry with a settings file, ScheduledRunType is recomputed in memory.
            // Disabled scheduling gives No; otherwise one-time, daily, weekly and monthly triggers
            // are checked in that order. An entry without a settings file keeps its stored value.
            // Each entry loads its own settings file.
            foreach (ReportEntry entry in reportEntries)
            {
                ReportSettings settings = new ReportSettings(currentPath);
                ReportData data = settings.GetReportData(entry.reportId);
                if (data != null)
                {
                    if (!data.ScheduledSettings.enabled)
                    {
                        entry.ScheduledRunType = ScheduledRunType.No;
                    }
                    else if (data.ScheduledSettings.Trigger != null)
                    {
                        entry.ScheduledRunType = ScheduledRunType.RunOnce;
                    }
                    else if (data.ScheduledSettings.DailyTrigger != null)
                    {
                        entry.ScheduledRunType = ScheduledRunType.Daily;
                    }
                    else if (data.ScheduledSettings.WeeklyTrigger != null)
                    {
                        entry.ScheduledRunType = ScheduledRunType.Weekly;
                    }
                    else if (data.ScheduledSettings.MonthlyTrigger != null)
                    {
                        entry.ScheduledRunType = ScheduledRunType.Monthly;
                    }
                }
            }
            return reportEntries;
        }

        /// <summary>
        /// Searches the default file, then the custom file. reportEntries ends up holding the list
        /// of the file read last, and foundInDefaults is set only on a default hit, which tells
        /// callers which file to rewrite. SingleOrDefault throws when one file holds the id twice,
        /// and isCallFromXmlGenerator skips the custom file. An id found only in Reports.xml
        /// returns that entry, with reportEntries holding the custom list and foundInDefaults left
        /// false.
        /// </summary>
        private ReportEntry GetReportEntry(string reportId, ref List<ReportEntry> reportEntries, ref bool foundInDefaults, bool isCallFromXmlGenerator = false)
        {
            reportEntries = GetReportEntriesFromFile(FilePathDefaultReports, false);
            if (reportEntries == null)
            {
                Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unable to read the default report entries!");
                return null;
            }
            ReportEntry re = reportEntries.SingleOrDefault(entry => entry.reportId == reportId);
            if (re != null)
            {
                foundInDefaults = true;
            }
            else
            {
                if (isCallFromXmlGenerator)
                {
                    return null;
                }
                reportEntries = GetReportEntriesFromFile(FilePathCustomReports, false);
                if (reportEntries == null)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unable to read the custom report entries!");
                    return null;
                }
                re = reportEntries.SingleOrDefault(entry => entry.reportId == reportId);
                if (re == null)
                {
                    Log.Trace.TraceEvent(TraceEventType.Information, 0, "Report doesn't exists!");
                    return null;
                }
            }
            return re;
        }

        /// <summary>
        /// Moves built-in entries out of the custom file, which is rewritten only when at least one
        /// entry is taken out. In the default file, entries sharing an id with a moved entry are
        /// dropped and the moved entries appended, so the custom copy replaces the default one.
        /// Example: custom holds BlockingTrends and X. The custom file then keeps only X, and the
        /// default file swaps its own BlockingTrends entry for the custom one, placed at the end.
        /// </summary>
        private void CleanUpCustomReportsFile()
        {
            try
            {
                List<ReportEntry> reportEntries = GetReportEntriesFromFile(FilePathCustomReports, true);
                // An entry is kept when its id differs from the matching initialReportIDs value.
                // For an id not in the list that value is null, so the entry stays. An entry whose
                // id is null equals that null and is treated as built-in.
                List<ReportEntry> customReportEntries = reportEntries.Where(entry => entry.reportId != initialReportIDs.SingleOrDefault(reportid => reportid == entry.reportId)).ToList<ReportEntry>();

                if (customReportEntries.Count() < reportEntries.Count())
                {
                    lock (syncObj)
                    {
                        BeldaTia.Common.Serializer.SerializeObjectDataContract(customReportEntries, FilePathCustomReports);
                    }
                }

                List<ReportEntry> invalidOldReportEntriesDefault = reportEntries.Where(entry => entry.reportId == initialReportIDs.SingleOrDefault(reportid => reportid == entry.reportId)).ToList<ReportEntry>();
                // The default file is rewritten whenever any built-in entry was found, even if its
                // content ends up unchanged.
                if (invalidOldReportEntriesDefault != null && invalidOldReportEntriesDefault.Count() > 0)
                {
                    List<ReportEntry> defaultReporEntries = GetReportEntriesFromFile(FilePathDefaultReports, true).Where(entry => !invalidOldReportEntriesDefault.Any(moved => moved.reportId == entry.reportId)).ToList<ReportEntry>();
                    defaultReporEntries.AddRange(invalidOldReportEntriesDefault);
                    lock (syncObj)
                    {
                        BeldaTia.Common.Serializer.SerializeObjectDataContract(defaultReporEntries, FilePathDefaultReports);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Trace.TraceEvent(TraceEventType.Error, 0, "Error cleaning up custom reports file: " + e);
            }
        }

        /// <summary>
        /// Keeps every non-cloned default entry, plus each cloned entry whose settings file still
        /// exists; cloned entries without one are dropped. The parameterless ReportSettings
        /// resolves the default data directory, which matches this instance because cleanup runs
        /// only when no path was given. Example: A (not cloned), B (cloned, file present) and C
        /// (cloned, file missing) become A, B. The file is rewritten only when something was
        /// dropped, with non-cloned entries placed before cloned ones.
        /// </summary>
        private void CleanUpDefaultReportsFile()
        {
            try
            {
                List<ReportEntry> defaultReportEntries = GetReportEntriesFromFile(FilePathDefaultReports, true);
                List<ReportEntry> validReportEntries = defaultReportEntries.Where(entry => entry.IsCloned == false).ToList();
                ReportSettings settings = new ReportSettings();
                string filePath = "";
                // filePath is shared across calls and keeps only the last computed path; only the
                // boolean result is used.
                List<ReportEntry> clonedReports = defaultReportEntries.Where(entry => entry.IsCloned == true && settings.ReportSettingsFileExists(entry.reportId, ref filePath)).ToList();
                validReportEntries.AddRange(clonedReports);

                if (validReportEntries.Count() < defaultReportEntries.Count())
                {
                    lock (syncObj)
                    {
                        BeldaTia.Common.Serializer.SerializeObjectDataContract(validReportEntries, FilePathDefaultReports);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Trace.TraceEvent(TraceEventType.Error, 0, "Error cleaning up default reports file: " + e);
            }
        }
        #endregion
    }
}
