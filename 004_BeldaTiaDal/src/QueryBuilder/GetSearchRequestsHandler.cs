using System.Collections.Generic;
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    ///     Builds a query to list the search log requests with their user, search term and engine
    /// </summary>
    internal class GetSearchRequestsHandler
    {
        private DbProviderBase provider;

        // Parameter wrappers
        private DataFilterWrapperBase filterWrapper;

        private PageInfo pageInfo;

        private SearchSort sortInfo;

        /// <summary>
        ///     Based on DefaultSearchTableSelector
        /// </summary>
        private ITableSelector tableSelector;

        /// <summary>
        ///     Select calculator for the main query
        /// </summary>
        private ActivitySelectCalculator activitySelectCalculator;

        public GetSearchRequestsHandler(DbProviderBase provider, SearchDataFilter filter, PageInfo pageInfo, SearchSort sortInfo)
        {
            this.provider = provider;

            filterWrapper = new DataFilterWrapperBase(filter);
            this.pageInfo = pageInfo;
            this.sortInfo = sortInfo;

            tableSelector = new DefaultSearchTableSelector();

            // An empty column list is passed because the detail columns are added afterwards by
            // SearchEntityColumnInfoGenerator.
            activitySelectCalculator = new ActivitySelectCalculator(this.provider, filterWrapper, new EntityTypeWrapperBase(SearchEntityType.SearchRequests),
                    tableSelector, null, new IdsSearchFilterHandlerFactory(), new List<ISelectedColumnHandler>(),
                    new TrimmedDateTableSourceHandler(tableSelector, filterWrapper));
        }

        /// <summary>
        ///     Prepare the SQL data for the search requests list, with name filtering, paging and sorting
        /// </summary>
        public void PrepareGetSearchRequests(DbCommand command)
        {
            Select select = activitySelectCalculator.ComputeSelect(command);

            SearchEntityColumnInfoGenerator helperColumnSelector = new SearchEntityColumnInfoGenerator(tableSelector);
            // Joined names must exist before name filtering runs on them.
            helperColumnSelector.AddColumnsToSelect(select);

            SearchNameFiltering helperNameFilter = new SearchNameFiltering(tableSelector, filterWrapper.GetSearchDataFilter());
            helperNameFilter.AddNameFilterToSelect(select, new EntityTypeWrapperBase(SearchEntityType.SearchRequests));

            DefaultPageingBehavior pageingHelper = new DefaultPageingBehavior(pageInfo);
            pageingHelper.CompletePageing(select);

            SearchSortingBehavior sortHelper = new SearchSortingBehavior();
            sortHelper.CreateSortColumnsDictionary(tableSelector);
            // Uses the simple sort with no name fallback, because this select has no common name
            // column.
            sortHelper.AssSimpleSearchSort(select, sortInfo);

            select.PrepareCommand(command);
        }
    }
}
