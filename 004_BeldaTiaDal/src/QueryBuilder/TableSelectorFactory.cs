/*
 * Picks the table selector for activity queries. It returns the given selector unchanged unless
 * the query concerns categories, in which case it builds a ConfigurableTableSelector over the
 * activity categories table. Search filters always get a new DefaultSearchTableSelector.
 */
using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{    
    public class TableSelectorFactory: ITableSelectorFactory
    {
        public virtual ITableSelector GetTableSelectorForFilter(ITableSelector tableSelector, bool shouldUsePrecalculated, DataFilter filter, EntityType? entityType)
        {
            // An explicit entityType takes precedence; only when it is null is the type taken from
            // the filter.
            EntityType? entityTypeFilter = entityType;
            if(entityType == null)
            {
                entityTypeFilter = DataFilterUtils.GetEntityTypeFilter(filter);
            }

            ITableSelector returnTableSelector = tableSelector; 
            
            // Either a Category entity type or a filter that applies to categories triggers the
            // switch, but only when no category is excluded. If a category is excluded, the
            // original selector is kept.
            if ((entityTypeFilter != null && entityTypeFilter == EntityType.Category) || DataFilterUtils.AppliesToCategories(filter))
            {
                if (!DataFilterUtils.HasExcludedCategory(filter))
                {
                    // The activity categories table name and its category id, download, upload and
                    // hits columns replace the originals. The date, type, site, policy, user id
                    // and threat column names are copied from the given selector, and one argument
                    // is an empty string.
                    returnTableSelector = new ConfigurableTableSelector(DbNames.TableActivityCategories,
                                                                        tableSelector.GetDateColumnName(),
                                                                        tableSelector.GetTypeColumnName(),
                                                                        DbNames.ColumnActivityCategoriesCategoriesId,
                                                                        new List<string>() { DbNames.ColumnActivityCategoriesCategoriesId },
                                                                        tableSelector.GetSiteIdColumnName(),
                                                                        tableSelector.GetPolicyIdColumnName(),
                                                                        DbNames.ColumnActivityCategoriesDownload,
                                                                        DbNames.ColumnActivityCategoriesUpload,
                                                                        tableSelector.GetUserIdColumnName(),
                                                                        DbNames.ColumnActivityCategoriesHits,
                                                                        String.Empty,
                                                                        tableSelector.GetThreatIdColumnName());
                }
            }

            return returnTableSelector;

        }

        public virtual ITableSelector GetTableSelectorForFilter(ITableSelector tableSelector, SearchDataFilter filter, SearchEntityType entityType)
        {
            return new DefaultSearchTableSelector();
        }
    }
}
