/*
 * Builds an always-allow rule for license-excepted users from a given set of source filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.ConfigManager
{
    internal class LicenseExceptedRule
    {
        public LicenseExceptedRule(IEnumerable<SourceFilter> sourceFilter)
        {
            this.sourceFilter = sourceFilter;
        }

        public Rule Build()
        {
            var result = new Rule();
            result.RuleInfo = new RuleInfo
            {
                Behavior = RuleBehavior.AlwaysAllow,
                Id = System.Guid.Parse("7445A679-C3DD-45FE-8BDF-A5C694AFA139"),
                IsEnabled = sourceFilter.Count() > 0 ? true : false,
                Name = "license excepted users",
                Priority = 0
            };
            result.Action = FinalAction.Allow;
            // Copies the filters into a new list.
            result.Source = new List<SourceFilter>(sourceFilter);
            result.Actions = new List<ExecutableAction> {
                new LicenseExceptionAction()
            };
            return result;
        }

        private IEnumerable<SourceFilter> sourceFilter;
    }
}
