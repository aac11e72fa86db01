/*
 * Prepares a count query over alert logs. The context manager is built from the filter once, at
 * construction. PrepareCommand then adds the count column and the date range, alert type, name and
 * alert-ID constraints to an empty Select before writing it into the command.
 */
using BeldaTia.Common.Data;
using BeldaTia.Dal.QueryBuilder.Interfaces;

namespace BeldaTia.Dal.QueryBuilder
{
    class GetAlertsCountHandler : IScalarDataHandler
    {
        private DbProviderBase provider;

        private AlertsLogsContextManager contextManager;

        public GetAlertsCountHandler(DbProviderBase provider, AlertsFilter filter)
        {
            this.provider = provider;
            contextManager = new AlertsLogsContextManager(filter);
        }

        public void PrepareCommand(System.Data.Common.DbCommand command)
        {
            var select = provider.GetEmptySelect();

            contextManager.AddCountAll(select);
            contextManager.AddDateRangeConstraint(select);
            contextManager.AddAlertTypeConstraint(select);
            contextManager.AddNameFilterConstraint(select);
            contextManager.AddAlerIDsConstraint(select);

            select.PrepareCommand(command);
        }
    }
}
