/*
 * Selects a column as a list aggregate over its distinct values, under the given alias.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    internal class ListDistinctAggregatorHandler : AbstractSelectedAggregatorHandler
    {
        public ListDistinctAggregatorHandler(string name, string alias) : base(name, alias, false) { }

        public ListDistinctAggregatorHandler(string name, string alias, bool isOrderedBy, bool isOrderedAsc, int sortPriority) : base
            (name, alias, isOrderedBy, isOrderedAsc, sortPriority, false) { }

        /// <summary>
        /// Builds a new Aggregator for the handler's name and alias and chains Distinct() and
        /// List() on it.
        /// </summary>
        public override BeldaTia.Dal.QueryBuilder.Aggregator ComputeAggregator(string name, string alias)
        {
            var aggregator = new Aggregator(name, alias).Distinct().List();
            return aggregator;
        }

    }
}
