/*
 * Selects the date part of a column through ExtractDate, with grouping turned on in both
 * constructors.
 */
using System;
using System.Linq;

using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;

using BeldaTia.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class DateAggregatorHandler : AbstractSelectedAggregatorHandler
    {
        public DateAggregatorHandler(string name)
            :base(name, String.Empty, true)
        {

        }

        public DateAggregatorHandler(string name, string alias, bool isOrderedBy, bool isOrderedAsc, int sortPriority)
            :base(name, alias, isOrderedBy, isOrderedAsc, sortPriority, true)
        {

        }

        public override Aggregator ComputeAggregator(string name, string alias)
        {
            Aggregator aggregator = new Aggregator(name, alias).ExtractDate();
            return aggregator;
        }

        /// <summary>
        /// Groups by the alias without the base checks on the flag and on an empty alias.
        /// ComputeSelectForColumn still applies those checks, and the one-argument constructor
        /// leaves the alias empty.
        /// </summary>
        public override void GroupBy(QueryBuilder.Select select)
        {
            select.GroupBy(alias);
        }
    }                
}
