using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Customizable options for the final select for getting statistics, based on the data filter site type and depending on what you want to return
    /// </summary>
    internal abstract class AbstractSecurityChartFinisher
    {
        /// <summary>
        /// Policies table selector
        /// </summary>
        protected EntityTypeTableSelector policyTableSelector;

        private BasicPolicyType basicPolicyType;

        public static string BasicPolicyTypeColumnName { get { return DbNames.ColumnPoliciesBasicType; } }

        public AbstractSecurityChartFinisher(BasicPolicyType basicPolicyType)
        {
            EntityTypeTableSelectorFactory factory = new EntityTypeTableSelectorFactory();
            policyTableSelector = factory.GetTableSelectorForEntityType(EntityType.Policies);

            this.basicPolicyType = basicPolicyType;
        }

        public virtual void AddConstraintsToSelect(Select select, ITableSelector tableSelector)
        {
            // Subclasses add their join before calling this, so the policy type column can be
            // resolved.
            select.Where(BasicPolicyTypeColumnName).IsEqualTo(QueryHelper.GetDbValueFromBasicPolicyType(basicPolicyType));
        }

        public abstract void AddSelectedColumnToSelect(Select select, ITableSelector tableSelector);
    }
}
