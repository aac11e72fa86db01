/*
 * Declares one method that reduces a sequence of Rule objects to one Rule.
 */
namespace BeldaTia.Common.Data
{
    using System.Collections.Generic;

    public interface ILicenseExceptedRuleCheck
    {
        Rule GetLicenseExceptedRule(IEnumerable<Rule> input);
    }
}
