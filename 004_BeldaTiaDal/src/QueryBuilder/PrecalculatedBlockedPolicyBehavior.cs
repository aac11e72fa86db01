/*
 * Selects the columns of a policies-details query read from precalculated tables. It adds the
 * entity id and name through one handler joined to the entity table, a hits column built by
 * PrecalculatedAggregatorForMetric, and a summed hits column under ActivityFinisher's result name.
 * Unlike its siblings, it declares the join itself instead of calling AddCommonColumnsToSelect. It
 * adds no constraints.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class PrecalculatedBlockedPolicyBehavior: AbstractPrecalculatedBandwidthBehavior
    {
        public PrecalculatedBlockedPolicyBehavior(ITableSelector tableSelector)
            : base(tableSelector)
        {
        }

        public override void AddSelectedColumnsToSelect(Select select, EntityType entityType, DataFilter filter, StatisticInfo statisticInfo)
        {
            EntityTypeTableSelectorFactory entityTypeTableSelectorFactory = new EntityTypeTableSelectorFactory();
            EntityTypeTableSelector selectorForEntityType = entityTypeTableSelectorFactory.GetTableSelectorForEntityType(entityType);
            // The aggregator reads the precalculated table selector and the filter.
            PrecalculatedAggregatorForMetric agg = new PrecalculatedAggregatorForMetric(tableSelector, filter);
            List<ISelectedColumnHandler> selectedColumns = new List<ISelectedColumnHandler>();

            // One handler covers both the id and name columns, with an inner join from the entity
            // table's id column to the source table's id column.
            selectedColumns.Add(
             new SelectedListColumnHandlerInnerJoinDependency(new List<string> { selectorForEntityType.IdColumnName, selectorForEntityType.NameColumnName }, selectorForEntityType.TableName
                                                           , selectorForEntityType.IdColumnName, tableSelector.GetTableIdColumnName(), true)
          );

            selectedColumns.Add(agg.GetColumnDataForKey(Metric.Hits));
            // Summed hits from the selector's hits column, aliased to the activity result hits
            // column.
            selectedColumns.Add(new SumAggregatorHandler(tableSelector.GetHitsColumnName(), ActivityFinisher.resultHitsColumn));
            foreach (var item in selectedColumns)
            {
                item.ComputeSelectForColumn(select);
            }
        }
        public override void AddConstraintsToSelect(Select select, EntityType entityType, DataFilter filter, StatisticInfo statisticInfo)
        {
            //no behavior needed
        }
    }
}
