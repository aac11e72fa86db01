/*
 * Selects the entity id and name plus summed download and upload columns from a precalculated
 * table. The sums are aliased with BandwidthFinisher's result names so the result has the same
 * names as on the default path. It adds no constraints.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class PrecalculatedBandwidthBehavior: AbstractPrecalculatedBandwidthBehavior
    {
        public PrecalculatedBandwidthBehavior(ITableSelector tableSelector) :base(tableSelector)
        {
        }
        public override void AddSelectedColumnsToSelect(Select select, EntityType entityType, DataFilter filter, StatisticInfo statisticInfo)
        {
            AddCommonColumnsToSelect(select, entityType);
            // Column names come straight from the table selector; there is no category-specific
            // switch as in BandwidthFinisher.GetBandwidthColumnNames.
            List<ISelectedColumnHandler> selectedColumns = new List<ISelectedColumnHandler>();
            //Add SUM Columns
            selectedColumns.Add(new SumAggregatorHandler(tableSelector.GetDownloadColumnName(), BandwidthFinisher.resultDownloadColumnName));
            selectedColumns.Add(new SumAggregatorHandler(tableSelector.GetUploadColumnName(), BandwidthFinisher.resultUploadColumnName));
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
