/*
 * Sums a column through the base sum handler and adds an if-not-null formula with columnToSum and
 * 0. When those are the aggregator's two values, FBCommandHelper renders sum(iif(name IS NOT NULL,
 * columnToSum, 0)), so rows where name is NULL add 0.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    internal class SumAggregatorIfIsNotNullHandler : SumAggregatorHandler
    {
        private string columnToSum;

        public SumAggregatorIfIsNotNullHandler(string name, string alias, string columnToSum) : base(name, alias)
        {
            this.columnToSum = columnToSum;
        }

        public SumAggregatorIfIsNotNullHandler(string name, string alias, string columnToSum, bool isOrderedBy, bool isOrderedAsc, int sortPriority) : base
            (name, alias, isOrderedBy, isOrderedAsc, sortPriority)
        {
            this.columnToSum = columnToSum;
        }

        public override BeldaTia.Dal.QueryBuilder.Aggregator ComputeAggregator(string name, string alias)
        {
            var aggregator = base.ComputeAggregator(name, alias).IfIsNotNull(columnToSum, 0);
            return aggregator;
        }
    }
}
