/*
 * Supplies the parts of an activity statistics query in three stages. GetRemainingSelectedColumns
 * lists the statistics columns: the source table's date column renamed to resultDateColumnName,
 * plus the HITS and BYTES metric aggregates. AddConstraint groups the select by that same date
 * alias. AddResultColumns fills the result select with the entity id and name, summed hits, summed
 * blocked hits and surf time, all read through resultTableSelector. The alias set in the first
 * stage must match the name grouped on in the second, because both use resultDateColumnName.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder {
    class ActivityFinisher : IGetEntitiesStatisticsFinisher, IGetEntitiesStatisticsFinisherConstraints, IGetEntitiesStatisticsResultFinisher
    {
        private ITableSelector tableSelector;
        private ITableSelectorFactory tableSelectorFactory;
        
        /// <summary>
        /// Alias for the summed hits in the result select. Other code can read it through this
        /// static property, so renaming DbNames.ResultColumnHits changes it everywhere at once.
        /// </summary>
        static public string resultHitsColumn { get { return DbNames.ResultColumnHits; } }
        static public string resultDateColumnName { get { return DbNames.ResultColumnDate; } }

        public ActivityFinisher(ITableSelector tableSelector, ITableSelectorFactory tableSelectorFactory)
        {
            this.tableSelector = tableSelector;
            this.tableSelectorFactory = tableSelectorFactory;
        }

        public List<ISelectedColumnHandler> GetRemainingSelectedColumns(DataFilter filter, EntityType entityType)
        {
            List<ISelectedColumnHandler> handlers = new List<ISelectedColumnHandler>();
            // Renames the source table's date column to resultDateColumnName so that AddConstraint
            // can group on the alias instead of the raw column name.
            handlers.Add(new SelectedColumnHandler(tableSelector.GetDateColumnName(), resultDateColumnName, false));

            AggregatorSelectorForMetric metricAggregatorSelector = new AggregatorSelectorForMetric(tableSelector);
            handlers.Add(metricAggregatorSelector.GetColumnDataForKey(Metric.HITS));
            handlers.Add(metricAggregatorSelector.GetColumnDataForKey(Metric.BYTES));

            return handlers;
        }

        public void AddResultColumns(Select select, DataFilter filter, EntityType entityType, ITableSelector resultTableSelector)
        {
            EntityTypeTableSelectorFactory selectorFactory = new EntityTypeTableSelectorFactory();
            EntityTypeTableSelector selector = selectorFactory.GetTableSelectorForEntityType(entityType);

            ISelectedColumnHandler idColumn = new SelectedColumnHandler(selector.IdColumnName, true);
            idColumn.ComputeSelectForColumn(select);

            EntityTableColumnSelector entityTableSelector = new EntityTableColumnSelector(resultTableSelector, true, false);
            ISelectedColumnHandler nameColumn = entityTableSelector.GetColumnDataForKey(entityType);
            nameColumn.ComputeSelectForColumn(select);

            // Sums the hits column resolved by resultTableSelector. That selector may be the
            // original table selector or a ResultTableSelector over a wrapped inner select, so the
            // column name can differ between calls.
            SumAggregatorHandler hits = new SumAggregatorHandler(resultTableSelector.GetHitsColumnName(), resultHitsColumn);
            hits.ComputeSelectForColumn(select);
            
            // Blocked hits are looked up by the literal key "blockedhits", so resultTableSelector
            // has to resolve that key to a real column.
            SumAggregatorHandler blockedHits = new SumAggregatorHandler(resultTableSelector.GetColumnForKey("blockedhits"), DbNames.ResultColumnBlockedHits);
            blockedHits.ComputeSelectForColumn(select);

            // Surf time is added last. It is built from the filter and reads the same result table
            // selector and entity type as the columns above.
            ActivitySurfTimeFinisher surftimeHandler = new ActivitySurfTimeFinisher(filter);
            surftimeHandler.AddInnerSurfToSelect(select, resultTableSelector, entityType);
        }

        public void AddConstraint(Select select, DataFilter filter, EntityType entityType)
        {
            // Groups on the alias given to the date column in GetRemainingSelectedColumns.
            // Changing only one of the two names would leave the group-by pointing at a column
            // that is not selected.
            select.GroupBy(resultDateColumnName);
        }
    }
}
