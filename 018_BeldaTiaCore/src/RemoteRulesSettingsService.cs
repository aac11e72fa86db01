/*
 * Exposes remote rule settings over WCF by forwarding each operation to an imported
 * IRemoteRulesSettings. Composition happens in the constructor, and unlike the controller
 * services, a composition failure is rethrown. Each operation runs in a trace activity scope, logs
 * any failure as a warning (with the rule id or name where it has one) and rethrows. Only
 * ReorderRules turns a known exception into a typed fault. One instance serves every client, one
 * call at a time.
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
    [ErrorBehavior(typeof(ErrorHandler))]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class RemoteRulesSettingsService : IRemoteRulesSettingsService
    {
        #region Interface Implementation

        /// <summary>
        /// The backing settings object for every operation here; it is the only import.
        /// </summary>
        [Import] 
        private IRemoteRulesSettings RemoteRulesSettings { get; set; }

        public RemoteRulesSettingsService()
        {
            try
            {
                // Any exception is logged with its text and rethrown, so construction fails rather
                // than leaving an instance whose dependency is unset.
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception e)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to initialize remote rules settings service: {0}", new object[] { e.ToString() });
                throw;
            }
        }

        public IEnumerable<RemoteRule> GetRules()
        {
            using (new ActivityTracerScope(Log.Trace, "Get remote rule"))
            {
                try
                {
                    // The sequence is returned exactly as the settings object produced it; nothing
                    // here copies or materializes it.
                    return RemoteRulesSettings.GetRules();
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to retrieve remote rules {0}", new object[] { e });
                    throw;
                }
            }
        }

        /// <summary>
        /// The id appears both in the scope name and in the warning, so a failed lookup can be
        /// traced to its rule.
        /// </summary>
        public RemoteRule GetRuleById(Guid id)
        {
            using (new ActivityTracerScope(Log.Trace, string.Format("Get remote rule by id {0}", id.ToString())))
            {
                try
                {
                    return RemoteRulesSettings.GetRuleById(id);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to retrieve remote rule by id {0}, error: {1}", new object[] { id, e });
                    throw;
                }
            }
        }

        public bool DeleteRule(Guid id)
        {
            using (new ActivityTracerScope(Log.Trace, string.Format("Delete remote rule by id {0}", id.ToString())))
            {
                try
                {
                    // The bool result from the settings object goes back to the client unchanged.
                    return RemoteRulesSettings.DeleteRule(id);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to Delete remote rule by id {0}, error: {1}", new object[] { id, e });
                    throw;
                }
            }
        }

        public void AddOrUpdateRule(RemoteRule rule)
        {
            // rule.RuleInfo.Name is read before the try, so a null rule or a null RuleInfo fails
            // here without the warning log. The catch reads the same name again for its message.
            using (ActivityTracerScope ats = new ActivityTracerScope(Log.Trace, string.Format("Adding/Update remote rule named {0}", rule.RuleInfo.Name)))
            {
                try
                {
                    RemoteRulesSettings.AddOrUpdateRule(rule);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to add/update remote rule named {0}, error: {1}", new object[] { rule.RuleInfo.Name, e });
                    throw;
                }
            }
        }

        public IEnumerable<RuleInfo> GetRulesInfo()
        {
            using (new ActivityTracerScope(Log.Trace, string.Format("get remote rules info")))
            {
                try
                {
                    return RemoteRulesSettings.GetRulesInfo();
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to get remote rules info, error: {0}", new object[] {e});
                    throw;
                }
            }
        }

        public void ReorderRules(IEnumerable<Guid> rulesIds)
        {
            using (ActivityTracerScope ats = new ActivityTracerScope(Log.Trace, "Reorder remote rules"))
            {
                try
                {
                    RemoteRulesSettings.ReorderRules(rulesIds);
                }
                catch (RulesOutOfDateException)
                {
                    // This is the fault declared on the contract. Because it is thrown from a
                    // catch block, it skips the catch (Exception) below and is not logged.
                    throw new System.ServiceModel.FaultException<RulesOutOfDateFault>(new RulesOutOfDateFault());
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to reorder remote rules: {0}", new object[] { e });
                    throw;
                }
            }
        }

        public IEnumerable<FilterRuleSummary> GetRulesSummary()
        {
            using (new ActivityTracerScope(Log.Trace, string.Format("Get remote filter rules summary info")))
            {
                try
                {
                    // The contract's GetRulesSummary is served by the settings method for remote
                    // filter rule summaries.
                    return RemoteRulesSettings.GetRemoteFilterRulesSummary();
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to get remote filter rules summary info, error: {0}", new object[] { e });
                    throw;
                }
            }
        }

        #endregion
    }
}
