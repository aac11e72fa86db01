/*
 * Supplies, for policy blocked-policy-type statistics, a column handler that selects the policy
 * type from the policies table. The table is left-joined on the activity policy id, so activity
 * rows without a matching policy stay in. AddJoiningBehavior throws ArgumentException on every
 * call.
 */
using System;

namespace BeldaTia.Dal.QueryBuilder
{
    class PolicyBlockedPolicyTypeColumnBuilder : ISeletedColumnHandlerBuilder
    {
        private ITableSelector tableSelector;

        public PolicyBlockedPolicyTypeColumnBuilder(ITableSelector tableSelector)
        {
            this.tableSelector = tableSelector;
        }

        public ISelectedColumnHandler GetColumn()
        {
            // The join condition uses the policy id column name from the selector, so the selector
            // must resolve that column for the join to be valid.
            return new SelectedColumnHandlerLeftJoinDependency(DbNames.ColumnPoliciesPolicytype, DbNames.ResultColumnPolicyType, tableSelector.GetPolicyIdColumnName(), DbNames.TablePolicies, DbNames.ColumnPoliciesId, true);
        }

        public void AddJoiningBehavior(IJoiningBehavior join)
        {
            throw new ArgumentException("no join behavior defined for policy blocked policy builder class");
        }
    }
}
