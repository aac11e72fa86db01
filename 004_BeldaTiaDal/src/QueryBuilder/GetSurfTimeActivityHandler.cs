/*
 * Builds a two-level surf-time query over detailed activity. The constructor sets up an inner
 * select over minute-based sources, using the columns SurfTimeActivityFinisher chooses.
 * PrepareGetSurfTimeActivityHandler renders that inner select into the command and wraps its text
 * as a derived table. It then selects user, domain, surf time, start time and categories from that
 * table, and adds paging and sorting. The same DbCommand holds first the inner text and then the
 * final query.
 */
using System;
using System.Linq;
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class GetSurfTimeActivityHandler
    {
        DbProviderBase provider;
        DataFilterWrapperBase filterWrapper;
        SortInfo sortInfo;
        PageInfo pageInfo;

        DetailedTableSelector tableSelector;
        ActivitySelectCalculator activitySelectCalculator;

        SurfTimeActivityFinisher finisher;
        
        public GetSurfTimeActivityHandler(DbProviderBase provider, DataFilter filter, SortInfo sortInfo, PageInfo pageInfo)
        {
            this.provider = provider;
            this.filterWrapper = new DataFilterWrapperBase(filter);
            this.sortInfo = sortInfo;
            this.pageInfo = pageInfo;

            // The detailed table is chosen from the start of the filter's date range.
            tableSelector = new DetailedTableSelector(filter.DateRange.Start);
            this.finisher = new SurfTimeActivityFinisher(tableSelector);
            var columns = finisher.GetSelectedActivityLogsColumns();

            this.activitySelectCalculator = new ActivitySelectCalculator(
                provider,
                this.filterWrapper,
                null,
                tableSelector,
                new DefaultActionFiltering(),
                new IdsDetailedFilterHandlerFactory(),
                columns,
                new MinutesTableSourceHandler(tableSelector));
        }

        public void PrepareGetSurfTimeActivityHandler(DbCommand command)
        {
            //inner select
            var innerSelect = activitySelectCalculator.ComputeSelect(command);
            innerSelect.PrepareCommand(command, command.Parameters.Count);

            //result printing
            var resultTableSelector = finisher.GetResultTableSelector();
            // At this point the command's text is the inner query, which becomes the source table
            // named by the result table selector.
            var resultSelect = activitySelectCalculator.ComputeSelectFromInnerSelect(command.CommandText, resultTableSelector.GetTableName());
            var calculationFinisher = new SurfTimeActivitySurfTimeFinisher(resultTableSelector);
            var surfTimeColumns = calculationFinisher.GetSelectedSurfTimeCountColumns();

            foreach (var selectedColumn in surfTimeColumns)
            {
                selectedColumn.ComputeSelectForColumn(resultSelect);
            }

            var pageingBehavior = new DefaultPageingBehavior(pageInfo);
            pageingBehavior.CompletePageing(resultSelect);

            // The constructor of SurfTimeSortingBehavior already fills its sort map. Calling
            // CreateSortColumnsDictionary again would add duplicate keys and throw.
            var surfTimeSortingBehavior = new SurfTimeSortingBehavior(resultTableSelector, calculationFinisher);
            surfTimeSortingBehavior.AddSortToSelect(resultSelect, sortInfo);

            resultSelect.PrepareCommand(command);
        }
    }
}
