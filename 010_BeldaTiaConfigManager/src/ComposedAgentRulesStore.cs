/*
 * Wraps the store imported as "Remote Policies" and, on each Store call, also converts the rules
 * into agent policies and saves them to the imported policies store. Load and Path go straight to
 * the wrapped rules store.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel.Composition;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ConfigManager
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export("Composed", typeof(AgentRulesStore))]
    public class ComposedAgentRulesStore : AgentRulesStore
    {
        private AgentRulesStore rulesStore;
        private AgentPoliciesStore policiesStore;
        private AgentRulesConverter rulesConverter;

        public string Path
        {
            get
            {
                return rulesStore.Path;
            }
        }

        [ImportingConstructor]
        public ComposedAgentRulesStore([Import("Remote Policies")]AgentRulesStore rulesStore, AgentPoliciesStore policiesStore, FilterFactory builderCreator)
        {
            this.rulesStore = rulesStore;
            this.policiesStore = policiesStore;
            // The FilterFactory is used by the converter to build each policy's request filter.
            rulesConverter = new AgentRulesConverter(builderCreator);
        }

        public void Store(IEnumerable<RemoteRule> rules)
        {
            try
            {
                // Policies are converted and saved before the rule list, so a failure in either
                // step leaves the rule list unwritten.
                var agentPolicies = rulesConverter.ConvertRules(rules);
                policiesStore.Store(agentPolicies);
                rulesStore.Store(rules);
            }
            catch (Exception e)
            {
                // The exception is only logged as a warning and is not rethrown, so callers get no
                // sign of failure.
                Log.Trace.TraceEvent(TraceEventType.Warning, 0,
                    "failed to store agent policies: {0}", e.ToString());
            }
        }

        public IEnumerable<RemoteRule> Load()
        {
            return rulesStore.Load();
        }
    }
}
