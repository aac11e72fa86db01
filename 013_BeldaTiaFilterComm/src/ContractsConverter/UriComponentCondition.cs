/*
 * Base for the URL parts: it holds the part's text as a StringCondition and marks it empty when
 * that text is null or empty. Standing alone it makes a condition holding just its own part;
 * through UriSubCondition it can instead write into a condition shared by all parts.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm.ContractsConverter
{
    abstract class UriComponentCondition : Condition, UriSubCondition
    {
        protected StringCondition condition;

        public UriComponentCondition(string value)
        {
            this.condition = new StringCondition(value);
            this.IsEmpty = string.IsNullOrEmpty(value);
        }

        public override string AsProtectorCondition(List<Contracts.Condition> allConditions)
        {
            if (IsEmpty)
            {
                return null;
            }
            var result = CreateEmptyCondition();
            AddProtectorConditionToParent(result);
            allConditions.Add(result);
            return result.Id;
        }

        public abstract void AddProtectorConditionToParent(Contracts.Condition parentCondition);

        public abstract void AddRemoteConditionToParent(RequestFilter parentFilter);

        public abstract void InitializeRemoteParentIfNeeded(BeldaTia.Common.Data.RequestFilter parentFilter);
    }
}
