/*
 * Composes several conditions with AND, both as a protector condition that lists its sub-condition
 * ids and as a nested request filter added to the parent's AndFilter list.
 */
using System.Collections.Generic;
using System.Linq;

using BeldaTia.Common.Data;


namespace BeldaTia.FilterComm.ContractsConverter
{
    internal class AndCondition: ComposedCondition
    {
        protected override string CreateCondition(List<Contracts.Condition> allConditions)
        {
            var condition = CreateEmptyCondition();
            // ToList forces the sub-builders to run now, so their conditions enter allConditions
            // before this AND condition is appended.
            condition.AndConditions = BuildSubConditions(allConditions).ToList();
            allConditions.Add(condition);
            return condition.Id;
        }

        protected override RequestFilter CreateCondition(RequestFilter parentFilter)
        {
            var condition = CreateEmptyRequestFilter();
            BuildSubFilters(condition);
            parentFilter.AndFilter.Add(condition);
            return condition;
        }

        protected override void InitializeMultipleConditions(RequestFilter parentFilter)
        {
            if (parentFilter.AndFilter == null)
            {
                parentFilter.AndFilter = new List<RequestFilter>();
            }
        }

    }
}
