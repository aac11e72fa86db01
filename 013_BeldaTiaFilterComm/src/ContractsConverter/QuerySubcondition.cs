/*
 * Wraps the query part of a URL pattern, without its leading question mark, and writes it into a
 * contract condition's QueryCondition or a request filter's Queries list. The public methods
 * decide by whether the wrapped StringCondition yields a non-null condition, while the protected
 * pair decides by IsEmpty, which the base sets for a null or empty query. In both pairs the list
 * is created when missing before anything is appended to it.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm.ContractsConverter
{
    class QuerySubcondition : UriComponentCondition
    {
        public QuerySubcondition(string query)
          : base(query)
        {
        }

        public override void AddProtectorConditionToParent(Contracts.Condition parentCondition)
        {
            var contractCondition = condition.AsContractCondition();
            if (contractCondition != null)
            {
                parentCondition.QueryCondition = contractCondition;
            }
        }
        public override void AddRemoteConditionToParent(BeldaTia.Common.Data.RequestFilter parentFilter)
        {
            var remoteCondition = condition.AsRemoteCondition();
            if (remoteCondition != null)
            {
                // Relies on InitializeRemoteParentIfNeeded having created Queries; a null list
                // here makes Add throw.
                parentFilter.Queries.Add(remoteCondition);
            }
        }
        public override void InitializeRemoteParentIfNeeded(BeldaTia.Common.Data.RequestFilter parentFilter)
        {
            if (condition.AsRemoteCondition() != null)
            {
                if (parentFilter.Queries == null)
                {
                    parentFilter.Queries = new List<BeldaTia.Common.Data.StringCondition>();
                }
            }
        }

        protected override void InitializeRemoteParentFilterIfNeeded(RequestFilter parentFilter)
        {
            if (!this.IsEmpty)
            {
                if (parentFilter.Queries == null)
                {
                    parentFilter.Queries = new List<BeldaTia.Common.Data.StringCondition>();
                }
            }
        }

        protected override void AddToInitializedRemoteCondition(RequestFilter parentFilter)
        {
            if (!this.IsEmpty)
            {
                parentFilter.Queries.Add(condition.AsRemoteCondition());
            }
        }
    }
}
