/*
 * Wraps one or more web categories and offers them in two forms. The first is a
 * WebGradeCategoryCondition appended to the protector's shared condition list. The second is a set
 * of CategoryCondition entries added to a remote RequestFilter.
 */
using System.Collections.Generic;
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm.ContractsConverter
{
    /// <summary>
    /// Matches a request in any of the given web categories; with no category it is empty.
    /// </summary>
    class WebCategoryCondition : Condition
    {
        private List<Category> categories;

        public WebCategoryCondition(IEnumerable<int> categoriesIds)
        {
            // Each id becomes its own Category, in input order, and duplicates are kept: ids 3, 3,
            // 7 give three entries.
            categories = categoriesIds.Select(id => new Category { Value = id }).ToList();
            IsEmpty = !categories.Any();
        }

        public WebCategoryCondition(Category category)
        {
            // Builds a new Category from the given one instead of storing the caller's object; a
            // condition made this way is never empty.
            categories = new List<Category> { new Category(category) };
            IsEmpty = false;
        }

        public override string AsProtectorCondition(List<Contracts.Condition> allConditions)
        {
            // An empty condition appends nothing and returns null, which the caller gets in place
            // of an id.
            if (IsEmpty)
            {
                return null;
            }

            var condition = CreateEmptyCondition();
            condition.WebGradeCategoryCondition = new Contracts.WebGradeCategoryCondition
            {
                Categories = categories.Select(c => c.AsContractCategory()).ToList()
            };
            // The new condition is appended to the shared list, and the id returned is what refers
            // to it.
            allConditions.Add(condition);
            return condition.Id;
        }

        /// <summary>
        /// Keeps an existing Categories list, so sibling category conditions share it.
        /// </summary>
        protected override void InitializeRemoteParentFilterIfNeeded(RequestFilter parentFilter)
        {
            if (parentFilter.Categories == null)
            {
                parentFilter.Categories = new List<CategoryCondition>();
            }
        }

        protected override void AddToInitializedRemoteCondition(RequestFilter parentFilter)
        {
            // Relies on Categories already existing, which InitializeRemoteParentFilterIfNeeded
            // ensures. Entries are appended, so category conditions on the same filter accumulate.
            parentFilter.Categories.AddRange(categories.Select(c => new CategoryCondition { Value = c.AsRemoteCategory() }));
        }
    }
}
