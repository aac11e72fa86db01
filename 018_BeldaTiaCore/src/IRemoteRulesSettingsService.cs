/*
 * Declares the WCF contract for remote rules. It offers a subset of the filter rules operations
 * (listing, lookup by Guid, deletion, add or update, info, reordering and summaries), typed for
 * RemoteRule and RuleInfo.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using BeldaTia.Common.Data;

namespace BeldaTia.Core
{
    [ServiceContract]
    public interface IRemoteRulesSettingsService
    {
        [OperationContract]
        IEnumerable<RemoteRule> GetRules();

        [OperationContract]
        RemoteRule GetRuleById(Guid id);

        [OperationContract]
        bool DeleteRule(Guid id);

        [OperationContract]
        void AddOrUpdateRule(RemoteRule rule);

        [OperationContract]
        IEnumerable<RuleInfo> GetRulesInfo();

        [FaultContract(typeof(RulesOutOfDateFault))]
        [OperationContract]
        void ReorderRules(IEnumerable<Guid> rulesIds);

        [OperationContract]
        IEnumerable<FilterRuleSummary> GetRulesSummary();
    }
}
