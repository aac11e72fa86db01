/*
 * Builds the command that fetches one metric over time for a chart. The constructor picks a
 * behavior factory from the time scale. The table selector, the year and time columns, action and
 * id filtering and the table source all come from that factory or from the shared table selector.
 * These are then fed into an ActivitySelectCalculator. PrepareGetChartData takes the calculator's
 * base select, adds the metric's aggregated column and writes the statement into the command.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;
using System.Data.Common;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Handler for computing the select statement for getting data for a chart
    /// </summary>
    class GetChartDataHandler
    {
        private DbProviderBase provider;
        private DataFilterWrapperBase filterWrapper;
        private Metric metric;
        protected TimeScaleType chartType;

        protected IBehaviorFactory behaviorFactory;
        protected ITableSelector tableSelector;
        protected ActivitySelectCalculator activitySelectCalculator;

        private List<ISelectedColumnHandler> selectedColumnList;
        private GetChartDataFinisher finisher;

        public GetChartDataHandler(DbProviderBase provider, DataFilter filter, Metric metric, TimeScaleType chartType)
        {
            this.provider = provider;
            this.filterWrapper = new DataFilterWrapperBase(filter);
            this.metric = metric;
            this.chartType = chartType;

            // Called from the constructor, so an override runs before a derived class's
            // constructor body and cannot rely on fields set there.
            behaviorFactory = GetBehaviorFactory(chartType);
            // Must come before the column list and the calculator, which are both built on this
            // table selector.
            tableSelector = behaviorFactory.GetTableSelector(filter, null);

            finisher = new GetChartDataFinisher();
            selectedColumnList = finisher.GetSelectedColumnList(chartType, tableSelector, filterWrapper);

            activitySelectCalculator = new ActivitySelectCalculator(
                    provider, filterWrapper, null, 
                    tableSelector, behaviorFactory.GetActionFiltering(filterWrapper), behaviorFactory.GetIdsHandlerFactory(filterWrapper),
                        selectedColumnList, behaviorFactory.GetTableSourceHandler(filterWrapper, tableSelector)
            );
        }

        /// <summary>
        /// DETAILED goes to the detailed tables, and every other scale uses the precalculated
        /// factory.
        /// </summary>
        protected virtual IBehaviorFactory GetBehaviorFactory(TimeScaleType chartType)
        {
            if (chartType == TimeScaleType.DETAILED)
                return new DetailedBehaviorFactory();
            else
                return new PrecalculatedBehaviorFactory(false, true, true);
        }

        public virtual void PrepareGetChartData(DbCommand command)
        {
            Select select = activitySelectCalculator.ComputeSelect(command);

            // Uses the same table selector as the calculator, so the metric column reads the table
            // the select was built on.
            var columnSelector = behaviorFactory.GetAggregatorSelectorForMetric(filterWrapper.GetDataFilter(), null, tableSelector);
            // Picks the column handler for the requested metric and lets it add its aggregate
            // column to the select.
            columnSelector.GetColumnDataForKey(metric).ComputeSelectForColumn(select);

            select.PrepareCommand(command);
        }
    }
}
