namespace BeldaTia.ConfigManager
{
    using System;
    using System.Collections.Generic;
    using BeldaTia.Common.Data;

    /// <summary>
    /// Per-rule storage contract for the point configuration. Rules are addressed by Guid on
    /// delete, so the other operations rely on the rule carrying a stable id.
    /// </summary>
    public interface IRulesSerializer
    {
        /// <summary>
        /// Adds the specified rule to the point configuration.
        /// </summary>
        /// <param name="newRule">The new rule.</param>
        void AddRule(Rule newRule);

        /// <summary>
        /// Deletes the rule with the specified id from the point configuration.
        /// </summary>
        /// <param name="ruleId">The rule id.</param>
        void DeleteRule(Guid ruleId);

        /// <summary>
        /// Gets the rules from the point configuration.
        /// </summary>
        List<Rule> GetRulesList();

        /// <summary>
        /// Updates the specified rule.
        /// </summary>
        /// <param name="rule">The rule.</param>
        void UpdateRule(Rule rule);

        /// <summary>
        /// Updates the rule list.
        /// </summary>
        /// <param name="ruleList">The rule list.</param>
        void UpdateRulesList(List<Rule> ruleList);
    }
}
