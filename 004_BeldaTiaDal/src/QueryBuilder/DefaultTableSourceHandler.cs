/*
 * Adds the selector's table, with the NOLOCKS hint, as the query source. It restricts rows to the
 * filter's date range by comparing the raw date column against the range's Start and End.
 */
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class DefaultTableSourceHandler: ITableSourceHandler
    {
        ITableSelector tableSelector;
        DataFilterWrapperBase filter;
                
        public DefaultTableSourceHandler(ITableSelector tableSelector, DataFilterWrapperBase filter)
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
            select.Where(this.tableSelector.GetDateColumnName()).IsBetween(this.filter.GetDateRange().Start, this.filter.GetDateRange().End);
        }
    }
}
