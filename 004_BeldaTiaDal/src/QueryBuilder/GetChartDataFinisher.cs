/*
 * Supplies the year and time columns that a chart query selects, in that order. Both are built
 * from the table selector's date column, except for detailed data, where the year is a constant.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Calculates some items needed to finish computing the select statement for the data set
    /// </summary>
    class GetChartDataFinisher
    {
        /// <summary>
        /// Aggregates the date column by the chart's time scale into the result time column.
        /// </summary>
        public ISelectedColumnHandler GetTimeAggregator(TimeScaleType chartType, ITableSelector tableSelector)
        {
            return new DateTimeScaleAggregatorHandler(tableSelector.GetDateColumnName(), DbNames.ResultColumnTime, chartType, true);
        }

        public List<ISelectedColumnHandler> GetSelectedColumnList(
            TimeScaleType chartType, ITableSelector tableSelector, DataFilterWrapperBase filterWrapper)
        {
            List<ISelectedColumnHandler> list = new List<ISelectedColumnHandler>();

            // Detailed data comes from a table chosen by the start date, so the year is written as
            // a constant: the four-digit year of the filter's start date, formatted with the
            // invariant culture.
            if (chartType == TimeScaleType.DETAILED)
            {
                list.Add(new SelectedColumnHandler(filterWrapper.GetDataFilter().DateRange.Start.ToString("yyyy", System.Globalization.CultureInfo.InvariantCulture), DbNames.ResultColumnYear, false));
            }
            else
            {
                // Other scales read the year from the date column, with null passed as the scale.
                list.Add(new DateTimeScaleAggregatorHandler(tableSelector.GetDateColumnName(), DbNames.ResultColumnYear, null, true));
            }
            list.Add(GetTimeAggregator(chartType, tableSelector));

            return list;
        }
    }
}
