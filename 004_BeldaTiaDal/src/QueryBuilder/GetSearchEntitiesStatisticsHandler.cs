using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    ///     Builds a query to return the search log statistics, for either EnginesName, SearchTerms, Users or Requests
    /// </summary>
    internal class GetSearchEntitiesStatisticsHandler
    {
        private EntityTypeWrapperBase entityTypeWrapper;

        private DataFilterWrapperBase filterWrapper;

        private PageInfo pageInfo;

        private SearchSort sortInfo;

        private DbProviderBase provider;

        private ITableSelector tableSelector;

        /// <summary>
        ///     Select calculator for the main query
        /// </summary>
        private ActivitySelectCalculator activitySelectCalculator;

        /// <summary>
        ///     Defines the stash phase columns, and the final select after the stash column list
        /// </summary>
        private SearchTermLogColumnHandler columnHandlerBuilder;

        /// <summary>
        ///     Sorting behavior for all type of requests
        /// </summary>
        private SearchSortingBehavior sortingBehavior;

        public GetSearchEntitiesStatisticsHandler(DbProviderBase provider, SearchEntityType entityType,
            SearchDataFilter filter, PageInfo pageInfo, SearchSort sortInfo)
        {
            // Parameter wrappers
            entityTypeWrapper = new EntityTypeWrapperBase(entityType);
            filterWrapper = new DataFilterWrapperBase(filter);
            this.pageInfo = pageInfo;
            this.sortInfo = sortInfo;

            this.provider = provider;

            tableSelector = new DefaultSearchTableSelector();

            // Sorting based on table selector
            sortingBehavior = new SearchSortingBehavior();
            // A null selector is passed because the sort dictionary is built only from alias
            // names.
            sortingBehavior.CreateSortColumnsDictionary(null);

            // Column Handler
            columnHandlerBuilder = new SearchTermLogColumnHandler(tableSelector, entityTypeWrapper, sortingBehavior);
        }

        /// <summary>
        ///     Prepare the SQL data for GetSearchEntitiesStatistics. The inner stash select counts hits and distinct ids on the
        ///     search term log, the outer select adds entity names and sums; search requests are selected without a stash.
        ///     Name filtering, paging and sorting are applied last.
        /// </summary>
        public void PrepareGetSearchEntitiesStatistics(DbCommand command)
        {
            // Create inner select/stash part
            activitySelectCalculator = new ActivitySelectCalculator(provider, filterWrapper, entityTypeWrapper,
                    tableSelector,
                    null, // Search Term log does NOT have actions filtering
                    new IdsSearchFilterHandlerFactory(),
                    columnHandlerBuilder.GetSelectedColumns(),
                    new TrimmedDateTableSourceHandler(tableSelector, filterWrapper));

            // The request type skips the stash, yet this inner select still carries the aggregate
            // columns from GetSelectedColumns.
            Select select = activitySelectCalculator.ComputeSelect(command);
            // Create outer select, if needed
            Select outerSelect = null;
            ITableSelector outerTableSelector = null;

            if (entityTypeWrapper.GetSearchEntityType().Value != SearchEntityType.SearchRequests)
            {
                // Add normal stash since we need names
                select.PrepareCommand(command);
                // Column handler selection, after stash
                outerSelect = activitySelectCalculator.ComputeSelectFromInnerSelect(command.CommandText, DbNames.ResultTabel);
                // From here on the column names refer to stash aliases, not the physical log
                // table.
                outerTableSelector = columnHandlerBuilder.GetResultTableSelectorForSelectedColumns();

                // EntityType column addition
                SearchEntityTypeOuterSelectColumnSelector helper = new SearchEntityTypeOuterSelectColumnSelector(outerTableSelector);
                helper.AddEntityInfoColumnToSelect(outerSelect, entityTypeWrapper);

                SearchEntityStatisticsFinisher finisher = new SearchEntityStatisticsFinisher(outerTableSelector);
                finisher.ComputeSelect(outerSelect);
            }
            else
            {
                // No stash, we need to perform a full search on the raw data
                outerSelect = select;
                // Without a stash, name filtering and sorting work against the raw log table
                // columns.
                outerTableSelector = tableSelector;
            }

            // Technically we can do filtering later on, since we have all select values
            SearchNameFiltering helperNameFilter = new SearchNameFiltering(outerTableSelector, filterWrapper.GetSearchDataFilter());
            // Filtering runs on the outermost select, so it can use the entity names joined in
            // after the stash.
            helperNameFilter.AddNameFilterToSelect(outerSelect, entityTypeWrapper);

            // Page information, needs to be before sorting
            DefaultPageingBehavior pageingHelper = new DefaultPageingBehavior(pageInfo);
            // Paging must be applied before sorting, as the comment above requires.
            pageingHelper.CompletePageing(outerSelect);

            // Sorting - different than all other queries as both sort type AND column are selectable
            sortingBehavior.AddSearchSort(outerSelect, sortInfo);

            // Prepare SQL statement
            outerSelect.PrepareCommand(command);
        }
    }
}
