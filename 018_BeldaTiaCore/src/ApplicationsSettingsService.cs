/*
 * Exposes application records and their categories as a service by passing each call to the
 * imported IApplicationsSettings store. The constructor fills that import through CatalogManager,
 * and every method relies on it having done so. Each method runs inside an ActivityTracerScope,
 * which is disposed on both return and throw. On failure it logs a warning with its inputs and
 * rethrows the same exception, so callers see the store's own error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ServiceModel;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    /// <summary>
    /// One shared instance handles all calls, one at a time, so the methods need no locking of
    /// their own.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single,
      ConcurrencyMode = ConcurrencyMode.Single)] // Single threaded service
    [ErrorBehaviorAttribute(typeof(ErrorHandler))]
    public class ApplicationsSettingsService : IApplicationsSettingsService
    {
        /// <summary>
        /// Set only by ComposeParts in the constructor; no method checks it for null before use.
        /// </summary>
        [Import]
        private IApplicationsSettings ApplicationsSettings { get; set; }

        public ApplicationsSettingsService()
        {
            // If composition fails, the error is logged and rethrown, so the host never gets an
            // instance with an unfilled store.
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to initialize ApplicationsSettingsService {0}", ex);
                // A bare throw keeps the original stack trace intact for the caller.
                throw;
            }
        }

        /// <summary>
        /// Paging values reach the store unchanged and are not range-checked here; for example, a
        /// call with 40 and 20 is forwarded as exactly 40 and 20, and the store decides what
        /// out-of-range values yield.
        /// </summary>
        public IEnumerable<Application> GetAllApplications(int startElement, int numberOfElements)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Get all available applications")))
            {
                try
                {
                    var applicationsList = ApplicationsSettings.GetApplications(startElement, numberOfElements);
                    // If the store returns a deferred sequence, errors raised while it is
                    // enumerated occur after this method returns and are neither caught nor logged
                    // here.
                    return applicationsList;
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to retrieve the complete application list {0}", ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Uses the same paging as GetAllApplications, narrowed by namePrefix. The prefix is also
        /// written into the trace scope name and the failure log, so a failed lookup shows which
        /// prefix was requested.
        /// </summary>
        public IEnumerable<Application> GetApplications(string namePrefix, int startElement, int numberOfElements)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Get all available applications, with prefix: {0}", namePrefix)))
            {
                try
                {
                    var applicationsList = ApplicationsSettings.GetApplications(namePrefix, startElement, numberOfElements);
                    return applicationsList;
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to retrieve the application list with name prefix: {0}, error: {1}", namePrefix, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the store's result as is; whether an unknown id yields null or an exception is
        /// decided by the store.
        /// </summary>
        public Application GetApplicationById(string appId)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Get application based on id: {0}", appId)))
            {
                try
                {
                    var applicationsList = ApplicationsSettings.GetApplicationById(appId);
                    return applicationsList;
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to retrieve the application with id {0}, erorr: {1}", appId, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Works like GetApplicationById but looks the application up by name.
        /// </summary>
        public Application GetApplicationByName(string appName)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Get application based on name: {0}", appName)))
            {
                try
                {
                    var applicationsList = ApplicationsSettings.GetApplicationByName(appName);
                    return applicationsList;
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to retrieve the application with name {0}, erorr: {1}", appName, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Takes no paging arguments, so the size of the result is set by the store alone.
        /// </summary>
        public IEnumerable<Application> GetApplicationsByCategory(string category)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Get applications from category: {0}", category)))
            {
                try
                {
                    var applicationsList = ApplicationsSettings.GetApplicationsByCategory(category);
                    return applicationsList;
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to retrieve applications from category: {0}, error: {1}", category, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Takes no input, so a failure log carries only the exception.
        /// </summary>
        public IEnumerable<string> GetApplicationCategories()
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Get application categories")))
            {
                try
                {
                    var applicationCategoriesList = ApplicationsSettings.GetApplicationsCategories();
                    return applicationCategoriesList;
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to retrieve the application categories, error: {0}", ex);
                    throw;
                }
            }
        }
    }
}
