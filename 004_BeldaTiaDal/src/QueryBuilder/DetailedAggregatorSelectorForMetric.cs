/*
 * Registers metric aggregates for a detailed table, where hits are counted over the table id
 * column and blocked hits are built from the type column alone. Bandwidth, downloaded and uploaded
 * use the same builders and result names as the other metric selectors.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder {
	internal class DetailedAggregatorSelectorForMetric : ColumnSelector<Metric> {
		public DetailedAggregatorSelectorForMetric(ITableSelector tableSelector) {
			DetailedTableSelectorValidator validator = new DetailedTableSelectorValidator();
			// The validator runs first, so an unsuitable selector throws ArgumentException before
			// any builder is registered.
			if (validator.ValidateTableSelector(tableSelector) == false) {
				throw new System.ArgumentException("unable to generate metric aggregator dictionary for provided table selector");
			}

		    AddColumnBuilder(Metric.Bandwidth, new SumAggregatorHandlerBuilder(tableSelector.GetDownloadColumnName(), tableSelector.GetUploadColumnName(), AggregatorSelectorForMetric.resultColumnForMetricBandwidth));
            AddColumnBuilder(Metric.Downloaded, new SimpleAggregatorHandlerBuilderForMetric(tableSelector.GetDownloadColumnName(), AggregatorSelectorForMetric.resultColumnForMetricDownloaded));
            AddColumnBuilder(Metric.Uploaded, new SimpleAggregatorHandlerBuilderForMetric(tableSelector.GetUploadColumnName(), AggregatorSelectorForMetric.resultColumnForMetricUpload));
            AddColumnBuilder(Metric.Hits, new BigCountAggregatorBuilder(tableSelector.GetTableIdColumnName(), AggregatorSelectorForMetric.resultColumnForMetricHits));
            AddColumnBuilder(Metric.BlockedHits, new BigCountAggregatorIifAllowBuilder(tableSelector.GetTypeColumnName(), AggregatorSelectorForMetric.resultColumnForMetricBlockedHits));
		}
	}
}
