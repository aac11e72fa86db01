/*
 * Builds a paged per-threat statistics query over the default, non-detailed tables. The columns
 * come from VirusStatisticsFinisher: threat ID, threat name joined from the threat table, summed
 * hits and distinct user count. PrepareGetVirusStatisticsHandler adds a threat-name filter, the
 * requested sort with a name tie-breaker, and paging. It then writes the SQL into the command.
 */
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class GetVirusStatisticsHandler
    {
        DataFilterWrapperBase filterWrapper;
        PageInfo pageInfo;
        SortInfo sortInfo;

        DbProviderBase provider;

        ActivitySelectCalculator activitySelectCalculator;
        ITableSelector tableSelector;

        VirusStatisticsFinisher finisher;

        public GetVirusStatisticsHandler(DbProviderBase provider, DataFilter filter, PageInfo pageInfo, SortInfo sortInfo)
        {
            this.provider = provider;
            this.filterWrapper = new DataFilterWrapperBase(filter);
            this.pageInfo = pageInfo;
            this.sortInfo = sortInfo;

            tableSelector = new DefaultTableSelector();
            finisher = new VirusStatisticsFinisher(tableSelector);

            // Passes no entity type and uses the non-detailed ID filter factory and the default
            // table source, unlike the detailed handlers.
            activitySelectCalculator = new ActivitySelectCalculator(provider,
                filterWrapper,
                null,
                tableSelector,
                new DefaultActionFiltering(),
                new IdsFilterHandlerFactory(),
                finisher.GetSelectedColumns(filterWrapper),
                new DefaultTableSourceHandler(tableSelector, filterWrapper));
        }

        public void PrepareGetVirusStatisticsHandler(DbCommand command)
        {
            var select = activitySelectCalculator.ComputeSelect(command);
            
            var nameFilteringFactory = new NameFilteringFactory(tableSelector, filterWrapper.GetDataFilter());
            // The name filter is applied for the threat name entity type.
            nameFilteringFactory.AddNameFilterToSelect(select, new EntityTypeWrapperBase(EntityType.ThreatName));

            var sortingBehavior = new VirusStatisticsSortingBehavior(tableSelector);
            sortingBehavior.AddSort(select, sortInfo);

            var pageingBehavior = new DefaultPageingBehavior(pageInfo);
            pageingBehavior.CompletePageing(select);

            select.PrepareCommand(command);
        }
    }
}
