using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Reporting.WinForms;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.ConfigManager;
using SortOrder = BeldaTia.Common.Data.SortOrder;

namespace BeldaTia.Reporter
{

	/// <summary>
	/// Shared creation policy gives a single instance. The id map, lock and global table list are
	/// therefore shared by all scheduler callbacks and callers.
	/// </summary>
	[Export(typeof(IReporter))]
	[Export(typeof(BeldaTia.Common.Interfaces.IServiceModule))]
	[PartCreationPolicy(CreationPolicy.Shared)]
	public class ReporterService : IReporter, IServiceModule
	{
		/// <summary>
		/// The application path that is used for automated tests - may be changed in other methods
		/// </summary>
		private string currentPath = "";

		[Import]
		public Common.Interfaces.IDataLayer DataLayer { get; set; }

		[Import]
		public Common.Interfaces.IScheduler Scheduler { get; set; }

		[Import]
		public Common.Interfaces.IAlerter Alerter { get; set; }

		[Import]
		public Common.Interfaces.IGeneralSettings GeneralSettings { get; set; }

		[Import]
		public Common.Interfaces.IDataAnonymizer DataAnonymizer { get; set; }

		[Import]
		public Common.Interfaces.IReportsHistory ReportsHistory { get; set; }

		/// <summary>
		/// A dictionary containing the id of the scheduled tasks and the ids of the report
		/// </summary>
		Dictionary<string, int> runningScheduledReports;

		/// <summary>
		/// Object used for syncronizing calls for the scheduler task
		/// </summary>
		object syncObj;

		/// <summary>
		/// The data tables list that is being generated currently
		/// </summary>
		List<ReportDataTables> globalReportDataList;

		public event Common.TriggerAction eventTriggerAction;

		/// <summary>
		/// Start the reporter module
		/// </summary>
		public void Start()
		{
			using (new ActivityTracerScope(Log.Trace, "Starting reporter"))
			{
				Log.Trace.TraceInformation("Starting reporter ...");
				try
				{
					// syncObj and the running-report map must exist before ScheduleReports runs.
					// AddScheduledReport uses both.
					syncObj = new object();

					// Create the running reports data structure
					runningScheduledReports = new Dictionary<string, int>();

					// Connect to the trigger action event
					eventTriggerAction += new Common.TriggerAction(GenerateScheduledReportEvent);

					//load report templates
					LoadTemplates();

					ScheduleReports();

					Log.Trace.TraceInformation("Reporter started.");
				}
				catch (Exception e)
				{
					// Start failures are logged and swallowed. The module then stays loaded with
					// whatever scheduling completed before the exception.
					Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to start reporter module: " + e);
				}
			}
		}


		/// <summary>
		/// Stop the reporter module
		/// </summary>
		public void Stop()
		{
			using (new ActivityTracerScope(Log.Trace, "Stopping reporter"))
			{
				Log.Trace.TraceInformation("Reporter stopped.");
			}
		}


		/// <summary>
		/// Load the report templates
		/// </summary>
		private void LoadTemplates()
		{
			ReportTemplates reportTemplates = new ConfigManager.ReportTemplates();
		}


		/// <summary>
		/// Method that should only be used for automated tests!
		/// </summary>
		/// <param name="path">The application's path that should be used</param>
		public void SetApplicationPathForAutomatedTests(string path)
		{
			// An empty string restores the default installation paths in GetReportDataTables.
			currentPath = path;
		}

		/// <summary>
		/// Schedules all reports that have to be scheduled.
		/// </summary>
		public void ScheduleReports()
		{
			using (new ActivityTracerScope(Log.Trace, "Scheduling reports"))
			{
				Reports internalReportMgmt = new Reports();

				// Get all the report ids
				List<ReportEntry> reportEntries = internalReportMgmt.GetReportEntries();
				if (reportEntries == null)
				{
					Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to load report entries.");
					return;
				}

				// Process each report
				foreach (ReportEntry reportEntry in reportEntries)
				{
					// Each entry is registered or updated independently. One failure only logs and
					// does not stop the others.
					AddScheduledReport(reportEntry.reportId);
				}
			}
		}

		/// <summary>
		/// Add a scheduled report to the scheduling list
		/// </summary>
		/// <param name="reportId">The id of the report</param>
		/// <returns>Success result of the operation</returns>
		public bool AddScheduledReport(string reportId)
		{
			using (new ActivityTracerScope(Log.Trace, "Adding scheduled report: " + reportId))
			{
				Log.Trace.TraceInformation("Verifying scheduled report: " + reportId);
				ReportSettings reportSettings = new ReportSettings();
				ReportData reportData = reportSettings.GetReportData(reportId);
				if (reportData == null)
				{
					Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to obtain report data for report: " + reportId);
					return false;
				}

				// Check if the report is scheduled
				bool isReportRunning = runningScheduledReports.ContainsKey(reportId);

				// Determine the first trigger that is set and has not expired
				Common.Trigger trigger = null;
				// Triggers are checked in a fixed priority order. The plain Trigger wins even when
				// it has expired; the other triggers are used only while ExpireAt is unset or
				// still in the future.
				if (reportData.ScheduledSettings.Trigger != null)
				{
					trigger = reportData.ScheduledSettings.Trigger;
				}
				else if (reportData.ScheduledSettings.CustomTimeTrigger != null && (!reportData.ScheduledSettings.CustomTimeTrigger.ExpireAt.HasValue || reportData.ScheduledSettings.CustomTimeTrigger.ExpireAt > DateTime.Now))
				{
					trigger = reportData.ScheduledSettings.CustomTimeTrigger;
				}
				else if (reportData.ScheduledSettings.DailyTrigger != null && (!reportData.ScheduledSettings.DailyTrigger.ExpireAt.HasValue || reportData.ScheduledSettings.DailyTrigger.ExpireAt > DateTime.Now))
				{
					trigger = reportData.ScheduledSettings.DailyTrigger;
				}
				else if (reportData.ScheduledSettings.MonthlyTrigger != null && (!reportData.ScheduledSettings.MonthlyTrigger.ExpireAt.HasValue || reportData.ScheduledSettings.MonthlyTrigger.ExpireAt > DateTime.Now))
				{
					trigger = reportData.ScheduledSettings.MonthlyTrigger;
				}
				else if (reportData.ScheduledSettings.WeeklyTrigger != null && (!reportData.ScheduledSettings.WeeklyTrigger.ExpireAt.HasValue || reportData.ScheduledSettings.WeeklyTrigger.ExpireAt > DateTime.Now))
				{
					trigger = reportData.ScheduledSettings.WeeklyTrigger;
				}

				// Check if new task needs to be added to the scheduler or the task 
				// needs to be updated
				if (trigger != null)
				{
					// This is done due to the fact that the new scheduler trigger gets the next
					// available time when the task is created, so this has to happen in the exact
					// time when the report has to be scheduled
					lock (syncObj)
					{
						if (isReportRunning)
						{
							Log.Trace.TraceInformation("Report is already scheduled, updating scheduled task.");
							// An already-registered report is updated even if its schedule has
							// since been disabled.
							Scheduler.UpdateTask(runningScheduledReports[reportId], trigger, null, null);
						}
						else
						{
							if (reportData.ScheduledSettings.enabled)
							{
								Log.Trace.TraceInformation("Report should be scheduled, adding new scheduled task.");
								// The scheduler calls back through eventTriggerAction. Start
								// subscribes GenerateScheduledReportEvent to it before any task is
								// added.
								int schedulerId = Scheduler.AddTask(trigger, eventTriggerAction, null);

								// Save the report and scheduler ids
								if (schedulerId >= 0)
								{
									runningScheduledReports.Add(reportId, schedulerId);
								}
								else
								{
									Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Unable to schedule report with scheduler.");
								}
							}
							else
							{
								Log.Trace.TraceInformation("Scheduling is disabled for the report, not adding to scheduler.");
							}
						}
					}

					// Returns true whenever a trigger exists. This holds even when scheduling is
					// disabled or AddTask returned a negative id and nothing was recorded.
					return true;
				}

				Log.Trace.TraceInformation("Report should not be scheduled, not adding to scheduler.");

				return false;
			}
		}


		/// <summary>
		/// Removes a report from the scheduled reports
		/// </summary>
		/// <param name="reportId">The id of the report to remove</param>
		/// <returns>Success result of the operation</returns>
		public bool RemoveScheduledReport(string reportId)
		{
			using (new ActivityTracerScope(Log.Trace, "Removing scheduled report: " + reportId))
			{
				Log.Trace.TraceInformation("Removing scheduled report: " + reportId);

				lock (syncObj)
				{
					if (runningScheduledReports.Count > 0)
					{
						if (runningScheduledReports.ContainsKey(reportId))
						{
							int schedulerId;
							// Entries are removed from the map even if the scheduler lookup fails.
							if (runningScheduledReports.TryGetValue(reportId, out schedulerId))
							{
								Scheduler.RemoveTask(schedulerId);
							}

							runningScheduledReports.Remove(reportId);

							Log.Trace.TraceInformation("Removed scheduled report.");
							return true;
						}
					}
				}

				return false;
			}
		}


		/// <summary>
		/// The generate scheduled report event called by the scheduler is
		/// obtaining all the data need for the report and is generating a report
		/// </summary>
		/// <param name="schedulerId">The id of the scheduled task that is calling this event</param>
		/// <param name="obj">Additional parameters</param>
		private void GenerateScheduledReportEvent(int schedulerId, object obj)
		{
			using (new ActivityTracerScope(Log.Trace, "Generating scheduled report with scheduler id: " + schedulerId))
			{
				try
				{
					Log.Trace.TraceInformation("Generating scheduled report with scheduler id: " + schedulerId);

					// Find the report and scheduler id
					string reportId = "";
					bool disableScheduling = false;
					ReportSettings reportSettings = new ReportSettings();
					ReportData reportConfig = null;

					// The lock is held for the whole lookup, load, render, export and e-mail
					// sequence. AddScheduledReport and RemoveScheduledReport wait on the same
					// object, so they cannot change the id map while a report is being generated.
					// Monitor locks are re-entrant, so nested calls on this thread do not
					// deadlock.
					lock (syncObj)
					{
						if (!runningScheduledReports.ContainsValue(schedulerId))
						{
							Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unable to find scheduler id {0} in the running scheduled reports.", schedulerId);
							return;
						}
						
						// Reverse lookup from scheduler id to report id. The first matching entry
						// wins, so the map is expected to hold each scheduler id at most once.
						foreach (KeyValuePair<string, int> currReportId in runningScheduledReports)
						{
							if (currReportId.Value == schedulerId)
							{
								reportId = currReportId.Key;
								break;
							}
						}

						if (reportId == "")
						{
							Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unable to find scheduler id {0} in the running scheduled reports.", schedulerId);
							return;
						}

						Log.Trace.TraceInformation("Obtained report id: " + reportId);

						// Get the RDLC path and the list of report parameters
						string rdlcPath = "";
						List<ReportParam> reportParams = new List<ReportParam>();

						// Obtain the report data tables
						List<ReportDataTables> reportDataList = GetReportDataTables(reportId, null, ref rdlcPath, ref reportParams);
						if (reportDataList == null || reportDataList.Count < 1)
						{
							Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unable to obtain the data tables for the report with id: " + reportId);
							return;
						}
						Log.Trace.TraceInformation("Obtained report data tables.");

						// Get the report data configuration
						reportConfig = reportSettings.GetReportData(reportId);
						if (reportConfig == null)
						{
							Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unable to obtain the settings for the report with id: " + reportId);
							return;
						}
						Log.Trace.TraceInformation("Obtained report settings.");

						// Generate the report
						LocalReport report = new LocalReport();

						// Set the report definition file
						report.ReportPath = rdlcPath;
						using (var text = System.IO.File.OpenText(rdlcPath))
							report.LoadReportDefinition(text);

						Log.Trace.TraceInformation("Loaded report definiton.");

						// Set the data tables into the report
						report.DataSources.Clear();

						// Add the existing rdlc paths to the dictionary
						Dictionary<string, bool> loadedRdlc = new Dictionary<string, bool>();
						// The main definition is recorded first, so a sub-report pointing at the
						// same file is never loaded again as a sub-report.
						loadedRdlc.Add(rdlcPath, true);
						foreach (ReportDataTables reportParamTables in reportDataList)
						{
							report.DataSources.Add(new ReportDataSource(reportParamTables.DataTableName, (DataTable)reportParamTables.DataTable));
							if (reportParamTables.RdlcPath != null && reportParamTables.RdlcPath != "" && !loadedRdlc.ContainsKey(reportParamTables.RdlcPath))
							{
								loadedRdlc.Add(reportParamTables.RdlcPath, true);
								using (var text = File.OpenText(reportParamTables.RdlcPath))
									report.LoadSubreportDefinition(reportParamTables.SubreportName, text);
							}
						}
						Log.Trace.TraceInformation("Finished loading subreport definitons.");

						// Set the subreport event handler only if there are definitions
						if (loadedRdlc.Count > 1)
						{
							report.SubreportProcessing += SubreportProcessingEventHander;
						}

						// Set the report parameters
						if (reportParams != null && reportParams.Count > 0)
						{
							foreach (ReportParam reportParam in reportParams)
							{
								try
								{
									report.SetParameters(new ReportParameter(reportParam.Name, reportParam.Value));
								}
								catch (Exception e)
								{
									Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unable to set report parameter with name = \"{0}\", value = \"{1}\": {2}", reportParam.Name, reportParam.Value, e);
									// A parameter that cannot be set aborts the whole run. No
									// distribution is produced.
									return;
								}
							}
						}
						Log.Trace.TraceInformation("Finished setting up the report parameters.");

						// Check if the report scheduled settings is not null
						if (reportConfig.ScheduledSettings == null ||
							(reportConfig.ScheduledSettings.CustomTimeTrigger == null && reportConfig.ScheduledSettings.DailyTrigger == null && reportConfig.ScheduledSettings.MonthlyTrigger == null && reportConfig.ScheduledSettings.Trigger == null && reportConfig.ScheduledSettings.WeeklyTrigger == null))
						{
							// Runs with no trigger at all stop here, after the data has been
							// fetched but before anything is rendered or written.
							Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Report is not scheduled, scheduled settings invalid or null.");
							return;
						}

						// Select the xml params
						string xmlParams = "<DeviceInfo><SimplePageHeaders>True</SimplePageHeaders></DeviceInfo>";
						string reportFormat = "";
						string reportExtension = "";

						// Process each distribution report
						List<ScheduleReportDistribution> listReportDistribution = reportConfig.ScheduledSettings.ScheduleReportDistributions;
						if (listReportDistribution == null || listReportDistribution.Count == 0)
						{
							Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Report schedule distributions are empty.");
							return;
						}
						Log.Trace.TraceInformation("Checking scheduled report distributions.");
						foreach (ScheduleReportDistribution distRep in listReportDistribution)
						{
							// Check if the distribution is enabled
							if (distRep.enabled)
							{
								// The format is reset for every distribution, so an unknown format
								// skips only this distribution. The previous extension is left in
								// place but is not used, because the empty format skips the
								// export.
								reportFormat = "";
								// Checking the file format
								switch (distRep.SchedulerFormat)
								{
									case ReportRenderFormat.EXCEL:
										reportFormat = "Excel";
										reportExtension = ".xls";
										break;
									case ReportRenderFormat.PICT:
										reportFormat = "Image";
										reportExtension = ".jpg";
										break;
									case ReportRenderFormat.PDF:
										reportFormat = "PDF";
										reportExtension = ".pdf";
										break;
									case ReportRenderFormat.WORD:
										reportFormat = "Word";
										reportExtension = ".doc";
										break;
									default:
										Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unknown ReportRenderFormat!");
										break;
								}

								if (reportFormat != "")
								{
									Log.Trace.TraceInformation("Export file format: {0}. Starting to render report.", reportFormat);
									// Prepare the report
									globalReportDataList = reportDataList;
									byte[] reportBytes = null;
									string mimeType;
									string encoding;
									string fileNameExtension;
									string[] streams;
									Warning[] warnings;
									try
									{
										// Rendering happens separately for each enabled
										// distribution. A failure returns from the method, so
										// later distributions and the de-scheduling step are
										// skipped.
										reportBytes = report.Render(reportFormat, xmlParams, out mimeType, out encoding, out fileNameExtension, out streams, out warnings);
										if (reportBytes == null)
										{
											Log.Trace.TraceEvent(TraceEventType.Error, 0, "Error occurred during rendering of the report!");
											return;
										}
									}
									catch (Exception e)
									{
										Log.Trace.TraceEvent(TraceEventType.Error, 0, "Error rendering report: " + e);
										return;
									}
									Log.Trace.TraceInformation("Report rendered.");

									// Wade through all the information to determine files names and extensions
									string dateInformation = "_{0}{1}{2}";
									// Builds a date suffix of the year followed by a zero-padded
									// month and day. Month 3, day 5 yields "_YYYY0305".
									string dateString = string.Format(dateInformation,
									                                  DateTime.Now.Year,
									                                  DateTime.Now.Month <= 9 ? "0" + DateTime.Now.Month.ToString() : DateTime.Now.Month.ToString(),
									                                  DateTime.Now.Day <= 9 ? "0" + DateTime.Now.Day.ToString() : DateTime.Now.Day.ToString());
									string cleanReportTitle = CleanUpFileName(reportConfig.reportTitle);
									string fileName = cleanReportTitle + dateString + reportExtension;
									string fullFilePath = Path.Combine(distRep.exportPath, fileName);

									int fileCount = 0;
									// Existing files are never overwritten. A second export on the
									// same day becomes "Title_YYYYMMDD (1).pdf", then "(2)", and
									// so on.
									while (File.Exists(fullFilePath))
									{
										fileCount++;
										fileName = (cleanReportTitle + dateString) + " (" + fileCount.ToString() + ")" + reportExtension;
										fullFilePath = Path.Combine(distRep.exportPath, fileName);
									}

									// Write out the file
									using (var exportFile = new FileStream(fullFilePath, FileMode.Create))
									{
										exportFile.Write(reportBytes, 0, reportBytes.Length);
										exportFile.Close();
									}
									Log.Trace.TraceInformation("Report successfuly exported to: " + fullFilePath);

									// Update the last run time
									Reports reportMgm = new ConfigManager.Reports();
									DateTime timeGenerated = DateTime.Now;
									// The last-run time is updated once per exported distribution,
									// so it ends as the time of the last export.
									if (reportMgm.UpdateLastRun(reportId, timeGenerated) == false) { Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to update last run time."); }

									// Create history item for the item just generated
									HistoryItem item = new HistoryItem();
									ReporterHelper reporterHelper = new ReporterHelper();

									// The history entry gets a freshly recalculated range from the
									// stored filter, not the range used for the data queries.
									DateRange dateRange = reporterHelper.CalculateCurrentDateRange(
										reportConfig.ReporterDataFilter.DateRangeType, reportConfig.ReporterDataFilter.DateRange);

									item.EndDate = dateRange.End;
									item.FilePath = fullFilePath;
									item.Format = distRep.SchedulerFormat;
									item.GenerationDate = timeGenerated;
									item.StartDate = dateRange.Start;

									// Add the item to the history
									ReportsHistory.AddReportHistoryItem(reportId, item);
									Log.Trace.TraceInformation("Added report to scheduled reports' history.");

									// Check if the report has to be sent by email
									if (distRep.emailRecepients != null && distRep.emailRecepients.Length > 0 && distRep.emailRecepients[0] != "")
									{
										// Prepare the email
										EmailMessage emailMessage = new EmailMessage();
										List<EmailAttachment> listFile = new List<EmailAttachment>();
										EmailAttachment attachFile = new EmailAttachment();

										// The attachment is the same rendered bytes that were
										// written to disk, under the de-duplicated file name.
										attachFile.Body = reportBytes;
										attachFile.Name = fileName;
										listFile.Add(attachFile);

										emailMessage.Attachments = listFile;
										emailMessage.Body = "";
										var resourceManager = new System.Resources.ResourceManager(
											"BeldaTia.Common.Properties.Resources", typeof (Common.Properties.Resources).Assembly);
										emailMessage.Subject = resourceManager.GetString("ReporterEmailSubject");
										emailMessage.ToEmailAddresses = distRep.emailRecepients;

										Log.Trace.TraceInformation("Sending email with exported report ...");

										Alerter.SendEmailMessage(emailMessage);
									}
								}
							}
						}

						// Determine if the report needs to be removed from the scheduler
						if (reportConfig.ScheduledSettings.Trigger != null)
						{
							// The report ran on its trigger, so remove it from scheduling
							disableScheduling = true;
						}
						else if (reportConfig.ScheduledSettings.CustomTimeTrigger != null)
						{
							// no repeatable task ran once so remove it!
							disableScheduling = true;
						}
						else if (reportConfig.ScheduledSettings.DailyTrigger != null && reportConfig.ScheduledSettings.DailyTrigger.ExpireAt < DateTime.Now)
						{
							// This task is expired so remove it from scheduling
							disableScheduling = true;
						}
						else if (reportConfig.ScheduledSettings.MonthlyTrigger != null && reportConfig.ScheduledSettings.MonthlyTrigger.ExpireAt < DateTime.Now)
						{
							// This task is expired so remove it from scheduling
							disableScheduling = true;
						}
						else if (reportConfig.ScheduledSettings.WeeklyTrigger != null && reportConfig.ScheduledSettings.WeeklyTrigger.ExpireAt < DateTime.Now)
						{
							// This task is expired so remove it from scheduling
							disableScheduling = true;
						}
					}

					// This runs after the lock is released. RemoveScheduledReport takes the lock
					// again itself.
					if (disableScheduling == true)
					{
						Log.Trace.TraceInformation("Report should not be scheduled any more, removing it from scheduling ...");
						// Update the report configuration
						Reports reports = new ConfigManager.Reports();
						if (reports.DisableScheduling(reportId) == false) { Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Unable to disable scheduling for the report."); }

						// Remove the report from scheduling
						if (RemoveScheduledReport(reportId) == false) { Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Unable to remove scheduled report from scheduled list."); }

						// The in-memory config is saved with scheduling switched off, so a restart
						// does not schedule it again.
						reportConfig.ScheduledSettings.enabled = false;
						if (reportSettings.SaveReportData(reportConfig) == false) { Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Unable to remove scheduled report from scheduled list."); }

					}
				}
				catch (Exception e)
				{
					// Any exception ends this run only. The scheduler task stays registered.
					Log.Trace.TraceEvent(TraceEventType.Error, 0, "Error generating scheduled report: " + e);
					return;
				}
			}
		}


		/// <summary>
		/// Handler for the report expand of the subreport
		/// </summary>
		/// <param name="sender">The caller or sender of the event</param>
		/// <param name="e">The event arguments</param>
		private void SubreportProcessingEventHander(object sender, SubreportProcessingEventArgs e)
		{
			Log.Trace.TraceInformation("Processing subreport datasources ...");
			// Called by the report viewer during Render. The list must already be set for this
			// run; otherwise no data sources are supplied.
			if (globalReportDataList != null)
			{
				// For each dataset name, find the corresponding datatable and populate the data source
				foreach (string dataSetName in e.DataSourceNames)
				{
					Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Processing subreport events for datasource: " + dataSetName);
					// Find the data table that has to be set in the sub datasource
					ReportDataTables dataTable = null;
					for (int i = 0; i < globalReportDataList.Count; i++)
					{
						// Matches by data set name. The first table with that name is used.
						if (globalReportDataList[i].DataTableName == dataSetName)
						{
							dataTable = globalReportDataList[i];
							break;
						}
					}

					if (dataTable == null)
					{
						Log.Trace.TraceEvent(TraceEventType.Error, 0, "Can't find datasource {0} among the data tables!", dataSetName);
						continue;
					}

					// Set the datasource according to either the subreport parameter, which
					// contains the segmentation field, or the entire data set
					string subreportParam = null;
					foreach (Microsoft.Reporting.WinForms.ReportParameterInfo param in e.Parameters)
					{
						if (param.Name == "SubreportConnectionParam")
						{
							// Only the first value of the connection parameter is used as the
							// segment key.
							subreportParam = param.Values[0];
							break;
						}
					}

					// No subreport parameter was set, thus set the complete data set
					if (subreportParam == null)
					{
						e.DataSources.Add(new ReportDataSource(dataSetName, (DataTable)dataTable.DataTable));
					}
					else
					{
						// Make a filtered copy of the data set
						DataTable filteredDataTable = new DataTable();
						// Build the table columns
						foreach (DataColumn col in dataTable.DataTable.Columns)
						{
							// The copy keeps column names and types but not constraints or
							// expressions, so values are copied by index.
							DataColumn filteredCol = new DataColumn(col.ColumnName, col.DataType);
							filteredDataTable.Columns.Add(filteredCol);
						}

						// Add the rows that need to be added
						foreach (DataRow row in dataTable.DataTable.Rows)
						{
							// Only rows whose SegmentationField matches the parameter exactly,
							// including case, go into the copy. The source table is left
							// untouched.
							if (row["SegmentationField"] != null)
							{
								// Check if the row has to be added
								if ((string)row["SegmentationField"] == subreportParam)
								{
									DataRow newRow = filteredDataTable.NewRow();
									for (int j = 0; j < dataTable.DataTable.Columns.Count; j++)
									{
										newRow[j] = row[j];
									}

									filteredDataTable.Rows.Add(newRow);
								}
							}
						}

						// Set the datasource to the new filtered table
						e.DataSources.Add(new ReportDataSource(dataSetName, (DataTable)filteredDataTable));
					}
				}
			}
			Log.Trace.TraceInformation("Subreport datasources processed.");
		}
		


		/// <summary>
		/// Gets all the data tables for a specific report.
		/// </summary>
		/// <param name="reportId">The id of the report</param>
		/// <param name="basicFilter">The basic filter</param>
		/// <param name="rdlcPath">Return param for the report definition file</param>
		/// <param name="reportParams">Return param for the report generated parameters, such as date range</param>
		/// <returns>List of report data tables</returns>
		public List<ReportDataTables> GetReportDataTables(string reportId, ReporterBasicFilter basicFilter, ref string rdlcPath, ref List<ReportParam> reportParams)
		{
			using (new ActivityTracerScope(Log.Trace, "Get data tables for report: " + reportId))
			{
				List<ReportDataTables> reportDataList = new List<ReportDataTables>();
				ReportSettings reportSettings;
				// An empty currentPath means the normal installation paths. A non-empty one is set
				// only through SetApplicationPathForAutomatedTests.
				if (currentPath == "")
				{
					reportSettings = new ConfigManager.ReportSettings();
				}
				else
				{
					reportSettings = new ConfigManager.ReportSettings(currentPath);
				}
				ReportData reportConfig = reportSettings.GetReportData(reportId);

				if (reportConfig == null)
				{
					Log.Trace.TraceEvent(TraceEventType.Error, 0, "Error loading report settings.");
					return null;
				}

				ReportTemplates reportTemplates;
				if (currentPath == "")
				{
					reportTemplates = new ConfigManager.ReportTemplates();
				}
				else
				{
					reportTemplates = new ConfigManager.ReportTemplates(currentPath);
				}
				Template reportTemplate = reportTemplates.GetReportTemplate(reportConfig.templateId);

				if (reportTemplate == null)
				{
					Log.Trace.TraceEvent(TraceEventType.Error, 0, "Error loading report template.");
					return null;
				}

				// Build the paths
				if (currentPath == "")
				{
					// The test path uses a "Reports" folder directly under it, while the installed
					// layout uses "Data\\Reports".
					rdlcPath = Path.Combine(GeneralSettings.GetApplicationInfo().ApplicationPath, "Data\\Reports", reportTemplate.rdlcName);
				}
				else
				{
					rdlcPath = Path.Combine(currentPath, "Reports", reportTemplate.rdlcName);
				}


				// This storage is used to check for potential differences in the datatable
				// generation, for example different date range types for the filters
				DataFilter filter = new DataFilter();
				SearchDataFilter searchFilter = new SearchDataFilter();
				// Flag used to check if group-related problems occurred
				bool groupComputationProblems = false;

				// Replaced with a default filter so that DashboardFilter and the later parameter
				// code never see null.
				basicFilter = basicFilter ?? new ReporterBasicFilter();

				if (basicFilter.DashboardFilter)
				{
					// overwrite report properties filter with dashboard filter from UI
					// this way we will produce reports even if user didn't saved the properties
					// for unledged users this creates simple to generate reports with less parameters shown
					reportConfig.ReporterDataFilter = reportConfig.ReporterDataFilter ?? new ReporterDataFilter();
					// In dashboard mode the UI range replaces the saved one as a custom range.
					// Include and Exclude are rebuilt so that only Action and BandwidthConstraints
					// carry over from the saved filter. This reads both from the existing Include
					// and Exclude, so those must be non-null.
					reportConfig.ReporterDataFilter.DateRangeType = DateRangeType.CustomRange;
					reportConfig.ReporterDataFilter.DateRange = basicFilter.DateRange;
					// NOTE: BandwidthConstraints must be on ReporterDataFilter(.Include and .Exclude) and not as Metric on report template !!!! 
					reportConfig.ReporterDataFilter.Include = new ReporterBasicDataFilter()
					                                          	{
					                                          		Action = reportConfig.ReporterDataFilter.Include.Action,
					                                          		BandwidthConstraints =
					                                          			reportConfig.ReporterDataFilter.Include.BandwidthConstraints
					                                          	};
					reportConfig.ReporterDataFilter.Exclude = new ReporterBasicDataFilter()
					                                          	{
					                                          		Action = reportConfig.ReporterDataFilter.Exclude.Action,
					                                          		BandwidthConstraints =
					                                          			reportConfig.ReporterDataFilter.Exclude.BandwidthConstraints
					                                          	};
					// -1 disables every "RecordSetLimit > 0" check below, so dashboard reports
					// return all rows.
					reportConfig.RecordSetLimit = -1;
				}

				// Go through each report object, do the queries and populate the data structures
				foreach (ReportObject reportObject in reportTemplate.ReportObjects)
				{
					Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Getting data tables for report object: " + reportObject.Id);

					DataTable reportDataTable = null;

					// Storage for all the data tables for this report object
					List<DataTable> reportDataTables = new List<DataTable>();

					// Create the helper class to get the work done
					ReporterHelper reporterHelper = new ReporterHelper();
					DataConversionHelper dataConversionHelper = new DataConversionHelper();

					// Analyze the type of request
					if (reportObject.DalRequests != null && reportObject.DalRequests.Count >= 1)
					{
						// Obtain the actual date range
						reportConfig.ReporterDataFilter.DateRange = reporterHelper.CalculateCurrentDateRange(reportConfig.ReporterDataFilter.DateRangeType, reportConfig.ReporterDataFilter.DateRange);

						// The chart method is chosen from the first request only and then applied
						// to all requests of this object.
						DALMethod chartDALMethod = CalculateChartDALMethod(reportObject.DalRequests[0].DALMethod, reportConfig);

						// Go through each request, do it and add it to the datatable
						foreach (DALRequest dalRequest in reportObject.DalRequests)
						{
							Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Obtaining data tables for DAL request {0}.", dalRequest.RequestName);
							// Detect inconsistensies in report generation
							if (chartDALMethod != dalRequest.DALMethod && chartDALMethod != DALMethod.GetWebRequestsChartDataPerDay && chartDALMethod != DALMethod.GetWebRequestsChartDataPerHour
								&& chartDALMethod != DALMethod.GetSearchChartDataPerDay && chartDALMethod != DALMethod.GetSearchChartDataPerHour)
							{
								Log.Trace.TraceEvent(TraceEventType.Error, 0, "Different DAL request types!");
								return null;
							}

							// If the report configuration has been set to a certain bandwidth constraint
							// change sorting to that specific sorting column
							if (reportConfig.BandwidthConstraints != BandwidthConstraints.None && dalRequest.SortInfo != null && 
								dalRequest.SortInfo.SortColumn == SortColumns.Hits)
							{
								if (reportConfig.BandwidthConstraints == BandwidthConstraints.DownloadOnly)
								{
									dalRequest.SortInfo.SortColumn = SortColumns.HitsDownload;
								}
								else if (reportConfig.BandwidthConstraints == BandwidthConstraints.UploadOnly)
								{
									dalRequest.SortInfo.SortColumn = SortColumns.HitsUpload;
								}
							}

							// If the report configuration has a record set limit, make sure we won't return more than we should
							if (reportConfig.RecordSetLimit > 0 && dalRequest.PageInfo != null)
							{
								// -1 is treated as unlimited here, so it is capped too. With a
								// limit of 50, a request for 200 or for -1 becomes 50.
								if (dalRequest.PageInfo.RecordCount == -1 || dalRequest.PageInfo.RecordCount > reportConfig.RecordSetLimit)
								{
									dalRequest.PageInfo.RecordCount = reportConfig.RecordSetLimit;
								}
							}

							DataTable table = ObtainDataTables(reportObject, reportDataList, dalRequest, reporterHelper, dataConversionHelper, reportConfig,
								basicFilter, ref filter, ref searchFilter, chartDALMethod, ref groupComputationProblems);

							if (table != null)
							{
								reportDataTables.Add(table);
							}
						}

						// Build the final data table and add it to the report data list
						reportDataTable = reporterHelper.CreateFinalDatatable(reportDataTables, chartDALMethod, Guid.NewGuid().ToString());
						if (reportDataTable != null)
						{
							ReportDataTables rdt = new ReportDataTables();
							rdt.DataTable = reportDataTable;
							rdt.DataTableName = reportObject.DataSetName;
							rdt.SubreportName = reportObject.SubreportName;
							if (reportObject.rdlcName != null && reportObject.rdlcName != "")
							{
								// Sub-report definitions are always resolved against the installed
								// application path, even when a test path is set.
								rdt.RdlcPath = Path.Combine(GeneralSettings.GetApplicationInfo().ApplicationPath, "Data\\Reports",
															reportObject.rdlcName);
							}
							reportDataList.Add(rdt);
						}
					}
				}

				// Calculate report parameters
				// first try to obtain date range from the DataFilter, otherwise from the search filter
				DateRange dateRange = null;
				// Whichever combined filter was assigned last supplies the range. The web filter
				// is preferred over the search filter.
				if (filter != null && filter.DateRange != null)
				{
					dateRange = filter.DateRange;
				}
				else if (searchFilter != null && searchFilter.DateRange != null)
				{
					dateRange = searchFilter.DateRange;
				}
				
				CalculateReportParameters(reportTemplate, reportConfig, dateRange, basicFilter, ref reportParams,
				                          groupComputationProblems);

				return reportDataList;
			}
		}


		/// <summary>
		/// Obtain the data tables for a specific dal request
		/// </summary>
		/// <param name="reportObject"></param>
		/// <param name="reportDataList"></param>
		/// <param name="dalRequest"></param>
		/// <param name="reporterHelper"></param>
		/// <param name="reportConfig"></param>
		/// <param name="dalMethod"></param>
		/// <param name="groupProblemsOccurred">Storage for the information about possible group related problems</param>
		/// <returns></returns>
		private DataTable ObtainDataTables(ReportObject reportObject, List<ReportDataTables> reportDataList, DALRequest dalRequest,
											ReporterHelper reporterHelper, DataConversionHelper dataConversionHelper, ReportData reportConfig,
											ReporterBasicFilter basicFilter, ref DataFilter filter, ref SearchDataFilter searchFilter, DALMethod dalMethod, ref bool groupProblemsOccurred)
		{
			Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Obtaining data tables for: " + reporterHelper.DisplayDALMethodName(dalMethod));
			int? totalConnections = null;

			// For rank we need additional statistic data
			if (dalMethod == DALMethod.GetEntitiesStatistics &&
				dalRequest.StatisticInfo == StatisticInfo.Rank)
			{
				TimeSpan dateRange = reportConfig.ReporterDataFilter.DateRange.End - reportConfig.ReporterDataFilter.DateRange.Start;
				// Number of calendar days in the range, including both ends. A 0.5-day range gives
				// 1 and a 3.2-day range gives 4. It is passed as totalConnections for the Rank
				// statistic.
				totalConnections = ((int)dateRange.TotalDays) + 1;
				// A negative range (End before Start) truncates to zero or less and is clamped to
				// 1.
				if (totalConnections <= 0 && totalConnections.HasValue)
				{
					totalConnections = 1;
				}
			}

			// Check if there is segmentation in the request(this is used to expand from one type to another)
			bool resultsInvalidSurfTime = false;
			List<DataTable> resultDataTable = new List<DataTable>();
			// Segmentation repeats the request once for each row of an earlier data set. A parent
			// listed later in the template is not found yet.
			if (reportObject.DalRequestSegmentationField != null &&
				reportObject.DalRequestSegmentationField.fieldName != "" &&
				reportObject.DalRequestSegmentationField.parentDataSetName != "")
			{
				// This is a segmentation DAL request
				// Get the parent array (if it exists)
				DataTable parentDataTable = FindParentDataTable(reportDataList, reportObject.DalRequestSegmentationField.parentDataSetName);
				if (parentDataTable == null)
				{
					Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unable to find parent data set: " + reportObject.DalRequestSegmentationField.parentDataSetName);
					return null;
				}

				foreach (DataRow row in parentDataTable.Rows)
				{
					// Change the filtering according to the segmentation field in this row
					dalRequest.RequestName = row[reportObject.DalRequestSegmentationField.fieldName].ToString();

					DataTable processedDataTable = null;

					// Determine the data filter
					bool dalRequestFilterNeeded = false;
					if (!isSearchDALRequest(dalMethod))
					{
						// Both filters are copied before segmenting, so the template's and the
						// report's filters are not narrowed cumulatively across rows.
						ReporterDataFilter copiedDalFilter =
							reporterHelper.CopyReporterDataFilter(dalRequest.ReporterDataFilter);
						ReporterDataFilter copiedReportFilter =
							reporterHelper.CopyReporterDataFilter(reportConfig.ReporterDataFilter);
						reporterHelper.SegmentDataFilter(copiedDalFilter, copiedReportFilter,
						                                 reportObject.DalRequestSegmentationField.EntityType,
						                                 dalRequest.RequestName);

						filter = reporterHelper.CombineDataFilters(copiedDalFilter, copiedReportFilter,
						                                           reportConfig.BandwidthConstraints, reportConfig.ActionType,
						                                           basicFilter, ref dalRequestFilterNeeded, dalRequest.IgnoreAllFilters,
						                                           ref groupProblemsOccurred);

						// Determine if this is an invalid surf time calculation 
						resultsInvalidSurfTime = !dalRequest.ForceExactSurfTimeCalculation &&
												 DetermineInvalidSurfTime(filter);
					}
					else
					{
						ReporterSearchDataFilter copiedDalSearchFilter =
							reporterHelper.CopyReporterSearchDataFilter(dalRequest.ReporterSearchDataFilter);
						ReporterSearchDataFilter copiedReportSearchFilter =
							reporterHelper.CopyReporterSearchDataFilter(reportConfig.ReporterSearchDataFilter);
						reporterHelper.SegmentSearchDataFilter(copiedDalSearchFilter, copiedReportSearchFilter,
						                                       reportObject.DalRequestSegmentationField.SearchEntityType,
						                                       dalRequest.RequestName);

						searchFilter = reporterHelper.CombineSearchDataFilters(copiedDalSearchFilter, copiedReportSearchFilter,
						                                                       dalRequest.IgnoreAllFilters, basicFilter,
						                                                       ref groupProblemsOccurred);
					}

					// Determine if the DAL request has to be done or an empty datatable has to be created
					if (dalRequestFilterNeeded)
					{
						if (dalMethod == DALMethod.GetEntitiesStatistics)
						{
							// Create an empty datatable
							dataConversionHelper.ConvertResultEntityStatisticsDataTable(null, dalMethod, dalRequest.RequestName,
																						dalRequest.RequestName, reportConfig.RecordSetLimit, null, false);
						}
						else
						{
							// Create an empty datatable
							processedDataTable = dataConversionHelper.ConvertResultDataTable(null, dalMethod, reportObject.DataSetName, dalRequest.RequestName, reportConfig.RecordSetLimit);
						}
					}
					else
					{
						// Verify inconsistencies in the metrics and if necessary, create an empty datatable
						Metric combinedMetric = reporterHelper.CombineMetrics(dalRequest.Metric, reportConfig.Metric);
						if (filter != null && filter.Include != null &&
							reporterHelper.IsMetricsConflict(combinedMetric, filter.Include.BandwidthConstraints))
						{
							if (dalMethod == DALMethod.GetEntitiesStatistics)
							{
								// Create an empty datatable
								dataConversionHelper.ConvertResultEntityStatisticsDataTable(null, dalMethod, dalRequest.RequestName,
																							dalRequest.RequestName, reportConfig.RecordSetLimit, null, false);
							}
							else
							{
								// Create an empty datatable
								processedDataTable = dataConversionHelper.ConvertResultDataTable(null, dalMethod, reportObject.DataSetName, dalRequest.RequestName, reportConfig.RecordSetLimit);
							}
						}
						else
						{

							switch (dalMethod)
							{
								case DALMethod.WebRequestsPerSecond:
								case DALMethod.WebRequestsPerSecondNoSitesDuplicates:
									// Build the per sec datatable by day - 1 day will generate 24x60x60 rows
									// The idea is to build smaller requests because building requests for longer periods
									// means the query runs faster if the timeframe is smaller (5-15 times smaller than for the complete requested one)
									// Then just return the smaller datatables with the data and skip the last rows, to maintain the
									// limit of results the report is targetted at.
									// Finally, replace the passed date with the one we've got!
									DateTime originalDateTime = filter.DateRange.Start;
									// Start with end month and go back
									filter.DateRange.Start = filter.DateRange.End;
									// Counts rows across every per-day table for this request.
									// With RecordSetLimit 100 and daily tables of 60 and then 70
									// rows, the second table is trimmed to 40 rows and the loop
									// stops.
									int rowsCount = 0; // Indicates the current number of rows processed
									// Walks backwards one day at a time, starting at the End date.
									// It stops once the day falls before the original start, so
									// newer days fill the record limit first.
									while (filter.DateRange.Start.Date >= originalDateTime &&
											filter.DateRange.Start.Date <= filter.DateRange.End.Date)
									{
										IEnumerable<WebRequestData> webRequestsData;
										if (dalMethod == DALMethod.WebRequestsPerSecond)
										{
											webRequestsData = DataLayer.GetWebRequests(filter, dalRequest.PageInfo, dalRequest.SortInfo);
										}
										else
										{
											webRequestsData =
												DataLayer.GetWebRequestsWithNoSitesDuplicatesPerSec(filter, dalRequest.PageInfo,
																									dalRequest.SortInfo);
										}

										DataTable webRequestDataTable = dataConversionHelper.ConvertResultDataTable(webRequestsData, dalMethod, reportObject.DataSetName, dalRequest.RequestName, reportConfig.RecordSetLimit);
										if (webRequestDataTable != null)
										{
											rowsCount += webRequestDataTable.Rows.Count;
											// Check if we don't exceeded the limit
											if (reportConfig.RecordSetLimit > 0 && rowsCount > reportConfig.RecordSetLimit)
											{
												while (rowsCount > reportConfig.RecordSetLimit)
												{
													// Remove the last row
													webRequestDataTable.Rows.RemoveAt(webRequestDataTable.Rows.Count - 1);
													rowsCount--;
												}

												resultDataTable.Add(webRequestDataTable);
												break;
											}

											resultDataTable.Add(webRequestDataTable);
										}

										filter.DateRange.Start = filter.DateRange.Start.AddDays(-1);
									}
									// Set the datetime back
									filter.DateRange.Start = originalDateTime;
									processedDataTable = null;
									break;
								case DALMethod.GetWebRequestsChartDataPerDay:
								case DALMethod.GetWebRequestsChartDataPerHour:
								case DALMethod.GetSearchChartDataPerHour:
								case DALMethod.GetSearchChartDataPerDay:
								case DALMethod.GetSecurityChartDataPerDay:
									// Get the chart data, convert it and send it back
									IEnumerable<ChartData> chartData;
									if (dalMethod == DALMethod.GetWebRequestsChartDataPerDay || dalMethod == DALMethod.GetWebRequestsChartDataPerHour)
									{
										chartData = DataLayer.GetChartData(combinedMetric, filter, dalMethod == DALMethod.GetWebRequestsChartDataPerDay ? TimeScaleType.PerDay : TimeScaleType.PerHour, dalRequest.ForceExactSurfTimeCalculation);
									}
									else if(dalMethod == DALMethod.GetSecurityChartDataPerDay)
									{

										chartData = DataLayer.GetSecurityChartData(filter, dalRequest.ReporterDataFilter.Include.BasicPolicyType.Value, TimeScaleType.PerDay);
									}
									else
									{
										chartData = DataLayer.GetSearchChartData(searchFilter, dalMethod == DALMethod.GetSearchChartDataPerDay ? TimeScaleType.PerDay : TimeScaleType.PerHour);
									}

									IEnumerable<ChartData> filledChartData;
									if (dalMethod == DALMethod.GetWebRequestsChartDataPerDay || dalMethod == DALMethod.GetSecurityChartDataPerDay)
									{
										filledChartData = dataConversionHelper.GetChartDataByDay(chartData, filter.DateRange.Start, filter.DateRange.End);
									}
									else if (dalMethod == DALMethod.GetSearchChartDataPerDay)
									{
										filledChartData = dataConversionHelper.GetChartDataByDay(chartData, searchFilter.DateRange.Start, searchFilter.DateRange.End);
									}
									else if (dalMethod == DALMethod.GetWebRequestsChartDataPerHour)
									{
										filledChartData = dataConversionHelper.GetChartDataByHour(chartData, filter.DateRange.Start, filter.DateRange.End);
									}
									else
									{
										filledChartData = dataConversionHelper.GetChartDataByHour(chartData, searchFilter.DateRange.Start, searchFilter.DateRange.End);
									}

									// Bandwidth metrics ask the conversion helper to add empty
									// rows.
									bool addEmptyRows = combinedMetric == Metric.BandwidthDown || combinedMetric == Metric.BandwidthUp ||
														combinedMetric == Metric.BandwidthBoth;

									processedDataTable = dataConversionHelper.ConvertResultDataTable(filledChartData, dalMethod, reportObject.DataSetName, dalRequest.RequestName, reportConfig.RecordSetLimit, addEmptyRows);
									break;
								default:
									// Execute the rest of the DAL requests. The only one missing is the get web requests per second
									// where the group setting to overwriot the DataFilter ignoring the limit of 3600 seconds (1 hour)
									object result = null;
									if (dalMethod == DALMethod.GetVirusStatistics)
									{
										result = DataLayer.GetVirusStatistics(filter, dalRequest.PageInfo,
																			  dalRequest.SortInfo);
										resultDataTable.Add(dataConversionHelper.ConvertResultEntityStatisticsDataTable(result, dalMethod, dalRequest.RequestName,
										                                                                                dalRequest.RequestName, reportConfig.RecordSetLimit,
										                                                                                dalRequest.EntityType,
										                                                                                dalRequest.FormatBandWidthAsString,
										                                                                                dalRequest.FormatSurfTimeAsString, totalConnections,
										                                                                                reportConfig.BandwidthConstraints,
										                                                                                reportConfig.ActionType, resultsInvalidSurfTime));
									}
									else if (dalMethod == DALMethod.GetEntitiesStatistics)
									{
										result = DataLayer.GetEntitiesStatistics(dalRequest.EntityType.Value,
																				 dalRequest.StatisticInfo.Value, filter,
																				 dalRequest.PageInfo, dalRequest.SortInfo);
										resultDataTable.Add(dataConversionHelper.ConvertResultEntityStatisticsDataTable(result, dalMethod, dalRequest.RequestName,
										                                                                                dalRequest.RequestName, reportConfig.RecordSetLimit,
										                                                                                dalRequest.EntityType,
										                                                                                dalRequest.FormatBandWidthAsString,
										                                                                                dalRequest.FormatSurfTimeAsString, totalConnections,
										                                                                                reportConfig.BandwidthConstraints,
										                                                                                reportConfig.ActionType, resultsInvalidSurfTime));
									}
									else
									{
										if (dalMethod == DALMethod.GetSearchEntitiesStatistics)
										{
											result = DataLayer.GetSearchEntitiesStatistics(dalRequest.SearchEntityType.Value, searchFilter,
																						   dalRequest.PageInfo, dalRequest.SearchSort);
										}

										if (dalMethod == DALMethod.CalculatePeakDay)
										{
											result = DataLayer.CalculatePeekDay(combinedMetric, filter);
										}

										if (dalMethod == DALMethod.GetSurfTime)
										{
											result = DataLayer.GetSurfTime(EntityType.User, filter, dalRequest.ForceExactSurfTimeCalculation);
										}
										if (dalMethod == DALMethod.GetCount)
										{
											result = DataLayer.GetCount(dalRequest.EntityType.Value, filter);
										}

										if (dalMethod == DALMethod.GetRank)
										{
											// Rank is computed with the excluded-user list cleared
											// on the combined filter. The same filter object is
											// returned to the caller by ref.
											filter.Exclude.UserIds = null;
											result = DataLayer.GetRank(dalRequest.EntityType.Value,
																	   dalRequest.Metric.Value, filter);
										}

										if (dalMethod == DALMethod.GetHitsCount)
										{
											result = DataLayer.GetHitsCount(filter);
										}
										if (dalMethod == DALMethod.GetSearchHitsCount)
										{
											result = DataLayer.GetSearchHitsCount(searchFilter);
										}
										if (dalMethod == DALMethod.GetSearchRequests)
										{
											result = DataLayer.GetSearchRequests(searchFilter, dalRequest.PageInfo,
																				 dalRequest.SearchSort);
										}

										if (dalMethod == DALMethod.GetTopVirus)
										{
											VirusData virusData = DataLayer.GetVirusStatistics(filter, dalRequest.PageInfo, dalRequest.SortInfo).FirstOrDefault();
											if (virusData != null)
											{
												result = new TopEntityData
												{
													Entity = new EntityInfo { Id = virusData.ID, Name = virusData.Name },
													HitsCount = (int)virusData.HitsCount,
													UsersCount = virusData.UserCount
												};
											}
											else
											{
												result = new TopEntityData
												{
													Entity = new EntityInfo { Name = BeldaTia.Common.Properties.Resources.ReporterNotAvailable },
													HitsCount = 0,
													UsersCount = 0
												};
											}
										}

										if (dalMethod == DALMethod.GetUserSurfTimeActivity)
										{
											result = DataLayer.GetUserSurfTimeActivity(filter, dalRequest.PageInfo, dalRequest.SortInfo);
										}

										processedDataTable = dataConversionHelper.ConvertResultDataTable(result, dalMethod, dalRequest.RequestName, dalRequest.RequestName, reportConfig.RecordSetLimit,
																										false, resultsInvalidSurfTime, dalRequest.SearchEntityType);
									}
									break;
							}
						}
					}
					
					if (processedDataTable != null)
					{
						resultDataTable.Add(processedDataTable);
					}
				}

				// An empty result still yields a table with the expected shape, so the report's
				// data set is never missing.
				if (resultDataTable.Count == 0)
				{
					// Send back an "empty" data table
					if (dalMethod == DALMethod.GetEntitiesStatistics)
					{
						return dataConversionHelper.ConvertResultEntityStatisticsDataTable(null, dalMethod, dalRequest.RequestName,
																							dalRequest.RequestName, reportConfig.RecordSetLimit, null, false);
					}

					return dataConversionHelper.ConvertResultDataTable(null, dalMethod, reportObject.DataSetName, dalRequest.RequestName, reportConfig.RecordSetLimit);
				}

				// Finish by creating a final datatable
				return reporterHelper.CreateFinalDatatable(resultDataTable, dalMethod, dalRequest.RequestName);
			}


			// This is a normal request - no segmentation
			// Analyze the filter for possible invalid surfing time
			bool invalidSurfTime = false;
			// If it's a search report - build the search data filter
			if (!isSearchDALRequest(dalMethod))
			{
				// The flag set by CombineDataFilters here selects the empty-table path below. It
				// plays the same role as dalRequestFilterNeeded in the segmented branch.
				filter = reporterHelper.CombineDataFilters(dalRequest.ReporterDataFilter, reportConfig.ReporterDataFilter,
				                                           reportConfig.BandwidthConstraints, reportConfig.ActionType,
				                                           basicFilter, ref invalidSurfTime, dalRequest.IgnoreAllFilters, ref groupProblemsOccurred);
				
			}
			else
			{
				searchFilter = reporterHelper.CombineSearchDataFilters(dalRequest.ReporterSearchDataFilter,
																	   reportConfig.ReporterSearchDataFilter,
																	   dalRequest.IgnoreAllFilters, basicFilter,
																	   ref groupProblemsOccurred);
			}
			// Determine if the DAL request has to be done or an empty datatable has to be created
			if (invalidSurfTime)
			{
				if (dalMethod == DALMethod.GetEntitiesStatistics)
				{
					// Create an empty datatable
					return dataConversionHelper.ConvertResultEntityStatisticsDataTable(null, dalMethod, dalRequest.RequestName,
																							dalRequest.RequestName, reportConfig.RecordSetLimit, null, false);
				}

				// Create an empty datatable
				return dataConversionHelper.ConvertResultDataTable(null, dalMethod, reportObject.DataSetName, dalRequest.RequestName, reportConfig.RecordSetLimit);
			}

			// Verify the metrics
			Metric metric = reporterHelper.CombineMetrics(dalRequest.Metric, reportConfig.Metric);
			// A metric that conflicts with the included bandwidth direction produces an empty
			// table instead of a query.
			if (filter != null && filter.Include != null && reporterHelper.IsMetricsConflict(metric, filter.Include.BandwidthConstraints))
			{
				if (dalMethod == DALMethod.GetEntitiesStatistics)
				{
					// Create an empty datatable
					return dataConversionHelper.ConvertResultEntityStatisticsDataTable(null, dalMethod, dalRequest.RequestName,
																							dalRequest.RequestName, reportConfig.RecordSetLimit, null, false);
				}

				// Create an empty datatable
				return dataConversionHelper.ConvertResultDataTable(null, dalMethod, reportObject.DataSetName, dalRequest.RequestName, reportConfig.RecordSetLimit);
			}

			// Perform the DAL call and get the result datatable
			DataTable processedTable = null;
			switch (dalMethod)
			{
				case DALMethod.WebRequestsPerSecond:
				case DALMethod.WebRequestsPerSecondNoSitesDuplicates:
					// Build the per sec datatable by day - 1 day will generate 24x60x60 rows
					// The idea is to build smaller requests because building requests for longer periods
					// means the query runs faster if the timeframe is smaller (5-15 times smaller than for the complete requested one)
					// Then just return the smaller datatables with the data and skip the last rows, to maintain the
					// limit of results the report is targetted at.
					// Finally, replace the passed date with the one we've got!
					DateTime originalDateTime = filter.DateRange.Start;
					// Start with end month and go back
					filter.DateRange.Start = filter.DateRange.End;

					// Same backwards day-by-day walk as the segmented branch. Here the rows are
					// not counted against RecordSetLimit.
					while(filter.DateRange.Start.Date >= originalDateTime && filter.DateRange.Start.Date <= filter.DateRange.End.Date)
					{
						IEnumerable<WebRequestData> webRequestsData;
						if (dalMethod == DALMethod.WebRequestsPerSecond)
						{
							webRequestsData = DataLayer.GetWebRequests(filter, dalRequest.PageInfo, dalRequest.SortInfo);
						}
						else
						{
							webRequestsData = DataLayer.GetWebRequestsWithNoSitesDuplicatesPerSec(filter, dalRequest.PageInfo, dalRequest.SortInfo);
						}

						processedTable = dataConversionHelper.ConvertResultDataTable(webRequestsData, dalMethod, reportObject.DataSetName, dalRequest.RequestName, reportConfig.RecordSetLimit);
						if (processedTable != null)
						{
							resultDataTable.Add(processedTable);
						}
						filter.DateRange.Start = filter.DateRange.Start.AddDays(-1);
					}
					// Set the datetime back
					filter.DateRange.Start = originalDateTime;
					processedTable = null;
					break;
				case DALMethod.GetWebRequestsChartDataPerDay:
				case DALMethod.GetWebRequestsChartDataPerHour:
				case DALMethod.GetSearchChartDataPerDay:
				case DALMethod.GetSearchChartDataPerHour:
				case DALMethod.GetSecurityChartDataPerDay:
					// Get the chart data, convert it and send it back
					IEnumerable<ChartData> chartData;
					if (dalMethod == DALMethod.GetWebRequestsChartDataPerDay || dalMethod == DALMethod.GetWebRequestsChartDataPerHour)
					{
						// Unlike the segmented branch, exact surf-time calculation is never forced
						// here.
						chartData = DataLayer.GetChartData(metric, filter, dalMethod == DALMethod.GetWebRequestsChartDataPerDay ? TimeScaleType.PerDay : TimeScaleType.PerHour, false);
					}
					else if (dalMethod == DALMethod.GetSecurityChartDataPerDay)
					{
						chartData = DataLayer.GetSecurityChartData(filter, dalRequest.ReporterDataFilter.Include.BasicPolicyType.Value, TimeScaleType.PerDay);
					}
					else
					{
						chartData = DataLayer.GetSearchChartData(searchFilter, dalMethod == DALMethod.GetSearchChartDataPerDay ? TimeScaleType.PerDay : TimeScaleType.PerHour);
					}

					IEnumerable<ChartData> filledChartData;
					if (dalMethod == DALMethod.GetWebRequestsChartDataPerDay || dalMethod == DALMethod.GetSecurityChartDataPerDay)
					{
						filledChartData = dataConversionHelper.GetChartDataByDay(chartData, filter.DateRange.Start, filter.DateRange.End);
					}
					else if (dalMethod == DALMethod.GetSearchChartDataPerDay)
					{
						filledChartData = dataConversionHelper.GetChartDataByDay(chartData, searchFilter.DateRange.Start, searchFilter.DateRange.End);
					}
					else if (dalMethod == DALMethod.GetWebRequestsChartDataPerHour)
					{
						filledChartData = dataConversionHelper.GetChartDataByHour(chartData, filter.DateRange.Start, filter.DateRange.End);
					}
					else
					{
						filledChartData = dataConversionHelper.GetChartDataByHour(chartData, searchFilter.DateRange.Start, searchFilter.DateRange.End);
					}

					bool addEmptyRows = metric == Metric.BandwidthDown || metric == Metric.BandwidthUp || metric == Metric.BandwidthBoth;

					resultDataTable.Add(dataConversionHelper.ConvertResultDataTable(filledChartData, dalMethod, reportObject.DataSetName, dalRequest.RequestName, reportConfig.RecordSetLimit,
																					addEmptyRows));
					break;
				default:
					// Execute the rest of the DAL requests. The only one missing is the get web requests per second
					// where the group setting to overwriot the DataFilter ignoring the limit of 3600 seconds (1 hour)
					object result = null;

					if (dalMethod == DALMethod.GetVirusStatistics)
					{
						result = DataLayer.GetVirusStatistics(filter, dalRequest.PageInfo, dalRequest.SortInfo);
						resultDataTable.Add(dataConversionHelper.ConvertResultEntityStatisticsDataTable(result, dalMethod, dalRequest.RequestName,
						                                                                                dalRequest.RequestName, reportConfig.RecordSetLimit,
						                                                                                dalRequest.EntityType,
						                                                                                dalRequest.FormatBandWidthAsString,
						                                                                                dalRequest.FormatSurfTimeAsString, totalConnections,
						                                                                                reportConfig.BandwidthConstraints,
						                                                                                reportConfig.ActionType, invalidSurfTime));
					}
					else if (dalMethod == DALMethod.GetEntitiesStatistics)
					{
						result = DataLayer.GetEntitiesStatistics(dalRequest.EntityType.Value,
																 dalRequest.StatisticInfo.Value, filter, dalRequest.PageInfo,
																 dalRequest.SortInfo);
						resultDataTable.Add(dataConversionHelper.ConvertResultEntityStatisticsDataTable(result, dalMethod, dalRequest.RequestName,
						                                                                                dalRequest.RequestName, reportConfig.RecordSetLimit,
						                                                                                dalRequest.EntityType,
						                                                                                dalRequest.FormatBandWidthAsString,
						                                                                                dalRequest.FormatSurfTimeAsString, totalConnections,
						                                                                                reportConfig.BandwidthConstraints,
						                                                                                reportConfig.ActionType, invalidSurfTime));
					}
					else
					{
						if (dalMethod == DALMethod.GetSearchEntitiesStatistics)
						{
							result = DataLayer.GetSearchEntitiesStatistics(dalRequest.SearchEntityType.Value, searchFilter,
							                                               dalRequest.PageInfo, dalRequest.SearchSort);
						}

						if (dalMethod == DALMethod.CalculatePeakDay)
						{
							result = DataLayer.CalculatePeekDay(metric, filter);
						}

						if (dalMethod == DALMethod.GetSurfTime)
						{
							result = DataLayer.GetSurfTime(EntityType.User, filter, false);
						}
						if (dalMethod == DALMethod.GetCount)
						{
							result = DataLayer.GetCount(dalRequest.EntityType.Value, filter);
						}

						if (dalMethod == DALMethod.GetRank)
						{
							result = DataLayer.GetRank(dalRequest.EntityType.Value,
							                           dalRequest.Metric.Value, filter);
						}

						if (dalMethod == DALMethod.GetHitsCount)
						{
							result = DataLayer.GetHitsCount(filter);
						}
						if (dalMethod == DALMethod.GetSearchHitsCount)
						{
							result = DataLayer.GetSearchHitsCount(searchFilter);
						}
						if (dalMethod == DALMethod.GetSearchRequests)
						{
							result = DataLayer.GetSearchRequests(searchFilter, dalRequest.PageInfo,
							                                     dalRequest.SearchSort);
						}

						if (dalMethod == DALMethod.GetTopVirus)
						{
							VirusData virusData = DataLayer.GetVirusStatistics(filter, dalRequest.PageInfo, dalRequest.SortInfo).FirstOrDefault();
							if (virusData != null)
							{
								result = new TopEntityData
								{
									Entity = new EntityInfo { Id = virusData.ID, Name = virusData.Name },
									HitsCount = (int)virusData.HitsCount,
									UsersCount = virusData.UserCount
								};
							}
							else
							{
								result = new TopEntityData
								{
									Entity = new EntityInfo { Name = BeldaTia.Common.Properties.Resources.ReporterNotAvailable },
									HitsCount = 0,
									UsersCount = 0
								};
							}
						}

						resultDataTable.Add(dataConversionHelper.ConvertResultDataTable(result, dalMethod, dalRequest.RequestName, dalRequest.RequestName, reportConfig.RecordSetLimit,
																						false, invalidSurfTime, dalRequest.SearchEntityType));
					}
					
					break;
			}

			if (resultDataTable.Count == 0)
			{
				// Send back an "empty" data table
				if (dalMethod == DALMethod.GetEntitiesStatistics)
				{
					return dataConversionHelper.ConvertResultEntityStatisticsDataTable(null, dalMethod, dalRequest.RequestName,
																							dalRequest.RequestName, reportConfig.RecordSetLimit, null, false);
				}

				return dataConversionHelper.ConvertResultDataTable(null, dalMethod, reportObject.DataSetName, dalRequest.RequestName, reportConfig.RecordSetLimit);
			}

			// Finish by creating a final datatable
			return reporterHelper.CreateFinalDatatable(resultDataTable, dalMethod, dalRequest.RequestName);
		}

		/// <summary>
		/// Determines and returns the report parameters that have to be filled in the report
		/// </summary>
		/// <param name="reportTemplate"></param>
		/// <param name="reportConfig"></param>
		/// <param name="dateRange"></param>
		/// <param name="groupProblemsOccurred">Flag indicating if a problem occurred during request the groups or group entities</param>
		/// <param name="reportParams"></param>
		private void CalculateReportParameters(Template reportTemplate, ReportData reportConfig, DateRange dateRange, 
				ReporterBasicFilter filter, ref List<ReportParam> reportParams, bool groupProblemsOccurred)
		{
			// Parameters are produced only for names the template lists. Unknown names are looked
			// up as resource strings.
			Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Calculating report parameters ...");
			if (reportTemplate.ReportParameterNames != null && reportTemplate.ReportParameterNames.Count > 0)
			{
				// Get the resource manager
				var resourceManager = new System.Resources.ResourceManager("BeldaTia.Common.Properties.Resources", typeof(Common.Properties.Resources).Assembly);

				// Go through the list of report parameter names and determine their value
				foreach (string reportParamName in reportTemplate.ReportParameterNames)
				{
					// Determine the value
					string paramValue = null;
					switch (reportParamName)
					{
						case "ReporterReportTitle":
							// This is the report title & report type
							paramValue = reportConfig.reportTitle;
							break;
						case "ReporterStartDate":
							// This is the start date of the report
							if(reportConfig.ReporterDataFilter != null && reportConfig.ReporterDataFilter.DateRange != null)
								paramValue = reportConfig.ReporterDataFilter.DateRange.Start.ToString();
							break;
						case "ReporterEndDate":
							// This is the end date of the report
							if (reportConfig.ReporterDataFilter != null && reportConfig.ReporterDataFilter.DateRange != null)
								paramValue = reportConfig.ReporterDataFilter.DateRange.End.ToString();
							break;
						case "ReporterDateRange":
							// This is the date range as string
							paramValue = resourceManager.GetString(reportParamName) + " ";
							if (dateRange != null)
							{
								paramValue += dateRange.Start.ToShortDateString();
								paramValue += " - ";
								paramValue += dateRange.End.ToShortDateString();
							}
							else
							{
								paramValue += resourceManager.GetString("Unknown");
								paramValue += " - ";
								paramValue += resourceManager.GetString("Unknown");
							}
							break;

						case "ReporterSimpleDateRange":
							if (dateRange == null)
							{
								paramValue = string.Format("{0} - {0}", resourceManager.GetString("Unknown"));
							}
							else
							{
								paramValue = string.Format("{0} - {1}", dateRange.Start.ToShortDateString(), dateRange.End.ToShortDateString());
							}
							break;
						case "ReporterGenerationDate":
							// This is the date the report is generated at
							paramValue = DateTime.Now.ToShortDateString();
							break;
						case "ReporterBandwidthConstraints":
							// This is the bandwidth constraint
							if (reportConfig.BandwidthConstraints == BandwidthConstraints.None)
							{
								paramValue = "NoConstraints";
							}
							else if (reportConfig.BandwidthConstraints == BandwidthConstraints.DownloadOnly)
							{
								paramValue = "DownloadOnly";
							}
							else if (reportConfig.BandwidthConstraints == BandwidthConstraints.UploadOnly)
							{
								paramValue = "UploadOnly";
							}
							break;
						case "ReporterActivityLogReportNotAllFiltered":
							// This parameter is used to remove the filter part of the activity log report
							// if there are no filters
							if ((reportConfig.ReporterDataFilter.Include != null && reportConfig.ReporterDataFilter.Include.FileTypeIds != null && reportConfig.ReporterDataFilter.Include.FileTypeIds.Count > 0) ||
								(reportConfig.ReporterDataFilter.Exclude != null && reportConfig.ReporterDataFilter.Exclude.FileTypeIds != null && reportConfig.ReporterDataFilter.Exclude.FileTypeIds.Count > 0))
							{
								paramValue = resourceManager.GetString(reportParamName);
							}
							else
							{
								// "HIDDEN" is a marker value for the template. It is used when
								// neither Include nor Exclude has any file-type ids.
								paramValue = "HIDDEN";
							}
							break;
						case "ReporterGroupProblems":
							// This parameter is used to signal possible problems that occurred during processing the request
							// passed filter. If there are problems (flag: groupProblemsOccurred == true), the subreport should not be ran
							if (groupProblemsOccurred)
							{
								// When group problems occurred the value is the resource text;
								// otherwise it is the literal string "false".
								paramValue = resourceManager.GetString(reportParamName);
							}
							else
							{
								paramValue = "false";
							}
							break;
						case "ReporterDrillDowns":
							// This parameter is used to display filter on homepage
							if (filter != null && filter.DashboardFilter)
							{
								List<string> param = new List<string>();
								if (filter.VirusID > 0)
								{
									param.Add((DataLayer.GetEntityData(EntityType.Virus, (long)filter.VirusID) ?? new EntityInfo()).Name);
								}
								if (filter.PolicyID > 0)
								{
									param.Add((DataLayer.GetEntityData(EntityType.Policy, filter.PolicyID) ?? new EntityInfo()).Name);
								}
								if (filter.PolicyAction != ActionType.Undefined)
								{
									param.Add(BeldaTia.Common.Properties.Resources.ResourceManager.GetString(filter.PolicyAction.ToString()));
								}
								if (filter.PolicyType != null)
								{
									param.Add(BeldaTia.Common.Properties.Resources.ResourceManager.GetString(filter.PolicyType.Value.ToString()));
								}
								if (filter.CategoryID > 0)
								{
									param.Add((DataLayer.GetEntityData(EntityType.Category, filter.CategoryID) ?? new EntityInfo()).Name);
								}
								if (filter.DomainID > 0)
								{
									param.Add((DataLayer.GetEntityData(EntityType.Domain, filter.DomainID) ?? new EntityInfo()).Name);
								}
								if (filter.SiteID > 0)
								{
									param.Add((DataLayer.GetEntityData(EntityType.Site, filter.SiteID) ?? new EntityInfo()).Name);
								}
								if (filter.UserID > 0)
								{
									string entityName = (DataLayer.GetEntityData(EntityType.User, filter.UserID) ?? new EntityInfo()).Name;
									// User names are passed through the anonymizer before they are
									// displayed.
									param.Add(DataAnonymizer.AnonymizeEntity(EntityType.User, entityName));
								}
								if (filter.SearchTermID > 0)
								{
									param.Add((DataLayer.GetSearchEntityData(SearchEntityType.SearchTerms, filter.SearchTermID) ?? new EntityInfo()).Name);
								}
								if (filter.EngineID > 0)
								{
									param.Add((DataLayer.GetSearchEntityData(SearchEntityType.Engines, filter.EngineID) ?? new EntityInfo()).Name);
								}

								paramValue = string.Join(" | ", param);
							}
							else
							{
								paramValue = string.Empty;
							}
							break;
						case "ReporterLanguage":
							// This is the name of the current culture
							paramValue = CultureInfo.CurrentCulture.Name;
							break;
						default:
							// This is a resource parameter from the Resources
							paramValue = resourceManager.GetString(reportParamName);
							break;
					}

					// Set the param if it's not null
					if (paramValue != null)
					{
						ReportParam param = new ReportParam();
						param.Name = reportParamName;
						param.Value = paramValue;
						reportParams.Add(param);
					}
					else
					{
						Log.Trace.TraceEvent(TraceEventType.Error, 0, "Parameter with name \"{0}\" is null!", reportParamName);
					}
				}
			}
		}


		/// <summary>
		/// Find a specific parent data table
		/// </summary>
		/// <param name="reportDataList"></param>
		/// <param name="parentDataSetName"></param>
		/// <returns></returns>
		private DataTable FindParentDataTable(List<ReportDataTables> reportDataList, string parentDataSetName)
		{
			DataTable result = null;
			foreach (ReportDataTables dataTable in reportDataList)
			{
				if (dataTable.DataTableName == parentDataSetName)
				{
					result = dataTable.DataTable;
					break;
				}
			}

			return result;
		}


		/// <summary>
		/// Calculates the new chart dal method according to the report configuration
		/// </summary>
		/// <param name="originalDalMethod"></param>
		/// <param name="reportConfig"></param>
		/// <returns></returns>
		private DALMethod CalculateChartDALMethod(DALMethod originalDalMethod, ReportData reportConfig)
		{
			DALMethod dalMethod = originalDalMethod;

			// Check to see if the chart per hour or per day have to be 
			// displayed - depending on the date range
			if (originalDalMethod == DALMethod.GetWebRequestsChartData)
			{
				// Under one day with Custom or Yesterday means hourly. Otherwise the DateRangeType
				// decides. A type not listed keeps the generic GetWebRequestsChartData method.
				if (reportConfig.ReporterDataFilter.DateRange.End.Subtract(reportConfig.ReporterDataFilter.DateRange.Start) < TimeSpan.FromDays(1) && (reportConfig.ReporterDataFilter.DateRangeType == DateRangeType.Custom || reportConfig.ReporterDataFilter.DateRangeType == DateRangeType.Yesterday))
				{
					dalMethod = DALMethod.GetWebRequestsChartDataPerHour;
				}
				else if (reportConfig.ReporterDataFilter.DateRangeType == DateRangeType.Last3Months || reportConfig.ReporterDataFilter.DateRangeType == DateRangeType.Last6Months || reportConfig.ReporterDataFilter.DateRangeType == DateRangeType.Custom || reportConfig.ReporterDataFilter.DateRangeType == DateRangeType.Yesterday)
				{
					dalMethod = DALMethod.GetWebRequestsChartDataPerDay;
				}
				else if (reportConfig.ReporterDataFilter.DateRangeType == DateRangeType.Last24Hours || reportConfig.ReporterDataFilter.DateRangeType == DateRangeType.LastHour)
				{
					dalMethod = DALMethod.GetWebRequestsChartDataPerHour;
				}
				else if (reportConfig.ReporterDataFilter.DateRangeType == DateRangeType.CustomRange)
				{
					TimeSpan diff = reportConfig.ReporterDataFilter.DateRange.End - reportConfig.ReporterDataFilter.DateRange.Start;
					// A custom range of exactly 24 hours is shown per day for web requests. The
					// search branch below uses ">" and shows the same range per hour.
					if (diff >= new TimeSpan(1, 0, 0, 0))
						dalMethod = DALMethod.GetWebRequestsChartDataPerDay;
					else
						dalMethod = DALMethod.GetWebRequestsChartDataPerHour;
				}
			}
			else if (originalDalMethod == DALMethod.GetSearchChartData)
			{
				if (reportConfig.ReporterDataFilter.DateRange.End.Subtract(reportConfig.ReporterDataFilter.DateRange.Start) < TimeSpan.FromDays(1) && (reportConfig.ReporterDataFilter.DateRangeType == DateRangeType.Custom || reportConfig.ReporterDataFilter.DateRangeType == DateRangeType.Yesterday))
				{
					dalMethod = DALMethod.GetSearchChartDataPerHour;
				}
				else if (reportConfig.ReporterDataFilter.DateRangeType == DateRangeType.Last3Months || reportConfig.ReporterDataFilter.DateRangeType == DateRangeType.Last6Months || reportConfig.ReporterDataFilter.DateRangeType == DateRangeType.Custom || reportConfig.ReporterDataFilter.DateRangeType == DateRangeType.Yesterday)
				{
					dalMethod = DALMethod.GetSearchChartDataPerDay;
				}
				else if (reportConfig.ReporterDataFilter.DateRangeType == DateRangeType.Last24Hours || reportConfig.ReporterDataFilter.DateRangeType == DateRangeType.LastHour)
				{
					dalMethod = DALMethod.GetSearchChartDataPerHour;
				}
				else if (reportConfig.ReporterDataFilter.DateRangeType == DateRangeType.CustomRange)
				{
					TimeSpan diff = reportConfig.ReporterDataFilter.DateRange.End.Subtract(reportConfig.ReporterDataFilter.DateRange.Start);
					if (diff > new TimeSpan(1, 0, 0, 0))
						dalMethod = DALMethod.GetSearchChartDataPerDay;
					else
						dalMethod = DALMethod.GetSearchChartDataPerHour;
				}
			}

			return dalMethod;
		}
		/// <summary>
		/// Determines if the surf time results are invalid for various combinations of groups
		/// </summary>
		/// <param name="filter"></param>
		/// <returns></returns>
		private static bool DetermineInvalidSurfTime(DataFilter filter)
		{
			if (filter != null)
			{
				// Surf time is treated as invalid when more than one category, domain or site is
				// included, or when any of them is excluded.
				if (filter.Include != null && ((filter.Include.CategoryIds != null && filter.Include.CategoryIds.Count > 1) ||
												(filter.Include.DomainIds != null && filter.Include.DomainIds.Count > 1) ||
												(filter.Include.SiteIds != null && filter.Include.SiteIds.Count > 1)))
				{
						return true;
				}
				if (filter.Exclude != null)
				{
					if ((filter.Exclude.CategoryIds != null && filter.Exclude.CategoryIds.Count > 0) ||
						(filter.Exclude.DomainIds != null && filter.Exclude.DomainIds.Count > 0) ||
						(filter.Exclude.SiteIds != null && filter.Exclude.SiteIds.Count > 0))
					{
						return true;
					}
				}

				return false;
			}

			return false;
		}

		/// <summary>
		/// Determines if a specific dal request is a search dal request
		/// </summary>
		/// <param name="dalMethod"></param>
		/// <returns></returns>
		private bool isSearchDALRequest(DALMethod dalMethod)
		{
			// Decides which combined filter a request gets. Methods not listed here use the web
			// DataFilter.
			return (dalMethod == DALMethod.GetSearchChartData || dalMethod == DALMethod.GetSearchChartDataPerDay || dalMethod == DALMethod.GetSearchChartDataPerHour ||
					dalMethod == DALMethod.GetSearchEntitiesStatistics || dalMethod == DALMethod.GetSearchHit || dalMethod == DALMethod.GetSearchHitsCount ||
					dalMethod == DALMethod.GetSearchHitsCount || dalMethod == DALMethod.GetSearchRequests);
		}

		/// <summary>
		/// Removes invalid characters in a file name
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		private string CleanUpFileName(string fileName)
		{
			// Strips every character not allowed in file names. "Q1/Q2: Sales" becomes "Q1Q2
			// Sales".
			return Path.GetInvalidFileNameChars()
					   .Aggregate(fileName, (current, c) => current.Replace(c.ToString(), string.Empty));
		}
	}
}
