/*
 * Turns a date aggregate of one column into a WHERE condition instead of a selected column. The
 * condition keeps rows whose value lies between the stored start and end dates.
 */
using System;

namespace BeldaTia.Dal.QueryBuilder 
{
    class DateAggregatorConstraintHandler : DateAggregatorHandler 
    {
        private DateTime start;
        private DateTime end;
        
        public DateAggregatorConstraintHandler(String name, DateTime start, DateTime end) : base(name) 
        {
            this.start = start;
            this.end = end;
        }

        public override void ComputeSelectForColumn(Select select) 
        {
            // An empty alias is passed because the computed expression is used only inside the
            // condition and never appears as a named output column.
            select.Where(ComputeAggregator(name, string.Empty)).IsBetween(start, end);
        }
    }
}
