/*
 * Picks out, from a rule list, the rule whose id equals the fixed GUID that
 * LicenseExceptedRule.Build assigns. It returns the first such rule, or null when there is none.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using BeldaTia.Common.Data;


namespace BeldaTia.ConfigManager
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(ILicenseExceptedRuleCheck))]
    internal class LicenseExceptedRuleCheck : ILicenseExceptedRuleCheck
    {
        private readonly Guid licenseExceptedGuid = new Guid("7445A679-C3DD-45FE-8BDF-A5C694AFA139");

        public Rule GetLicenseExceptedRule(IEnumerable<Rule> rules)
        {
            return rules
                .Where(rule => rule.RuleInfo.Id.Equals(this.licenseExceptedGuid))
                .FirstOrDefault();
        }
    }
}
