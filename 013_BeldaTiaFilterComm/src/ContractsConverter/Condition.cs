/*
 * Base for every condition builder: each instance gets a fresh GUID string as Id and starts empty,
 * and subclasses clear IsEmpty once they hold data.
 */
using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm.ContractsConverter
{
    public abstract class Condition
    {
        public string Id { get; set; }
        public bool IsEmpty { get; protected set; }

        public Condition()
        {
            Id = Guid.NewGuid().ToString();

            IsEmpty = true;
        }


        public void AddToRemoteCondition(RequestFilter parentFilter)
        {
            // Empty builders add nothing; for the rest, the parent is prepared before the
            // condition is added to it.
            if (!IsEmpty)
            {
                InitializeRemoteParentFilterIfNeeded(parentFilter);
                AddToInitializedRemoteCondition(parentFilter);
            }            
        }

        protected Contracts.Condition CreateEmptyCondition()
        {
            // The contract condition reuses this builder's Id, which AsProtectorCondition returns
            // so that parents can refer to it.
            return new Contracts.Condition()
            {
                Id = Id
            };
        }

        protected RequestFilter CreateEmptyRequestFilter()
        {
            return new RequestFilter()
            {

            };
        }

        public abstract string AsProtectorCondition(List<Contracts.Condition> allConditions);

        protected abstract void AddToInitializedRemoteCondition(RequestFilter parentFilter);

        protected abstract void InitializeRemoteParentFilterIfNeeded(RequestFilter parentFilter);
    }
}
