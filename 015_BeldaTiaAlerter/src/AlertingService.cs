/*
 * Keeps running per-user traffic statistics over hourly, daily and weekly windows and passes each
 * updated window to the settings manager's threshold check. Incoming request messages are
 * converted to RequestData and queued on a background worker. Under a lock, the worker applies
 * each request once for its user and once for the AllUsers aggregate. Totals live in three
 * dictionaries of structs: whole-window statistics keyed by username, and per-category and
 * per-content-type figures keyed in GetIdFromData's username_type_name form. Because the values
 * are structs, every change is made on a copy and written back. The dictionaries are loaded
 * through the data manager when the service is built and saved on the first Stop, after which new
 * messages are ignored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Alerter
{
    [Export(typeof(IMessageProcessor))]
    [Export(typeof(IServiceModule))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class AlertingService : IServiceModule, IMessageProcessor
    {
        #region private members

        /// <summary>
        /// Activity id given to the tracer scope for every processed message, so those traces share
        /// one id.
        /// </summary>
        private static readonly Guid activityId = new Guid("{10B36008-B38F-47F5-969A-167E5BD4C496}");
        /// <summary>
        /// Pseudo-username whose statistics sum every user's requests; internal, so other types in
        /// this assembly can refer to it.
        /// </summary>
        internal const String AllUsers = "<AllUsers>";

        private IAlertingServiceDataManager serviceDataManager;
        /// <summary>
        /// Set on the first Stop. Once true, ProcessMessage queues nothing more and later Stop
        /// calls do not save again. Nothing clears it, so a later Start does not resume counting.
        /// </summary>
        private Boolean stopProcessingData;
        /// <summary>
        /// Whole-window statistics per username, including the AllUsers entry.
        /// </summary>
        private IDictionary<String, AlertData> alertingServiceData = new Dictionary<String, AlertData>();
        /// <summary>
        /// Per-category figures keyed by GetIdFromData(username, window type, category name): one
        /// entry per user, window and category.
        /// </summary>
        private IDictionary<String, CategoryData> categoriesData = new Dictionary<String, CategoryData>();
        /// <summary>
        /// Per-content-type figures, keyed the same way with the content type as the last part.
        /// </summary>
        private IDictionary<String, ContentTypeData> contentTypesData = new Dictionary<String, ContentTypeData>();

        private AlertingServiceSettingsManager settingsManager = new AlertingServiceSettingsManager();

        private QueuedBackgroundWorker queuedBackgroundWorker = new QueuedBackgroundWorker();

        /// <summary>
        /// Guards the two updates made per request in ProcessMessage.
        /// </summary>
        private Object lockObject = new Object();
        #endregion

        #region Constructor

        [ImportingConstructor]
        public AlertingService(IAlertingServiceDataManager serviceDataManager)
        {
            this.serviceDataManager = serviceDataManager;
            // Load receives the service's own dictionary instances wrapped in AlertingServiceData,
            // so loaded data must go into these instances for the service to see it.
            queuedBackgroundWorker.QueueWorkItem(serviceDataManager.Load, 
                new AlertingServiceData { AlertingData = alertingServiceData, CategoriesData = categoriesData, ContentTypesData = contentTypesData });
            // Queued after Load, to reset loaded windows whose end time has already passed.
            queuedBackgroundWorker.QueueWorkItem(ResetAllStatisticData, null);
        }

        #endregion

        #region IServiceModule implementation

        public void Start()
        {
            using (new ActivityTracerScope(Log.Trace, "Starting alerting service"))
            {
                queuedBackgroundWorker.Start();
            }
        }

        public void Stop()
        {
            using (new ActivityTracerScope(Log.Trace, "Stopping alerting service"))
            {
                queuedBackgroundWorker.Stop(true);
                if (!stopProcessingData)
                {
                    stopProcessingData = true;
                    Log.Trace.TraceInformation("Alerting service worker stopped.");
                    // Saves the same dictionary instances that were given to Load;
                    // stopProcessingData makes this happen once.
                    serviceDataManager.Save(new AlertingServiceData { AlertingData = alertingServiceData, CategoriesData = categoriesData, ContentTypesData = contentTypesData });
                }
            }
        }

        #endregion
        
        #region IMessageProcessor implementation

        public void ProcessMessage(RequestMessage message)
        {
            if (!stopProcessingData)
            {
                // Conversion runs on the caller's thread; only the counting is deferred to the
                // worker.
                queuedBackgroundWorker.QueueWorkItem(ProcessMessage, ConvertRequestLogData(message));
            }
        }
        #endregion
        
        #region private methods

        private void ProcessMessage (Object state)
        {
            using (new ActivityTracerScope(Log.Trace, "Alerting service processing log data", activityId))
            {
                try
                {
                    // A state that is not a RequestData is ignored.
                    RequestData data = state as RequestData;
                    if (data != null)
                    {
                        lock (lockObject)
                        { 
                            ProcessRequestData(data);
                            //Update statistics for all users
                            data.Username = AllUsers;
                            // Reuses the same object, so afterwards data.Username is AllUsers;
                            // every request is counted once for its user and once in the
                            // aggregate.
                            ProcessRequestData(data);
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Failures, for example a null Category making the split in GetCategoryData
                    // throw, are logged and the request is dropped without stopping the worker.
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "ProcessLogData thrown an exception: {0}", exception);
                }
            }
        }

        private void ProcessRequestData(RequestData data)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Received request data: {0}", data);
            // Returns a copy of the stored struct, first creating default windows for a user not
            // seen before.
            AlertData alertingData = GetAlertingData(data.Username);
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Processing request data: {0}", alertingData);
            // The three windows are updated by ref on fields of the local copy. SetAlertingData
            // then stores that copy; without it, every change made here would be lost.
            ProcessLogData(data, ref alertingData.AlertStatisticsHourly);
            ProcessLogData(data, ref alertingData.AlertStatisticsDaily);
            ProcessLogData(data, ref alertingData.AlertStatisticsWeekly);
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Processed request data: {0}", alertingData);
            SetAlertingData(data.Username, alertingData);
        }

        /// <summary>
        /// Updates one window for one request: resets the window and that user's category and
        /// content-type entries if it has expired, adds the request, writes the entries back, then
        /// runs the threshold check.
        /// </summary>
        private void ProcessLogData(RequestData data, ref AlertStatisticData statisticData)
        {
            // Each window expires on its own. For example, at 15:00 the hourly window 14:00–15:00
            // resets while the daily window keeps counting.
            if (statisticData.TimeInterval.EndTime <= DateTime.Now)
            {
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Statistic data has to be reset: {0}", statisticData.TimeInterval);
                ResetStatisticData(ref statisticData, data.Username);
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Statistic data was reset: {0}", statisticData);
            }

            // Returns one entry per comma-separated category, so a request in two categories adds
            // its bytes to both.
            List<CategoryData> categoryData = GetCategoryData(data.Username, data.Category, statisticData.TimeInterval.Type);
            ContentTypeData contentTypeData = GetContentTypeData(data.Username, data.ContentType, statisticData.TimeInterval.Type);

            ProcessStatisticData(data, ref statisticData);

            ProcessCategoryData(categoryData, data);

            ProcessContentTypeData(ref contentTypeData, data);

            // These entries are struct copies, so changes are lost unless written back to the
            // dictionaries; they are written back first, so the threshold check sees this request.
            SetCategoryData(data.Username, statisticData.TimeInterval.Type, categoryData);
            SetContentTypeData(data.Username, data.ContentType, statisticData.TimeInterval.Type, contentTypeData);

            // statisticData goes by ref, so any change the check makes lands in the AlertData copy
            // that ProcessRequestData writes back.
            settingsManager.CheckTreshold(data.Username, data.ComputerIP, categoriesData, contentTypesData, ref statisticData);
        }

        private static void ProcessStatisticData(RequestData data, ref AlertStatisticData statisticData)
        {
            // Bytes are added for every request, blocked or not.
            statisticData.Bandwidth.BytesIn += data.Bandwidth.BytesIn;
            statisticData.Bandwidth.BytesOut += data.Bandwidth.BytesOut;

            // At most one policy counter rises per request; a null PolicyType or any other type
            // raises none.
            if (data.IsBlock && data.PolicyType == BasicPolicyType.GaldeRel)
            {
                statisticData.GaldeRelBlockCount++;
            }
            else if (data.IsBlock && data.PolicyType == BasicPolicyType.Phishing)
            {
                statisticData.AntiPhBlockCount++;
            }
            else if (data.IsBlock && data.PolicyType == BasicPolicyType.Antivirus)
            {
                statisticData.AntivirusBlockCount++;
            }

            // Counted apart from the policy counters, so a blocked WarnProceed request under the
            // Phishing policy raises two counters.
            if (data.IsBlock && data.ActionType == BlockActionType.WarnProceed)
            {
                statisticData.WarnedAndProceededCount++;
            }
        }
        private void ProcessCategoryData(List<CategoryData> categoryData, RequestData data)
        {
            // Reading by index and assigning back is needed because List<CategoryData>[i] returns
            // a copy; a foreach would change nothing in the list.
            for (int i = 0; i < categoryData.Count; i++)
            {
                CategoryData categoryDataItem = categoryData[i];
                ProcessCategoryData(ref categoryDataItem, data);
                categoryData[i] = categoryDataItem;
            }
        }
        private void ProcessCategoryData(ref CategoryData categoryData, RequestData data)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Processing category data: {0}", categoryData);
            categoryData.Bandwidth.BytesIn += data.Bandwidth.BytesIn;
            categoryData.Bandwidth.BytesOut += data.Bandwidth.BytesOut;
            if (data.IsBlock)
            {
                categoryData.BlockedCount++;
            }
            if (data.IsBlock && data.ActionType == BlockActionType.WarnProceed)
            {
                categoryData.WarnedAndProceededCount++;
            }
            // Only unblocked requests whose content type is html or text/html, in any case, count
            // as accesses. For example, text/html counts and image/png does not.
            if (!data.IsBlock && 
                    (String.Compare(data.ContentType, "html", true) == 0 || 
                    String.Compare(data.ContentType, "text/html", true) == 0))
            {
                categoryData.AccessedCount++;
            }
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Category data processed: {0}", categoryData);
        }
        private void ProcessContentTypeData(ref ContentTypeData contentTypeData, RequestData data)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Processing content type data: {0}", contentTypeData);
            contentTypeData.Bandwidth.BytesIn += data.Bandwidth.BytesIn;
            contentTypeData.Bandwidth.BytesOut += data.Bandwidth.BytesOut;
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Content type data processed: {0}", contentTypeData);
        }

        /// <summary>
        /// Resets every stored window whose end time has passed, together with its category and
        /// content-type entries. It takes the worker's Object state parameter and ignores it.
        /// </summary>
        public void ResetAllStatisticData(Object state)
        {
            // Keys are copied first because assigning alertingServiceData[key] during enumeration
            // would invalidate the enumerator.
            foreach (String key in alertingServiceData.Keys.ToList())
            {
                AlertData alertStatisticsData = alertingServiceData[key];
                if (alertStatisticsData.AlertStatisticsHourly.TimeInterval.EndTime <= DateTime.Now)
                {
                    ResetAllAlertStatisticsData(key, ref alertStatisticsData.AlertStatisticsHourly);
                }
                if (alertStatisticsData.AlertStatisticsDaily.TimeInterval.EndTime <= DateTime.Now)
                {
                    ResetAllAlertStatisticsData(key, ref alertStatisticsData.AlertStatisticsDaily);
                }
                if (alertStatisticsData.AlertStatisticsWeekly.TimeInterval.EndTime <= DateTime.Now)
                {
                    ResetAllAlertStatisticsData(key, ref alertStatisticsData.AlertStatisticsWeekly);
                }

                // Writes the modified struct copy back.
                alertingServiceData[key] = alertStatisticsData;
            }
        }

        private void ResetAllAlertStatisticsData(String username, ref AlertStatisticData statisticsData)
        {
            ResetAlertStatisticsData(ref statisticsData);

            ResetAllCategoriesData(username, statisticsData.TimeInterval.Type);
            ResetAllContentTypeData(username, statisticsData.TimeInterval.Type);
        }

        private void ResetAllCategoriesData(String username, TimeIntervalType type)
        {
            // An empty last part gives the prefix username_type_, which starts every category key
            // of that user and window.
            String id = GetIdFromData(username, type, "");
            // Keys are compared lower-cased and collected into a list before the loop, because the
            // loop assigns into the same dictionary.
            List<String> keysForReset =
                categoriesData.Keys.Where(item => item.ToLower().StartsWith(id.ToLower())).ToList();
            foreach (String key in keysForReset)
            {
                CategoryData categoryData = categoriesData[key];
                ResetCategoryData(ref categoryData);
                categoriesData[key] = categoryData;
            }
        }
        private void ResetAllContentTypeData(String username, TimeIntervalType type)
        {
            // Same prefix rule as for categories, applied to content-type keys.
            String id = GetIdFromData(username, type, "");
            List<String> keysForReset =
                contentTypesData.Keys.Where(item => item.ToLower().StartsWith(id.ToLower())).ToList();
            foreach (String key in keysForReset)
            {
                ContentTypeData contentTypeData = contentTypesData[key];
                ResetContentTypeData(ref contentTypeData);
                contentTypesData[key] = contentTypeData;
            }
        }

        private void ResetStatisticData(ref AlertStatisticData statisticData, String username)
        {
            ResetAlertStatisticsData(ref statisticData);

            ResetAllCategoriesData(username, statisticData.TimeInterval.Type);
            ResetAllContentTypeData(username, statisticData.TimeInterval.Type);
        }

        private static void ResetAlertStatisticsData (ref AlertStatisticData statisticData)
        {
	        statisticData.AntiPhBlockCount = 0;
	        statisticData.Bandwidth.BytesIn = 0;
	        statisticData.Bandwidth.BytesOut = 0;
	        statisticData.GaldeRelBlockCount = 0;
	        statisticData.AntivirusBlockCount = 0;
	        statisticData.WarnedAndProceededCount = 0;
	        // The new interval is built from the current time, not from the old end time, so a
	        // window idle for hours restarts at the present hour, day or week.
	        statisticData.TimeInterval = CreateDefaultTimeInterval(statisticData.TimeInterval.Type);
	        statisticData.AlertsSent = "";
        }
        private static void ResetCategoryData(ref CategoryData categoryData)
        {
	        categoryData.Bandwidth.BytesIn = 0;
	        categoryData.Bandwidth.BytesOut = 0;
	        categoryData.BlockedCount = 0;
	        categoryData.WarnedAndProceededCount = 0;
	        categoryData.AccessedCount = 0;
        }
        private static void ResetContentTypeData(ref ContentTypeData contentTypeData)
        {
	        contentTypeData.Bandwidth.BytesIn = 0;
	        contentTypeData.Bandwidth.BytesOut = 0;
        }

        private static String GetContentType(string realFileType, String mimeType)
        {
            // mimeType must not be null, and it is used when realFileType is blank, "unknown" or
            // "unknown attachment" in any case. For example, ("PDF ", "application/pdf") gives
            // "PDF", and ("Unknown", " text/html ") gives "text/html".
            String contentType = mimeType.Trim();
            if (!String.IsNullOrWhiteSpace(realFileType) &&
                String.Compare(realFileType, "unknown", true) != 0 &&
                String.Compare(realFileType, "unknown attachment", true) != 0)
            {
                contentType = realFileType.Trim();
            }
            return contentType;
        }

        private static RequestData ConvertRequestLogData(RequestMessage data)
        {
            // IsBlock is true only for MessageType.Block, and a missing Policy becomes
            // BasicPolicyType.Default.
            return new RequestData {
                Username = data.Username,
                ComputerIP = data.ComputerIP,
                ContentType = GetContentType(data.RealType, data.MIMEType),
                Category = data.Category,
                Bandwidth = new BandwidthData {
                    BytesIn = data.BytesIn,
                    BytesOut = data.BytesOut
                },
                IsBlock = data.Type == MessageType.Block,
                ActionType = data.ActionType,
                PolicyType = data.Policy != null ? data.Policy.BasicPolicyType : BasicPolicyType.Default
            };
        }

        private AlertData CreateDefaultAlertData(String username)
        {
            return new AlertData {
                Username = username,
                AlertStatisticsHourly = CreateDefaultAlertingStatistic(TimeIntervalType.Hourly),
                AlertStatisticsDaily = CreateDefaultAlertingStatistic(TimeIntervalType.Daily),
                AlertStatisticsWeekly = CreateDefaultAlertingStatistic(TimeIntervalType.Weekly)
            };

        }

        private AlertStatisticData CreateDefaultAlertingStatistic(TimeIntervalType timeIntervalType)
        {
            return new AlertStatisticData {
                AntiPhBlockCount = 0,
                Bandwidth = new BandwidthData {
                    BytesIn = 0,
                    BytesOut = 0
                },
                GaldeRelBlockCount = 0,
                AntivirusBlockCount = 0,
                WarnedAndProceededCount = 0,
                TimeInterval = CreateDefaultTimeInterval(timeIntervalType),
                AlertsSent = ""
            };
        }

        private static TimeInterval CreateDefaultTimeInterval(TimeIntervalType timeIntervalType)
        {
            TimeInterval timeInterval = new TimeInterval();
            timeInterval.Type = timeIntervalType;
            switch (timeInterval.Type)
            {
                case TimeIntervalType.Hourly:
                    DateTime today = DateTime.Today;
                    // Truncates to the current hour: at 14:37 the window runs from 14:00 to 15:00.
                    timeInterval.StartTime = new DateTime(today.Year, DateTime.Today.Month, DateTime.Today.Day, DateTime.Now.Hour, 0, 0);
                    timeInterval.EndTime = timeInterval.StartTime.AddHours(1);
                    break;
                case TimeIntervalType.Daily:
                    // From midnight today to midnight tomorrow.
                    timeInterval.StartTime = DateTime.Today;
                    timeInterval.EndTime = timeInterval.StartTime.AddDays(1);
                    break;
                case TimeIntervalType.Weekly:
                    // Starts on the date given by the StartOfWeek extension and spans one week.
                    timeInterval.StartTime = DateTime.Today.StartOfWeek();
                    timeInterval.EndTime = timeInterval.StartTime.AddWeeks(1);
                    break;
            }
            // A type not listed above leaves StartTime and EndTime at default(DateTime), so
            // EndTime <= DateTime.Now always holds for it.
            return timeInterval;
        }
        private static CategoryData CreateDefaultCategoryData(String category)
        {
            return new CategoryData {
                Name = category,
                Bandwidth = new BandwidthData { 
                    BytesIn = 0, 
                    BytesOut = 0 
                }, 
                BlockedCount = 0,
                WarnedAndProceededCount = 0,
                AccessedCount = 0
            };
        }

        private static ContentTypeData CreateDefaultContentTypeData(String contentType)
        {
            return new ContentTypeData {
                Name = contentType, 
                Bandwidth = new BandwidthData { 
                    BytesIn = 0, 
                    BytesOut = 0 
                }
            };
        }

        private void SetAlertingData(String Username, AlertData alertData)
        {
            alertingServiceData[Username] = alertData;
        }
        private AlertData GetAlertingData(String username)
        {
            if (!alertingServiceData.ContainsKey(username))
            {
                alertingServiceData.Add(username, CreateDefaultAlertData(username));
            }
            return alertingServiceData[username];
        }

        private void SetCategoryData(String username, TimeIntervalType type, List<CategoryData> categoryData)
        {
            foreach (CategoryData data in categoryData)
            {
                categoriesData[GetIdFromData(username, type, data.Name)] = data;
            }
        }
        private List<CategoryData> GetCategoryData(String username, String category, TimeIntervalType type)
        {
	        List<CategoryData> data = new List<CategoryData>();
	        // Parts are not trimmed: "News, Sports" yields keys for "News" and " Sports". An empty
	        // string yields one entry with an empty name.
	        String[] categories = category.Split(new char[]{','});
	        foreach (String item in categories)
	        {
                String categoryTypeData = GetIdFromData(username, type, item);
                if (!categoriesData.ContainsKey(categoryTypeData))
                {
                    // A missing entry is created and stored at once, before any counting, so a new
                    // category appears zeroed even if later processing throws.
                    categoriesData.Add(categoryTypeData, CreateDefaultCategoryData(item));
		        }
		        data.Add(categoriesData[categoryTypeData]);
	        }
	        return data;
        }
        private void SetContentTypeData(String username, String contentType, TimeIntervalType type, ContentTypeData contentTypeData)
        {
            contentTypesData[GetIdFromData(username, type, contentType)] = contentTypeData;
        }
        private ContentTypeData GetContentTypeData(String username, String contentType, TimeIntervalType type)
        {
            String typedData = GetIdFromData(username, type, contentType);
            if (!contentTypesData.ContainsKey(typedData))
            {
                // A missing entry is created and stored at once, in the same way as categories.
                contentTypesData.Add(typedData, CreateDefaultContentTypeData(contentType));
            }
            return contentTypesData[typedData];
        }
        internal static String GetIdFromData(String username, TimeIntervalType type, String data)
        {
            // For example, username "user1", a type whose int value is 1 and category "News" give
            // "user1_1_News". The reset methods depend on this layout by matching the "user1_1_"
            // prefix.
            return String.Format("{0}_{1}_{2}", username, (int)type, data);
        }

        #endregion

    }
}
