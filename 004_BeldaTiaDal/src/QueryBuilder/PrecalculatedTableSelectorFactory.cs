/*
 * Supplies ITableSelector descriptions of the precalculated user, site, domain and category
 * statistics tables. Each is a ConfigurableTableSelector whose table id column is the entity's own
 * id column and whose blocks column is registered under the extra key blocksKey. CreateDictionary,
 * run from the constructor, keeps one instance per entity type. GetTableSelectorForFilter hands
 * out those shared instances when precalculated data is wanted, or a new DefaultTableSelector when
 * it is not, and the search overload always throws.
 */
using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public class PrecalculatedTableSelectorFactory: ITableSelectorFactory
    {
        /// <summary>
        /// Four entries, for User, Category, Site and Domain; other entity types have none.
        /// </summary>
        Dictionary<EntityType, ITableSelector> tableSelectorDictionary;

        /// <summary>
        /// The extra column key under which each statistics selector registers its blocks column.
        /// </summary>
        static public string blocksKey
        {
            get
            {
                return "blocks";
            }
        }

        public PrecalculatedTableSelectorFactory()
        {
            this.tableSelectorDictionary = new Dictionary<EntityType, ITableSelector>();
            CreateDictionary();
        }

        /// <summary>
        /// The user id column is set as both the user id column and the table id column.
        /// </summary>
        public ITableSelector GetUserStatisticsTableSelector()
        {
            ConfigurableTableSelector tableSelector = new ConfigurableTableSelector();
            tableSelector.SetUserIdColumnName(DbNames.ColumnUserStatisticsUserId);
            tableSelector.SetTableIdColumnName(DbNames.ColumnUserStatisticsUserId);
            tableSelector.SetTableName(DbNames.TableUsersStatistics);
            tableSelector.SetDownloadColumnName(DbNames.ColumnUserStatisticsDownload);
            tableSelector.SetUploadColumnName(DbNames.ColumnUserStatisticsUpload);
            tableSelector.SetDateColumnName(DbNames.ColumnUserStatisticsDate);
            tableSelector.AddColumnName(blocksKey, DbNames.ColumnUserStatisticsBlocks);
            tableSelector.SetHitsColumnName(DbNames.ColumnUserStatisticsHits);
                        
            return tableSelector;
        }

        /// <summary>
        /// Same shape as the user selector but keyed by site id; no user id column is set.
        /// </summary>
        public ITableSelector GetSiteStatisticsTableSelector()
        {
            ConfigurableTableSelector tableSelector = new ConfigurableTableSelector();
            tableSelector.SetSiteIdColumnName(DbNames.ColumnSitesStatisticsSiteId);
            tableSelector.SetTableIdColumnName(DbNames.ColumnSitesStatisticsSiteId);
            tableSelector.SetTableName(DbNames.TableSitesStatistics);
            tableSelector.SetDownloadColumnName(DbNames.ColumnSitesStatisticsDownload);
            tableSelector.SetUploadColumnName(DbNames.ColumnSitesStatisticsUpload);
            tableSelector.AddColumnName(blocksKey, DbNames.ColumnSitesStatisticsBlocks);
            tableSelector.SetHitsColumnName(DbNames.ColumnSitesStatisticsHits);
            tableSelector.SetDateColumnName(DbNames.ColumnSitesStatisticsDate);
            
            return tableSelector;
        }

        public ITableSelector GetDomainsStatisticsTableSelector()
        {
            ConfigurableTableSelector tableSelector = new ConfigurableTableSelector();
            tableSelector.SetDomainIdColumnName(DbNames.ColumnDomainsStatisticsDomainId);
            tableSelector.SetTableIdColumnName(DbNames.ColumnDomainsStatisticsDomainId);
            tableSelector.SetTableName(DbNames.TableDomainsStatistics);
            tableSelector.SetDownloadColumnName(DbNames.ColumnDomainsStatisticsDownload);
            tableSelector.SetUploadColumnName(DbNames.ColumnDomainsStatisticsUpload);
            tableSelector.SetDateColumnName(DbNames.ColumnDomainsStatisticsDate);
            tableSelector.SetHitsColumnName(DbNames.ColumnDomainsStatisticsHits);
            tableSelector.AddColumnName(blocksKey, DbNames.ColumnDomainsStatisticsBlocks);
            
            return tableSelector;
        }

        public ITableSelector GetCategoryStatisticsTableSelector()
        {
            ConfigurableTableSelector tableSelector = new ConfigurableTableSelector();
            // The category id column is given as a one-element list, the list form that
            // ITableSelector uses for category id columns.
            tableSelector.SetTableCategoriesIdColumnName(new List<string>() { DbNames.ColumnCategoryStatisticsCategoryID});
            tableSelector.SetTableIdColumnName(DbNames.ColumnCategoryStatisticsCategoryID);
            tableSelector.SetTableName(DbNames.TableCategoriesStatistics);
            tableSelector.SetDownloadColumnName(DbNames.ColumnCategoriesStatisticsDownload);
            tableSelector.SetUploadColumnName(DbNames.ColumnCategoriesStatisticsUpload);
            tableSelector.SetDateColumnName(DbNames.ColumnCategoriesStatisticsDate);
            tableSelector.SetHitsColumnName(DbNames.ColumnCategoriesStatisticsHits);
            tableSelector.AddColumnName(blocksKey, DbNames.ColumnCategoriesStatisticsBlocks);
            
            return tableSelector;
        }

        /// <summary>
        /// This method is virtual and called from the base constructor, so an override runs before
        /// the derived class's own constructor body and cannot rely on fields that body sets. Add
        /// throws on a duplicate type.
        /// </summary>
        protected virtual void CreateDictionary()
        {            
            tableSelectorDictionary.Add(EntityType.User, this.GetUserStatisticsTableSelector());
            tableSelectorDictionary.Add(EntityType.Category, this.GetCategoryStatisticsTableSelector());
            tableSelectorDictionary.Add(EntityType.Site, this.GetSiteStatisticsTableSelector());
            tableSelectorDictionary.Add(EntityType.Domain, this.GetDomainsStatisticsTableSelector());    
        }

        /// <summary>
        /// An explicit entityType takes precedence over the filter's type. When
        /// shouldUsePrecalculated is true, the chosen type must be one of the four keys, or the
        /// indexer throws KeyNotFoundException; if entityType is null and the filter yields no
        /// type, reading Value throws InvalidOperationException. For example, a null entityType
        /// with GetEntityTypeFilter returning Site gives the site statistics selector.
        /// </summary>
        public ITableSelector GetTableSelectorForFilter(ITableSelector tableSelector, bool shouldUsePrecalculated, DataFilter filter, EntityType? entityType)
        {
            EntityType? entityTypeFilter = DataFilterUtils.GetEntityTypeFilter(filter);
            
            ITableSelector returnTableSelector = null;
            if (shouldUsePrecalculated)
            {
                if (entityType != null)
                {
                    returnTableSelector = tableSelectorDictionary[entityType.Value];
                }
                else
                {
                    returnTableSelector = tableSelectorDictionary[entityTypeFilter.Value];
                }
            }
            else
            {
                // Without precalculated data, a new DefaultTableSelector is returned whatever the
                // filter.
                returnTableSelector = new DefaultTableSelector();
            }

            return returnTableSelector;
        }

        public ITableSelector GetTableSelectorForFilter(ITableSelector tableSelector, SearchDataFilter filter, SearchEntityType entityType)
        {
            throw new ArgumentException("unable to provide precalculated table selector for search queries");
        }
    }
}
