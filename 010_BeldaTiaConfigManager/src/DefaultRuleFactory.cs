namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// Each implementation supplies its own defaults for the rule type it is bound to.
    /// </summary>
    public interface DefaultRuleFactory<Rule>
    {
        /// <summary>
        /// Creates a <see cref="Rule"/> "typed" instance, with default properties defined in each implementing class.
        /// </summary>
        /// <returns>A new instance of a rule with default parameters.</returns>
        Rule CreateDefaultRule();
    }
}
