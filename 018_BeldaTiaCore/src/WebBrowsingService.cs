/*
 * Lets the UI read and reset the web browsing threshold data held by the filter, either for one
 * policy and user or across all web browsing policies. User names arrive anonymized and are
 * de-anonymized through the data anonymizer before the filter sees them. The data the filter
 * returns is passed back without change. Each failure is logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    /// <summary>
    /// Implementation of web browsing service
    /// </summary>
    [ErrorBehavior(typeof(ErrorHandler))]
    public class WebBrowsingService : IWebBrowsingService
    {
        /// <summary>
        /// IFilterComm Import
        /// </summary>
        [Import]
        public IFilterComm FilterComm { get; set; }

        /// <summary>
        /// Maps names received from the console back to real user names; the read and the single
        /// reset use it.
        /// </summary>
        [Import] 
        public IDataAnonymizer DataAnonymizer { get; set; }
        
        /// <summary>
        /// Supplies the list of policies for ResetAllWebBrowsingData.
        /// </summary>
        [Import]
        public IPolicySettings PolicySetting { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public WebBrowsingService()
        {
            try
            {
                // MEF fills all three imports here; a failure is logged and rethrown, so no
                // instance is created with unset imports.
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception exc)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to initialize WebBrowsingService {0}", exc);
                throw;
            }
        }

        #region IWebBrowsingService members

        /// <summary>
        /// GetWebBrowsingData
        /// </summary>
        /// <param name="policyName"></param>
        /// <returns></returns>
        public IEnumerable<WebBrowsingTresholdData> GetWebBrowsingData(string policyName, string username)
        {
            using (ActivityTracerScope tracerScope = new ActivityTracerScope(Log.Trace, "Read web browsing data"))
            {
                try
                {
                    // The console works with anonymized user names, so the name is mapped back to
                    // the real one before the filter is asked, as for the reset.
                    return FilterComm.GetWebBrowsingPoliciesTresholdData(policyName, DataAnonymizer.DeAnonymizeEntity(EntityType.User, username, true));
                }
                catch (Exception exc)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to read web browsing data {0}", exc);
                    throw;
                }
            }
        }

        /// <summary>
        /// ResetWebBrowsingData
        /// </summary>
        /// <param name="policyName"></param>
        public void ResetWebBrowsingData(string policyName, string username)
        {
            using (ActivityTracerScope tracerScope = new ActivityTracerScope(Log.Trace, "Reset web browsing data"))
            {
                try
                {
                    string deAnonymizeUserName = username;
                    // The same entity type and true argument are used as in GetWebBrowsingData, so
                    // reading and resetting look up a name the same way.
                    deAnonymizeUserName = DataAnonymizer.DeAnonymizeEntity(EntityType.User, username, true);
                    FilterComm.ResetWebBrowsingPoliciesTresholdData(policyName, deAnonymizeUserName);
                }
                catch (Exception exc)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to reset web browsing data {0}", exc);
                    throw;
                }
            }
        }

        /// <summary>
        /// Reset all web browsing data for all policies
        /// </summary>
        public void ResetAllWebBrowsingData()
        {
            using (ActivityTracerScope tracerScope = new ActivityTracerScope(Log.Trace, "Reset all web browsing data"))
            {
                try
                {
                    // Only web browsing policies are reset; other policy types keep their threshold
                    // data.
                    IEnumerable<PolicySettingsInformation> policies = PolicySetting.GetPolicies(PolicySettingType.WebBrowsingControl);

                    // Policies are reset one at a time. An exception from one ends the loop, so
                    // later policies are not reset, and it is logged and rethrown.
                    foreach (PolicySettingsInformation policy in policies)
                    {
                        // String.Empty goes in place of a user name, unlike the single reset,
                        // which passes a de-anonymized one.
                        FilterComm.ResetWebBrowsingPoliciesTresholdData(policy.Name, String.Empty);
                    }
                }
                catch (Exception exc)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to reset all web browsing data {0}", exc);
                    throw;
                }
            }
        }
        #endregion
    }
}
