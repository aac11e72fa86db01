/*
 * Breaks blocked hits down by policy type. For non-policy entities, GetRemainingSelectedColumns
 * produces a blocked-hits total (with the allow value as threshold) and three sums keyed on the
 * policy type column: security, filter and download. AddResultColumns then selects the entity id
 * and name plus those four aliases. For policies it instead sums all hits and counts distinct
 * policies and users, and AddResultColumns adds nothing. AddConstraint left-joins the policies
 * table for every entity type, because the non-policy sums read that table's policy type column.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder 
{
    class BlockedPolicyTypeFinisher : IGetEntitiesStatisticsFinisher, IGetEntitiesStatisticsFinisherConstraints, IGetEntitiesStatisticsResultFinisher
    {
        private ITableSelector tableSelector;
        private ITableSelectorFactory tableSelectorFactory;

        /// <summary>
        /// Reuses BlockedActionFinisher's blocked-hits alias, so both statistics expose blocked
        /// hits under the same result name.
        /// </summary>
        static public string resultBlockedHitsColumnName { get { return BlockedActionFinisher.resultColumnNameBlockedHits; } }
        static public string resultSecurityColumnName { get { return DbNames.ResultColumnSecurity; } }
        static public string resultFilterColumnName { get { return DbNames.ResultColumnFiltered; } }
        static public string resultDownloadColumnName { get { return DbNames.ResultColumnDownload; } }
        static public string resultUserCountColumnName { get { return DbNames.ResultColumnUsers; } }
        static public string resultPoliciesCountColumnName { get { return DbNames.ResultColumnPolicies; } }

        public BlockedPolicyTypeFinisher(ITableSelector tableSelector, ITableSelectorFactory tableSelectorFactory)
        {
            this.tableSelector = tableSelector;
            this.tableSelectorFactory = tableSelectorFactory;
        }


        public List<ISelectedColumnHandler> GetRemainingSelectedColumns(DataFilter filter, EntityType entityType)
        {
            List<ISelectedColumnHandler> result = new List<ISelectedColumnHandler>();
            AggregatorSelectorForMetric hitsAggregator = new AggregatorSelectorForMetric(tableSelector);
            // bytesAggregator holds the HITS aggregate name, so every sum below totals hits.
            string bytesAggregator = hitsAggregator.GetColumnDataForKey(Metric.HITS).GetName();
            if (entityType != EntityType.POLICY)
            {
                result.Add(new SumAggregatorIfGreaterThanHandler(tableSelector.GetTypeColumnName(), resultBlockedHitsColumnName, bytesAggregator, Constants.DbActivityAllow));
                // Compares the policies table's type column with a constant. For example, a row
                // whose policy type equals Constants.DbPolicyTypeSecurity adds its hits to
                // resultSecurityColumnName.
                result.Add(new SumAggregatorIfEqualWithHandler(DbNames.ColumnPoliciesPolicytype, resultSecurityColumnName, bytesAggregator, Constants.DbPolicyTypeSecurity));
                result.Add(new SumAggregatorIfEqualWithHandler(DbNames.ColumnPoliciesPolicytype, resultFilterColumnName, bytesAggregator, Constants.DbPolicyTypeFilter));
                result.Add(new SumAggregatorIfEqualWithHandler(DbNames.ColumnPoliciesPolicytype, resultDownloadColumnName, bytesAggregator, Constants.DbPolicyTypeDownload));
            }
            else
            {
                // For policies, every row's hits go into the blocked-hits alias, with no type
                // condition.
                result.Add(new SumAggregatorHandler(bytesAggregator, resultBlockedHitsColumnName));
                result.Add(new CountDistinctAggregatorHandler(tableSelector.GetPolicyIdColumnName(), resultPoliciesCountColumnName));
                result.Add(new CountDistinctAggregatorHandler(tableSelector.GetUserIdColumnName(), resultUserCountColumnName));
            }
            return result;
        }

        public void AddConstraint(Select select, DataFilter filter, EntityType entityType)
        {
            // Unlike BlockedPolicyFinisher, this join is added for every entity type, since the
            // non-policy sums need DbNames.ColumnPoliciesPolicytype from the joined table.
            select.LeftOuterJoin(DbNames.TablePolicies, tableSelector.GetPolicyIdColumnName(), DbNames.ColumnPoliciesId);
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

                // Plain names, read back from the select that produced the sums under these
                // aliases.
                select.AddColumn(resultBlockedHitsColumnName);
                select.AddColumn(resultSecurityColumnName);
                select.AddColumn(resultFilterColumnName);
                select.AddColumn(resultDownloadColumnName);
            }
        }

        
    }
}
