/*
 * Exposes export and import of the application's settings as a service, handing both operations to
 * the imported settings importer. An import is followed by two reload requests to the filter, so
 * the running filter picks up the imported general and policy configuration. Each failure is
 * logged with its full exception and rethrown unchanged.
 */
using System;
using System.ComponentModel.Composition;

using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    [ErrorBehavior(typeof(ErrorHandler))]
    public class SettingsImporterService : ISettingsImporterService
    {
        [Import]
        public ISettingsImporter SettingsImporter { get; set; }

        [Import]
        public IFilterComm FilterComm { get; set; }


        /// <summary>
        /// MEF composition fills both imports here. A composition failure is logged and rethrown,
        /// so no instance is created with unset imports.
        /// </summary>
        public SettingsImporterService()
        {
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception exc)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to initialize SettingsImporterService {0}", exc);
                throw;
            }

        }
        /// <summary>
        /// Export the current settings 
        /// </summary>
        /// <returns></returns>
        public byte[] ExportSettings()
        {
            using (ActivityTracerScope act = new ActivityTracerScope(Log.Trace, "Getting current settings"))
            {
                try
                {
                    // The byte array comes straight from the importer, with no change here.
                    return SettingsImporter.ExportSettings();
                }
                catch (Exception exc)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to get current settings {0}", exc);
                    throw;
                }
            }
        }


        /// <summary>
        /// Set the current settings 
        /// </summary>        
        public void ImportSettings(byte[] settings, SettingsImporterOptions options)
        {
            using (ActivityTracerScope act = new ActivityTracerScope(Log.Trace, "Setting current settings"))
            {
                try
                {
                    // The reloads run only after the import returns without an exception. If the
                    // import throws, neither reload is requested and the filter keeps its previous
                    // configuration. General configuration is reloaded before policies.
                    SettingsImporter.ImportSettings(settings, options);
                    FilterComm.ReloadGeneralConfiguration();
                    FilterComm.ReloadPoliciesConfiguration();
                }
                catch (Exception exc)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to set current settings {0}", exc);
                    throw;
                }
            }
        }

    }
}
