/*
 * Represents one comparison of a web reputation value against a fixed sbyte, using a numeric
 * operator. The contract path appends a condition carrying the operator converted by
 * ModelConversion and the raw value, then returns the new Id. The remote path first makes sure the
 * parent's Reputations list exists, then adds one entry holding the remote operator and the value.
 */
using System.Collections.Generic;
using Contracts;
using BeldaTia.Common.Data;
using ReputationOperator = BeldaTia.Common.Data.ReputationOperator;

namespace BeldaTia.FilterComm.ContractsConverter
{
    class SingleReputationCondition : Condition
    {
        private sbyte reputation;
        private NumericOperator numericOperator;

        public SingleReputationCondition(sbyte reputation, NumericOperator op)
        {
            this.reputation = reputation;
            numericOperator = op;
            // The constructor marks the comparison non-empty. AsProtectorCondition does not check
            // this flag and appends one condition on each call.
            IsEmpty = false;
        }

        public override string AsProtectorCondition(List<Contracts.Condition> allConditions)
        {
            var condition = CreateEmptyCondition();
            condition.ReputationCondition = new WebGradeReputationCondition
            {
                Op = ModelConversion.AsProtectorNumericOperator(numericOperator),
                Reputation = reputation
            };
            allConditions.Add(condition);
            return condition.Id;
        }

        private ReputationOperator ConvertOperator(Contracts.NumericOperator op)
        {
            switch (op)
            {
                case Contracts.NumericOperator.greaterThan:
                    return ReputationOperator.BiggerThan;
                case Contracts.NumericOperator.lessThan:
                    return ReputationOperator.SmallerThan;
                default:
                    throw new System.Exception("unknown reputation operator");
            }
        }

        protected override void InitializeRemoteParentFilterIfNeeded(RequestFilter parentFilter)
        {
            // Creating the list here means AddToInitializedRemoteCondition can add to it without a
            // null check.
            if (parentFilter.Reputations == null)
            {
                parentFilter.Reputations = new List<BeldaTia.Common.Data.ReputationCondition>();
            }
        }

        protected override void AddToInitializedRemoteCondition(RequestFilter parentFilter)
        {
            parentFilter.Reputations.Add(new BeldaTia.Common.Data.ReputationCondition
            {
                Operator = ModelConversion.AsRemoteNumericOperator(numericOperator),
                Value = (ushort) reputation
            });
        }
    }
}
