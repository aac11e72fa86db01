/*
 * Produces a Count aggregator with the Distinct function for a named, aliased column. Grouping is
 * off, and sorting is available only through the five-argument constructor, which passes its order
 * flags and priority to the base.
 */
using System;
using System.Linq;

using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;

using BeldaTia.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class CountDistinctAggregatorHandler : AbstractSelectedAggregatorHandler
    {
        public CountDistinctAggregatorHandler(string name, string alias)
            : base(name, alias, false) //aggregators most probably should without sorting features, group
        {

        }

        public CountDistinctAggregatorHandler(string name, string alias, bool isOrderedBy, bool isOrderedAsc, int sortPriority)
            : base(name, alias, isOrderedBy, isOrderedAsc, sortPriority)
        {

        }

        public override Aggregator ComputeAggregator(string name, string alias)
        {
            Aggregator aggregator = new Aggregator(name, alias).Count().Distinct();
            return aggregator;
        }
    }
}
