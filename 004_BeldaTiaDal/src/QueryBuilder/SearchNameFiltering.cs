/*
 * Adds a name filter for a search entity type to a Select; it is the search counterpart of
 * NameFilteringFactory. The constructor rejects table selectors that the search validator does not
 * accept. When the filter has name text, it then builds one clause per supported SearchEntityType.
 * AddNameFilterToSelect requires a search entity, looks up its clause and applies it with that
 * type's table selector; without name text it adds nothing.
 */
using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;
using System.Data.Common;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class SearchNameFiltering : INameFilteringFactory
    {
        private Dictionary<SearchEntityType, INameFilteringClause> clauseDictionary;

        private EntityTypeTableSelectorFactory entityTableSelectorFactory;

        private bool shouldAddNameFiltering;

        public SearchNameFiltering(ITableSelector tableSelector, SearchDataFilter filter)
        {
            shouldAddNameFiltering = false;

            // Validation runs before the name check, so an unsuitable selector throws even when
            // the filter is empty.
            ValidateTableSelectorForNameFiltering(tableSelector);

            if (!string.IsNullOrEmpty(filter.NameFilter))
            {
                string modifiedNameFilter = filter.NameFilter;

                // As for regular entities, only non-exact matching escapes '@', '%' and '_'.
                if (!filter.ShouldMatchNameFilterExactly)
                {
                    //escape special chars in filter
                    EscapeCharacterBehavior setEscapeCharState = new EscapeCharacterBehavior();
                    modifiedNameFilter = setEscapeCharState.EscapeSpecialCharacters(filter.NameFilter);
                }

                shouldAddNameFiltering = true;

                // The selector factory is created together with the clauses, so it exists only
                // when shouldAddNameFiltering is true.
                entityTableSelectorFactory = new EntityTypeTableSelectorFactory();
                clauseDictionary = new Dictionary<SearchEntityType, INameFilteringClause>();

                // Engine names are matched after joining on the column that the selector maps to
                // "search_engine_id".
                clauseDictionary.Add(SearchEntityType.Engine,
                    new SimpleNameFilteringClause(tableSelector.GetColumnForKey("search_engine_id"), modifiedNameFilter,
                        filter.ShouldMatchNameFilterExactly));

                // Term and TermAlias both join on the "search_term_key" column; they can differ
                // only through the entity table selector chosen when the clause is applied.
                clauseDictionary.Add(SearchEntityType.Term,
                    new SimpleNameFilteringClause(tableSelector.GetColumnForKey("search_term_key"), modifiedNameFilter,
                        filter.ShouldMatchNameFilterExactly));

                clauseDictionary.Add(SearchEntityType.TermAlias,
                    new SimpleNameFilteringClause(tableSelector.GetColumnForKey("search_term_key"), modifiedNameFilter,
                        filter.ShouldMatchNameFilterExactly));

                clauseDictionary.Add(SearchEntityType.User,
                    new SimpleNameFilteringClause(tableSelector.GetUserIdColumnName(), modifiedNameFilter,
                        filter.ShouldMatchNameFilterExactly));
            }
        }

        private void ValidateTableSelectorForNameFiltering(ITableSelector tableSelector)
        {
            SearchTableSelectorValidator validator = new SearchTableSelectorValidator();
            if (!validator.ValidateTableSelector(tableSelector))
            {
                throw new ArgumentException("unable to add name filtering behavior for table selector {0}",tableSelector.GetTableName());
            }
        }

        private void ValidateNameFiltering(EntityTypeWrapperBase entityTypeWrapper)
        {
            if (!entityTypeWrapper.IsSearchEntity)
            {
                throw new ArgumentException("unable to add name filtering behavior for entity types that are not search entity types");
            }
        }

        public void AddNameFilterToSelect(Select select, EntityTypeWrapperBase entityTypeWrapper)
        {
            ValidateNameFiltering(entityTypeWrapper);

            SearchEntityType entityType = entityTypeWrapper.GetSearchEntityType().Value;

            if (shouldAddNameFiltering)
            {
                // Any search entity type other than Engine, Term, TermAlias or User throws
                // ArgumentException, but only while name filtering is on.
                if (clauseDictionary.ContainsKey(entityType))
                {
                    clauseDictionary[entityType].AddClauseToSelect(select,
                    entityTableSelectorFactory.GetTableSelectorForEntityType(entityType));
                }
                else
                {
                    throw new ArgumentException("unknown search entity type: {0}, for adding name filter", Enum.GetName(typeof(SearchEntityType), entityType));
                }
            }
        }      
    }
}
