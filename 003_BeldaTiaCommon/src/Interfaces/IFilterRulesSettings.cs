using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    /// <summary>
    /// Exposes methods for working with filter rules
    /// </summary>
    public interface IFilterRulesSettings
    {
        /// <summary>
        /// Retrieves all rules stored in the settings.
        /// </summary>
        /// <returns>All rules</returns>
        IEnumerable<Rule> GetAllRules();

        /// <summary>
        /// Returns the subset of rules that are visible, as opposed to GetAllRules, which returns
        /// every stored rule.
        /// </summary>
        IEnumerable<Rule> GetVisibleRules();

        /// <summary>
        /// Retrieves single rule by id.
        /// <remarks>If the rule can not be found a RuleNotFoundException excpetion is thrown.</remarks>
        /// </summary>
        /// <exception cref="RuleNotFoundException">In case the rule was not found.</exception>
        /// <param name="id">Id of the rule to retrieve</param>
        /// <returns>Rule with specified id</returns>
        Rule GetRuleById(Guid id);

        /// <summary>
        /// The boolean result reports whether a rule with that id was deleted.
        /// </summary>
        bool DeleteRule(Guid id);

        /// <summary>
        /// Rule identity decides whether the call adds a new rule or updates an existing one.
        /// </summary>
        void AddOrUpdateRule(Rule rule);

        IEnumerable<ExtendedRuleInfo> GetRulesInfo();

        /// <summary>
        /// Get the names of the categories that can be blocked.
        /// </summary>
        IEnumerable<CategoryType> GetWebsiteContentCategories();

        /// <summary>
        /// The order of the ids given sets the order of the rules.
        /// </summary>
        void ReorderRules(IEnumerable<Guid> rulesIds);

        /// <summary>
        /// Sets the sources that are excepted from licensing, which GetLicenseExceptedRule reads
        /// back as a rule.
        /// </summary>
        void AddOrUpdateLicenseExcepted(IEnumerable<SourceFilter> sourceFilter);

        Rule GetLicenseExceptedRule();

        IEnumerable<FilterRuleSummary> GetFilterRulesSummary();

		/// <summary>
		/// Temporarily add a rule
		/// </summary>
		void AddTemporaryRule(Rule rule);

        /// <summary>
        /// Returns the priority of the rule with the given id.
        /// </summary>
        int GetRulePriority(Guid id);

        /// <summary>
        /// Marks the policies as changed by updating their timestamp.
        /// </summary>
        void UpdatePoliciesTimeStamp();
    }
}
