/*
 * Chooses where and how hits are counted. Data comes from precalculated tables summed by a hits
 * aggregator, or from the detailed activity log table for the start date. The detailed table is
 * used when a single day is requested, or when the filter does not apply to real file types,
 * applies only to the bandwidth event log, and that table exists. GetTableSelector,
 * GetTableSourceHandler and GetIdsHandlerFactory share the same test, so the selector, source and
 * id filtering switch to detailed pieces together. Each evaluation of the test may check the
 * database.
 */
using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Behavior for calculating the hits count
    /// </summary>
    class HitsCountPrecalculatedBehavior : PrecalculatedBehaviorFactory
    {
        private ITableSelectorFactory tableSelectorFactory;
        private bool shouldUseASingleDay;
        private DbProviderBase provider;

        /// <summary>
        /// The base flags are fixed to true for all three. Only the table selector factory, the
        /// single-day flag and the provider vary per instance.
        /// </summary>
        public HitsCountPrecalculatedBehavior(ITableSelectorFactory tableSelectorFactory, bool shouldUseASingleDay
            , DbProviderBase provider) : base(true, true, true)
        {
            this.tableSelectorFactory = tableSelectorFactory;
            this.shouldUseASingleDay = shouldUseASingleDay;
            this.provider = provider;
        }

        /// <summary>
        /// Name filtering is off whenever the filter carries a name filter, and on when the name
        /// filter is null or empty.
        /// </summary>
        protected override bool ShouldUseNameFiltering(DataFilter filter, EntityType? entityType)
        {
            if (!String.IsNullOrEmpty(filter.NameFilter)) return false;
            return true;
        }

        /// <summary>
        /// Gets the one aggregator that must be used when selecting aggregated hits data
        /// </summary>
        public ISelectedColumnHandler GetPrecalculatedHitsAggregator(DataFilter filter, ITableSelector tableSelector)
        {
            // Bandwidth sums the hits column and policy sums the blocks column. Any other action,
            // or a null include part, sums hits plus blocks, so a row with 5 hits and 2 blocks
            // contributes 7.
            if (filter.Include != null && filter.Include.Action == ActionType.BYTES_TRANSFFERED)
            {
                //Bandwidth
                return new SumAggregatorHandler(tableSelector.GetHitsColumnName(), AggregatorSelectorForMetric.resultColumnForMetricHits);
            }
            else if (filter.Include != null && filter.Include.Action == ActionType.POLICY)
            {
                // The blocks column is looked up on the table selector by the precalculated blocks
                // key.
                return new SumAggregatorHandler(tableSelector.GetColumnForKey(PrecalculatedTableSelectorFactory.blocksKey), 
                    AggregatorSelectorForMetric.resultColumnForMetricHits);
            } 
            //Generic ones
            return new SumAggregatorHandler(tableSelector.GetHitsColumnName() + " + " + tableSelector.GetColumnForKey(PrecalculatedTableSelectorFactory.blocksKey), 
                AggregatorSelectorForMetric.resultColumnForMetricHits);
        }

        public override List<ISelectedColumnHandler> GetHitsColumn(DataFilterWrapperBase filterWrapper, ITableSelector tableSelector)
        {
            // Validation runs with only the filter wrapper; no entity type wrapper is given.
            ValidatePrecalculatedBehaviorArguments(filterWrapper, null);
            
            DataFilter filter = filterWrapper.GetDataFilter();
            List<ISelectedColumnHandler> list = new List<ISelectedColumnHandler>();

            // Branches are tried in order, so a filter that can use precalculated data never
            // reaches the detailed-table checks.
            if (ShouldUsePrecalculated(filter))
            {
                list.Add(GetPrecalculatedHitsAggregator(filter, tableSelector));
            }
            else if (ShouldCountDetailedActivityLogsEntries(filter))
            {
                // Essentially count * because number of logical columns is not increaded during upload
                // When uploading to the detailed table, records which have more than 1 hit get a single record in the log, thus the number of
                // logical columns will be 1, yet there are actually more than 1 records
                //Only in this case is multi column not 1
                list.Add(new BigCountAggregatorHandler("0", ""));
            }
            else if (!shouldUseASingleDay)
            {
                // Covers filters that are neither precalculated nor bandwidth-only over a detailed
                // table, using the standard HITS metric aggregator on the given table selector.
                AggregatorSelectorForMetric selector = new AggregatorSelectorForMetric(tableSelector);
                list.Add(selector.GetColumnDataForKey(Metric.HITS));
            }
            else
            {
                // Single-day requests count every row of the selected table.
                list.Add(new CountAllAggregatorHandler());
            }
            return list;
        }

        private bool ShouldCountDetailedActivityLogsEntries(DataFilter filter)
        {
            // The && short-circuits, so the database is checked only when both filter tests pass.
            if (!DataFilterUtils.AppliesToRealFileTypes(filter) && DataFilterUtils.AppliesOnlyToBandwidthEventLog(filter) && DoesDetailedDataTableExists(filter))
                return true;

            return false;
        }

        private bool DoesDetailedDataTableExists(DataFilter filter)
        {
            // The table name is built from the start date, formatted year-month-day with the
            // invariant culture and wrapped in double quotes as a quoted identifier. Only the
            // start day is checked.
            string day = filter.DateRange.Start.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            string tableName = string.Format("\"ACTIVITYLOGS_{0}\"", day);

            // Asks the provider's pool data accessor whether that table exists, and does so again
            // on each call.
            return provider.GetPoolDataAccessor().TableExists(tableName);
        }

        public override ITableSelector GetTableSelector(DataFilter filter, EntityType? entityType)
        {
            // Either condition switches to the detailed table for the start date; otherwise the
            // base class chooses the precalculated table.
            if (ShouldCountDetailedActivityLogsEntries(filter) || shouldUseASingleDay)
                return new DetailedTableSelector(filter.DateRange.Start);

            return base.GetTableSelector(filter, entityType);
        }

        public override ITableSourceHandler GetTableSourceHandler(DataFilterWrapperBase filterWrapper, ITableSelector tableSelector)
        {
            // Uses the same test as GetTableSelector, so the table source matches the selected
            // table.
            if (ShouldCountDetailedActivityLogsEntries(filterWrapper.GetDataFilter()) || shouldUseASingleDay)
                return new DetailedDateTableSourceHandler(tableSelector);

            return base.GetTableSourceHandler(filterWrapper, tableSelector); 
        }

        public override IIdsHandlerFactory GetIdsHandlerFactory(DataFilterWrapperBase filterWrapper)
        {
            // Uses the same test again, so detailed tables get detailed id filtering.
            if (ShouldCountDetailedActivityLogsEntries(filterWrapper.GetDataFilter()) || shouldUseASingleDay)
                return new IdsDetailedFilterHandlerFactory();

            return base.GetIdsHandlerFactory(filterWrapper); 
        }
    }
}
