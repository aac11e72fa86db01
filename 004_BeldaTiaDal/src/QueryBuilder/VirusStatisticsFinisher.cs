/*
 * Builds the select list for per-threat statistics: the threat ID, the threat name taken from the
 * threat entity table through an inner join, the sum of hits and the count of distinct users. The
 * two static aliases are shared with VirusStatisticsSortingBehavior, which sorts by them.
 */
using System.Collections.Generic;
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class VirusStatisticsFinisher
    {
        ITableSelector tableSelector;
        EntityTypeTableSelector virusTableSelector;

        public static string ResultColumnHits
        {
            get { return DbNames.ResultColumnHits; }
        }

        public static string ResultColumnUserCount
        {
            get { return DbNames.ResultColumnUsers; }
        }
        

        public VirusStatisticsFinisher(ITableSelector tableSelector)
        {
            this.tableSelector = tableSelector;

            var factory = new EntityTypeTableSelectorFactory();
            virusTableSelector = factory.GetTableSelectorForEntityType(EntityType.ThreatName);
        }
        public List<ISelectedColumnHandler> GetSelectedColumns(DataFilterWrapperBase filterWrapper)
        {
            var resultColumns = new List<ISelectedColumnHandler>();

            resultColumns.Add(new SelectedColumnHandler(tableSelector.GetThreatIdColumnName(), true));

            var virusNameColumnHandler = new SelectedColumnHandler(virusTableSelector.NameColumnName, true);
            // An inner join where the threat table's ID equals the activity's threat ID, so rows
            // whose threat ID has no match in that table are dropped.
            virusNameColumnHandler.AddJoin(new InnerJoinBehavior(virusTableSelector.IdColumnName, tableSelector.GetThreatIdColumnName(), virusTableSelector.TableName));
            resultColumns.Add(virusNameColumnHandler);

            resultColumns.Add(new SumAggregatorHandler(tableSelector.GetHitsColumnName(), ResultColumnHits));
            resultColumns.Add(new CountDistinctAggregatorHandler(tableSelector.GetUserIdColumnName(), ResultColumnUserCount));
            return resultColumns;
        }
    }
}
