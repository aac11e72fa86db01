/*
 * Produces a contract log action recording whether the full URL should be logged. The flag is
 * captured at construction and the action is marked non-empty. AsContractAction therefore appends
 * one Action, whose Log.LogFullUrl equals that flag, to the caller's list on each call.
 */
using System.Collections.Generic;
using Contracts;
using BeldaTia.Common.Data;
using BeldaTia.FilterComm.ContractsConverter;

namespace BeldaTia.FilterComm.ContractsConverter
{
    class LogAction : Action
    {
        private bool logFullUrl;

        public LogAction(bool logFullUrl)
        {
            this.logFullUrl = logFullUrl;
            IsEmpty = false;
        }

        public override void AsContractAction(List<Contracts.Action> allActions)
        {
            if (IsEmpty)
            {
                return;
            }

            Contracts.Action newAction = CreateAction();
            allActions.Add(newAction);
        }

        private Contracts.Action CreateAction()
        {
            Contracts.Action action = new Contracts.Action()
            {
                Log = new Contracts.Log
                {
                    LogFullUrl = logFullUrl
                }
            };
            return action;
        }
    }
}
