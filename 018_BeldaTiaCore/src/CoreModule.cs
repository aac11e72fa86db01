using System;
using System.ComponentModel.Composition;
using System.ServiceModel;

using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    /// <summary>
    /// Main service module for the Core service
    /// </summary>
    [Export(typeof(IServiceModule))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class CoreModule : IServiceModule
    {
        #region Private Members
        /// <summary>
        /// Created and opened in Start, closed in Stop. It is null before Start, and again after a
        /// failed Start or Stop.
        /// </summary>
        private UIServicesHost service;
        #endregion

        #region Imports
        /// <summary>
        /// General settings of the system
        /// </summary>
        [Import]
        public IGeneralSettings GeneralSettings { get; set; }
        #endregion

        #region IServiceModule Members
        /// <summary>
        /// Instructs the service module to start working.
        /// </summary>
        public void Start()
        {
            using (new ActivityTracerScope(Log.Trace, "Start core service module"))
            {
                try
                {
                    // Create and start the host
                    service = new UIServicesHost();
                    // The host is opened before the language is touched, so if opening throws, the
                    // language step never runs.
                    service.Open();

                    // Read and set the supported language to ensure the file exists
                    SupportedLanguages language = GeneralSettings.GetUserPagesLanguage();
                    GeneralSettings.SetUserPagesLanguage(language);
                }
                catch (Exception e)
                {
                    // Log any exceptions and re-throw
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to start the core service module {0}", e);
                    // Cleared so that a later Stop skips Close on a host that failed to start.
                    if (service != null)
                    {
                        service.Close();
                    }
                    service = null;
                    throw;
                }
            }
        }

        /// <summary>
        /// Instructs the service module to stop. Once this method is called, your service module should clean up all its resources and terminate itself.
        /// </summary>
        public void Stop()
        {
            using (new ActivityTracerScope(Log.Trace, "Stop core service module"))
            {
                try
                {
                    // Close the service host
                    if (service != null)
                    {
                        // Stop called before a successful Start finds no host and does nothing.
                        service.Close();
                    }
                }
                catch (Exception e)
                {
                    // Log any exceptions and re-throw
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to stop core service module {0}", e);
                    service = null;
                    throw;
                }
            }
        }
        #endregion
    }
}
