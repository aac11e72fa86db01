using System.Collections.Generic;
using Contracts;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm.ContractsConverter
{
    /// <summary>
    /// Inclusive reputation range, turned into strict greater-than and less-than checks. For
    /// example, start 20 and end 40 give more than 19 and less than 41.
    /// </summary>
    class ReputationCondition : Condition
    {
        private sbyte rangeStart;
        private sbyte rangeEnd;

        public ReputationCondition(uint start, uint end)
        {
            // Start 0 is kept at 0 instead of wrapping below zero, so 0 itself falls outside the
            // range. End 127 is likewise kept at 127, so 127 itself falls outside the range.
            // Values above 127 wrap when cast to sbyte.
            rangeStart = (sbyte) (start > 0 ? start - 1 : start);
            rangeEnd = (sbyte) (end == sbyte.MaxValue ? end : end + 1);
            IsEmpty = false;
        }

        public override string AsProtectorCondition(List<Contracts.Condition> allConditions)
        {
            var reputationRangeCondition = CreateReputationRangeConditionBuilder();
            return reputationRangeCondition.AsProtectorCondition(allConditions);
        }

        private AndCondition CreateReputationRangeConditionBuilder()
        {
            AndCondition betweenConditions = new AndCondition();
            betweenConditions.Add(new SingleReputationCondition(rangeStart,
                NumericOperator.GreaterThan));
            betweenConditions.Add(new SingleReputationCondition(rangeEnd, NumericOperator.LessThan));
            return betweenConditions;
        }

        /// <summary>
        /// Left empty; the inner AND and its reputation conditions set up the remote lists
        /// themselves.
        /// </summary>
        protected override void InitializeRemoteParentFilterIfNeeded(RequestFilter parentFilter)
        {
            
        }

        protected override void AddToInitializedRemoteCondition(RequestFilter parentFilter)
        {
            var comparison = CreateReputationRangeConditionBuilder();
            comparison.AddToRemoteCondition(parentFilter);
        }
    }
}
