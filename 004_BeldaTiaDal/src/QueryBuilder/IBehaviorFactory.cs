/*
 * Factory contract that gives a query builder its per-filter strategy objects: table selectors, id
 * column retrieval, id include and exclude handling, action filtering, table sources, and column
 * handlers for metrics, dates and hits.
 */
using System.Collections.Generic;

using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    interface IBehaviorFactory
    {
        /// <summary>
        /// entityType is nullable here, unlike in GetColumnSelectorRetriever.
        /// </summary>
        ITableSelector GetTableSelector(DataFilter filter, EntityType? entityType);
        IdColumnForEntityTypeRetriever GetColumnSelectorRetriever(DataFilter filter, EntityType entityType, bool shouldGroupBy);
        IIdsHandlerFactory GetIdsHandlerFactory(DataFilterWrapperBase filterWrapper, EntityTypeWrapperBase entityTypeWrapper);
        /// <summary>
        /// Variant taking only the filter wrapper, with no entity type wrapper.
        /// </summary>
        IIdsHandlerFactory GetIdsHandlerFactory(DataFilterWrapperBase filterWrapper);
        IActionFiltering GetActionFiltering(DataFilterWrapperBase filterWrapper, EntityTypeWrapperBase entityTypeWrapper);
        IActionFiltering GetActionFiltering(DataFilterWrapperBase filterWrapper);
        ITableSourceHandler GetTableSourceHandler(DataFilterWrapperBase filterWrapper, ITableSelector tableSelector);
        /// <summary>
        /// By default the metric column is not ordered, its ascending flag is false and its sort
        /// priority is 0.
        /// </summary>
        ColumnSelector<Metric> GetAggregatorSelectorForMetric(DataFilter filter, EntityType? entityType, ITableSelector tableSelector, bool isOrderedBy = false, bool isOrderedAsc = false, int sortPrioriy = 0);
        List<ISelectedColumnHandler> GetDateTimeColumns(DataFilterWrapperBase filterWrapper, EntityTypeWrapperBase entityTypeWrapper, ITableSelector tableSelector);
        List<ISelectedColumnHandler> GetHitsColumn(DataFilterWrapperBase filterWrapper, ITableSelector tableSelector);
    }
}
