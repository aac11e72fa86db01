namespace BeldaTia.ConfigManager
{
    using System.Collections.Generic;

    /// <summary>
    /// Whole-list storage contract: the list is replaced and read back as a unit, with no per-rule
    /// operations.
    /// </summary>
    public interface IGenericRulesSerializer<Rule>
    {
        /// <summary>
        /// Updates the rule list
        /// </summary>
        /// <param name="ruleList">rule list</param>
        void UpdateRulesList(IEnumerable<Rule> ruleList);


        /// <summary>
        /// Gets the rules list
        /// </summary>
        /// <returns>a list of rules</returns>
        IEnumerable<Rule> GetRulesList();
    }
}
