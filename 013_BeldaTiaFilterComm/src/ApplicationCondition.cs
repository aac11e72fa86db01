/*
 * Turns a list of application ids into a protector condition. The constructor copies the ids and
 * marks the builder empty when there are none. AsProtectorCondition then returns null when empty;
 * otherwise it appends one condition carrying all the ids to the shared list and returns that
 * condition's id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm
{
    internal class ApplicationCondition : ContractsConverter.Condition
    {
        private List<string> applicationsIds;

        public ApplicationCondition(List<string> applicationsIds)
        {
            // The copy keeps later changes to the caller's list out of this condition; a null list
            // makes the List constructor throw here.
            this.applicationsIds = new List<string>(applicationsIds);
            IsEmpty = !this.applicationsIds.Any();
        }

        public override string AsProtectorCondition(List<Contracts.Condition> allConditions)
        {
            if (IsEmpty)
            {
                return null;
            }
            else
            {
                var condition = CreateCondition();
                // CreateCondition has already set Applications to a new list, so AddRange here has
                // a list to fill.
                condition.ApplicationCondition.Applications.AddRange(applicationsIds);
                allConditions.Add(condition);
                return condition.Id;
            }
        }

        private Contracts.Condition CreateCondition()
        {
            var condition = CreateEmptyCondition();
            condition.ApplicationCondition = new Contracts.ApplicationCondition();
            condition.ApplicationCondition.Applications = new List<string>();

            return condition;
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
