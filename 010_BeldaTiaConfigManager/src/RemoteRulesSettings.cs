namespace BeldaTia.ConfigManager
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.IO;
    using BeldaTia.Common.Data;
    using BeldaTia.Common.Interfaces;
    using BeldaTia.ConfigManager.Utilities;

    /// <summary>
    /// Provides settings for manipulating a set of remote rules.
    /// </summary>
    [Export(typeof(IRemoteRulesSettings))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class RemoteRulesSettings : IRemoteRulesSettings
    {
        private readonly AgentRulesStore agentRulesStore;
        private GeneralRulesSettings<RemoteRule> rulesSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteRulesSettings"/> class.
        /// </summary>
        /// <param name="agentRulesStore">A proxy that is used to store the list of remote rules used by the agent.</param>
        [ImportingConstructor]
        public RemoteRulesSettings([Import("Composed")] AgentRulesStore agentRulesStore)
        {
            this.agentRulesStore = agentRulesStore;
            // The rule settings read and write the file at the agent store's own Path, so both
            // objects work on the same rule list.
            this.rulesSettings = new GeneralRulesSettings<RemoteRule>(new GenericRulesSerializer<RemoteRule>(this.agentRulesStore.Path, new DefaultRemoteRuleCreator()));
            // Every change to the rule list raises rulesChanged, and UpdateRules passes the full
            // new list on to the agent store.
            this.rulesSettings.rulesChanged += new GeneralRulesSettings<RemoteRule>.RulesChanged(this.UpdateRules);
        }

        /// <summary>
        /// Gets the list of all rules.
        /// </summary>
        /// <returns>An enumerable containing all rules.</returns>
        public IEnumerable<RemoteRule> GetRules()
        {
            // Every public member locks this instance, so rule reads and writes never interleave.
            // The part is Shared, so all importers contend on this one lock.
            lock (this)
            {
                return this.rulesSettings.GetAllRules();
            }
        }

        /// <summary>
        /// Gets the rule that has the provided id.
        /// </summary>
        /// <param name="id">The id of the rule.</param>
        /// <returns>The <see cref="RemoteRule"/>.
        /// If the id does not exist, null is returned.</returns>
        public RemoteRule GetRuleById(Guid id)
        {
            lock (this)
            {
                return this.rulesSettings.GetRuleById(id);
            }
        }

        /// <summary>
        /// Deletes the rule that has the provided id.
        /// </summary>
        /// <param name="id">The id of the rule.</param>
        /// <returns>True if the rule was deleted; otherwise false.</returns>
        public bool DeleteRule(Guid id)
        {
            lock (this)
            {
                return this.rulesSettings.DeleteRule(id);
            }
        }

        /// <summary>
        /// Updates the rule or inserts it if not existing.
        /// </summary>
        /// <param name="rule">The rule to be added or updated.</param>
        public void AddOrUpdateRule(RemoteRule rule)
        {
            // Validation runs before the lock is taken. An invalid rule throws
            // InvalidRuleException before the stored list is touched.
            var validator = new RulesValidator(rule);
            validator.Validate();

            lock (this)
            {
                this.rulesSettings.AddOrUpdateRule(rule);
            }
        }

        /// <summary>
        /// Returns the shortened version of rules info (id, rule name, priority etc.).
        /// </summary>
        /// <returns>The list of rules info.</returns>
        public IEnumerable<RuleInfo> GetRulesInfo()
        {
            lock (this)
            {
                return this.rulesSettings.GetRulesInfo();
            }
        }

        /// <summary>
        /// Reorders the list of rules based on the new order of priorities.
        /// </summary>
        /// <param name="rulesIds">The new order of rules.</param>
        public void ReorderRules(IEnumerable<Guid> rulesIds)
        {
            lock (this)
            {
                this.rulesSettings.ReorderRules(rulesIds);
            }
        }

        /// <summary>
        /// Returns the list of rules summaries.
        /// </summary>
        /// <returns>The list of rules summaries.</returns>
        public IEnumerable<FilterRuleSummary> GetRemoteFilterRulesSummary()
        {
            // Summaries are built into a new list while the lock is held, so the caller gets a
            // snapshot that later edits cannot change.
            var result = new List<FilterRuleSummary>();

            lock (this)
            {
                foreach (var rule in this.rulesSettings.GetAllRules())
                {
                    result.Add(this.GenerateFilterRuleSummary(rule));
                }
            }

            return result;
        }

        /// <summary>
        /// Rewrites the remote filtering policies if the rules are newer than the policies.
        /// </summary>
        public void UpdateRemoteFilteringPolicies()
        {
            lock (this)
            {
                var generalSettings = new GeneralSettings();
                // This is the same path that RemoteRulesStore.Path builds. The policy file sits
                // beside it in the same Data folder.
                var rulesPath = Path.Combine(generalSettings.GetApplicationPath(), "Data", "RemoteRules.xml");
                var policyFilePath = Path.Combine(generalSettings.GetApplicationPath(), "Data\\RemoteFilteringPolicies.xml");

                // A missing file counts as DateTime.MinValue. If neither file exists, MinValue >=
                // MinValue, so nothing is rewritten. If only the rules file exists, its access
                // time is newer and every rule is re-added.
                var rulesLastAccess = File.Exists(rulesPath) ? File.GetLastAccessTimeUtc(rulesPath) : DateTime.MinValue;
                var policyLastWrite = File.Exists(policyFilePath) ? File.GetLastWriteTimeUtc(policyFilePath) : DateTime.MinValue;

                if (policyLastWrite >= rulesLastAccess)
                {
                    // the policies are not older than the rules; there's no need to manually update anything
                    return;
                }

                var rulesList = this.rulesSettings.GetAllRules();

                // A null list means there are no rules to re-add, so the policies are left as they
                // are.
                if (rulesList == null)
                {
                    return;
                }

                foreach (var rule in rulesList)
                {
                    // re-adding each rule raises the rules changed notification, which rewrites the stored policies
                    this.rulesSettings.AddOrUpdateRule(rule);
                }
            }
        }

        /// <summary>
        /// This handles rulesChanged. It receives the complete list after each change, not only the
        /// rule that changed.
        /// </summary>
        private void UpdateRules(List<RemoteRule> newRules, EventArgs e)
        {
            this.agentRulesStore.Store(newRules);
        }

        private FilterRuleSummary GenerateFilterRuleSummary(RemoteRule rule)
        {
            return new FilterRuleSummary
            {
                RuleInfo = rule.RuleInfo,
                FinalAction = rule.Action,
                SourceFilterSummary = FilterRuleSummaryHelper.GenerateSourceFilterSummary(rule.Source),
                DestinationFilterSummary = FilterRuleSummaryHelper.GenerateDestFilterSummary(rule.Destination),
                Schedule = rule.Schedules
            };
        }
    }
}
