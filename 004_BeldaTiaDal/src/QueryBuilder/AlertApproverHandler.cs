/*
 * Fills a command that marks one alert log row as approved. It builds an UPDATE through the
 * provider that sets the approved flag to true where the id equals the alert id given at
 * construction, then lets the statement write its SQL into the command.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    public class AlertApproverHandler : BeldaTia.Dal.QueryBuilder.Interfaces.INonQueryDataHandler
    {
        private DbProviderBase provider;

        private long alertID;

        public AlertApproverHandler(DbProviderBase provider, long alertID)
        {
            this.provider = provider;
            this.alertID = alertID;
        }

        public void PrepareCommand(System.Data.Common.DbCommand command)
        {
            var statement = provider.GetEmptyUpdate();
            statement.SetTable(DbNames.TableAlertLogs);
            statement.AddSetter(DbNames.ColumnAlertLogsIsApproved, true);
            statement.Where(DbNames.ColumnAlertLogsId).IsEqualTo(alertID);

            statement.PrepareCommand(command);
        }
    }
}
