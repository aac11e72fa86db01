/*
 * Supplies the query-building pieces for reading detailed, non-precalculated data. These are a
 * table selector keyed on the filter's start date, a table source handler, detailed id filtering,
 * default action filtering and a metric aggregator. As GetChartDataHandler shows, the table
 * selector returned here is the one later passed into GetTableSourceHandler and
 * GetAggregatorSelectorForMetric. Members tied to precalculated tables throw
 * NotSupportedException, so callers must ask this factory only for the pieces it supports.
 */
using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Behavior for when we query 1 day worth of data
    /// </summary>
    class DetailedBehaviorFactory : IBehaviorFactory
    {
        public ITableSelector GetTableSelector(DataFilter filter, EntityType? entityType)
        {
            // Only the start of the date range picks the table. The entity type argument plays no
            // part in the choice.
            return new DetailedTableSelector(filter.DateRange.Start);
        }

        public IIdsHandlerFactory GetIdsHandlerFactory(DataFilterWrapperBase filterWrapper, EntityTypeWrapperBase entityTypeWrapper)
        {
            return new IdsDetailedFilterHandlerFactory();
        }

        public IActionFiltering GetActionFiltering(DataFilterWrapperBase filterWrapper, EntityTypeWrapperBase entityTypeWrapper)
        {
            return new DefaultActionFiltering();
        }

        public IActionFiltering GetActionFiltering(DataFilterWrapperBase filterWrapper)
        {
            return new DefaultActionFiltering();
        }

        /// <summary>
        /// Throws for every input, so callers using this behavior cannot get id columns per entity
        /// type from it.
        /// </summary>
        public IdColumnForEntityTypeRetriever GetColumnSelectorRetriever(DataFilter filter, EntityType entityType, bool shouldGroupBy)
        {
            throw new NotSupportedException();
        }

        public IIdsHandlerFactory GetIdsHandlerFactory(DataFilterWrapperBase filterWrapper)
        {
            return new IdsDetailedFilterHandlerFactory();
        }

        public ITableSourceHandler GetTableSourceHandler(DataFilterWrapperBase filterWrapper, ITableSelector tableSelector)
        {
            return new DetailedDateTableSourceHandler(tableSelector);
        }

        /// <summary>
        /// The aggregator is built from the table selector alone, whatever the filter, entity type
        /// or ordering arguments.
        /// </summary>
        public ColumnSelector<Metric> GetAggregatorSelectorForMetric(DataFilter filter, EntityType? entityType, ITableSelector tableSelector, bool isOrderedBy = false, bool isOrderedAsc = false, int sortPrioriy = 0)
        {
            return new DetailedAggregatorSelectorForMetric(tableSelector);
        }

        /// <summary>
        /// This method is specific to Precalculated behavior - for the other behavior one, this shouldn't be called
        /// </summary>
        public List<ISelectedColumnHandler> GetDateTimeColumns(DataFilterWrapperBase filterWrapper, EntityTypeWrapperBase entityTypeWrapper, ITableSelector tableSelector)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Throws for every input, like GetDateTimeColumns above. HitsCountPrecalculatedBehavior is
        /// where a hits column list is produced.
        /// </summary>
        public List<ISelectedColumnHandler> GetHitsColumn(DataFilterWrapperBase filterWrapper, ITableSelector tableSelector)
        {
            throw new NotSupportedException();
        }
    }
}
