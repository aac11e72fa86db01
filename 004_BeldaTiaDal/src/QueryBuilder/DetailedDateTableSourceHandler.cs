/*
 * Adds the selector's table with the NOLOCKS hint as the query source. AddTimeFrame leaves the
 * select unchanged, so this handler puts no date bound on the rows.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    class DetailedDateTableSourceHandler : ITableSourceHandler
    {
        ITableSelector tableSelector;
        
        public DetailedDateTableSourceHandler(ITableSelector tableSelector)
        {
            this.tableSelector = tableSelector;
        }

        public void AddSourceTable(Select select)
        {
            select.From(this.tableSelector.GetTableName());
            select.AddTableLock(TableLocks.NOLOCKS);            
        }

        public void AddTimeFrame(Select select)
        {
            
        }
    }
}
