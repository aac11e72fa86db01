using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Implementation of the IEntityTypeBasedTableSelector that
    /// returns the name(s) of the table(s) based on the given EntityType.
    /// 
    /// This class returns information about the table(s) that stores activity
    /// logs information.
    /// 
    /// <see cref="BeldaTia.Common.Data.EntityType"/>
    /// <see cref="ITableSelector"/>
    /// <see cref="Select"/>
    /// </summary>
    public class DefaultEntityTypeTableSelector : IEntityTypeBasedTableSelector
    {
        private ITableSelector tableSelector;

        private EntityTypeTableSelectorFactory tableSelectorFactory;

        /// <summary>
        /// The ITableSelector decides which id and site columns the joins below link from, so the
        /// same entity kind joins differently per table.
        /// </summary>
        public DefaultEntityTypeTableSelector(ITableSelector tableSelector)
        {
            this.tableSelector = tableSelector;

            tableSelectorFactory = new EntityTypeTableSelectorFactory();
        }

        public string GetDomainJoiningTableName()
        {
            return DbNames.TableSites;
        }

        public string GetCategoriesTableName()
        {
            return DbNames.TableActivityCategories;
        }

        /// <summary>
        /// Only CATEGORIES and DOMAINS add a join; any other entity kind leaves the select
        /// unchanged.
        /// </summary>
        public void JoinTableForEntityType(Select select, EntityType entityType)
        {
            if (entityType == EntityType.CATEGORIES)
            {
                // Categories are joined on the table id column, which is empty for
                // ResultTableSelector, so this join only makes sense for selectors that expose a
                // row id.
                select.InnerJoin(DbNames.TableActivityCategories,
                    tableSelector.GetTableIdColumnName(),
                    DbNames.ColumnActivityCategoriesActivityStatisticsID);
            }
            else if (entityType == EntityType.DOMAINS)
            {
                select.InnerJoin(DbNames.TableSites,
                    tableSelector.GetSiteIdColumnName(),
                    DbNames.ColumnSitesId);
            }
        }

        /// <summary>
        /// Ignores the table selector given to the constructor; the returned selector depends only
        /// on the entity kind.
        /// </summary>
        public EntityTypeTableSelector GetEntityTypeTableSelector(EntityType entityType)
        {
            return tableSelectorFactory.GetTableSelectorForEntityType(entityType);
        }
    }
}
