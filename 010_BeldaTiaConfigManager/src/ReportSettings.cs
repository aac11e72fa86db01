/*
 * Stores each report's settings as a data-contract XML file, Report_<id>.xml, in a data directory.
 * That directory is the constructor's path, or the Data folder under the application path. Each
 * public operation first turns the id into a path through TryGetReportFilePath, which rejects ids
 * that would place the file outside that directory. GetReportData deserializes the file and then
 * adjusts export paths and category ids on the loaded object. SaveReportData and RemoveReportData
 * write or delete the file.
 */
using System;
using System.IO;
using BeldaTia.Common;
using System.Linq;
using System.Diagnostics;
using BeldaTia.ConfigManager.Utilities;

namespace BeldaTia.ConfigManager
{
    public class ReportSettings
    {

        #region Private

        private const string ExportPathPlaceHolder = "%EXPORTPATH%";
        private string currentPath;
        /// <summary>
        /// Lock held around file reads, writes and deletes. It is created per instance, so it
        /// serializes only calls made through the same ReportSettings object.
        /// </summary>
        private object synchObj;

        /// <summary>
        /// Directory of the report files: currentPath when non-empty, otherwise
        /// ApplicationPath\Data. It is re-evaluated on every access.
        /// </summary>
        private string DataPath
        {
            get
            {
                GeneralSettings generalSettings = new GeneralSettings();
                if ((currentPath == null) || (currentPath == ""))
                {
                    return Path.Combine(generalSettings.GetApplicationInfo().ApplicationPath, "Data");
                }
                return currentPath;
            }
        }
        
        #endregion

        public ReportSettings()
        {
            synchObj = new object();
        }

        public ReportSettings(string path)
        {
            synchObj = new object();
            currentPath = path;
        }

        /// <summary>
        /// Returns false both for an id that fails the path check and for a missing file. filePath
        /// receives the computed path in either case, so callers can log it.
        /// </summary>
        public bool ReportSettingsFileExists(string reportId, ref string filePath)
        {
            using (new ActivityTracerScope(Log.Trace, "Determine whether report settings file exists for: " + reportId))
            {
                if (!TryGetReportFilePath(reportId, out filePath))
                {
                    return false;
                }
                if (File.Exists(filePath))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns null when the id is rejected or the file is missing. The result is not the
        /// file's exact content, because export paths and category ids are adjusted after loading.
        /// Saving this object writes the adjusted values.
        /// </summary>
        public ReportData GetReportData(string reportId)
        {

            using (new ActivityTracerScope(Log.Trace, "Get report data for: " + reportId))
            {
                string filePath = "";
                if (!ReportSettingsFileExists(reportId, ref filePath))
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Report settings file doesn't exist: " + filePath);
                    return null;
                }

                ReportData reportData;
                lock (synchObj)
                {
                    reportData = (ReportData)BeldaTia.Common.Serializer.DeserializeObjectDataContract(filePath, typeof(ReportData));
                }

                ProcessExportPaths(reportData);
                UpdateReportCategories(reportData);
                
                return reportData;
            }
        }

        /// <summary>
        /// reportData must not be null, since its id is read for the trace message. Returns false
        /// only when the id fails the path check; no exception is caught here.
        /// </summary>
        public bool SaveReportData(ReportData reportData)
        {
            using (new ActivityTracerScope(Log.Trace, "Save report settings for: " + reportData.reportId))
            {

                string filePath;
                if (!TryGetReportFilePath(reportData.reportId, out filePath))
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Invalid report id: " + reportData.reportId);
                    return false;
                }
                lock (synchObj)
                {
                    BeldaTia.Common.Serializer.SerializeObjectDataContract(reportData, filePath);
                }
                return true;
            }
        }

        /// <summary>
        /// Returns false only for an id that fails the path check. A missing file, or a
        /// DirectoryNotFoundException, is logged as a warning and still returns true, so repeated
        /// removal succeeds.
        /// </summary>
        public bool RemoveReportData(string reportId)
        {
            using (new ActivityTracerScope(Log.Trace, "Remove report settings for: " + reportId))
            {
                try
                {
                    string filePath;
                    if (!TryGetReportFilePath(reportId, out filePath))
                    {
                        Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Invalid report id: " + reportId);
                        return false;
                    }
                    if (File.Exists(filePath))
                    {
                        lock (synchObj)
                        {
                            File.Delete(filePath);
                        }
                    }
                    else
                    {
                        Log.Trace.TraceEvent(TraceEventType.Warning,0,	"Report settings file doesn't exist: " + filePath);
                    }
                    
                    return true;
                }

                catch(DirectoryNotFoundException)
                {

                    Log.Trace.TraceEvent(TraceEventType.Warning,0,	"Report settings file doesn't exist.");
                    return true;
                }
            }
        }

        /// <summary>
        /// Builds DataPath\Report_&lt;id&gt;.xml, resolves both paths to full form, and requires
        /// the file's parent directory to equal the data directory, ignoring case and trailing
        /// separators. Id "42" gives ...\Data\Report_42.xml, whose parent is ...\Data, so the
        /// result is true. Id "sub\x" gives a parent of ...\Data\Report_sub, so the result is
        /// false. filePath is assigned even when false is returned.
        /// </summary>
        private bool TryGetReportFilePath(string reportId, out string filePath)
        {
            filePath = Path.Combine(DataPath, "Report_" + reportId + ".xml");
            char[] separators = new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            string baseDirectory = Path.GetFullPath(DataPath).TrimEnd(separators);
            string fileDirectory = Path.GetDirectoryName(Path.GetFullPath(filePath));
            return fileDirectory != null &&
                   string.Equals(baseDirectory, fileDirectory.TrimEnd(separators), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Fills a null or empty exportPath with DataPath joined to \ExportedReports, and replaces
        /// the %EXPORTPATH% token with that same folder. For example, %EXPORTPATH%\Weekly becomes
        /// &lt;DataPath&gt;\ExportedReports\Weekly. The distributions are modified in place.
        /// </summary>
        private void ProcessExportPaths(ReportData reportData)
        {
            if (reportData.ScheduledSettings != null && reportData.ScheduledSettings.ScheduleReportDistributions != null &&
                reportData.ScheduledSettings.ScheduleReportDistributions.Count > 0)
            {
                foreach (ScheduleReportDistribution distr in reportData.ScheduledSettings.ScheduleReportDistributions)
                {
                    if (distr.exportPath == null || distr.exportPath == "")
                    {
                        distr.exportPath = DataPath + "\\ExportedReports";
                    }
                    if (distr.exportPath.Contains(ExportPathPlaceHolder))
                    {
                        distr.exportPath = distr.exportPath.Replace(ExportPathPlaceHolder, DataPath + "\\ExportedReports");
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the Include and Exclude category lists with the result of
        /// CategoriesUpdater.UpdateUnavailableCategories, copied into new lists. A null filter, or
        /// a null Include or Exclude side, is left untouched.
        /// </summary>
        private void UpdateReportCategories(ReportData reportData)
        {
            if (reportData.ReporterDataFilter != null)
            {
                if (reportData.ReporterDataFilter.Include != null)
                {
                    reportData.ReporterDataFilter.Include.CategoryIds = CategoriesUpdater.UpdateUnavailableCategories(reportData.ReporterDataFilter.Include.CategoryIds).ToList();
                }
                if (reportData.ReporterDataFilter.Exclude != null)
                {
                    reportData.ReporterDataFilter.Exclude.CategoryIds = CategoriesUpdater.UpdateUnavailableCategories(reportData.ReporterDataFilter.Exclude.CategoryIds).ToList();
                }
            }
        }
    }
}
