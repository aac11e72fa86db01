/*
 * Adds the selector's table with the NOLOCKS hint as the query source, and bounds rows by the date
 * part of the date column rather than its full value.
 */
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class TrimmedDateTableSourceHandler : ITableSourceHandler
    {
        ITableSelector tableSelector;
        DataFilterWrapperBase filter;

        public TrimmedDateTableSourceHandler(ITableSelector tableSelector, DataFilterWrapperBase filter)
        {
            this.filter = filter;
            this.tableSelector = tableSelector;
        }

        public void AddSourceTable(Select select)
        {            
            select.From(this.tableSelector.GetTableName());
            select.AddTableLock(TableLocks.NOLOCKS);
        }

        public void AddTimeFrame(Select select)
        {
            // For example, a row stamped 18:30 on the range's last day passes when End has no time
            // part. Comparing the raw column, as DefaultTableSourceHandler does, would exclude it.
            select.Where(new Aggregator(this.tableSelector.GetDateColumnName()).ExtractDate()).IsBetween(this.filter.GetDateRange().Start, this.filter.GetDateRange().End);
        }
    }
}
