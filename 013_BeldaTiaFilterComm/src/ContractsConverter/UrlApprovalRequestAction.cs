/*
 * Produces a contract action that asks for URL approval. It has no settings and is marked
 * non-empty at construction, so AsContractAction appends one Action with RequestUrlApproval set to
 * true on each call.
 */
using System.Collections.Generic;
using Contracts;
using BeldaTia.Common.Data;
using BeldaTia.FilterComm.ContractsConverter;

namespace BeldaTia.FilterComm.ContractsConverter
{
    class UrlApprovalRequestAction : ContractsConverter.Action
    {
        public UrlApprovalRequestAction()
        {
            IsEmpty = false;
        }

        public override void AsContractAction(List<Contracts.Action> allActions)
        {
            if (IsEmpty)
            {
                return;
            }

            var newAction = CreateAction();
            allActions.Add(newAction);
        }

        private Contracts.Action CreateAction()
        {
            Contracts.Action action = new Contracts.Action
            {
                RequestUrlApproval = true
            };
            return action;
        }
    }
}
