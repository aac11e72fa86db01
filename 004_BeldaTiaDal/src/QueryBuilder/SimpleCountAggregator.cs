/*
 * Builds plain Count aggregators for a column, plus a variant that counts "*".
 * SimpleCountAggregatorHandler counts the given name under its alias. CountAllAggregatorHandler
 * always counts "*" and drops the alias, so its aggregator's Alias is null. Neither groups, and
 * only the constructors with order flags let AddSort(select) add an order.
 */
using System;
using System.Linq;

using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;

using BeldaTia.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    #region count aggregators

    internal class SimpleCountAggregatorHandler : AbstractSelectedAggregatorHandler
    {
        public SimpleCountAggregatorHandler(string name)
            : base(name, false) //aggregators most probably should without sorting features, group
        {
        }
                
        public SimpleCountAggregatorHandler(string name, string alias)
            : base(name, alias, false) //aggregators most probably should without sorting features, group
        {
        }

        public SimpleCountAggregatorHandler(string name, string alias, bool isOrderedBy, bool isOrderedAsc, int sortPriority)
            : base(name, alias, isOrderedBy, isOrderedAsc, sortPriority)
        {

        }

        public override Aggregator ComputeAggregator(string name, string alias)
        {
            Aggregator aggregator = new Aggregator(name, alias).Count();
            return aggregator;
        }
    }    
    
    internal class CountAllAggregatorHandler : SimpleCountAggregatorHandler
    {
        public CountAllAggregatorHandler()
            : base("*")
        {
        }

        public CountAllAggregatorHandler(bool isOrderedBy, bool isOrderedAsc, int sortPriority)
            : base("*", String.Empty, isOrderedBy, isOrderedAsc, sortPriority)
        {

        }

        /// <summary>
        /// Uses the one-argument Aggregator constructor, so the alias passed in, String.Empty from
        /// the base, is dropped. AddSort(select, order) still falls back to the name "*".
        /// </summary>
        public override Aggregator ComputeAggregator(string name, string alias)
        {
            Aggregator aggregator = new Aggregator(name).Count();
            return aggregator;
        }
    }

    #endregion
}
