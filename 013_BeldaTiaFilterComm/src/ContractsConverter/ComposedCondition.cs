/*
 * Base for conditions built from sub-conditions. Add and AddRange keep only non-null, non-empty
 * builders and clear IsEmpty once one is kept. With a single sub-condition, no wrapper is created:
 * AsProtectorCondition returns that sub-condition's id, and the remote path adds it straight to
 * the parent filter. With two or more, the subclass's CreateCondition builds the wrapper, and
 * InitializeMultipleConditions prepares the parent filter first.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;


namespace BeldaTia.FilterComm.ContractsConverter
{
    internal abstract class ComposedCondition : Condition
    {
        protected List<Condition> subConditionsBuilders = new List<Condition>();
         
        public void Add(Condition builder)
        {
            if (builder != null && !builder.IsEmpty)
            {
                subConditionsBuilders.Add(builder);
                IsEmpty = false;
            }
        }

        public void AddRange(IEnumerable<Condition> builders)
        {
            foreach (var b in builders)
            {
                Add(b);
            }
        }

        public override string AsProtectorCondition(List<Contracts.Condition> allConditions)
        {
            if (IsEmpty)
            {
                // Callers get null for an empty builder and must treat it as no condition.
                return null;
            }
            else if (IsSingle())
            {
                return BuildSingleSubCondition(allConditions);
            }
            else
            {
                return CreateCondition(allConditions);
            }
        }

        protected abstract string CreateCondition(List<Contracts.Condition> allConditions);

        /// <summary>
        /// Lazy: each sub-builder appends its conditions to allConditions only when the sequence is
        /// enumerated, and enumerating twice builds them twice.
        /// </summary>
        protected IEnumerable<string> BuildSubConditions(List<Contracts.Condition> allConditions)
        {
            foreach (var subBuilder in subConditionsBuilders)
            {
                yield return subBuilder.AsProtectorCondition(allConditions);
            }
        }

        protected abstract RequestFilter CreateCondition(RequestFilter parentFilter);

        protected void BuildSubFilters(RequestFilter parentFilter)
        {
            foreach (var subBuilder in subConditionsBuilders)
            {
                subBuilder.AddToRemoteCondition(parentFilter);
            }
        }

        private string BuildSingleSubCondition(List<Contracts.Condition> allConditions)
        {
            // Reached only when exactly one builder was kept, so index 0 exists.
            var subBuilder = subConditionsBuilders[0];
            var subCondition = subBuilder.AsProtectorCondition(allConditions);
            return subCondition;
        }

        protected void BuildSingleSubFilter(RequestFilter parentFilter)
        {

            var subBuilder = subConditionsBuilders[0];
            subBuilder.AddToRemoteCondition(parentFilter);

        }

        private bool IsSingle()
        {
            return subConditionsBuilders.Count == 1;
        }

        protected override void InitializeRemoteParentFilterIfNeeded(RequestFilter parentFilter)
        {
            // A single sub-condition is added to the parent as is, so the parent needs no list for
            // multiple filters.
            if (!IsSingle())
            {
                InitializeMultipleConditions(parentFilter);
            }
        }

        protected override void AddToInitializedRemoteCondition(RequestFilter parentFilter)
        {
            if (!IsEmpty)
            {
                if (IsSingle())
                {
                    BuildSingleSubFilter(parentFilter);
                }
                else
                {
                    CreateCondition(parentFilter);
                }
            }
        }

        protected abstract void InitializeMultipleConditions(BeldaTia.Common.Data.RequestFilter parentFilter);
    }
}
