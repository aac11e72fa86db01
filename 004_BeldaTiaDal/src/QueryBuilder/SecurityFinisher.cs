/*
 * Builds security statistics, limited by AddConstraint to rows whose policy type equals the
 * security value. For non-policy entities, GetRemainingSelectedColumns yields a blocked-hits total
 * and three sums split by the policy basic type (infected, malicious, phishing), and
 * AddResultColumns reads the id, name and those aliases. For policies it yields the policy name,
 * all hits and a distinct user count. In that case AddResultColumns left-joins the policies table
 * to the result table by policy id and selects the policy id, name and both totals.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder {
    class SecurityFinisher : IGetEntitiesStatisticsFinisher, IGetEntitiesStatisticsFinisherConstraints, IGetEntitiesStatisticsResultFinisher
    {
        private ITableSelector tableSelector;
        private ITableSelectorFactory tableSelectorFactory;

        static public string resultInfectedColumnName { get { return DbNames.ResultColumnInfected; } }
        static public string resultMaliciousColumnName { get { return DbNames.ResultColumnMalicious; } }
        static public string resultPhishingColumnName { get { return DbNames.ResultColumnPhishing; } }

        public SecurityFinisher(ITableSelector tableSelector, ITableSelectorFactory tableSelectorFactory)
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
            EntityTypeTableSelectorFactory selectorFactory = new EntityTypeTableSelectorFactory();
            EntityTypeTableSelector policySelector = selectorFactory.GetTableSelectorForEntityType(EntityType.POLICY);
            // One join object links the activity policy id to the policies table's id column. The
            // handlers below that read policy columns share it.
            IJoiningBehavior policyJoin = new LeftOuterJoinBehavior(policySelector.IdColumnName, tableSelector.GetPolicyIdColumnName(), policySelector.TableName);
            if (entityType != EntityType.POLICY)
            {
                result.Add(new SumAggregatorIfGreaterThanHandler(tableSelector.GetTypeColumnName(), BlockedActionFinisher.resultColumnNameBlockedHits, bytesAggregator, Constants.DbActivityAllow));
                SumAggregatorIfEqualWithHandler column = new SumAggregatorIfEqualWithHandler(DbNames.ColumnPoliciesBasicType, resultInfectedColumnName, bytesAggregator, Constants.DbBasicPolicyTypeScanEngines);
                // Only the infected sum carries the join. The malicious and phishing sums read the
                // same policies table column without calling AddJoin themselves.
                column.AddJoin(policyJoin);
                result.Add(column);
                result.Add(new SumAggregatorIfEqualWithHandler(DbNames.ColumnPoliciesBasicType, resultMaliciousColumnName, bytesAggregator, Constants.DbBasicPolicyTypeGaldeRel));
                result.Add(new SumAggregatorIfEqualWithHandler(DbNames.ColumnPoliciesBasicType, resultPhishingColumnName, bytesAggregator, Constants.DbBasicPolicyTypeAntiphishing));
            }
            else
            {
                // For policies, the policy name is selected with the shared join attached, so the
                // policies table is joined in.
                SelectedColumnHandler column = new SelectedColumnHandler(policySelector.NameColumnName, true);
                column.AddJoin(policyJoin);
                result.Add(column);
                result.Add(new SumAggregatorHandler(bytesAggregator, BlockedActionFinisher.resultColumnNameBlockedHits));
                result.Add(new CountDistinctAggregatorHandler(tableSelector.GetUserIdColumnName(), BlockedPolicyFinisher.resultUsersCountColumnName));
            }
            return result;
        }

        public void AddConstraint(Select select, DataFilter filter, EntityType entityType)
        {
            // Applies to every entity type and reads the policies table's type column, so that
            // table must be joined into the select for the condition to resolve.
            select.Where(DbNames.ColumnPoliciesPolicytype).IsEqualTo(Constants.DbPolicyTypeSecurity);
        }

        public void AddResultColumns(Select select, DataFilter filter, EntityType entityType, ITableSelector resultTableSelector)
        {
            List<ISelectedColumnHandler> columnList = new List<ISelectedColumnHandler>();
            if (entityType != EntityType.POLICY)
            {
                EntityTableColumnSelector entityTableSelector = new EntityTableColumnSelector(resultTableSelector, false, false);
                EntityTypeTableSelectorFactory selectorFactory = new EntityTypeTableSelectorFactory();
                EntityTypeTableSelector selector = selectorFactory.GetTableSelectorForEntityType(entityType);
                ISelectedColumnHandler idColumn = new SelectedColumnHandler(selector.IdColumnName, false);
                ISelectedColumnHandler nameColumn = new SelectedColumnHandler(selector.NameColumnName, true);
                idColumn.ComputeSelectForColumn(select);

                // The id and name are added to the select right away. The four totals are
                // collected in columnList and added after the branch.
                entityTableSelector.GetColumnDataForKey(entityType).ComputeSelectForColumn(select);
                columnList.Add(new SelectedColumnHandler(BlockedActionFinisher.resultColumnNameBlockedHits, false));
                columnList.Add(new SelectedColumnHandler(resultInfectedColumnName, false));
                columnList.Add(new SelectedColumnHandler(resultMaliciousColumnName, false));
                columnList.Add(new SelectedColumnHandler(resultPhishingColumnName, false));
            }
            else
            {
                EntityTypeTableSelector policySelector = new EntityTypeTableSelectorFactory().GetTableSelectorForEntityType(EntityType.POLICY);
                // The policy id is qualified with DbNames.ResultTabel, so this branch expects the
                // result select to read from the wrapped result table.
                select.LeftOuterJoin(policySelector.TableName, DbNames.ResultTabel + "." + DbNames.ResultColumnPolicyId, policySelector.IdColumnName);
                columnList.Add(new SelectedColumnHandler(policySelector.IdColumnName, false));
                columnList.Add(new SelectedColumnHandler(policySelector.NameColumnName, false));
                columnList.Add(new SelectedColumnHandler(BlockedActionFinisher.resultColumnNameBlockedHits, false));
                columnList.Add(new SelectedColumnHandler(BlockedPolicyFinisher.resultUsersCountColumnName, false));
            }

            // For policies, columnList holds the policy id and name, blocked hits and user count.
            foreach (ISelectedColumnHandler column in columnList)
            {
                column.ComputeSelectForColumn(select);
            }
        }
    }
}
