/*
 * An action that adds one named query parameter. When the name is null or empty, the action counts
 * as empty and contributes nothing to the action list.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm.ContractsConverter
{
    class QueryAction : Action
    {
        private string parameterName;
        private string parameterValue;

        public QueryAction(string parameterName, string parameterValue)
        {
            this.parameterName = parameterName;
            this.parameterValue = parameterValue;
            // Only the name decides emptiness. A null or empty value still produces a parameter.
            this.IsEmpty = string.IsNullOrEmpty(parameterName); 
        }

        public override void AsContractAction(List<Contracts.Action> allActions)
        {
            if (IsEmpty)
            {
                return;
            }
            var action = CreateAction();
            allActions.Add(action);
        }
        /// <summary>
        /// Builds a contracts action whose only content is the AddQueryParameter entry.
        /// </summary>
        private Contracts.Action CreateAction()
        {
            var action = new Contracts.Action();
            action.AddQueryParameter = new Contracts.QueryParameter { Name = this.parameterName, Value = this.parameterValue };
            return action;
        }
    }
}
