/*
 * Exposes anonymization lookups and a data-retention trigger, passing each call to the imported
 * IDataAnonymizer or IDataLayer. The constructor fills both imports by composition. Every method
 * logs a failure as a warning and rethrows it, but none opens an ActivityTracerScope.
 */
using System;
using System.ComponentModel.Composition;
using System.ServiceModel;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    /// <summary>
    /// One instance may run several calls at once here, so DataAnonymizer and Datalayer are used
    /// concurrently and must tolerate that.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single,
       ConcurrencyMode = ConcurrencyMode.Multiple)] // Multi-Threaded service
    [ErrorBehaviorAttribute(typeof(ErrorHandler))]
    public class IntegrationTestsSupportService : IIntegrationTestsSupportService
    {
        [Import]
        public IDataAnonymizer DataAnonymizer { get; set; }

        [Import]
        private IDataLayer Datalayer { get; set; }

        public IntegrationTestsSupportService()
        {
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to initialize IntegrationTestsSupportService {0}", ex);
                throw;
            }
        }

        /// <summary>
        /// setNameIfNotFound is forwarded as is; its default of true applies only to direct C#
        /// callers that leave the argument out.
        /// </summary>
        public string DeAnonymizeEntity(EntityType type, string name, bool setNameIfNotFound = true)
        {
            try
            {
                var entity = this.DataAnonymizer.DeAnonymizeEntity(type, name, setNameIfNotFound);

                return entity;
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to deanonymize entity {0}", ex);
                throw;
            }
        }

        /// <summary>
        /// The anonymizer's result is returned unchanged, with no caching in this class.
        /// </summary>
        public string AnonymizeEntity(EntityType type, string name)
        {
            try
            {
                var entity = this.DataAnonymizer.AnonymizeEntity(type, name);

                return entity;
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to anonymize entity {0}", ex);
                throw;
            }
        }
        
        /// <summary>
        /// Works like AnonymizeEntity but is keyed by a SearchEntityType.
        /// </summary>
        public string AnonymizeSearchEntity(SearchEntityType type, string name)
        {
            try
            {
                var entity = this.DataAnonymizer.AnonymizeSearchEntity(type, name);

                return entity;
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to anonymize search entity {0}", ex);
                throw;
            }
        }

        /// <summary>
        /// Both day counts go to the data layer unchecked, and the failure log records neither
        /// value.
        /// </summary>
        public void TriggerDataRetention(int daysToKeep, int detailedDaysToKeep)
        {
            try
            {
                this.Datalayer.TriggerDataRetention(daysToKeep, detailedDaysToKeep);
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to trigger do maintenance for database {0}", ex);
                throw;
            }
        }
    }
}
