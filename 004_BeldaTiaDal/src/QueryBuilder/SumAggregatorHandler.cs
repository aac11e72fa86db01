/*
 * Builds Sum aggregators for a named, aliased column, either plain or with an Iif function inside.
 * The two subclasses take the plain Sum first and then apply IifGraterThan or IifEqual. Each
 * stores the compare value, the compared column name and 0 as the three arguments. Grouping is off
 * in every constructor, and sort settings are passed on only by the constructors that take them.
 */
using System.Linq;

using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;

using BeldaTia.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class SumAggregatorHandler : AbstractSelectedAggregatorHandler
    {
        public SumAggregatorHandler(string name, string alias)
            : base(name, alias, false) //aggregators most probably should without sorting features, group
        {

        }

        public SumAggregatorHandler(string name, string alias, bool isOrderedBy, bool isOrderedAsc, int sortPriority)
            : base(name, alias, isOrderedBy, isOrderedAsc, sortPriority)
        {

        }

        public override Aggregator ComputeAggregator(string name, string alias)
        {
            Aggregator aggregator = new Aggregator(name, alias).Sum();
            return aggregator;
        }
    }

    internal class SumAggregatorIfGreaterThanHandler : SumAggregatorHandler
    {
        /// <summary>
        /// Name of the column compared with value; it goes into the aggregator as its second
        /// argument.
        /// </summary>
        private string comparedColumnName;
        private object value;

        public SumAggregatorIfGreaterThanHandler(string name, string alias, string comparedColumnName, object value)
            : base(name, alias)
        {
            this.comparedColumnName = comparedColumnName;
            this.value = value;
        }

        public SumAggregatorIfGreaterThanHandler(string name, string alias, string comparedColumnName, object value, bool isOrderedBy, bool isOrderedAsc, int sortPriority)
            : base(name, alias, isOrderedBy, isOrderedAsc, sortPriority)
        {
            this.comparedColumnName = comparedColumnName;
            this.value = value;
        }

        public override Aggregator ComputeAggregator(string name, string alias)
        {
            // Values end as [value, comparedColumnName, 0]; for example, value 5 and column "HITS"
            // give [5, "HITS", 0], with Type Sum and function IifGraterThan.
            Aggregator aggregator = base.ComputeAggregator(name, alias).IifGraterThan(value, comparedColumnName, (int)0);
            return aggregator;
        }
    }

    internal class SumAggregatorIfEqualWithHandler : SumAggregatorHandler
    {
        private string comparedColumnName;
        private object value;

        public SumAggregatorIfEqualWithHandler(string name, string alias, string comparedColumnName, object value)
            : base(name, alias)
        {
            this.comparedColumnName = comparedColumnName;
            this.value = value;
        }

        public SumAggregatorIfEqualWithHandler(string name, string alias, string comparedColumnName, object value, bool isOrderedBy, bool isOrderedAsc, int sortPriority)
            : base(name, alias, isOrderedBy, isOrderedAsc, sortPriority)
        {
            this.comparedColumnName = comparedColumnName;
            this.value = value;
        }

        public override Aggregator ComputeAggregator(string name, string alias)
        {
            // Same layout as the greater-than variant, [value, comparedColumnName, 0], but with
            // IifEqual as the function.
            Aggregator aggregator = base.ComputeAggregator(name, alias).IifEqual(value, comparedColumnName, (int)0);
            return aggregator;
        }
    }


}
