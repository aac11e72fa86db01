/*
 * Combines several web-category ids into an AND of per-category conditions. The constructor wraps
 * the ids as Category values. Both output paths build a fresh AndCondition holding one
 * WebCategoryCondition per category and hand off to it: AsProtectorCondition to its contract form,
 * AddToInitializedRemoteCondition to its remote form.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm.ContractsConverter
{
    class MultipleWebCategoriesCondition : Condition
    {
        private IEnumerable<Category> categories;

        public MultipleWebCategoriesCondition(IEnumerable<int> categoriesIds)
        {
            // Select is lazy, so categories is recomputed from categoriesIds each time it is read,
            // creating new Category objects. The Any() call below is the first such read.
            categories = categoriesIds.Select(id => new Category { Value = id });
            IsEmpty = !categories.Any();
        }

        public override string AsProtectorCondition(List<Contracts.Condition> allConditions)
        {
            if (IsEmpty)
            {
                return null;
            }

            var internalAnd = CreateInternalAndForCategories();

            return internalAnd.AsProtectorCondition(allConditions);
        }

        private AndCondition CreateInternalAndForCategories()
        {
            var internalAnd = new AndCondition();
            foreach (Category category in categories)
            {
                internalAnd.Add(new WebCategoryCondition(category));
            }
            return internalAnd;
        }


        protected override void InitializeRemoteParentFilterIfNeeded(RequestFilter parentFilter)
        {
            
        }

        protected override void AddToInitializedRemoteCondition(RequestFilter parentFilter)
        {
            if (!IsEmpty)
            {
                var internalAnd = CreateInternalAndForCategories();
                internalAnd.AddToRemoteCondition(parentFilter);
            }
        }
    }
}
