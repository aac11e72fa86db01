/*
 * Registers metric aggregates for a precalculated table, where blocked hits are a stored column
 * looked up through PrecalculatedTableSelectorFactory.blocksKey rather than derived from a type
 * column. Hits are built from both the hits column and the blocks column, together with the data
 * filter. The second constructor passes the same sort settings to all five builders. When the base
 * lookup returns null, the hits handler is returned instead.
 */
using BeldaTia.Common.Data;
namespace BeldaTia.Dal.QueryBuilder {
	internal class PrecalculatedAggregatorForMetric : ColumnSelector<Metric> {
		DataFilter filter;
        ITableSelector tableSelector;

		public PrecalculatedAggregatorForMetric(ITableSelector tableSelector, DataFilter filter) {
			this.filter = filter;
			this.tableSelector = tableSelector;

            AddColumnBuilder(Metric.Bandwidth, new SumAggregatorHandlerBuilder(tableSelector.GetDownloadColumnName(), tableSelector.GetUploadColumnName(), AggregatorSelectorForMetric.resultColumnForMetricBandwidth));
            AddColumnBuilder(Metric.Downloaded, new SimpleAggregatorHandlerBuilderForMetric(tableSelector.GetDownloadColumnName(), AggregatorSelectorForMetric.resultColumnForMetricDownloaded));
            AddColumnBuilder(Metric.Uploaded, new SimpleAggregatorHandlerBuilderForMetric(tableSelector.GetUploadColumnName(), AggregatorSelectorForMetric.resultColumnForMetricUpload));
            // Only this builder receives the filter; the other four depend on column names alone.
            AddColumnBuilder(Metric.Hits, new AggergatorHandlerBuilderForMetricHitsPrecalculated(tableSelector.GetHitsColumnName(), tableSelector.GetColumnForKey(PrecalculatedTableSelectorFactory.blocksKey), AggregatorSelectorForMetric.resultColumnForMetricHits, filter));
            // Blocked hits are read from the precalculated blocks column with the simple builder,
            // not computed from the type column.
            AddColumnBuilder(Metric.BlockedHits, new SimpleAggregatorHandlerBuilderForMetric(tableSelector.GetColumnForKey(PrecalculatedTableSelectorFactory.blocksKey), AggregatorSelectorForMetric.resultColumnForMetricBlockedHits));
		}

        public PrecalculatedAggregatorForMetric(ITableSelector tableSelector, DataFilter filter, bool isOrderedBy, bool isOrderedAsc, int sortPriority) {
            this.filter = filter;
            this.tableSelector = tableSelector;

            // Each builder receives the identical isOrderedBy, isOrderedAsc and sortPriority
            // values.
            AddColumnBuilder(Metric.Bandwidth, new SumAggregatorHandlerBuilder(tableSelector.GetDownloadColumnName(), tableSelector.GetUploadColumnName(), AggregatorSelectorForMetric.resultColumnForMetricBandwidth, isOrderedBy, isOrderedAsc, sortPriority));
            AddColumnBuilder(Metric.Downloaded, new SimpleAggregatorHandlerBuilderForMetric(tableSelector.GetDownloadColumnName(), AggregatorSelectorForMetric.resultColumnForMetricDownloaded, isOrderedBy, isOrderedAsc, sortPriority));
            AddColumnBuilder(Metric.Uploaded, new SimpleAggregatorHandlerBuilderForMetric(tableSelector.GetUploadColumnName(), AggregatorSelectorForMetric.resultColumnForMetricUpload, isOrderedBy, isOrderedAsc, sortPriority));
            AddColumnBuilder(Metric.Hits, new AggergatorHandlerBuilderForMetricHitsPrecalculated(tableSelector.GetHitsColumnName(), tableSelector.GetColumnForKey(PrecalculatedTableSelectorFactory.blocksKey), AggregatorSelectorForMetric.resultColumnForMetricHits, filter, isOrderedBy, isOrderedAsc, sortPriority));
            AddColumnBuilder(Metric.BlockedHits, new SimpleAggregatorHandlerBuilderForMetric(tableSelector.GetColumnForKey(PrecalculatedTableSelectorFactory.blocksKey), AggregatorSelectorForMetric.resultColumnForMetricBlockedHits, isOrderedBy, isOrderedAsc, sortPriority));
        }

        /// <summary>
        /// A null from the base lookup, such as for a key with no registered builder, is replaced
        /// by the handler built for Metric.Hits. Example: if the base returns null for the
        /// requested key, the Hits builder is asked instead, and null comes back only if that also
        /// yields null.
        /// </summary>
        public override ISelectedColumnHandler GetColumnDataForKey(Metric key) {
            ISelectedColumnHandler sch = base.GetColumnDataForKey(key);
            if (sch == null) {
                sch = base.GetColumnDataForKey(Metric.Hits);
            }
            return sch;
        }

        /// <summary>
        /// Builds a sum over the hits column with an empty result name, but only when the filter's
        /// Include is set with the Allow action; otherwise it returns null. Reading filter.Include
        /// means a null filter throws NullReferenceException.
        /// </summary>
        private ISelectedColumnHandler GetHitsCountHandler(DataFilter filter, ITableSelector tableSelector) {
			ISelectedColumnHandler sch = null;
			if (filter.Include != null && filter.Include.Action == ActionType.Allow) {
				sch = new SumAggregatorHandler(tableSelector.GetHitsColumnName(), string.Empty);
			}
			return sch;
		}
	}
}
