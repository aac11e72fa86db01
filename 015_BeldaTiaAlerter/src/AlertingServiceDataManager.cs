/*
 * Saves alerting service data to a protobuf binary file named AlertingServiceData.bin under the
 * application's Data\Alerting folder, and reads it back. Save replaces the whole file with the
 * container it is given. Load reads the file into a temporary container, then appends its
 * alerting, category and content type lists onto the container passed in as state, so entries
 * already there are kept. Both methods trace every exception and swallow it, so callers get no
 * error, only a log entry.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using ProtoBuf;
using BeldaTia.Common;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;

namespace BeldaTia.Alerter
{
    [Export(typeof(IAlertingServiceDataManager))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class AlertingServiceDataManager : IAlertingServiceDataManager
    {
        /// <summary>
        /// Built once in the constructor from the application path, and used by both Load and Save.
        /// </summary>
        private string alertingServiceDataFilePath;

        [ImportingConstructor]
        public AlertingServiceDataManager(IGeneralSettings generalSettings)
        {
            // define alerting data file path 
            alertingServiceDataFilePath = Path.Combine(Path.Combine(generalSettings.GetApplicationInfo().ApplicationPath, "Data\\Alerting"), "AlertingServiceData.bin");
        }

        public void Load(object state)
        {
            using (new ActivityTracerScope(Log.Trace, "Loading alerting service data"))
            {
                try
                {
                    // The lists read from the file are appended to this caller-owned container, so
                    // its earlier contents stay.
                    var dataContainer = state as AlertingServiceData;

                    // define data contaner
                    AlertingServiceData tempDataContainer;

                    using (var stream = new FileStream(alertingServiceDataFilePath, FileMode.Open, FileAccess.Read))
                    {
                        // Reading into a separate container lets Load merge the results instead of
                        // replacing the caller's object.
                        tempDataContainer = ProtoBuf.Serializer.Deserialize<AlertingServiceData>(stream);
                    }

                    // A list the file holds nothing for can come back null, so each list is
                    // checked before AddRange.
                    if (tempDataContainer.AlertingData != null)
                    {
                        dataContainer.AlertingData.AddRange(tempDataContainer.AlertingData);
                    }

                    if (tempDataContainer.CategoriesData != null)
                    {
                        dataContainer.CategoriesData.AddRange(tempDataContainer.CategoriesData);
                    }

                    if (tempDataContainer.ContentTypesData != null)
                    {
                        dataContainer.ContentTypesData.AddRange(tempDataContainer.ContentTypesData);
                    }

                    Log.Trace.TraceInformation("Alerting service data loaded.");
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Loading alerting service data has failed: {0}", ex);
                }
            }
        }

        public void Save(AlertingServiceData alertingServiceData)
        {
            using (new ActivityTracerScope(Log.Trace, "Saving alerting service data"))
            {
                try
                {
                    // FileMode.Create truncates an existing file, so each save writes the full
                    // data set instead of appending to it.
                    using (var stream = new FileStream(alertingServiceDataFilePath, FileMode.Create, FileAccess.Write))
                    {
                        ProtoBuf.Serializer.Serialize(stream, alertingServiceData);
                    }

                    Log.Trace.TraceInformation("Alerting service data saved.");
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Saving alerting service data has failed: {0}", ex);
                }
            }
        }
    }
}
