/*
 * Builds one SQL command that counts search log rows per year and per time unit of the requested
 * scale. The constructor sets everything up: the two date-bucket columns on the default search
 * table selector become the calculator's selected columns, and the hit count is kept aside.
 * PrepareGetSearchChartData lets the calculator build the filtered select, appends the count and
 * writes the SQL into the command.
 */
using System.Collections.Generic;
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    ///     Creates a query counting search log hits grouped by year and by the requested time scale
    /// </summary>
    internal class GetSearchChartDataHandler
    {
        private DbProviderBase provider;

        // Parameter wrappers
        private EntityTypeWrapperBase entityTypeWrapper;

        private DataFilterWrapperBase filterWrapper;

        private TimeScaleType chartType;

        private ITableSelector tableSelector;

        /// <summary>
        ///     Select calculator for the main query
        /// </summary>
        private ActivitySelectCalculator activitySelectCalculator;

        private List<ISelectedColumnHandler> selectedColumnsList;

        /// <summary>
        ///     Grouping columns by year/time column
        /// </summary>
        private List<ISelectedColumnHandler> groupingColumnsList;

        public GetSearchChartDataHandler(DbProviderBase provider, SearchDataFilter filter, SearchEntityType entityType, TimeScaleType chartType)
        {
            this.provider = provider;

            filterWrapper = new DataFilterWrapperBase(filter);
            entityTypeWrapper = new EntityTypeWrapperBase(entityType);
            this.chartType = chartType;

            tableSelector = new DefaultSearchTableSelector();

            // Set column grouping by columns year and time
            groupingColumnsList = new List<ISelectedColumnHandler>();
            // The year bucket passes null as the scale, so it does not depend on chartType; with
            // the time bucket below it forms the grouping key.
            groupingColumnsList.Add(new DateTimeScaleAggregatorHandler(tableSelector.GetDateColumnName(), DbNames.ResultColumnYear, null, true));
            groupingColumnsList.Add(new DateTimeScaleAggregatorHandler(tableSelector.GetDateColumnName(), DbNames.ResultColumnTime, chartType, true));

            selectedColumnsList = new List<ISelectedColumnHandler>();
            // Counting the table id column gives one hit per log row in each year/time group.
            selectedColumnsList.Add(new SimpleCountAggregatorHandler(tableSelector.GetTableIdColumnName(), DbNames.ResultColumnHits));

            // Action filtering is null, as in the other search handlers; the calculator is built
            // once here and reused on every prepare call.
            activitySelectCalculator = new ActivitySelectCalculator(this.provider, filterWrapper, entityTypeWrapper, tableSelector, null,
                new IdsSearchFilterHandlerFactory(), groupingColumnsList, new TrimmedDateTableSourceHandler(tableSelector, filterWrapper));
        }

        public void PrepareGetSearchChartData(DbCommand command)
        {
            Select select = activitySelectCalculator.ComputeSelect(command);
            // Index 0 is the only entry, the hit count; it is added after ComputeSelect so it
            // joins the select the calculator built from the grouping columns.
            selectedColumnsList[0].ComputeSelectForColumn(select);
            select.PrepareCommand(command);
        }
    }
}
