/*
 * Builds the include and exclude id handlers for a search data filter; it is the search
 * counterpart of the detailed factory. It first checks that the entity wrapper, the filter and the
 * table selector are all of the search kind. It then adds one handler per applicable dimension
 * (engines, terms, users) to a DefaultIdsListIncludeGenerator. Search ids are int, and column
 * names come from the selector's key lookup or its user id column. A null Include or Exclude side
 * adds no handlers.
 */
using System;
using System.Linq;
using BeldaTia.Common.Data;
using System.Data.Common;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class IdsSearchFilterHandlerFactory : IIdsHandlerFactory
    {
        /// <summary>
        /// Checks run in the order entity wrapper, filter, selector, so the first mismatch decides
        /// the message; a null entity wrapper passes. After this, GetSearchDataFilter is certain to
        /// return the wrapped filter.
        /// </summary>
        private void ValidateSearchFilterHandlerFactory(EntityTypeWrapperBase entityTypeWrapper,
            DataFilterWrapperBase filterWrapper, ITableSelector tableSelector)
        {

            if (entityTypeWrapper != null && !entityTypeWrapper.IsSearchEntity)
            {
                throw new ArgumentException("unable to create search filtering ids for non search entity type");
            }

            if (!filterWrapper.IsSearchFilter)
            {
                throw new ArgumentException("unable to create search filtering ids for non search data filter");
            }

            SearchTableSelectorValidator validator = new SearchTableSelectorValidator();
            if (!validator.ValidateTableSelector(tableSelector))
            {
                throw new ArgumentException("unable to create search filtering ids, for provided table selector: {0}", 
                    tableSelector.GetTableName());
            }
        }


        public IIdsListIncludeGenerator GetIncludeGenerator(DbProviderBase provider, DbCommand command,
            DataFilterWrapperBase filterWrapper, EntityTypeWrapperBase entityTypeWrapper, ITableSelector tableSelector)
        {
            ValidateSearchFilterHandlerFactory(entityTypeWrapper, filterWrapper, tableSelector);

            SearchDataFilter searchFilter = filterWrapper.GetSearchDataFilter();

            SearchEntityType? entityType = null;
            if (entityTypeWrapper != null)
            {
                entityType = entityTypeWrapper.GetSearchEntityType();
            }

            // The same generator type as the detailed factory, so callers handle both results
            // alike.
            DefaultIdsListIncludeGenerator filterHandler = new DefaultIdsListIncludeGenerator();

            //add include filters
            if (searchFilter.Include != null)
            {
                //Engines
                if (DataFilterUtils.AppliesToSearchEngines(searchFilter.Include))
                {
                    // Engine ids are matched on the column that the selector maps to
                    // "search_engine_id".
                    filterHandler.AddIncludeHandler(
                        new SimpleIncludeIds<int>(tableSelector.GetColumnForKey("search_engine_id"), searchFilter.Include.EngineIDs.ToList()));


                }

                //Terms        
                if (DataFilterUtils.AppliesToSearchTerms(searchFilter.Include))
                {
                    // Search terms are strings, not ids. They are compared for similarity against
                    // DbNames.ColumnSearchTermsName of DbNames.TableSearchTerms, which is inner
                    // joined from the selector's "search_term_key" column to
                    // DbNames.ColumnSearchTermsId.
                    filterHandler.AddIncludeHandler(
                        new IncludeSimilarStringAddTableInnerJoin(
                            DbNames.TableSearchTerms, 
                            searchFilter.Include.SearchTerms.ToList(), 
                            DbNames.ColumnSearchTermsName, 
                            tableSelector.GetColumnForKey("search_term_key"), 
                            DbNames.ColumnSearchTermsId
                    ));

                }
                                

                //Users
                if (DataFilterUtils.AppliesToUsers(searchFilter.Include))
                {
                    filterHandler.AddIncludeHandler(
                        new SimpleIncludeIds<int>(tableSelector.GetUserIdColumnName(), searchFilter.Include.UserIDs.ToList()));
                }


            }

            //add exclude filters
            if (searchFilter.Exclude != null)
            {
                //Engines
                if (DataFilterUtils.AppliesToSearchEngines(searchFilter.Exclude))
                {
                    // Every exclude handler in this factory gets false as its trailing flag.
                    filterHandler.AddExcludeHandler(
                        new SimpleExcludeIds<int>(tableSelector.GetColumnForKey("search_engine_id"), 
                            searchFilter.Exclude.EngineIDs.ToList(), false));
                }

                //Terms                
                if (DataFilterUtils.AppliesToSearchTerms(searchFilter.Exclude))
                {
                    // Excluded terms use the same join as the include side: the search terms table
                    // on the "search_term_key" column.
                    filterHandler.AddExcludeHandler(
                        new ExcludeSimilarStringWithInnerJoin(
                            DbNames.TableSearchTerms, 
                            searchFilter.Exclude.SearchTerms.ToList(),
                            DbNames.ColumnSearchTermsName, 
                            tableSelector.GetColumnForKey("search_term_key"), 
                            DbNames.ColumnSearchTermsId, false
                        ));
                }

                //Users
                if (DataFilterUtils.AppliesToUsers(searchFilter.Exclude))
                {
                    filterHandler.AddExcludeHandler(
                        new SimpleExcludeIds<int>(tableSelector.GetUserIdColumnName(), 
                            searchFilter.Exclude.UserIDs.ToList(), false));
                }
    
            }

            return filterHandler;
        }
    }
}
