/*
 * Uses the minutes table joined to a detailed activity log table as the query source, so each
 * activity row is matched with every minute it overlaps. The constructor rejects any selector not
 * accepted by DetailedTableSelectorValidator, and AddTimeFrame adds no date condition.
 */
using System;

namespace BeldaTia.Dal.QueryBuilder
{
    class MinutesTableSourceHandler : ITableSourceHandler
    {
        ITableSelector tableSelector;
        
        public MinutesTableSourceHandler(ITableSelector tableSelector)
        {
            this.tableSelector = tableSelector;
            
            DetailedTableSelectorValidator validator = new DetailedTableSelectorValidator();
            if (!validator.ValidateTableSelector(tableSelector))
            {                
                throw new ArgumentException("Minutes table must be joined by a detailed activity logs table");
            }
        }

        public void AddSourceTable(Select select)
        {
            select.From(DbNames.TableMinutes);            
            select.AddJoin(GetMinuteActivityLogsJoin());
        }

        /// <summary>
        /// A minute row joins a log row when the minute plus 59 seconds is at or after the row's
        /// date column and the minute is at or before the row's end column. For example, an
        /// activity from 10:05:30 to 10:07:10 matches minutes 10:05, 10:06 and 10:07, giving three
        /// minutes; 10:04 fails the first test and 10:08 fails the second.
        /// </summary>
        private Join GetMinuteActivityLogsJoin()
        {
            Join join = new Join(tableSelector.GetTableName(), "", "", JoinType.Inner);
            join.AddConstraint(ConstraintType.And, String.Format("DATEADD(SECOND, 59, {0})", DbNames.ColumnMinutesMinute), Comparison.GreaterOrEquals, tableSelector.GetDateColumnName());
            join.AddConstraint(ConstraintType.And, DbNames.ColumnMinutesMinute, Comparison.LessOrEquals, tableSelector.GetColumnForKey("end_time"));
            return join;
        }

        public void AddTimeFrame(Select select)
        {
            
        }
    }
}
