/*
 * Produces an hourly surf-activity chart for the day on which the filter's date range starts.
 * PrepareCommand first builds an inner query that lists each distinct minute and user pair from
 * the detailed activity log, joined to the minutes table and filtered. It then wraps that query's
 * text in an outer query that extracts the hour from each minute and counts the pairs per hour.
 * GetData turns each row into a ChartData whose key is that day at the row's hour and whose value
 * is the count.
 */
using BeldaTia.Common.Data;
using BeldaTia.Dal.QueryBuilder.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class GetSurfChartByHourHandler : IDataHandler
    {
        DataFilter filter;
        DbProviderBase provider;

        public GetSurfChartByHourHandler(DataFilter filter, DbProviderBase provider)
        {
            this.filter = filter;
            this.provider = provider;
        }

        public object GetData(IDataReader reader)
        {
            List<ChartData> list = new List<ChartData>();
            ReadGetSurfChartByHour(reader, list);
            return list;
        }

        public void PrepareCommand(DbCommand command)
        {
            // The log table name is derived from the start of the date range.
            string tableName = DbAdaptor.GetDetailedActivityLogTableName(filter.DateRange.Start);
            PrepareCommandForActivityLogSelect(command, tableName);
            // Must run after the activity-log select, because it reads that select's SQL from
            // CommandText as its inner table.
            PrepareCommandForSurfSelect(command);
        }

        private void PrepareCommandForSurfSelect(DbCommand command)
        {
            Select select = provider.GetEmptySelect();
            select.AddAggregator(DbNames.ResultColumnMinute, DbNames.ResultColumnHour).ExtractHour();
            // Counts inner rows, each of which is one distinct minute and user pair, per hour.
            select.AddAggregator("0", DbNames.ResultColumnSurfTime).Count();
            select.FromInner(command.CommandText, DbNames.ResultTabel);
            select.GroupBy(DbNames.ResultColumnHour);
            select.PrepareCommand(command);
        }

        private void PrepareCommandForActivityLogSelect(DbCommand command, string tableName)
        {
            string userIdColumnName = DbAdaptor.GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsUserId);
            Select select = provider.GetEmptySelect();
            select.AddColumn(DbNames.ColumnMinutesMinute, DbNames.ResultColumnMinute)
                .AddColumn(userIdColumnName)
                .From(DbNames.TableMinutes)
                .AddJoin(QueryHelper.GetMinuteActivityJoin(tableName));

            DbAdaptor.AddDetailedActivityFiltersToSelect(tableName, select, filter, true);
            // Grouping by minute and user collapses repeated entries of one user within the same
            // minute into a single row.
            select.GroupBy(DbNames.ColumnMinutesMinute, userIdColumnName);
            select.PrepareCommand(command);
        }

        private void ReadGetSurfChartByHour(IDataReader reader, List<ChartData> chartData)
        {
            if (reader == null)
            {
                return;
            }
            while(reader.Read())
            {
                int fieldNumber = 0;
                var result = new ChartData();
                try
                {
                    long hours = DataUtils.ReadInt32(reader, fieldNumber++);
                    long surfActivitiesCount = 0;
                    // The count's runtime type can be Int16, Int32 or otherwise is read as Int64;
                    // each is widened to long.
                    var type = reader[fieldNumber].GetType();

                    if (type == typeof(Int16))
                        surfActivitiesCount = reader.GetInt16(fieldNumber++);
                    else if (type == typeof(Int32))
                        surfActivitiesCount = reader.GetInt32(fieldNumber++);
                    else
                        surfActivitiesCount = reader.GetInt64(fieldNumber++);

                    // Only the date part of the range start is kept. For example, a start at 14:35
                    // and hour 9 give a key of 09:00 on that day.
                    result.Key = new DateTime(filter.DateRange.Start.Year, filter.DateRange.Start.Month, filter.DateRange.Start.Day);
                    result.Key = result.Key.AddHours(hours);
                    result.Value = surfActivitiesCount;

                    chartData.Add(result);
                }

                catch (InvalidCastException e)
                {
                    // A cast failure is logged and drops only that row.
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Failed to parse sql result on GetSurfChartByHour call. {0}", e);
                }
            }
        }
    }
}
