/*
 * Decides whether a query should read the activity-categories table instead of the given table.
 * When the entity type or the filter concerns web categories, and no category is excluded, it
 * returns a selector over that table. The category, download, upload and hits columns come from
 * the activity-categories table, and the other columns are copied from the given selector.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public class WebCategoriesTableSelectorFactory
    {
        public virtual ITableSelector ModifyTableSelectorForFilter(ITableSelector tableSelector, Common.Data.DataFilter filter, DalEntityType? entityType)
        {
            DalEntityType? foundEntityType = entityType;
            // A null entityType falls back to the entity type read from the filter, which may also
            // be null.
            if (!entityType.HasValue)
            {
                foundEntityType = DataFilterUtils.GetEntityTypeFilter(filter);
            }

            ITableSelector resultTableSelector = tableSelector;

            // Either a Policy entity or a web-category filter triggers the switch.
            if ((foundEntityType.HasValue && foundEntityType.Value == DalEntityType.Policy) || DataFilterUtils.AppliesToWebCategories(filter))
            {
                // With an excluded category, the original selector is kept.
                if (!DataFilterUtils.HasExcludedCategory(filter))
                {
                    // The category id column is passed twice, once alone and once as the
                    // one-element category list.
                    resultTableSelector = new ConfigurableTableSelector(
                        DbNames.TableActivityCategories,
                        tableSelector.GetDateColumnName(),
                        tableSelector.GetTypeColumnName(),
                        DbNames.ColumnActivityCategoriesCategoriesId,
                        new List<string> { DbNames.ColumnActivityCategoriesCategoriesId },
                        tableSelector.GetSiteIdColumnName(),
                        tableSelector.GetPolicyIdColumnName(),
                        DbNames.ColumnActivityCategoriesDownload,
                        DbNames.ColumnActivityCategoriesUpload,
                        tableSelector.GetUserIdColumnName(),
                        DbNames.ColumnActivityCategoriesHits,
                        string.Empty,
                        tableSelector.GetThreatIdColumnName(),
                        tableSelector.GetApplicationIdColumnName(),
                        tableSelector.GetAppCategoryIdColumnName());
                }
            }

            return resultTableSelector;
        }
    }
}
