using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm.ContractsConverter
{
    class PathSubCondition : UriComponentCondition
    {
        public PathSubCondition(string path)
          : base(path)
        {
            // A bare "/" counts as no path, since Uri reports "/" for an address with no path at
            // all.
            this.IsEmpty = string.IsNullOrEmpty(path) || path.Equals("/");
        }

        public override void AddProtectorConditionToParent(Contracts.Condition parentCondition)
        {
            if (!this.IsEmpty)
            {
                // A non-empty path replaces any path condition already on the parent.
                parentCondition.PathCondition = condition.AsContractCondition();
            }
        }

        public override void AddRemoteConditionToParent(BeldaTia.Common.Data.RequestFilter parentFilter)
        {
            if (!this.IsEmpty)
            {
                parentFilter.Paths.Add(condition.AsRemoteCondition());
            }
        }

        public override void InitializeRemoteParentIfNeeded(BeldaTia.Common.Data.RequestFilter parentFilter)
        {
            if (!this.IsEmpty)
            {
                if (parentFilter.Paths == null)
                {
                    parentFilter.Paths = new List<BeldaTia.Common.Data.StringCondition>();
                }
            }
        }

        /// <summary>
        /// Must run before AddToInitializedRemoteCondition, which adds to Paths without a null
        /// check.
        /// </summary>
        protected override void InitializeRemoteParentFilterIfNeeded(RequestFilter parentFilter)
        {
            if (!this.IsEmpty)
            {
                if (parentFilter.Paths == null)
                {
                    parentFilter.Paths = new List<BeldaTia.Common.Data.StringCondition>();
                }
            }
        }

        protected override void AddToInitializedRemoteCondition(RequestFilter parentFilter)
        {
            if (!this.IsEmpty)
            {
                parentFilter.Paths.Add(condition.AsRemoteCondition());
            }
        }
    }
}
