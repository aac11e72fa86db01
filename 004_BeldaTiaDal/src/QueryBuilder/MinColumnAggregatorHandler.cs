/*
 * Produces a Min aggregator over a named column under an alias, with grouping off and no sort
 * settings, so AddSort(select) never adds an order for it.
 */
using System.Linq;

using BeldaTia.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class MinColumnAggregatorHandler : AbstractSelectedAggregatorHandler
    {
        public MinColumnAggregatorHandler(string name, string alias)
            : base(name, alias, false) //aggregators most probably should without sorting features, group)
        { }

        public override Aggregator ComputeAggregator(string name, string alias)
        {
            Aggregator aggregator = new Aggregator(name, alias).Min();
            return aggregator;
        }
    }
}
