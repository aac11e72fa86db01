using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Customizable options for the final select for getting statistics, based on the data filter site type and depending on what you want to return
    /// Default one, list all data availble for visitors
    /// </summary>
    internal class DefaultSecurityChartFinisher : AbstractSecurityChartFinisher
    {
        /// <summary>
        /// Creates the finisher for the given basic policy type
        /// </summary>
        /// <param name="basicPolicyType"></param>
        public DefaultSecurityChartFinisher(BasicPolicyType basicPolicyType) : base(basicPolicyType) { }

        public override void AddConstraintsToSelect(Select select, ITableSelector tableSelector)
        {
            // Inner join with policies, only rated Sites
            select.InnerJoin(policyTableSelector.TableName, tableSelector.GetPolicyIdColumnName(), policyTableSelector.IdColumnName);
            base.AddConstraintsToSelect(select, tableSelector);
        }

        public override void AddSelectedColumnToSelect(Select select, ITableSelector tableSelector)
        {
            List<ISelectedColumnHandler> selectedColumnList = new List<ISelectedColumnHandler>
            {
                new SumAggregatorHandler(tableSelector.GetHitsColumnName(), string.Empty)
            };
            foreach (ISelectedColumnHandler selectedColumn in selectedColumnList) { selectedColumn.ComputeSelectForColumn(select); }
        }
    }
}
