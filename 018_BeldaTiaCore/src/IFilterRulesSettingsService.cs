/*
 * Declares the WCF contract for managing filter rules: rules addressed by Guid, their info and
 * summaries, content categories, rule ordering, the license-excepted rule and temporary rules.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using BeldaTia.Common.Data;

namespace BeldaTia.Core
{
    [ServiceContract]
    public interface IFilterRulesSettingsService
    {
        [OperationContract]
        IEnumerable<Rule> GetRules();

        [OperationContract]
        Rule GetRuleById(Guid id);

        [OperationContract]
        bool DeleteRule(Guid id);

        [OperationContract]
        void AddOrUpdateRule(Rule rule);

        [OperationContract]
        IEnumerable<ExtendedRuleInfo> GetRulesInfo();

        [OperationContract]
        IEnumerable<CategoryType> GetWebsiteContentCategories();

        /// <summary>
        /// Declaring the fault lets clients catch a RulesOutOfDateFault as a typed fault instead of
        /// a generic one.
        /// </summary>
        [FaultContract(typeof(RulesOutOfDateFault))]
        [OperationContract]
        void ReorderRules(IEnumerable<Guid> rulesIds);

        /// <summary>
        /// Takes a whole sequence of source filters in one call; GetLicenseExceptedRule reads the
        /// resulting rule back.
        /// </summary>
        [OperationContract]
        void AddOrUpdateLicenseExcepted(IEnumerable<SourceFilter> sourceFilter);

        [OperationContract]
        Rule GetLicenseExceptedRule();

        [OperationContract]
        IEnumerable<FilterRuleSummary> GetRulesSummary();

        [OperationContract]
        void AddTemporaryRule(Rule rule);

        [OperationContract]
        void UpdatePoliciesTimeStamp();
    }
}
