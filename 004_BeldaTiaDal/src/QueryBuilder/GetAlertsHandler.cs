/*
 * Builds the command that lists alerts for a date range, one page at a time. The constructor turns
 * the date range into a context manager and the page info into a paging behavior. PrepareGetAlerts
 * fills an empty select from the provider with columns, constraints and sorting from the context
 * manager. It then adds paging and writes the statement into the command.
 */
using BeldaTia.Common.Data;
using System.Data.Common;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Handles computing the select statement to get a list of alerts
    /// </summary>
    internal class GetAlertsHandler
    {
        private DbProviderBase provider;
        private DateRange dateRange;
        private PageInfo pageInfo;

        private AlertsLogsContextManager contextManager;
        private DefaultPageingBehavior pageingBehavior;

        public GetAlertsHandler(DbProviderBase provider, DateRange dateRange, PageInfo pageInfo)
        {
            this.provider = provider;
            this.dateRange = dateRange;
            this.pageInfo = pageInfo;

            contextManager = new AlertsLogsContextManager(dateRange);
            pageingBehavior = new DefaultPageingBehavior(pageInfo);
        }

        public void PrepareGetAlerts(DbCommand command)
        {
            Select select = provider.GetEmptySelect();

            //Adds selected columns
            contextManager.AddColumnsToSelect(select);

            //Adds constraints
            contextManager.AddConstraints(select);

            //Adds sorting        
            contextManager.AddSortColumns(select);

            // Paging is added only after the sort columns are already on the select.
            pageingBehavior.CompletePageing(select);

            //Computes command
            select.PrepareCommand(command);
        }
    }
}
