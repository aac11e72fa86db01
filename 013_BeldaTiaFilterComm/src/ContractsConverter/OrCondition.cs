/*
 * Implements OR composition for both output models of a ComposedCondition. In the contract model,
 * the shared list is passed to BuildSubConditions and the results become OrConditions of a new
 * condition. That condition is appended after the sub-conditions, and its Id is returned.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts;
using BeldaTia.Common.Data;
using BeldaTia.FilterComm.ContractsConverter;

namespace BeldaTia.FilterComm.ContractsConverter
{
    class OrCondition : ComposedCondition
    {
        protected override string CreateCondition(List<Contracts.Condition> allConditions)
        {
            var orCondition = CreateEmptyCondition();
            orCondition.OrConditions = BuildSubConditions(allConditions).ToList();
            allConditions.Add(orCondition);
            return orCondition.Id;
        }


        protected override RequestFilter CreateCondition(RequestFilter parentFilter)
        {
            var orFilter = CreateEmptyRequestFilter();
            BuildSubFilters(orFilter);
            parentFilter.OrFilter.Add(orFilter);
            return orFilter; 
        }


        protected override void InitializeMultipleConditions(RequestFilter parentFilter)
        {
            // Creates the parent's OrFilter list on first use, so CreateCondition can add to it.
            if (parentFilter.OrFilter == null)
            {
                parentFilter.OrFilter = new List<RequestFilter>();
            }
        }
    }
}
