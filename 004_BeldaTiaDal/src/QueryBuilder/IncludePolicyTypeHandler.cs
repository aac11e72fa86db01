/*
 * Keeps only rows whose policy has the given type by left outer joining the policies table and
 * requiring its type column to equal the stored value.
 */
using System.Data.Common;
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public class IncludePolicyTypeHandler : IIncludeIds
    {
        PolicyType policyType;
        ITableSelector tableSelector;

        public IncludePolicyTypeHandler(PolicyType policyType, ITableSelector tableSelector)
        {
            this.tableSelector = tableSelector;
            this.policyType = policyType;
        }
        #region IIncludeIds Members

        public  void IncludeIds(Select select, bool acceptNulls = false, DbCommand command = null)
        {
            // Rows with no matching policy get a NULL type, which never equals the value, so they
            // are dropped; acceptNulls and command are ignored.
            select.LeftOuterJoin(DbNames.TablePolicies, DbNames.ColumnPoliciesId, tableSelector.GetPolicyIdColumnName());
            select.Where(DbNames.ColumnPoliciesPolicytype).IsEqualTo(QueryHelper.GetDbValueFromPolicyType(policyType));
        }

        #endregion
    }
}
