/*
 * Builds the bandwidth part of an entities statistics query on the non-precalculated path. It
 * produces summed download and upload columns, an optional condition requiring some traffic, and
 * the columns read back from the result table. Column names normally come from the table selector.
 * Category queries whose filter includes categories switch to the activity-categories columns
 * instead. The selected columns and the constraint share that choice, so they refer to the same
 * columns. The static result names are also used by PrecalculatedBandwidthBehavior, so both paths
 * give the same result aliases.
 */
using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class BandwidthFinisher :IGetEntitiesStatisticsFinisher, IGetEntitiesStatisticsFinisherConstraints, IGetEntitiesStatisticsResultFinisher
    {
        ITableSelector tableSelector;
        /// <summary>
        /// Alias of the summed download column in the result; the upload alias below works the same
        /// way.
        /// </summary>
        public static string resultDownloadColumnName 
        {
            get {
                return DbNames.ResultColumnDownloaded;
            }
        }
        public static string resultUploadColumnName
        {
            get
            {
                return DbNames.ResultColumnUploaded;
            }
        }
        public BandwidthFinisher(ITableSelector tableSelector)
        {
            this.tableSelector = tableSelector;
        }

        /// <summary>
        /// Returns true when the filter excludes categories but includes none, either because
        /// Include is null or because its CategoryIds is null.
        /// </summary>
        private bool IsCategoryExcludedOnly(DataFilter filter) 
        {
            bool result = false;
            if ((filter.Exclude != null) && filter.Exclude.CategoryIds != null)
            {
                if ((filter.Include == null) || ((filter.Include != null) && (filter.Include.CategoryIds == null)))
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the pair as (download, upload). For Category with Include.CategoryIds set, the
        /// activity-categories columns are used, provided AppliesToCategories also holds. The same
        /// filter with only Exclude.CategoryIds set keeps the selector's columns.
        /// </summary>
        public Tuple<string, string> GetBandwidthColumnNames(DataFilter filter, EntityType entityType)
        {
            string downloadColumnName = tableSelector.GetDownloadColumnName();
            string uploadColumnName = tableSelector.GetUploadColumnName();
            if ((entityType == EntityType.Category) && DataFilterUtils.AppliesToCategories(filter) && !IsCategoryExcludedOnly(filter))
            {
                downloadColumnName = DbNames.ColumnActivityCategoriesDownload;
                uploadColumnName = DbNames.ColumnActivityCategoriesUpload;
            }
            return new Tuple<string, string>(downloadColumnName, uploadColumnName);
        }

        /// <summary>
        /// Returns two SUM handlers, download first and then upload, each aliased to the static
        /// result name.
        /// </summary>
        public List<ISelectedColumnHandler> GetRemainingSelectedColumns(DataFilter filter, EntityType entityType)
        {
            List<ISelectedColumnHandler> selectedColumns = new List<ISelectedColumnHandler>();
            Tuple<string, string> columnNames = GetBandwidthColumnNames(filter, entityType);
            string downloadColumnName = columnNames.Item1;
            string uploadColumnName = columnNames.Item2;

            selectedColumns.Add(new SumAggregatorHandler(downloadColumnName, resultDownloadColumnName));
            selectedColumns.Add(new SumAggregatorHandler(uploadColumnName, resultUploadColumnName));
            return selectedColumns;
        }

        /// <summary>
        /// Acts only when the filter includes the Allowed action. It ANDs a grouped condition,
        /// download &gt; 0 OR upload &gt; 0, onto the existing constraints, which drops rows with
        /// no traffic in either direction. CloseExpression ends the group that AndExpression
        /// opened.
        /// </summary>
        public void AddConstraint(Select select, DataFilter filter, EntityType entityType)
        {
            if (filter.Include != null && filter.Include.Action == ActionType.Allowed)
            {
                Tuple<string, string> columnNames = GetBandwidthColumnNames(filter, entityType);
                string downloadColumnName = columnNames.Item1;
                string uploadColumnName = columnNames.Item2;
                select.AndExpression(downloadColumnName).IsGreaterThan(0);
                select.Or(uploadColumnName).IsGreaterThan(0);
                select.CloseExpression();
            }
        }

        /// <summary>
        /// Adds, in this order, the entity id, the entity column chosen by
        /// EntityTableColumnSelector, and the download and upload columns of the result table
        /// selector, which can differ from the one held by this finisher.
        /// </summary>
        public void AddResultColumns(Select select, DataFilter filter, EntityType entityType, ITableSelector resultTableSelector)
        {
            EntityTypeTableSelectorFactory entityTypeTableSelectorFactory = new EntityTypeTableSelectorFactory();
            EntityTypeTableSelector selectorForEntityType = entityTypeTableSelectorFactory.GetTableSelectorForEntityType(entityType);

            ISelectedColumnHandler idCommonColumn = new SelectedColumnHandler(selectorForEntityType.IdColumnName, false);
            idCommonColumn.ComputeSelectForColumn(select);

            EntityTableColumnSelector entityTableColumnSelector = new EntityTableColumnSelector(resultTableSelector, false, false);
            ISelectedColumnHandler selectedColumn = entityTableColumnSelector.GetColumnDataForKey(entityType);
            selectedColumn.ComputeSelectForColumn(select);

            select.AddColumn(resultTableSelector.GetDownloadColumnName());
            select.AddColumn(resultTableSelector.GetUploadColumnName());
        }
    }
}
