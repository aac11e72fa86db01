/*
 * Fills a select with the table, columns and id test needed to read entity names, for both plain
 * and search entity types. Each public method first asks the table selector factory for the type's
 * table selector, then uses its table, id column and name column names. The wrapper overload picks
 * the plain or search path from the wrapper. The two GetTableSelector methods expose the same
 * lookup to callers.
 */
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Adds the columns and constraints needed to select the name and info of entities
    /// </summary>
    class EntityNameSelector : IEntityNameSelector
    {
        private EntityTypeTableSelectorFactory tableSelectorFactory;

        public EntityNameSelector(EntityTypeTableSelectorFactory tableSelectorFactory)
        {
            this.tableSelectorFactory = tableSelectorFactory;
        }

        /// <summary>
        /// Produces, in effect, SELECT name column FROM entity table WHERE id column = id.
        /// </summary>
        public void AddParametersToSelect(Select select, EntityType entityType, long id)
        {
            EntityTypeTableSelector tableSelector = tableSelectorFactory.GetTableSelectorForEntityType(entityType);
            select.AddColumn(tableSelector.NameColumnName);
            select.From(tableSelector.TableName);
            select.Where(tableSelector.IdColumnName).IsEqualTo(id);
        }

        /// <summary>
        /// Same as the EntityType overload, but the table selector comes from the search entity
        /// type lookup.
        /// </summary>
        public void AddParametersToSelect(Select select, SearchEntityType entityType, long id)
        {
            EntityTypeTableSelector tableSelector = tableSelectorFactory.GetTableSelectorForEntityType(entityType);
            select.AddColumn(tableSelector.NameColumnName);
            select.From(tableSelector.TableName);
            select.Where(tableSelector.IdColumnName).IsEqualTo(id);
        }

        public void AddEntityInfoColumnsToSelect(Select select, EntityType entityType)
        {
            EntityTypeTableSelector tableSelector = tableSelectorFactory.GetTableSelectorForEntityType(entityType);
            AddEntityInfoColumnsToSelect(select, tableSelector);
        }

        /// <summary>
        /// Adds the table plus the id and name columns with no WHERE clause. Callers such as
        /// GetEntitiesListHandler add constraints afterwards.
        /// </summary>
        private void AddEntityInfoColumnsToSelect(Select select, EntityTypeTableSelector tableSelector)
        {
            select.From(tableSelector.TableName);
            select.AddColumn(tableSelector.IdColumnName);
            select.AddColumn(tableSelector.NameColumnName);
        }

        public void AddEntityInfoColumnsToSelect(Select select, SearchEntityType entityType)
        {
            EntityTypeTableSelector tableSelector = tableSelectorFactory.GetTableSelectorForEntityType(entityType);
            AddEntityInfoColumnsToSelect(select, tableSelector);
        }

        /// <summary>
        /// The Value reads rely on the wrapper, which returns a non-null search type exactly when
        /// IsSearchEntity is true and a non-null entity type otherwise.
        /// </summary>
        public void AddParametersToSelect(Select select, EntityTypeWrapperBase entityWrapper, long id)
        {
            if (entityWrapper.IsSearchEntity)
            {
                AddParametersToSelect(select, entityWrapper.GetSearchEntityType().Value, id);
            }
            else
            {
                AddParametersToSelect(select, entityWrapper.GetEntityType().Value, id);
            }
        }

        public EntityTypeTableSelector GetTableSelector(EntityType entityType)
        {
            return tableSelectorFactory.GetTableSelectorForEntityType(entityType);
        }

        public EntityTypeTableSelector GetTableSelector(SearchEntityType entityType)
        {
            return tableSelectorFactory.GetTableSelectorForEntityType(entityType);
        }
    }
}
