/*
 * Represents an on/off GaldeRel check in the contract condition list; the constructor's flag alone
 * decides whether anything is produced. When enabled, one condition is appended and its Id
 * returned.
 */
using System.Collections.Generic;
using Contracts;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm.ContractsConverter
{
    /// <summary>
    /// Emits a GaldeRel check only when it is enabled; when disabled it adds nothing.
    /// </summary>
    class GaldeRelCondition : Condition
    {
        public GaldeRelCondition(bool isEnabled)
        {
            IsEmpty = !isEnabled;
        }

        public override string AsProtectorCondition(List<Contracts.Condition> allConditions)
        {
            if (IsEmpty)
            {
                // Null tells the caller that no condition Id was added.
                return null;
            }

            var condition = CreateEmptyCondition();
            // No fields are set on this object; its presence on the condition is what marks the
            // condition type.
            condition.GaldeRelCondition = new Contracts.GaldeRelCondition{};
            allConditions.Add(condition);

            return condition.Id;
        }

        protected override void InitializeRemoteParentFilterIfNeeded(RequestFilter parentFilter)
        {
            throw new System.NotImplementedException();
        }

        protected override void AddToInitializedRemoteCondition(RequestFilter parentFilter)
        {
            throw new System.NotImplementedException();
        }
    }
}
