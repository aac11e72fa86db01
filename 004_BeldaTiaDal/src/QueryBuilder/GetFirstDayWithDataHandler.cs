/*
 * Builds a query for the earliest date stamp present in the activity logs.
 */
using System.Data.Common;
using BeldaTia.Dal.QueryBuilder.Interfaces;

namespace BeldaTia.Dal.QueryBuilder
{
    public class GetFirstDayWithDataHandler : IScalarDataHandler
    {
        private DbProviderBase provider;

        public GetFirstDayWithDataHandler(DbProviderBase dbProvider)
        {
            this.provider = dbProvider;
        }

        public void PrepareCommand(DbCommand command)
        {
            Select select = provider.GetEmptySelect();
            select.From(DbNames.TableActivitylogs);
            select.AddColumn(DbNames.ColumnActivitylogsDatastamp);
            // Grouping collapses repeated stamps, and ascending order puts the earliest first.
            select.GroupBy(DbNames.ColumnActivitylogsDatastamp);
            select.OrderAsc(DbNames.ColumnActivitylogsDatastamp);
            // With both arguments set to 1, the output is restricted to a single row.
            select.Paged(1, 1);
            select.PrepareCommand(command);
        }
    }
}
