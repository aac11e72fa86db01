using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    ///     Handler to identify all selected columns used by the search term log
    /// </summary>
    /// <remarks>This column handler is the same no matter the entity type.</remarks>
    internal class SearchTermLogColumnHandler
    {
        IdColumnForSearchEntityTypeRetriever idRetriever;

        public static string ResultEnginesId
        {
            get
            {
                return DbNames.ResultColumnEngineId;
            }
        }

        public static string ResultSearchTermId
        {
            get
            {
                return DbNames.ResultSearchTermId;
            }
        }

        public static string ResultUserId
        {
            get
            {
                return DbNames.ResultColumnUserId;

            }
        }

        private ITableSelector tableSelector;

        private EntityTypeWrapperBase entityTypeWrapper;

        private SearchSortingBehavior sortingBehavior;

        public SearchTermLogColumnHandler(ITableSelector tableSelector, EntityTypeWrapperBase entityTypeWrapper, SearchSortingBehavior sortingBehavior)
        {
            // Id column aliases per search entity type, used by the stash select
            Dictionary<SearchEntityType, string> stashEntityIdDictionary = new Dictionary<SearchEntityType, string>();
            // SearchRequests uses the common ID column directly, since requests are log rows and
            // not an aggregated entity.
            stashEntityIdDictionary.Add(SearchEntityType.SearchEngines, ResultEnginesId);
            stashEntityIdDictionary.Add(SearchEntityType.SearchTerms, ResultSearchTermId);
            stashEntityIdDictionary.Add(SearchEntityType.SearchRequests, DbNames.ColumnCommonID);
            stashEntityIdDictionary.Add(SearchEntityType.Users, ResultUserId);

            // The id retriever chooses the stash id column for the wrapped entity type from this
            // map; a type missing from the map cannot be resolved.
            idRetriever = new IdColumnForSearchEntityTypeRetriever(tableSelector, true, stashEntityIdDictionary, true);

            this.entityTypeWrapper = entityTypeWrapper;
            this.sortingBehavior = sortingBehavior;
            this.tableSelector = tableSelector;
        }

        public virtual List<ISelectedColumnHandler> GetSelectedColumns()
        {
            SearchesValidator validator = new SearchesValidator();
            // Throws for a table selector or entity type that is not search related before any
            // column is built.
            validator.ValidateAll(tableSelector, null, entityTypeWrapper, null, "unable to generate columns for non-search related input");

            // id, hits and distinct counts of search terms, engines and users
            List<ISelectedColumnHandler> statisticsColumnList = new List<ISelectedColumnHandler>
            {
                idRetriever.GetColumnDataForKey(entityTypeWrapper.GetSearchEntityType().Value),
                new SimpleCountAggregatorHandler(tableSelector.GetTableIdColumnName(), sortingBehavior.GetSortColumnByKey(SearchSortColumn.CountByHits)),
                new CountDistinctAggregatorHandler(tableSelector.GetColumnForKey("search_term_key"), sortingBehavior.GetSortColumnByKey(SearchSortColumn.CountBySearchTerms)),
                new CountDistinctAggregatorHandler(tableSelector.GetColumnForKey("search_engine_id"), sortingBehavior.GetSortColumnByKey(SearchSortColumn.CountByEnginesName)),
                new CountDistinctAggregatorHandler(tableSelector.GetUserIdColumnName(), sortingBehavior.GetSortColumnByKey(SearchSortColumn.CountByUsers))
            };
            // The hits count and distinct counts take their aliases from the sorting behavior, so
            // the stash result columns and the sort keys always share the same names.
            return statisticsColumnList;
        }

        /// <summary>
        ///     Adds columns to select, for the search stash part
        /// </summary>
        /// <param name="select"></param>
        public virtual void AddColumnsToSelect(Select select)
        {
            List<ISelectedColumnHandler> statisticsColumnList = GetSelectedColumns();
            foreach (ISelectedColumnHandler statisticsColumn in statisticsColumnList)
            {
                statisticsColumn.ComputeSelectForColumn(select);
            }
        }

        /// <summary>
        ///     Retrieves the table selector WHICH IS NOT THE SAME as the search term log table selector but is after the stash is
        ///     concluded. The stash has offered the column names as results for instance count hits became "hits" etc.
        ///     SIDE EFFECT: You may not use the column here to refer to the original DB layout, it was
        ///     changed to what you have after the stash
        /// </summary>
        public ITableSelector GetResultTableSelectorForSelectedColumns()
        {
            // Every column is pointed at the alias the stash produced, for example the CountByHits
            // alias for hits, so outer aggregates read the derived table and not the log table.
            ConfigurableTableSelector cts = new ConfigurableTableSelector(tableSelector);
            cts.SetTableName(DbNames.ResultTabel);
            cts.SetHitsColumnName(sortingBehavior.GetSortColumnByKey(SearchSortColumn.CountByHits));
            // The table id becomes the common ID alias; all search entity types return the same
            // alias.
            cts.SetTableIdColumnName(sortingBehavior.GetIdAliasForEntity(SearchEntityType.Users));
            cts.SetColumnForKey("search_engine_id", sortingBehavior.GetSortColumnByKey(SearchSortColumn.CountByEnginesName));
            cts.SetColumnForKey("search_term_key", sortingBehavior.GetSortColumnByKey(SearchSortColumn.CountBySearchTerms));
            cts.SetUserIdColumnName(sortingBehavior.GetSortColumnByKey(SearchSortColumn.CountByUsers));
            return cts;
        }
    }
}
