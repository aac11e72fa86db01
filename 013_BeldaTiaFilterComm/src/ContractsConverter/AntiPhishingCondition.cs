/*
 * Represents an on/off anti-phishing check: it is empty when disabled, and when enabled it appends
 * a condition that carries only its id and an empty AntiPhishingCondition marker.
 */
using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm.ContractsConverter
{
    internal class AntiPhishingCondition : Condition
    {
        public AntiPhishingCondition(bool isEnabled)
        {
            IsEmpty = !isEnabled;
        }

        public override string AsProtectorCondition(List<Contracts.Condition> allConditions)
        {
            if (IsEmpty)
            {
                return null;
            }

            var condition = CreateEmptyCondition();
            // No fields are set on the contract part; its presence alone selects the check.
            condition.AntiPhishingCondition = new Contracts.AntiPhishingCondition();

            allConditions.Add(condition);
            return condition.Id;
        }

        protected override void InitializeRemoteParentFilterIfNeeded(RequestFilter parentFilter)
        {
            throw new NotImplementedException();
        }

        protected override void AddToInitializedRemoteCondition(RequestFilter parentFilter)
        {
            throw new NotImplementedException();
        }
    }
}
