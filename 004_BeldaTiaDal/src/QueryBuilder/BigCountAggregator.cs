/*
 * Builds BigCount aggregators for a named, aliased column, neither sorted nor grouped. A variant
 * applies Nullif with the allow activity value to that same aggregator.
 */
using BeldaTia.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class BigCountAggregatorHandler : AbstractSelectedAggregatorHandler
    {
        public BigCountAggregatorHandler(string name, string alias)
            : base(name, alias, false) //aggregators most probably should without sorting features, group)
        { }

        public override Aggregator ComputeAggregator(string name, string alias)
        {
            Aggregator aggregator = new Aggregator(name, alias).BigCount();
            return aggregator;
        }
    }

    internal class BigCountAggregatorHandlerIifActivityAllow : BigCountAggregatorHandler
    {
        public BigCountAggregatorHandlerIifActivityAllow(string name, string alias)
            : base(name, alias) {}

        public override Aggregator ComputeAggregator(string name, string alias)
        {
            Aggregator aggregator = base.ComputeAggregator(name, alias);

            // Nullif clears Values, so the aggregator ends with Type BigCount, function Nullif and
            // the allow value as its one argument.
            return aggregator.Nullif(Constants.DbActivityAllow);
        }
    }
}
