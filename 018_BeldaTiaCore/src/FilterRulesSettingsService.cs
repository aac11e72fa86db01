/*
 * Exposes filter rules through a single-instance service that forwards each call to one imported
 * IFilterRulesSettings store. It lists visible rules, rule info, summaries and website content
 * categories. It reads, adds, updates, deletes and reorders rules, and adds temporary rules. It
 * also manages the license-excepted source filter and rule, and updates the policies timestamp.
 * Every operation wraps its store call in a trace scope and logs a warning before rethrowing,
 * except that an out-of-date reorder is turned into a typed fault for clients without being
 * logged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.ServiceModel;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using SourceFilter = BeldaTia.Common.Data.SourceFilter;

namespace BeldaTia.Core
{
    /// <summary>
    /// One instance runs one call at a time, so a reorder cannot run concurrently with an add or
    /// delete made through this service.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    [ErrorBehavior(typeof(ErrorHandler))]
    public class FilterRulesSettingsService : IFilterRulesSettingsService
    {
        #region Imports

        /// <summary>
        /// The only import; ComposeParts sets it in the constructor and every operation uses it.
        /// </summary>
        [Import]
        public IFilterRulesSettings FilterRulesSettings
        {
            get;
            set;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// A composition failure is logged and rethrown, so the service cannot be constructed
        /// without the store.
        /// </summary>
        public FilterRulesSettingsService()
        {
            try
            {

                CatalogManager.Instance.ComposeParts(this);
            }
            catch (System.Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to initialize FilterRulesSettingsService {0}", ex);
                throw;
            }
        }

        #endregion Constructors

        public IEnumerable<Rule> GetRules()
        {
            using (new ActivityTracerScope(Log.Trace, "Get filter rule"))
            {
                try
                {
                    // Returns whatever the store's GetVisibleRules yields, with no further
                    // filtering here.
                    return FilterRulesSettings.GetVisibleRules();
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to retrieve filter rules {0}", ex);
                    throw;
                }
            }
        }

        public Rule GetRuleById(Guid id)
        {
            // The id is formatted into the scope message, and the store's result for that id is
            // returned unchanged.
            using (new ActivityTracerScope(Log.Trace, String.Format("Get filter rule by id {0}", id.ToString())))
            {
                try
                {
                    return FilterRulesSettings.GetRuleById(id);
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to retrieve filter rule by id {0}, error: {1}", id, ex);
                    throw;
                }
            }
        }

        public bool DeleteRule(Guid id)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Delete filter rule by id {0}", id.ToString())))
            {
                try
                {
                    // Returns the store's bool result as is.
                    return FilterRulesSettings.DeleteRule(id);
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to Delete filter rule by id {0}, error: {1}", id, ex);
                    throw;
                }
            }
        }

        public void AddOrUpdateRule(Rule rule)
        {
            // rule.RuleInfo.Name is read while building the scope, before the try. A null rule or
            // RuleInfo therefore throws NullReferenceException without the warning from this
            // method's catch.
            using (new ActivityTracerScope(Log.Trace, String.Format("Adding/Update filter rule named {0}", rule.RuleInfo.Name)))
            {
                try
                {
                    FilterRulesSettings.AddOrUpdateRule(rule);
                }
                catch (System.Exception ex)
                {
                    // The name is read again here for the message, after the scope line above has
                    // already read it successfully.
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to add/update filter rule named {0}, error: {1}", rule.RuleInfo.Name, ex);
                    throw;
                }
            }
        }

        public void AddTemporaryRule(Rule rule)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Adding temporary rule named {0}", rule.RuleInfo.Name)))
            {
                try
                {
                    // Temporary rules go through a separate store call from AddOrUpdateRule; the
                    // same null-rule caveat applies to the scope message above.
                    FilterRulesSettings.AddTemporaryRule(rule);
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to add temporary rule named {0}, error: {1}", rule.RuleInfo.Name, ex);
                    throw;
                }
            }
        }
        public IEnumerable<ExtendedRuleInfo> GetRulesInfo()
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("get filter rules info")))
            {
                try
                {
                    // Extended rule info comes from the store's own query and is passed through
                    // unchanged.
                    return FilterRulesSettings.GetRulesInfo();
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to get filter rules info, error: {0}", ex);
                    throw;
                }
            }
        }

        public IEnumerable<FilterRuleSummary> GetRulesSummary()
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Get filter rules summary info")))
            {
                try
                {
                    // Summary records from the store are passed through unchanged.
                    return FilterRulesSettings.GetFilterRulesSummary();
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to get filter rules summary info, error: {0}", ex);
                    throw;
                }
            }
        }

        public IEnumerable<CategoryType> GetWebsiteContentCategories()
        {
            using (new ActivityTracerScope(Log.Trace, "Get Website Content Categories"))
            {
                try
                {
                    return FilterRulesSettings.GetWebsiteContentCategories();
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, (int)EventLog.EventsIDs.InternalEvent, "Failed to retrieve Website Content Categories {0}", ex);
                    throw;
                }
            }
        }


        /// <summary>
        /// The ids are passed unchanged to the store. A RulesOutOfDateException from it is reported
        /// as a typed fault; any other error is logged and rethrown.
        /// </summary>
        public void ReorderRules(IEnumerable<Guid> rulesIds)
        {
            using (new ActivityTracerScope(Log.Trace, "Reorder filter rules"))
            {
                try
                {
                    FilterRulesSettings.ReorderRules(rulesIds);
                }
                catch (RulesOutOfDateException)
                {
                    // FaultException of RulesOutOfDateFault gives WCF clients a typed fault they
                    // can catch by its detail type; the detail is a newly constructed fault
                    // object.
                    throw new FaultException<RulesOutOfDateFault>(new RulesOutOfDateFault());
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning,
                        (int)EventLog.EventsIDs.InternalEvent, 
                        "Failed to reorder filter rules: {0}", ex);
                    throw;
                }
            }
        }

        public void AddOrUpdateLicenseExcepted(IEnumerable<SourceFilter> sourceFilter)
        {
            using (new ActivityTracerScope(Log.Trace, "Updating license excepted source filter"))
            {
                try
                {
                    // The whole collection of source filters is handed to the store in one call.
                    FilterRulesSettings.AddOrUpdateLicenseExcepted(sourceFilter);
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning,
                        (int)EventLog.EventsIDs.InternalEvent,
                        "Failed to update license excepted source filter: {0}", ex);
                    throw;
                }
            }
        }

        public Rule GetLicenseExceptedRule()
        {
            using (new ActivityTracerScope(Log.Trace, "Get license excepted rule"))
            {
                try
                {
                    // Returns the store's license-excepted rule as is.
                    return FilterRulesSettings.GetLicenseExceptedRule();
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning,
                        (int)EventLog.EventsIDs.InternalEvent,
                        "Failed to get license excepted rule: {0}", ex);
                    throw;
                }
            }
        }
        public void UpdatePoliciesTimeStamp()
        {
            using (new ActivityTracerScope(Log.Trace, "Update policies time stamp"))
            {
                try
                {
                    // Takes no argument, so the new timestamp value is decided by the store.
                    FilterRulesSettings.UpdatePoliciesTimeStamp();
                }
                catch (System.Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning,
                        (int)EventLog.EventsIDs.InternalEvent,
                        "Failed to update policies time stamp: {0}", ex);
                    throw;
                }
            }
        }
    }
}
