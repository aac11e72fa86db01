/*
 * Counts alert log rows per alert type. The constructor lists the selected columns, alert type
 * then its count. PrepareCommand adds them to a Select grouped by alert type over the alert logs
 * table, and GetData reads each result row into an AlertsEntityInfo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Data.Common;
using BeldaTia.Common.Data;
using BeldaTia.Dal.QueryBuilder.Interfaces;

namespace BeldaTia.Dal.QueryBuilder
{
    class GetAlertsStatisticsHandler : IDataHandler
    {
        private DbProviderBase provider;

        /// <summary>
        /// The order of this list matters: GetData reads the result by position, so alert type must
        /// stay column 0 and the count column 1.
        /// </summary>
        private List<ISelectedColumnHandler> selectedColumnsList;

        public GetAlertsStatisticsHandler(DbProviderBase provider)
        {
            this.provider = provider;
            selectedColumnsList = new List<ISelectedColumnHandler>();
            selectedColumnsList.Add(new SelectedColumnHandler(DbNames.ColumnAlertLogsAlertType, false));
            selectedColumnsList.Add(new SimpleCountAggregatorHandler(DbNames.ColumnAlertLogsAlertType, "TotalCount"));
        }

        public object GetData(IDataReader reader)
        {
            List<AlertsEntityInfo> statistics = new List<AlertsEntityInfo>();
            ReadAlertsStatistics(reader, statistics);
            return statistics;
        }


        public void PrepareCommand(DbCommand command)
        {
            var select = provider.GetEmptySelect();

            foreach (var handler in selectedColumnsList)
            {
                handler.ComputeSelectForColumn(select);
            }

            select.GroupBy(DbNames.ColumnAlertLogsAlertType);

            select.From(DbNames.TableAlertLogs);

            select.PrepareCommand(command);
        }


        /// <summary>
        /// A null reader leaves the list empty. A row whose values fail to cast is logged and
        /// skipped, and reading goes on with the next row; other exceptions propagate.
        /// </summary>
        private void ReadAlertsStatistics(IDataReader reader, List<AlertsEntityInfo> alerts)
        {
            if (reader != null)
            {
                while (reader.Read())
                {
                    try
                    {
                        // The index steps through the columns in the order the handlers were
                        // added: an Int16 alert type, then an Int32 count.
                        int index = 0;
                        alerts.Add(new AlertsEntityInfo
                        {
                            Type = DataUtils.ParseAlertTypeFromDbValue(DataUtils.ReadInt16(reader, index++)),
                            Count = DataUtils.ReadInt32(reader, index++)
                        });
                    }
                    catch (InvalidCastException exception)
                    {
                        Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to parse sql result on GetAlerts call. {0}", exception.Message);
                    }
                }
            }
        }
    }

}
