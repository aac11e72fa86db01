/*
 * A negating condition that wraps one subcondition and emits it in two shapes. One is a contracts
 * condition whose NotCondition field holds the subcondition's id. The other is a RequestFilter
 * that the subcondition fills and that is appended to the parent's NotFilter list.
 */
using BeldaTia.Common.Data;
using System.Collections.Generic;

namespace BeldaTia.FilterComm.ContractsConverter
{
    class NotCondition : Condition
    {
        private Condition subCondition;
        /// <summary>
        /// Emptiness is copied from the subcondition, so negating an empty condition emits nothing.
        /// </summary>
        public NotCondition(Condition subCondition)
        {
            IsEmpty = subCondition.IsEmpty;
            this.subCondition = subCondition;
        }

        public override string AsProtectorCondition(List<Contracts.Condition> allConditions)
        {
            if (IsEmpty)
            {
                return null;
            }
            var condition = CreateCondition(allConditions);
            return condition.Id;
        }

        /// <summary>
        /// The negating condition joins the flat list before the subcondition recurses, so it comes
        /// before any entries the subcondition adds.
        /// </summary>
        private Contracts.Condition CreateCondition(List<Contracts.Condition> allConditions)
        {
            var condition = CreateEmptyCondition();
            allConditions.Add(condition);
            condition.NotCondition = subCondition.AsProtectorCondition(allConditions);
            return condition;
        }



        protected override void AddToInitializedRemoteCondition(RequestFilter parentFilter)
        {
            var not = CreateEmptyRequestFilter();
            subCondition.AddToRemoteCondition(not);
            parentFilter.NotFilter.Add(not);
        }

        /// <summary>
        /// Creates the NotFilter list only when it is missing. Without it, the Add in
        /// AddToInitializedRemoteCondition would throw on a null list.
        /// </summary>
        protected override void InitializeRemoteParentFilterIfNeeded(RequestFilter parentFilter)
        {
            if (parentFilter.NotFilter == null)
            {
                parentFilter.NotFilter = new List<RequestFilter>();
            } 
        }
    }

}
