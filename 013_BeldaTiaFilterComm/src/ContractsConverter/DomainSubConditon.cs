/*
 * Wraps the host part of a URL pattern and writes it into whichever target it is given: the
 * HostCondition of a contract condition, or an entry in a request filter's Domains list. The
 * request filter path takes two steps, first making sure Domains exists and then appending, and
 * the appending methods assume that step has run. Emptiness comes from the base constructor, so an
 * empty host adds nothing.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm.ContractsConverter
{
    class DomainSubConditon : UriComponentCondition
    {
        public DomainSubConditon(string domain) : base(domain)
        {
        }

        public override void AddProtectorConditionToParent(Contracts.Condition parentCondition)
        {
            if (condition.AsContractCondition() != null)
            {
                parentCondition.HostCondition = condition.AsContractCondition();
            }
        }

        public override void AddRemoteConditionToParent(BeldaTia.Common.Data.RequestFilter parentFilter)
        {
            if (condition.AsRemoteCondition() != null)
            {
                // Domains is not created here; InitializeRemoteParentIfNeeded has to run first or
                // this Add fails on a null list.
                parentFilter.Domains.Add(condition.AsRemoteCondition());
            }
        }

        public override void InitializeRemoteParentIfNeeded(BeldaTia.Common.Data.RequestFilter parentFilter)
        {
            if (condition.AsRemoteCondition() != null)
            {
                if (parentFilter.Domains == null)
                {
                    parentFilter.Domains = new List<BeldaTia.Common.Data.StringCondition>();
                }
            }
        }

        protected override void InitializeRemoteParentFilterIfNeeded(RequestFilter parentFilter)
        {
            if (this.IsEmpty)
            {
                return;
            }

            if (parentFilter.Domains == null)
            {
                parentFilter.Domains = new List<BeldaTia.Common.Data.StringCondition>();
            }
        }

        protected override void AddToInitializedRemoteCondition(RequestFilter parentFilter)
        {
            if (this.IsEmpty)
            {
                return;
            }

            parentFilter.Domains.Add(condition.AsRemoteCondition());
        }
    }
}
