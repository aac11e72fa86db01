/*
 * Builds a query that returns the single top entity of a given type from precalculated statistics.
 * The constructor picks the table and builds the select list: the entity ID, its name joined from
 * the entity's own table, the aggregated request count and the number of distinct users. It then
 * registers the count and the name as sort keys, in that order. PrepareGetTopEntity creates the
 * select calculator on first use, then applies a one-record page and the sort before preparing the
 * command.
 */
using System.Collections.Generic;
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class GetTopEntityHandler
    {
        private const int hitsSortPriority = 1;
        private const int nameSortPriority = 2;

        EntityTypeWrapperBase entityTypeWrapper;
        DataFilterWrapperBase filterWrapper;
        DbProviderBase provider;
        /// <summary>
        /// Returns a fresh page with StartRecord 1 and RecordCount 1 on every read, so the query
        /// returns only the first row after sorting.
        /// </summary>
        PageInfo pageInfo
        {
            get
            {
                return new PageInfo()
                {
                    StartRecord = 1,
                    RecordCount = 1,
                };
            }
        }

        PrecalculatedBehaviorFactory precalculatedBehavior;

        ITableSelector tableSelector;
        ActivitySelectCalculator activitySelectCalculator;

        List<ISelectedColumnHandler> selectedColumnsList;
        IEntityTypeBasedTableSelector entityTableSelector;
        IdColumnForEntityTypeRetriever columnRetriever;
        ColumnSelector<Metric> columnSelectorForMetric;
        PrioritySortingBehavior sortingBehavior;

        public GetTopEntityHandler(DbProviderBase provider, DataFilter filter, EntityType entityType)
        {
            this.entityTypeWrapper = new EntityTypeWrapperBase(entityType);
            this.filterWrapper = new DataFilterWrapperBase(filter);
            this.provider = provider;

            sortingBehavior = new PrioritySortingBehavior();
            precalculatedBehavior = new PrecalculatedBehaviorFactory(false, true);

            // The filter and entity type decide which precalculated table is used; every other
            // selector here is built on that table.
            tableSelector = precalculatedBehavior.GetTableSelector(filter, entityType);

            selectedColumnsList = new List<ISelectedColumnHandler>();
            entityTableSelector = new DefaultEntityTypeTableSelector(tableSelector);
            columnRetriever = new IdColumnRetrieverBasedOnActivityStatistics(tableSelector, true);
            // Initialize runs before the retriever's first GetColumnDataForKey call below.
            columnRetriever.Initialize();
            columnSelectorForMetric = new AggregatorSelectorForMetric(tableSelector, true, false, 1);

            var entityTableSector = entityTableSelector.GetEntityTypeTableSelector(entityType);

            var aggregatedMetricColumnHandler = columnSelectorForMetric.GetColumnDataForKey(Metric.RequestsCount);
            // Joins the entity table on its ID column against the activity's ID column for this
            // entity type, selects the entity's name column, and passes nameSortPriority along
            // with it.
            var nameColumnHandler = new SelectedColumnHandlerInnerJoinDependency(entityTableSector.NameColumnName, entityTableSector.IdColumnName, entityTableSector.TableName, columnRetriever.GetColumnDataForKey(entityType).GetName(), true, nameSortPriority, true);

            selectedColumnsList.Add(columnRetriever.GetColumnDataForKey(entityType));
            selectedColumnsList.Add(nameColumnHandler);
            selectedColumnsList.Add(aggregatedMetricColumnHandler);
            selectedColumnsList.Add(new CountDistinctAggregatorHandler(tableSelector.GetUserIdColumnName(), DbNames.ResultColumnUsers));

            // Only these two columns are sort keys; the entity ID and the user count are not.
            sortingBehavior.AddColumn(aggregatedMetricColumnHandler);
            sortingBehavior.AddColumn(nameColumnHandler);
        }

        public void PrepareGetTopEntity(DbCommand command)
        {
            // Created on the first call and kept, so later calls reuse the same calculator and its
            // column list.
            if (activitySelectCalculator == null)
            {
                this.activitySelectCalculator = new ActivitySelectCalculator(
                provider,
                filterWrapper,
                entityTypeWrapper,
                tableSelector,
                precalculatedBehavior.GetActionFiltering(filterWrapper, entityTypeWrapper),
                precalculatedBehavior.GetIdsHandlerFactory(filterWrapper),
                selectedColumnsList);
            }

            var select = activitySelectCalculator.ComputeSelect(command);
            
            var pageingBehavior = new DefaultPageingBehavior(pageInfo);
            pageingBehavior.CompletePageing(select);

            sortingBehavior.AddSort(select);

            select.PrepareCommand(command);
        }
    }
}
