using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Customizable options for the final select for getting statistics, based on the data filter site type and depending on what you want to return
    /// Same as default, list on all Sites, but pivoted by policy
    /// </summary>
    internal class DetailedSecurityChartFinisher : AbstractSecurityChartFinisher
    {
        /// <summary>
        /// Creates the finisher for the given basic policy type
        /// </summary>
        /// <param name="basicPolicyType"></param>
        public DetailedSecurityChartFinisher(BasicPolicyType basicPolicyType) : base(basicPolicyType) { }

        public override void AddConstraintsToSelect(Select select, ITableSelector tableSelector)
        {
            // Left outer join with policies, not all Sites are rated
            select.LeftOuterJoin(policyTableSelector.TableName, tableSelector.GetPolicyIdColumnName(), policyTableSelector.IdColumnName);

            // Called after the join so the policy table is in scope.
            base.AddConstraintsToSelect(select, tableSelector);
        }

        public override void AddSelectedColumnToSelect(Select select, ITableSelector tableSelector)
        {
            List<ISelectedColumnHandler> activityColumnList = new List<ISelectedColumnHandler>
            {
                new BigCountAggregatorHandler(tableSelector.GetTableIdColumnName(), DbNames.ResultColumnActivity)
            };
            foreach (ISelectedColumnHandler selectedColumn in activityColumnList) { selectedColumn.ComputeSelectForColumn(select); }
        }
    }
}
