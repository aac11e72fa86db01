using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    /// <summary>
    /// Exposes methods for working with filter rules
    /// </summary>
    public interface IRemoteRulesSettings
    {
        /// <summary>
        /// Retrieves all rules stored in the settings.
        /// </summary>
        /// <returns>All rules</returns>
        IEnumerable<RemoteRule> GetRules();

        /// <summary>
        /// Retrieves single rule by id.
        /// <remarks>If the rule can not be found a RuleNotFoundException excpetion is thrown.</remarks>
        /// </summary>
        /// <exception cref="RuleNotFoundException">In case the rule was not found.</exception>
        /// <param name="id">Id of the rule to retrieve</param>
        /// <returns>Rule with specified id</returns>
        RemoteRule GetRuleById(Guid id);

        /// <summary>
        /// The boolean result reports whether a rule with that id was deleted.
        /// </summary>
        bool DeleteRule(Guid id);

        /// <summary>
        /// Adds a new remote rule or replaces the one with the same identity.
        /// </summary>
        void AddOrUpdateRule(RemoteRule rule);

        IEnumerable<RuleInfo> GetRulesInfo();

        /// <summary>
        /// The order of the ids given sets the order of the remote rules.
        /// </summary>
        void ReorderRules(IEnumerable<Guid> rulesIds);

        IEnumerable<FilterRuleSummary> GetRemoteFilterRulesSummary();

        /// <summary>
        /// Pushes the current remote rules out as filtering policies.
        /// </summary>
        void UpdateRemoteFilteringPolicies();
    }
}
