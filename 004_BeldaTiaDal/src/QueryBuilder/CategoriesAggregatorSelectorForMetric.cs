/*
 * Builds the metric aggregate columns either on the given table or, when a report lands on
 * activity categories, on the activity categories table joined to it.
 * IsFallingOnActivityCategories decides which case applies, and GetTableSelector builds the
 * substitute table description. The constructors pass the chosen table and an optional inner join
 * to InitializeTable, which registers one builder per metric. The two InitializeTable overloads
 * differ only in whether the builders get sort settings.
 */
using BeldaTia.Common.Data;
using System.Collections.Generic;

namespace BeldaTia.Dal.QueryBuilder {
    internal class CategoriesAggregatorSelectorForMetric : ColumnSelector<Metric> {
        /// <summary>
        /// True for the Group entity type, or when DataFilterUtils reports that the filter applies
        /// to categories, but any excluded category in the filter turns the result back to false.
        /// Example: Group with a filter that excludes one category gives false, so the plain table
        /// is used.
        /// </summary>
        public bool IsFallingOnActivityCategories(DataFilter filter, EntityType? entityType) {
            bool isFalling = false;
            // A null entityType skips the Group shortcut and leaves the decision to the filter
            // alone.
            if (entityType != null && entityType.Value == EntityType.Group) {
                isFalling = true;
            } else {
                isFalling = DataFilterUtils.AppliesToCategories(filter);
            }
            if (isFalling) {
                // Runs after either branch, so the exclusion check overrides even the Group case.
                isFalling = !DataFilterUtils.HasExcludedCategory(filter);
            }
            return isFalling;
        }

        /// <summary>
        /// Returns the input selector untouched unless IsFallingOnActivityCategories holds. In that
        /// case it returns a new selector that reads download, upload, hits, id, categories id and
        /// table name from activity categories, while keeping the date, domain, policy, site, type
        /// and user column names of the original.
        /// </summary>
        public ITableSelector GetTableSelector(DataFilter filter, EntityType? entityType, ITableSelector tableSelector) {
            ITableSelector categoriesSelectorToReturn = tableSelector;
            if (IsFallingOnActivityCategories(filter, entityType)) {
                ConfigurableTableSelector newCategoryTable = new ConfigurableTableSelector();
                
                // The categories id is given as a one-element list because the setter takes a list
                // of names.
                newCategoryTable.SetTableCategoriesIdColumnName(new List<string> { DbNames.ColumnActivityCategoriesCategoriesId });
                newCategoryTable.SetDateColumnName(tableSelector.GetDateColumnName());
                newCategoryTable.SetDomainIdColumnName(tableSelector.GetDomainIdColumnName());
                newCategoryTable.SetDownloadColumnName(DbNames.ColumnActivityCategoriesDownload);
                newCategoryTable.SetHitsColumnName(DbNames.ColumnActivityCategoriesHits);
                newCategoryTable.SetPolicyIdColumnName(tableSelector.GetPolicyIdColumnName());
                newCategoryTable.SetSiteIdColumnName(tableSelector.GetSiteIdColumnName());
                // This id column is the one the constructors join against the original table's id
                // column.
                newCategoryTable.SetTableIdColumnName(DbNames.ColumnActivityCategoriesActivityStatisticsID);
                newCategoryTable.SetTableName(DbNames.TableActivityCategories);
                newCategoryTable.SetTypeColumnName(tableSelector.GetTypeColumnName());
                newCategoryTable.SetUploadColumnName(DbNames.ColumnActivityCategoriesUpload);
                newCategoryTable.SetUserIdColumnName(tableSelector.GetUserIdColumnName());

                categoriesSelectorToReturn = newCategoryTable;
            }
            return categoriesSelectorToReturn;
        }

        /// <summary>
        /// The inner join links the categories table's id column to the original table's id column,
        /// and the same join instance is handed to all five metric builders.
        /// </summary>
        public CategoriesAggregatorSelectorForMetric(ITableSelector tableSelector, DataFilter filter, EntityType? entityType) {
            if (IsFallingOnActivityCategories(filter, entityType)) {
                ITableSelector categoriesSelector = GetTableSelector(filter, entityType, tableSelector);
                InnerJoinBehavior newJoinBehavior = new InnerJoinBehavior(categoriesSelector.GetTableIdColumnName(),
                                                                          tableSelector.GetTableIdColumnName(), categoriesSelector.GetTableName());
                InitializeTable(categoriesSelector, newJoinBehavior);
            } else {
                InitializeTable(tableSelector, null);
            }
        }

        /// <summary>
        /// Makes the same table choice as the constructor above, but the builders are created with
        /// ordering switched on and with the given direction and priority.
        /// </summary>
        public CategoriesAggregatorSelectorForMetric(ITableSelector tableSelector, DataFilter filter, EntityType? entityType, bool isSortAsc, int sortPriority) {
            if (IsFallingOnActivityCategories(filter, entityType)) {
                ITableSelector categoriesSelector = GetTableSelector(filter, entityType, tableSelector);
                InnerJoinBehavior newJoinBehavior = new InnerJoinBehavior(categoriesSelector.GetTableIdColumnName(),
                                                                          tableSelector.GetTableIdColumnName(), categoriesSelector.GetTableName());
                InitializeTable(categoriesSelector, newJoinBehavior, isSortAsc, sortPriority);
            } else {
                InitializeTable(tableSelector, null, isSortAsc, sortPriority);
            }
        }

        /// <summary>
        /// Every builder is created with isOrderedBy fixed to true, unlike the
        /// AggregatorSelectorForMetric constructor, where the caller chooses it.
        /// </summary>
        private void InitializeTable(ITableSelector tableSelector, IJoiningBehavior joinBehavior, bool isOrderedAsc, int sortPriority) {
            // Result names come from AggregatorSelectorForMetric's static properties, so these
            // columns are named the same as in the other metric selectors.
            SumAggregatorHandlerBuilder sumAH = new SumAggregatorHandlerBuilder(tableSelector.GetDownloadColumnName(), tableSelector.GetUploadColumnName(), AggregatorSelectorForMetric.resultColumnForMetricBandwidth, true, isOrderedAsc, sortPriority);
            SimpleAggregatorHandlerBuilderForMetric ahDownloads = new SimpleAggregatorHandlerBuilderForMetric(tableSelector.GetDownloadColumnName(), AggregatorSelectorForMetric.resultColumnForMetricDownloaded, true, isOrderedAsc, sortPriority);
            SimpleAggregatorHandlerBuilderForMetric ahUploads = new SimpleAggregatorHandlerBuilderForMetric(tableSelector.GetUploadColumnName(), AggregatorSelectorForMetric.resultColumnForMetricUpload, true, isOrderedAsc, sortPriority);
            SimpleAggregatorHandlerBuilderForMetric ahHits = new SimpleAggregatorHandlerBuilderForMetric(tableSelector.GetHitsColumnName(), AggregatorSelectorForMetric.resultColumnForMetricHits, true, isOrderedAsc, sortPriority);
            AggregatorHandlerBuilderForMetricBlockedHits ahBlocks = new AggregatorHandlerBuilderForMetricBlockedHits(tableSelector.GetTypeColumnName(), AggregatorSelectorForMetric.resultColumnForMetricBlockedHits, tableSelector.GetHitsColumnName(), true, isOrderedAsc, sortPriority);

            // A null join means the columns come from the original table and no join is added.
            if (joinBehavior != null) {
                sumAH.AddJoiningBehavior(joinBehavior);
                ahDownloads.AddJoiningBehavior(joinBehavior);
                ahUploads.AddJoiningBehavior(joinBehavior);
                ahHits.AddJoiningBehavior(joinBehavior);
                ahBlocks.AddJoiningBehavior(joinBehavior);
            }

            // All five metrics are registered here. ColumnSelector uses Dictionary.Add, so calling
            // InitializeTable twice on one instance would throw on the duplicate keys.
            AddColumnBuilder(Metric.Bandwidth, sumAH);
            AddColumnBuilder(Metric.BlockedHits, ahBlocks);
            AddColumnBuilder(Metric.Downloaded, ahDownloads);
            AddColumnBuilder(Metric.Hits, ahHits);
            AddColumnBuilder(Metric.Uploaded, ahUploads);
        }

        /// <summary>
        /// Same as the overload above, but the builders are made with their shorter constructors,
        /// so no sort settings are passed.
        /// </summary>
        private void InitializeTable(ITableSelector tableSelector, IJoiningBehavior joinBehavior) {
            SumAggregatorHandlerBuilder sumAH = new SumAggregatorHandlerBuilder(tableSelector.GetDownloadColumnName(), tableSelector.GetUploadColumnName(), AggregatorSelectorForMetric.resultColumnForMetricBandwidth);
            SimpleAggregatorHandlerBuilderForMetric ahDownloads = new SimpleAggregatorHandlerBuilderForMetric(tableSelector.GetDownloadColumnName(), AggregatorSelectorForMetric.resultColumnForMetricDownloaded);
            SimpleAggregatorHandlerBuilderForMetric ahUploads = new SimpleAggregatorHandlerBuilderForMetric(tableSelector.GetUploadColumnName(), AggregatorSelectorForMetric.resultColumnForMetricUpload);
            SimpleAggregatorHandlerBuilderForMetric ahHits = new SimpleAggregatorHandlerBuilderForMetric(tableSelector.GetHitsColumnName(), AggregatorSelectorForMetric.resultColumnForMetricHits);
            AggregatorHandlerBuilderForMetricBlockedHits ahBlocks = new AggregatorHandlerBuilderForMetricBlockedHits(tableSelector.GetTypeColumnName(), AggregatorSelectorForMetric.resultColumnForMetricBlockedHits, tableSelector.GetHitsColumnName());

            if (joinBehavior != null) {
                sumAH.AddJoiningBehavior(joinBehavior);
                ahDownloads.AddJoiningBehavior(joinBehavior);
                ahUploads.AddJoiningBehavior(joinBehavior);
                ahHits.AddJoiningBehavior(joinBehavior);
                ahBlocks.AddJoiningBehavior(joinBehavior);
            }

            AddColumnBuilder(Metric.Bandwidth, sumAH);
            AddColumnBuilder(Metric.BlockedHits, ahBlocks);
            AddColumnBuilder(Metric.Downloaded, ahDownloads);
            AddColumnBuilder(Metric.Hits, ahHits);
            AddColumnBuilder(Metric.Uploaded, ahUploads);
        }
    }
}
