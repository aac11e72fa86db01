/*
 * Picks a date or time part of a column according to an optional time scale. The scale given at
 * construction decides the Extract function when ComputeSelectForColumn asks for the aggregator.
 * Grouping in ComputeSelectForColumn depends on the shouldGroupBy argument, which defaults to
 * false.
 */
using System;
using System.Linq;

using BeldaTia.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class DateTimeScaleAggregatorHandler : AbstractSelectedAggregatorHandler
    {
        private TimeScaleType? timeScaleType = null;
        public DateTimeScaleAggregatorHandler(string name, TimeScaleType? timeScaleType, bool shouldGroupBy = false)
            : base(name, String.Empty, shouldGroupBy)
        {
            this.timeScaleType = timeScaleType;
        }

        public DateTimeScaleAggregatorHandler(string name, string alias, TimeScaleType? timeScaleType, bool shouldGroupBy = false)
            : base(name, alias, shouldGroupBy)
        {
            this.timeScaleType = timeScaleType;
        }

        public DateTimeScaleAggregatorHandler(string name, string alias, TimeScaleType? timeScaleType, bool isOrderedBy, bool isOrderedAsc, int sortPriority, bool shouldGroupBy = false)
            : base(name, alias, isOrderedBy, isOrderedAsc, sortPriority, shouldGroupBy)
        {
            this.timeScaleType = timeScaleType;
        }

        public override Aggregator ComputeAggregator(string name, string alias)
        {
            Aggregator aggregator = new Aggregator(name, alias);

            // Example: Hour gives ExtractHour and Week gives ExtractWeek. A scale with no case of
            // its own falls to ExtractDate, while no scale at all gives ExtractYear.
            if (timeScaleType.HasValue)
            {
                switch (timeScaleType.Value)
                {
                    case TimeScaleType.DayOfYear:
                        aggregator = aggregator.ExtractYearDay();
                        break;
                    case TimeScaleType.Hour:
                        aggregator = aggregator.ExtractHour();
                        break;
                    case TimeScaleType.Month:
                        aggregator = aggregator.ExtractMonth();
                        break;
                    case TimeScaleType.Week:
                        aggregator = aggregator.ExtractWeek();
                        break;
                    default:
                        aggregator = aggregator.ExtractDate();
                        break;
                }
            }
            else
            {
                aggregator = aggregator.ExtractYear();
            }

            return aggregator;
        }

        /// <summary>
        /// Unlike the base, groups by the alias whatever shouldGroupBy holds, even when the alias
        /// is empty.
        /// </summary>
        public override void GroupBy(QueryBuilder.Select select)
        {
            select.GroupBy(alias);
        }
    }
}
