/*
 * Serves the logging options by passing reads and updates to the imported ILoggingSettings part,
 * which MEF composition fills in the constructor. Each call runs inside an ActivityTracerScope,
 * logs failures as warnings and rethrows them unchanged.
 */
using System;
using BeldaTia.Common;
using System.ServiceModel;
using BeldaTia.Common.Data;
using System.Diagnostics;
using BeldaTia.Common.Interfaces;
using System.ComponentModel.Composition;

namespace BeldaTia.Core
{
    [ErrorBehavior(typeof(ErrorHandler))]
    public class LoggingSettingsService:ILoggingSettingsService
    {
        #region Import members
        [Import]
        public ILoggingSettings LoggingSettings { get; set; }
        #endregion

        /// <summary>
        /// A composition failure is logged and rethrown, so LoggingSettings is never left null on a
        /// returned instance.
        /// </summary>
        public LoggingSettingsService()
        {
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception err)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to initialize LoggingSettingsService {0}", err);
                throw;
            }
        }

        #region ILoggingSettingsService Members

        /// <summary>
        /// Returns the store's options object as is.
        /// </summary>
        public LoggingOptions GetLoggingSettings()
        {
            using (new ActivityTracerScope(Log.Trace, "Reading logging settings"))
            {
                try
                {
                    return LoggingSettings.GetLoggingSettings();
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read logging settings", err);
                    throw;
                }
            }
        }

        /// <summary>
        /// No return value; a failed update shows up to the caller only as the rethrown exception.
        /// </summary>
        public void UpdateLoggingSettings(LoggingOptions settings)
        {
            using (new ActivityTracerScope(Log.Trace, "Updating logging settings"))
            {
                try
                {
                    LoggingSettings.UpdateLoggingSettings(settings);
                }
                catch (Exception err)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to update logging settings {0}", err);
                    throw;
                }
            }
        }

        #endregion
    }
}
