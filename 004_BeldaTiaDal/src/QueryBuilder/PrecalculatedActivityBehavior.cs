/*
 * Builds the selected columns of an activity statistics query read from precalculated tables. It
 * adds the entity id and name through the base class, a hits aggregate from
 * HitsCountPrecalculatedBehavior, and a summed blocked-hits column. For the User entity it also
 * adds a surf-time column. It adds no constraints.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;


namespace BeldaTia.Dal.QueryBuilder
{
    internal class PrecalculatedActivityBehavior : AbstractPrecalculatedBandwidthBehavior
    {
        /// <summary>
        /// Database provider, passed on to HitsCountPrecalculatedBehavior.
        /// </summary>
        DbProviderBase provider;
        public static string GetResultBlocksCountColumnName
        {
            get
            {
                return DbNames.ResultColumnBlockedHits;
            }
        }

        public PrecalculatedActivityBehavior(ITableSelector tableSelector, DbProviderBase provider)
            : base(tableSelector)
        {
            this.provider = provider;
        }

        public override void AddSelectedColumnsToSelect(Select select, EntityType entityType, DataFilter filter, StatisticInfo statisticInfo)
        {
            // Id and name are added before the aggregates and the surf-time column.
            AddCommonColumnsToSelect(select, entityType);
            List<ISelectedColumnHandler> selectedColumns = new List<ISelectedColumnHandler>();
            //Add SUM Columns
            HitsCountPrecalculatedBehavior hitsPrecalculatedBehavior = new HitsCountPrecalculatedBehavior(new TableSelectorFactory(), false, provider);
            selectedColumns.Add(hitsPrecalculatedBehavior.GetPrecalculatedHitsAggregator(filter, tableSelector));
            // The blocks column is looked up under blocksKey in the precalculated table selector
            // and aliased to the blocked-hits result column.
            selectedColumns.Add(new SumAggregatorHandler(tableSelector.GetColumnForKey(PrecalculatedTableSelectorFactory.blocksKey), DbNames.ResultColumnBlockedHits));
            foreach (var item in selectedColumns)
            {
                item.ComputeSelectForColumn(select);
            }

            // Surf time is added last, and only when the entity type is User.
            PrecalculatedActivitySurfTime precalculatedActivitySurfTime = new PrecalculatedActivitySurfTime(filter);
            precalculatedActivitySurfTime.AddInnerSurfToSelect(select, tableSelector, entityType);
        }

        public override void AddConstraintsToSelect(Select select, EntityType entityType, DataFilter filter, StatisticInfo statisticInfo)
        {
            //no behavior needed
        }
    }
}
