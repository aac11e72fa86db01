/*
 * Builds the paged, sorted list of individual web requests from detailed activity tables. The
 * constructor picks the detailed table for the filter's start date and a site-based select
 * calculator with no columns of its own. PrepareGetWebRequests has
 * DetailedEntityInfoColumnGenerator add every column, then adds paging, the requested sort and a
 * site name filter. It then writes the SQL into the command.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class GetWebRequestsHandler
    {
        DbProviderBase provider;
        DataFilterWrapperBase filterWrapper;
        PageInfo pageInfo;
        SortInfo sortInfo;
        String fullTableName;

        ITableSelector tableSelector;
        ActivitySelectCalculator activitySelectCalculator;
        DetailedEntityInfoColumnGenerator infoColumnGenerator;
        
        public GetWebRequestsHandler(DbProviderBase provider, DataFilter filter, PageInfo pageInfo, SortInfo sortInfo, String fullTableName)
        {
            this.provider = provider;
            this.filterWrapper = new DataFilterWrapperBase(filter);            
            this.pageInfo = pageInfo;
            this.sortInfo = sortInfo;
            this.fullTableName = fullTableName;

            tableSelector = new DetailedTableSelector(filter.DateRange.Start);
            
            activitySelectCalculator = new ActivitySelectCalculator(
                provider,
                filterWrapper,
                new EntityTypeWrapperBase(EntityType.Site),
                tableSelector,
                new DefaultActionFiltering(),
                new IdsDetailedFilterHandlerFactory(),
                new List<ISelectedColumnHandler>(),
                new DetailedDateTableSourceHandler(tableSelector));

            // Throws ArgumentException if the detailed selector fails
            // DetailedTableSelectorValidator.
            infoColumnGenerator = new DetailedEntityInfoColumnGenerator(tableSelector);
        }

        /// <summary>
        /// When noSitesDuplicatesPerSec is true, rows that repeat the same user, site and date are
        /// reduced to the one with the lowest ID. The provider, filter and command are passed so
        /// that the join can build its inner query on this same command.
        /// </summary>
        public void PrepareGetWebRequests(DbCommand command, bool noSitesDuplicatesPerSec = false)
        {            
            var select = activitySelectCalculator.ComputeSelect(command);

            infoColumnGenerator.AddColumnsToSelect(select, noSitesDuplicatesPerSec, this.provider, this.filterWrapper, command);

            var pageingBehavior = new DefaultPageingBehavior(pageInfo);
            pageingBehavior.CompletePageing(select);

            var sortingBehavior = new DetailedSortingBehavior(tableSelector);
            // Must run once before AddSortToSelect, because the base constructor leaves the map
            // empty. A sort column with no entry adds no ordering.
            sortingBehavior.CreateSortColumnsDictionary(tableSelector);
            sortingBehavior.AddSortToSelect(select, sortInfo);

            var nameFilteringFactory = new NameFilteringFactory(tableSelector, filterWrapper.GetDataFilter());
            nameFilteringFactory.AddNameFilterToSelect(select, new EntityTypeWrapperBase(EntityType.Site));

            select.PrepareCommand(command);
        }
    }
}
