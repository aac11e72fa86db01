/*
 * Maps the alert sort keys for date stamp, alert type and notification message to their alert log
 * columns, so sorting by a key orders by the matching column.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    internal class AlertsSortingBehaviour: SortingBehavior
    {
        public AlertsSortingBehaviour() : base(null) { }

        public override void CreateSortColumnsDictionary(ITableSelector tableSelector)
        {
            AddSortColumnByKey(BeldaTia.Common.Data.SortColumns.AlertDateStamp, DbNames.ColumnAlertLogsDateStamp);
            AddSortColumnByKey(BeldaTia.Common.Data.SortColumns.AlertType, DbNames.ColumnAlertLogsAlertType);
            AddSortColumnByKey(BeldaTia.Common.Data.SortColumns.AlertNotification, DbNames.ColumnAlertLogsNotificationMessage);
        }
    }
}
