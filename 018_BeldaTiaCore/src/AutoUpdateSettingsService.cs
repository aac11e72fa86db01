using System;
using System.Diagnostics;
using System.ServiceModel;
using System.ComponentModel.Composition;

using BeldaTia.Common;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Data;

namespace BeldaTia.Core
{
    /// <summary>
    /// AutoUpdateSettingsService has all the methods
    /// to manage the auto update settings. 
    /// It uses the IAutoUpdateSettingsService as its base class
    /// </summary>
    [ErrorBehavior(typeof(ErrorHandler))]
    public class AutoUpdateSettingsService : IAutoUpdateSettingsService
    {
        /// <summary>
        /// Import Auto Update Settings
        /// </summary>
        [Import]
        public IAutoUpdateSettings AutoUpdateSettings { get; set; }

        /// <summary>
        /// Import Filter Communication
        /// </summary>
        [Import]
        public IFilterComm FilterComm { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public AutoUpdateSettingsService()
        {
            try
            {
                // Composition fills AutoUpdateSettings and FilterComm; both are used without null
                // checks below.
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to initialize AutoUpdateSettingsService {0}", ex);

                throw;
            }
        }

        /// <summary>
        /// This method will get the settings of the automatic update
        /// of the AV or the AS engines
        /// </summary>
        /// <param name="engineType">Which setting to update AV or AS</param>
        /// <returns>EngineAutoUpdateSettings data</returns>
        public EngineAutoUpdateSettings GetAutoUpdateSettings(EngineType engineType)
        {
            using (var tracer = new ActivityTracerScope(Log.Trace, "Reading auto update settings"))
            {
                try
                {
                    // engineType selects between the engines' separate settings, and the same
                    // value must be passed again when saving.
                    return AutoUpdateSettings.GetAutoUpdateSettings(engineType);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to read auto update settings {0}", ex);

                    throw;
                }
            }
        }

        /// <summary>
        /// This method will set the settings of the automatic update
        /// of the AV or the AS engines
        /// </summary>
        /// <param name="engineType">Which setting to update AV or AS</param>
        /// <param name="settings">EngineAutoUpdateSettings data to save</param>
        /// <returns>Result of saving the settings</returns>
        public bool SetAutoUpdateSettings(EngineType engineType, EngineAutoUpdateSettings settings)
        {
            using (var tracer = new ActivityTracerScope(Log.Trace, "Saving auto update settings"))
            {
                try
                {
                    // The result is held back until the filter has been told to reload, so a false
                    // result still triggers the reload.
                    bool result = AutoUpdateSettings.SetAutoUpdateSettings(engineType, settings);

                    // Without this reload the filter keeps running on its old configuration until
                    // something else reloads it. If the reload throws, the settings are already
                    // saved but the caller gets the exception, not the result.
                    FilterComm.ReloadGeneralConfiguration();

                    return result;
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to save auto update settings {0}", ex);

                    throw;
                }
            }
        }
    }
}
