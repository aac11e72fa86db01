/*
 * Builds blocked-activity statistics. For non-policy entities, GetRemainingSelectedColumns
 * produces conditional sums over the activity type column: a blocked-hits total that uses the
 * allow value as its threshold, and one exact-match sum each for blocked, limited, warned and
 * warned-and-continue. AddResultColumns then selects the entity id and name and reads those five
 * aliases by name. For policies, it instead sums all hits and counts distinct policies and users,
 * and AddResultColumns adds nothing. AddConstraint adds nothing for any entity type.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder {
    class BlockedActionFinisher : IGetEntitiesStatisticsFinisher, IGetEntitiesStatisticsFinisherConstraints, IGetEntitiesStatisticsResultFinisher
    {
        private ITableSelector tableSelector;
        private ITableSelectorFactory tableSelectorFactory;

        /// <summary>
        /// These static aliases name the columns produced in GetRemainingSelectedColumns and read
        /// back in AddResultColumns. Other finishers also reference resultColumnNameBlockedHits, so
        /// it is shared across statistics.
        /// </summary>
        static public string resultColumnNameBlocked { get { return DbNames.ResultColumnBlocked; } }
        static public string resultColumnNameLimited { get { return DbNames.ResultColumnLimited; } }
        static public string resultColumnNameWarned { get { return DbNames.ResultColumnWarned; } }
        static public string resultColumnNameWarnedAndContinue { get { return DbNames.ResultColumnWarnedAndContinue; } }
        static public string resultColumnNameBlockedHits { get { return DbNames.ResultColumnBlockedHits; } }
        static public string resultColumnPoliciesCount { get { return DbNames.ResultColumnPolicies; } }

        public BlockedActionFinisher(ITableSelector tableSelector, ITableSelectorFactory tableSelectorFactory) 
        {
            this.tableSelector = tableSelector;
            this.tableSelectorFactory = tableSelectorFactory;
        }

        public List<ISelectedColumnHandler> GetRemainingSelectedColumns(DataFilter filter, EntityType entityType)
        {
            List<ISelectedColumnHandler> result = new List<ISelectedColumnHandler>();
            AggregatorSelectorForMetric hitsAggregator = new AggregatorSelectorForMetric(tableSelector);
            // bytesAggregator holds the name of the HITS aggregate, so every sum built below adds
            // up hits.
            string bytesAggregator = hitsAggregator.GetColumnDataForKey(Metric.HITS).GetName();
            if (entityType != EntityType.POLICY)
            {
                // Blocked hits goes through the greater-than handler, with
                // Constants.DbActivityAllow as its threshold. Each of the four sums after it
                // matches one exact activity type constant.
                result.Add(new SumAggregatorIfGreaterThanHandler(tableSelector.GetTypeColumnName(), resultColumnNameBlockedHits, bytesAggregator, Constants.DbActivityAllow));
                result.Add(new SumAggregatorIfEqualWithHandler(tableSelector.GetTypeColumnName(), resultColumnNameBlocked, bytesAggregator, Constants.DbActivityBlocked));
                result.Add(new SumAggregatorIfEqualWithHandler(tableSelector.GetTypeColumnName(), resultColumnNameLimited, bytesAggregator, Constants.DbActivityLimited));
                result.Add(new SumAggregatorIfEqualWithHandler(tableSelector.GetTypeColumnName(), resultColumnNameWarned, bytesAggregator, Constants.DbActivityWarned));
                result.Add(new SumAggregatorIfEqualWithHandler(tableSelector.GetTypeColumnName(), resultColumnNameWarnedAndContinue, bytesAggregator, Constants.DbActivityWarnedAndContinue));
            }
            else
            {
                // For policies there is no split by type: every row's hits are summed under the
                // shared blocked-hits alias.
                result.Add(new SumAggregatorHandler(bytesAggregator, DbNames.ResultColumnBlockedHits));
                result.Add(new CountDistinctAggregatorHandler(tableSelector.GetPolicyIdColumnName(), resultColumnPoliciesCount));
                result.Add(new CountDistinctAggregatorHandler(tableSelector.GetUserIdColumnName(), DbNames.ResultColumnUsers));
            }
            return result;
        }

        public void AddConstraint(Select select, DataFilter filter, EntityType entityType) { }

        public void AddResultColumns(Select select, DataFilter filter, EntityType entityType, ITableSelector resultTableSelector)
        {
            // For policies nothing is added here. GetEntitiesStatisticsHandler uses the statistics
            // select itself as the result for policy blocked actions, so the aggregates built in
            // GetRemainingSelectedColumns are already in that select.
            if (entityType != EntityType.POLICY)
            {
                EntityTableColumnSelector entityTableSelector = new EntityTableColumnSelector(resultTableSelector, false, false);
                EntityTypeTableSelectorFactory selectorFactory = new EntityTypeTableSelectorFactory();
                EntityTypeTableSelector selector = selectorFactory.GetTableSelectorForEntityType(entityType);
                ISelectedColumnHandler idColumn = new SelectedColumnHandler(selector.IdColumnName, false);
                idColumn.ComputeSelectForColumn(select);

                ISelectedColumnHandler nameColumn = entityTableSelector.GetColumnDataForKey(entityType);
                nameColumn.ComputeSelectForColumn(select);
                // These are plain column names, not aggregates. The sums were computed under these
                // aliases in the statistics select and are only read back here.
                select.AddColumn(resultColumnNameBlockedHits);
                select.AddColumn(resultColumnNameBlocked);
                select.AddColumn(resultColumnNameLimited);
                select.AddColumn(resultColumnNameWarned);
                select.AddColumn(resultColumnNameWarnedAndContinue);
            }
        }
    }
}
