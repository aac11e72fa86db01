/*
 * Builds an alert-log listing query. The constructor fixes five column handlers and a date-range
 * condition on the log datestamp. The handlers are the alert name through an inner join to the
 * alerts table, the log datestamp, the alert type, the user name through a left join to the users
 * table (so logs without a user remain), and the notification message. Callers apply
 * AddColumnsToSelect, AddSortColumns and AddConstraints to the same Select. All three reuse the
 * one handler list, so its order sets both the column order and the order in which sorts are
 * added.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder 
{
    class AlertsLogsContextManager
    {
        private List<ISelectedColumnHandler> selectedColumnsList;
        private AbstractSelectedAggregatorHandler dateRangeConstraint;

        public AlertsLogsContextManager(DateRange dateRange)
        {
            selectedColumnsList = new List<ISelectedColumnHandler>();
            selectedColumnsList.Add(new SelectedColumnHandlerInnerJoinDependency(DbNames.ColumnAlertsName, DbNames.ResultColumnAlert, DbNames.ColumnAlertLogsAlertId, DbNames.TableAlerts, DbNames.ColumnAlertsId, false));
            selectedColumnsList.Add(new SelectedColumnHandler(DbNames.ColumnAlertLogsDatastamp, false, 1, false));
            selectedColumnsList.Add(new SelectedColumnHandler(DbNames.ColumnAlertsAlertType, false));
            selectedColumnsList.Add(new SelectedColumnHandlerLeftJoinDependency(DbNames.ColumnUsersName, DbNames.ResultColumnUsers, DbNames.ColumnAlertLogsUserId, DbNames.TableUsers, DbNames.ColumnUsersId, false));
            selectedColumnsList.Add(new SelectedColumnHandler(DbNames.ColumnAlertLogsNotificationMessage, false));
            // The start and end are read from dateRange once, here, and stored in the constraint
            // handler as DateTime values.
            dateRangeConstraint = new DateAggregatorConstraintHandler(DbNames.ColumnAlertLogsDatastamp, dateRange.Start, dateRange.End);
        }

        public void AddColumnsToSelect(Select select)
        {
            foreach (ISelectedColumnHandler column in selectedColumnsList)
            {
                column.ComputeSelectForColumn(select);
            }
        }

        public void AddSortColumns(Select select)
        {
            foreach (ISelectedColumnHandler column in selectedColumnsList)
            {
                ((ISortableColumn)column).AddSort(select);
            }
        }

        public void AddConstraints(Select select)
        {
            // Sets the alert logs table as the FROM source before the date condition is added. The
            // inner and left joins added by the column handlers attach to this table.
            select.From(DbNames.TableAlertLogs);
            dateRangeConstraint.ComputeSelectForColumn(select);
        }
    }
}
