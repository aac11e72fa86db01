using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Query Builder that builds a constrain because the metric is HighScore which depends on a policy
    /// </summary>
    internal class SecurityConstraintsHandler
    {
        /// <summary>
        /// Joined Table Selector
        /// </summary>
        private ITableSelector tableSelector;
        private BasicPolicyType basicPolicyType;

        private IJoiningBehavior joiningBehavior;

        /// <summary>
        /// Policies table selector
        /// </summary>
        private EntityTypeTableSelector policyTableSelector;

        /// <summary>
        /// Uses the same column name as AbstractSecurityChartFinisher, so both build the same
        /// policy type constraint.
        /// </summary>
        public static string BasicPolicyTypeColumnName { get { return DbNames.ColumnPoliciesBasicType; } }

        /// <summary>
        /// Query Builder that builds a constrain because the metric is HighScore which depends on a policy
        /// </summary>
        /// <param name="tableSelector">Table selector to be join on and with</param>
        /// <param name="basicPolicyType">Basic policy type</param>
        public SecurityConstraintsHandler(ITableSelector tableSelector, BasicPolicyType basicPolicyType)
        {
            this.tableSelector = tableSelector;
            this.basicPolicyType = basicPolicyType;

            // Create a Policies based default table selector
            EntityTypeTableSelectorFactory factory = new EntityTypeTableSelectorFactory();
            policyTableSelector = factory.GetTableSelectorForEntityType(EntityType.Policies);
        }

        public void ChangeJoiningBehavior(IJoiningBehavior joiningBehavior)
        {
            this.joiningBehavior = joiningBehavior;
        }

        public void AddInnerJoinBehavior()
        {
            // An inner join keeps only rows whose policy id matches a policy.
            joiningBehavior = new InnerJoinBehavior(policyTableSelector.IdColumnName, tableSelector.GetPolicyIdColumnName(), policyTableSelector.TableName);
        }

        public void AddLeftOuterJoinBehavior()
        {
            joiningBehavior = new LeftOuterJoinBehavior(policyTableSelector.IdColumnName, tableSelector.GetPolicyIdColumnName(), policyTableSelector.TableName);
        }

        /// <summary>
        /// Adds where constraints because it depends on a security policy
        /// </summary>
        /// <param name="select"></param>
        public void ComputeSelectForConstraints(Select select)
        {
            // And where security policy is of the given basic type
            select.Where(BasicPolicyTypeColumnName).IsEqualTo(QueryHelper.GetDbValueFromBasicPolicyType(basicPolicyType));

            // The join is optional and is set by one of the methods above.
            if (joiningBehavior != null)
            {
                joiningBehavior.AddJoin(select);
            }
        }
    }
}
