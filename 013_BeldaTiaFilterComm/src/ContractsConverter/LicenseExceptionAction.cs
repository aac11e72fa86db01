/*
 * Produces a contract action with only the LicenseException flag set. Nothing in this class sets
 * IsEmpty, so it keeps bool's default of false, and AsContractAction appends the action.
 */
using System.Collections.Generic;
using Common = global::BeldaTia.Common.Data;
namespace BeldaTia.FilterComm.ContractsConverter
{
    internal class LicenseExceptionAction:Action
    {
        public override void AsContractAction(List<Contracts.Action> allActions)
        {
            if (IsEmpty) return;

            var action = CreateAction();
            allActions.Add(action);
        }

        private Contracts.Action CreateAction()
        {
            var action = new Contracts.Action()
            {
                LicenseException = true
            };
            return action;
        }
    }
}
