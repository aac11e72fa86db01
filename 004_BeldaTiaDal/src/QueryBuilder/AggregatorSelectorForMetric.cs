/*
 * Maps each metric to the builder of its aggregate column and to the result column name the
 * aggregate is read back under. Subclasses of ColumnSelector register one builder per metric in
 * their constructors, and callers later ask the base class for a metric's column handler. The
 * static properties and dictionary expose the same DbNames result columns, so the other metric
 * selectors can name their outputs identically.
 */
using BeldaTia.Common.Data;
using BeldaTia.Dal;
using System.Collections.Generic;

namespace BeldaTia.Dal.QueryBuilder {
	internal class AggregatorSelectorForMetric : ColumnSelector<Metric> {

        public static string resultColumnForMetricBandwidth {
            get {
                return DbNames.ResultColumnBandwidth;
            }
        }

        public static string resultColumnForMetricDownloaded {
            get {
                return DbNames.ResultColumnDownloaded;
            }
        }

        public static string resultColumnForMetricUpload {
            get {
                return DbNames.ResultColumnUploaded;
            }
        }

        public static string resultColumnForMetricHits {
            get {
                return DbNames.ResultColumnHits;
            }
        }

        public static string resultColumnForMetricBlockedHits {
            get {
                return DbNames.ResultColumnBlockedHits;
            }
        }

        /// <summary>
        /// Reads the static map, so a metric missing from it makes the indexer throw
        /// KeyNotFoundException rather than return null.
        /// </summary>
        public static string GetResultColumnNameForMetric(Metric metric) {
            return resultColumnDictionary[metric];
        }

        /// <summary>
        /// Holds the same five metric-to-name pairs that the constructors pass as result names, so
        /// a name looked up here matches the column the aggregate was selected under.
        /// </summary>
        static Dictionary<Metric, string> resultColumnDictionary = new Dictionary<Metric, string> {
            {Metric.Bandwidth, DbNames.ResultColumnBandwidth},
            {Metric.BlockedHits, DbNames.ResultColumnBlockedHits},
            {Metric.Downloaded, DbNames.ResultColumnDownloaded},
            {Metric.Hits, DbNames.ResultColumnHits},
            {Metric.Uploaded, DbNames.ResultColumnUploaded}
        };

		/// <summary>
		/// Bandwidth sums the download and upload columns into one result, and blocked hits are
		/// built from the type column together with the hits column; the other three each aggregate
		/// a single column.
		/// </summary>
		public AggregatorSelectorForMetric(ITableSelector tableSelector) {
            AddColumnBuilder(Metric.Bandwidth, new SumAggregatorHandlerBuilder(tableSelector.GetDownloadColumnName(), tableSelector.GetUploadColumnName(), DbNames.ResultColumnBandwidth));
            AddColumnBuilder(Metric.Downloaded, new SimpleAggregatorHandlerBuilderForMetric(tableSelector.GetDownloadColumnName(), DbNames.ResultColumnDownloaded));
            AddColumnBuilder(Metric.Uploaded, new SimpleAggregatorHandlerBuilderForMetric(tableSelector.GetUploadColumnName(), DbNames.ResultColumnUploaded));
            AddColumnBuilder(Metric.Hits, new SimpleAggregatorHandlerBuilderForMetric(tableSelector.GetHitsColumnName(), DbNames.ResultColumnHits));
            AddColumnBuilder(Metric.BlockedHits, new AggregatorHandlerBuilderForMetricBlockedHits(tableSelector.GetTypeColumnName(), DbNames.ResultColumnBlockedHits, tableSelector.GetHitsColumnName()));
		}

        /// <summary>
        /// Registers the same five builders as the one-argument constructor, and each one also
        /// receives the identical isOrderedBy, isOrderedAsc and sortPriority values.
        /// </summary>
        public AggregatorSelectorForMetric(ITableSelector tableSelector, bool isOrderedBy, bool isOrderedAsc, int sortPriority) {
            AddColumnBuilder(Metric.Bandwidth, new SumAggregatorHandlerBuilder(tableSelector.GetDownloadColumnName(), tableSelector.GetUploadColumnName(), DbNames.ResultColumnBandwidth, isOrderedBy, isOrderedAsc, sortPriority));
            AddColumnBuilder(Metric.Downloaded, new SimpleAggregatorHandlerBuilderForMetric(tableSelector.GetDownloadColumnName(), DbNames.ResultColumnDownloaded, isOrderedBy, isOrderedAsc, sortPriority));
            AddColumnBuilder(Metric.Uploaded, new SimpleAggregatorHandlerBuilderForMetric(tableSelector.GetUploadColumnName(), DbNames.ResultColumnUploaded, isOrderedBy, isOrderedAsc, sortPriority));
            AddColumnBuilder(Metric.Hits, new SimpleAggregatorHandlerBuilderForMetric(tableSelector.GetHitsColumnName(), DbNames.ResultColumnHits, isOrderedBy, isOrderedAsc, sortPriority));
            AddColumnBuilder(Metric.BlockedHits, new AggregatorHandlerBuilderForMetricBlockedHits(tableSelector.GetTypeColumnName(), DbNames.ResultColumnBlockedHits, tableSelector.GetHitsColumnName(), isOrderedBy, isOrderedAsc, sortPriority));

        }
	}
}
