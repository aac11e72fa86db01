/*
 * Builds a command that counts hits matching a filter, from either activity data or search data.
 * The first constructor takes every piece from a HitsCountPrecalculatedBehavior: table selector,
 * action and id filtering, hits column and table source. The second fixes search-specific pieces
 * and counts the table's id column. PrepareGetHitsCount turns the calculator's select straight
 * into the command.
 */
using System.Data.Common;
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Handles computing the select statement for getting the hits count
    /// </summary>
    class GetHitsCountHandler
    {
        private DataFilterWrapperBase filterWrapper;
        private EntityTypeWrapperBase entityWrapper;
        private DbProviderBase provider;

        private ActivitySelectCalculator activitySelectCalculator;
        private HitsCountPrecalculatedBehavior precalculatedBehavior;
        private ITableSelector tableSelector;

        /// <summary>
        /// When shouldUseASingleDay is true, the behavior reads the detailed table for the filter's
        /// start date. The behavior also decides how the hits column is chosen in that case.
        /// </summary>
        public GetHitsCountHandler(DataFilter filter, DbProviderBase provider, bool shouldUseASingleDay = false)
        {
            filterWrapper = new DataFilterWrapperBase(filter);
            // The wrapper is fixed to SITE, while the calculator below receives null as its entity
            // type.
            entityWrapper = new EntityTypeWrapperBase(EntityType.SITE);
            this.provider = provider;

            precalculatedBehavior = new HitsCountPrecalculatedBehavior(
                new TableSelectorFactory(), shouldUseASingleDay, provider);

            // Must be obtained before the hits column and table source, which are both built on
            // it. This call can query the database to check for a detailed table.
            tableSelector = precalculatedBehavior.GetTableSelector(filter, null);

            activitySelectCalculator = new ActivitySelectCalculator(provider, filterWrapper, null, tableSelector, 
                precalculatedBehavior.GetActionFiltering(filterWrapper), precalculatedBehavior.GetIdsHandlerFactory(filterWrapper),
                precalculatedBehavior.GetHitsColumn(filterWrapper, tableSelector), precalculatedBehavior.GetTableSourceHandler(filterWrapper, tableSelector)
            );
        }

        /// <summary>
        /// Search hits are counted over the default search table, with no action filtering and a
        /// trimmed-date table source.
        /// </summary>
        public GetHitsCountHandler(SearchDataFilter filter, DbProviderBase provider)
        {
            filterWrapper = new DataFilterWrapperBase(filter);
            entityWrapper = new EntityTypeWrapperBase(SearchEntityType.ALL);
            this.provider = provider;
            tableSelector = new DefaultSearchTableSelector();

            activitySelectCalculator = new ActivitySelectCalculator(provider, filterWrapper, null, tableSelector,
                null, new IdsSearchFilterHandlerFactory(), new List<ISelectedColumnHandler>() { 
                    new SimpleCountAggregatorHandler(tableSelector.GetTableIdColumnName())
                },
                new TrimmedDateTableSourceHandler(tableSelector, filterWrapper)
            );
        }

        public void PrepareGetHitsCount(DbCommand command)
        {
            //Build select
            Select select = activitySelectCalculator.ComputeSelect(command);

            select.PrepareCommand(command);
        }
    } 
}
