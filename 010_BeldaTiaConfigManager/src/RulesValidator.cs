/*
 * Checks a Rule, RemoteRule or GenericRule before it is stored, throwing InvalidRuleException when
 * the name is null or empty, or when a rule with Default behavior carries filters, is disabled or
 * lacks the int.MaxValue priority. Each constructor fills one of three fields, and Validate runs
 * the checks against all of them, relying on the null fields being skipped.
 */
namespace BeldaTia.ConfigManager
{
    using BeldaTia.Common.Data;

    internal class RulesValidator
    {
        /// <summary>
        /// Only the field matching the constructor used is non-null; the other two stay null.
        /// </summary>
        private readonly Rule rule;
        private readonly RemoteRule remoteRule;
        private readonly GenericRule genericRule;

        public RulesValidator(Rule rule)
        {
            this.rule = rule;
        }

        public RulesValidator(RemoteRule rule)
        {
            this.remoteRule = rule;
        }

        public RulesValidator(GenericRule rule)
        {
            this.genericRule = rule;
        }

        public void Validate()
        {
            this.ValidateFilterRule(this.rule);
            this.ValidateRemoteRule(this.remoteRule);
            this.ValidateGenericRule(this.genericRule);
        }

        /// <summary>
        /// Dispatches on the runtime type; a GenericRule that is null, or is neither a Rule nor a
        /// RemoteRule, passes without any check.
        /// </summary>
        private void ValidateGenericRule(GenericRule genericRule)
        {
            if (genericRule is Rule)
            {
                this.ValidateFilterRule(genericRule as Rule);
            }
            else if (genericRule is RemoteRule)
            {
                this.ValidateRemoteRule(genericRule as RemoteRule);
            }
        }

        private void ValidateRemoteRule(RemoteRule remoteRule)
        {
            if (remoteRule != null)
            {
                this.ValidateRuleName(remoteRule.RuleInfo.Name);
                // Remote rules without Default behavior need only a valid name.
                if (remoteRule.RuleInfo.Behavior == RuleBehavior.Default)
                {
                    this.ValidateRemoteDefaultRule(remoteRule);
                }
            }
        }

        private void ValidateFilterRule(Rule rule)
        {
            if (rule != null)
            {
                this.ValidateRuleName(rule.RuleInfo.Name);

                switch (rule.RuleInfo.Behavior)
                {
                    case RuleBehavior.Default:
                        this.ValidateDefaultRule(rule);
                        break;
                }
            }
        }

        private void ValidateRuleName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new InvalidRuleException("the rule name is invalid");
            }
        }

        private void ValidateRemoteDefaultRule(RemoteRule rule)
        {
            // Remote default rules are checked only for destination, source and schedule filters
            // plus the enabled flag, fewer checks than filter rules get.
            if (rule.HasDestinationFilter() || rule.HasSchedule() || rule.HasSourceFilter() || !rule.RuleInfo.IsEnabled)
            {
                throw new InvalidRuleException("the default remote rule should not have any filters");
            }

            // Checked after the filter test, so a default rule with priority 5 and no filters
            // throws the priority message, while one that also has filters throws the filters
            // message first.
            if (rule.RuleInfo.Priority != int.MaxValue)
            {
                throw new InvalidRuleException("the default remote rule shoud have the MaxValue priority");
            }
        }

        private void ValidateDefaultRule(Rule rule)
        {
            if (rule.HasDestinationFilter() || rule.HasSourceFilter() || rule.HasFileTypesFilter() || rule.HasThresholdFilter()
                || rule.HasScanningEnabled() || rule.HasSchedule() || !rule.RuleInfo.IsEnabled)
            {
                throw new InvalidRuleException("the default rule should not have any filters");
            }

            if (rule.RuleInfo.Priority != int.MaxValue)
            {
                throw new InvalidRuleException("the default rule should have the MaxValue priority");
            }
        }
    }
}
