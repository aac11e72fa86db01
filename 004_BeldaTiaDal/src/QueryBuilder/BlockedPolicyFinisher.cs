/*
 * Builds blocked-by-policy statistics. For non-policy entities, GetRemainingSelectedColumns adds
 * only the BYTES metric aggregate, and AddResultColumns selects the entity id, the entity name and
 * the blocked-hits result column. For policies, the statistics select carries the policy name, the
 * BYTES aggregate, the policy type and a distinct user count. AddConstraint left-joins the
 * policies table on the policy id so those policy columns resolve, and AddResultColumns adds
 * nothing.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder 
{
    class BlockedPolicyFinisher : IGetEntitiesStatisticsFinisher, IGetEntitiesStatisticsFinisherConstraints, IGetEntitiesStatisticsResultFinisher
    {
        private ITableSelector tableSelector;
        private ITableSelectorFactory tableSelectorFactory;

        static public string resultPoliciesNameColumnName { get { return DbNames.ColumnPoliciesName; } }
        /// <summary>
        /// The static alias comes from the metric selector's blocked-hits name. AddResultColumns
        /// reads the instance field blockedHitsColumnName instead, which uses
        /// DbNames.ResultColumnBlockedHits.
        /// </summary>
        static public string resultBlockedHitsColumnName { get { return AggregatorSelectorForMetric.resultColumnForMetricBlockedHits; } }
        static public string resultPolicyTypeColumnName { get { return DbNames.ResultColumnPolicyType; } }
        static public string resultUsersCountColumnName { get { return DbNames.ResultColumnUsers; } }
        private string blockedHitsColumnName;

        public BlockedPolicyFinisher(ITableSelector tableSelector, ITableSelectorFactory tableSelectorFactory)
        {
            this.tableSelector = tableSelector;
            this.tableSelectorFactory = tableSelectorFactory;
            // Set once at construction and read in AddResultColumns as a plain column name of the
            // result select.
            blockedHitsColumnName = DbNames.ResultColumnBlockedHits;
        }


        public List<ISelectedColumnHandler> GetRemainingSelectedColumns(DataFilter filter, EntityType entityType)
        {
            List<ISelectedColumnHandler> result = new List<ISelectedColumnHandler>();
            AggregatorSelectorForMetric hitsAggregator = new AggregatorSelectorForMetric(tableSelector);
            if (entityType != EntityType.POLICY)
            {
                result.Add(hitsAggregator.GetColumnDataForKey(Metric.BYTES));
            }
            else
            {
                result.Add(new SelectedColumnHandler(DbNames.ColumnPoliciesName, true));
                result.Add(hitsAggregator.GetColumnDataForKey(Metric.BYTES));
                // Policy type is read from the policies table and renamed to
                // resultPolicyTypeColumnName. It resolves only because AddConstraint adds the
                // policies join when the entity type is POLICY.
                result.Add(new SelectedColumnHandler(DbNames.ColumnPoliciesPolicytype, DbNames.ResultColumnPolicyType, true));
                // Counts distinct user ids, so many rows from one user add 1 to the count.
                result.Add(new CountDistinctAggregatorHandler(tableSelector.GetUserIdColumnName(), DbNames.ResultColumnUsers));
            }
            return result;
        }

        public void AddConstraint(Select select, DataFilter filter, EntityType entityType)
        {
            if (entityType == EntityType.POLICY)
            {
                // The join is left outer, so activity rows whose policy id has no match in the
                // policies table are kept in the counts.
                select.LeftOuterJoin(DbNames.TablePolicies, tableSelector.GetPolicyIdColumnName(), DbNames.ColumnPoliciesId);
            }
        }

        public void AddResultColumns(Select select, DataFilter filter, EntityType entityType, ITableSelector resultTableSelector)
        {
            if (entityType != EntityType.POLICY)
            {
                EntityTypeTableSelectorFactory selectorFactory = new EntityTypeTableSelectorFactory();
                EntityTypeTableSelector selector = selectorFactory.GetTableSelectorForEntityType(entityType);

                ISelectedColumnHandler idColumn = new SelectedColumnHandler(selector.IdColumnName, false);
                idColumn.ComputeSelectForColumn(select);
                
                EntityTableColumnSelector entityTableSelector = new EntityTableColumnSelector(resultTableSelector, false, false);
                ISelectedColumnHandler nameColumn = entityTableSelector.GetColumnDataForKey(entityType);
                nameColumn.ComputeSelectForColumn(select);

                // Added by name only, so the blocked-hits column must already exist in the select
                // that this result reads from.
                select.AddColumn(blockedHitsColumnName);
            }
        }
    }
}
