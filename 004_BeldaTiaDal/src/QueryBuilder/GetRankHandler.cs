using System.Collections.Generic;
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    ///     Builds a query to count how many entities have a metric value greater than the provided ranking value.
    /// </summary>
    internal class GetRankHandler
    {
        private DbProviderBase provider;

        /// <summary>
        ///     The metric value the counted entities must exceed
        /// </summary>
        private long rankingValue;

        private DataFilterWrapperBase filterWrapper;

        private DataFilterWrapperBase noEntityDataFilterWrapper;

        private EntityTypeWrapperBase entityTypeWrapper;

        /// <summary>
        ///     Metric used for the ranking, only the aggregation for this metric is calculated
        /// </summary>
        private BeldaTia.Common.Data.Metric metric;

        /// <summary>
        ///     Select calculator for the main query
        /// </summary>
        private ActivitySelectCalculator activitySelectCalculator;

        private PrecalculatedBehaviorFactory precalculatedBehavior;

        private ITableSelector tableSelector;

        private IdColumnRetrieverBasedOnActivityStatistics idColumnSelector;

        /// <summary>
        ///     Id column and metric aggregate column selected by the inner query
        /// </summary>
        private List<ISelectedColumnHandler> selectedColumnsList;

        public GetRankHandler(DbProviderBase provider, long rankingValue, Metric metric, DataFilter filter, EntityType entityType)
        {
            this.provider = provider;

            // Default parameters
            this.rankingValue = rankingValue;
            this.metric = metric;

            // Parameter wrappers
            filterWrapper = new DataFilterWrapperBase(filter);
            entityTypeWrapper = new EntityTypeWrapperBase(entityType);

            DataFilterNoEntityFactory noEntityFactory = new DataFilterNoEntityFactory();
            // The inner select uses a filter with this entity type's ids taken out of the include
            // list, so every entity is ranked, not just the ones the caller asked about; only
            // action filtering still sees the full filter.
            noEntityDataFilterWrapper = new DataFilterWrapperBase(noEntityFactory.RemoveEntityIdsFromIncludeDataFilter(filter, entityType));

            // Uses a fixed pair of precalculated behavior flags, so the table selector, id column
            // and metric aggregator below all come from the same source.
            precalculatedBehavior = new PrecalculatedBehaviorFactory(false, true);

            tableSelector = precalculatedBehavior.GetTableSelector(filter, entityType);

            // We are interested in all id-s
            idColumnSelector = new IdColumnRetrieverBasedOnActivityStatistics(tableSelector, true);
            idColumnSelector.Initialize();

            selectedColumnsList = new List<ISelectedColumnHandler>();
            // Order matters: the id column comes first, then the metric aggregate whose result
            // column the outer WHERE refers to by name.
            selectedColumnsList.Add(idColumnSelector.GetColumnDataForKey(entityType));
            selectedColumnsList.Add(precalculatedBehavior.GetAggregatorSelectorForMetric(filter, entityType, tableSelector).GetColumnDataForKey(metric));
        }

        /// <summary>
        ///     Adds filter on selecting how many ids are greater than the provided value
        /// </summary>
        /// <param name="select"></param>
        public void AddRankingCountingConstraints(Select select)
        {
            // Strictly greater than, so entities tied with the ranking value are not counted; a
            // rank of count + 1 puts ties at the same place.
            select.Where(AggregatorSelectorForMetric.GetResultColumnNameForMetric(metric)).IsGreaterThan(rankingValue);
        }

        /// <summary>
        ///     Builds the sql to count ids greater than the provided ranking value
        /// </summary>
        public void PrepareGetRank(DbCommand command)
        {
            // The calculator is built once and reused, so repeated calls on this handler share one
            // configuration.
            if (activitySelectCalculator == null)
            {
                activitySelectCalculator = new ActivitySelectCalculator(provider, noEntityDataFilterWrapper, entityTypeWrapper, tableSelector,
                    precalculatedBehavior.GetActionFiltering(filterWrapper, entityTypeWrapper),
                    precalculatedBehavior.GetIdsHandlerFactory(noEntityDataFilterWrapper, entityTypeWrapper), selectedColumnsList);
            }
            Select select = activitySelectCalculator.ComputeSelect(command);
            // The inner select is written into the command first, because the outer select is
            // built from the command text it leaves there.
            select.PrepareCommand(command);

            // Wraps the inner query as a derived table named by DbNames.ResultTabel, so the outer
            // query counts rows of the grouped result and not raw log rows.
            Select outerSelect = activitySelectCalculator.ComputeSelectFromInnerSelect(command.CommandText, DbNames.ResultTabel);

            CountAllAggregatorHandler counter = new CountAllAggregatorHandler();
            counter.ComputeSelectForColumn(outerSelect);
            AddRankingCountingConstraints(outerSelect);

            // Overwrites the command text with the full nested count query; parameters added by
            // the inner select stay on the same command.
            outerSelect.PrepareCommand(command);
        }
    }
}
