/*
 * Excludes rows whose policy has the given policy type, joining the policies table with a left
 * outer join.
 */
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public class ExcludePolicyTypeHandler : IExcludeIds
    {
        PolicyType policyType;
        ITableSelector tableSelector;

        public ExcludePolicyTypeHandler(PolicyType policyType, ITableSelector tableSelector)
        {
            this.policyType = policyType;
            this.tableSelector = tableSelector;
        }
        #region IExcludeIds Members

        public void ExcludeIds(Select select, DbCommand command = null)
        {
            select.LeftOuterJoin(DbNames.TablePolicies, DbNames.ColumnPoliciesId, tableSelector.GetPolicyIdColumnName());
            
            // The grouped condition (type IS NULL OR type <> value) keeps rows with no matching
            // policy, which a bare inequality would drop because a comparison with NULL is never
            // true.
            select.AndExpression(DbNames.ColumnPoliciesPolicytype).IsNull();
            select.Or(DbNames.ColumnPoliciesPolicytype).IsNotEqualTo( QueryHelper.GetDbValueFromPolicyType(policyType));
            select.CloseExpression();
        }

        #endregion
    }
}
