/*
 * Adds a name filter for a regular entity type to a Select. When the DataFilter has name text, the
 * constructor prepares one clause per supported EntityType from the table selector and the filter.
 * AddNameFilterToSelect later picks the clause for the wrapper's entity type and applies it with
 * that type's table selector. With no name text the factory holds no clauses, and adding a filter
 * changes nothing.
 */
using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;
using System.Diagnostics.Contracts;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class NameFilteringFactory : INameFilteringFactory
    {
        /// <summary>
        /// Filled only when the name filter is non-empty; otherwise it stays null and is guarded by
        /// shouldAddNameFiltering.
        /// </summary>
        private Dictionary<EntityType, INameFilteringClause> clauseDictionary;

        private EntityTypeTableSelectorFactory entityTypeTableSelectorFactory;

        private bool shouldAddNameFiltering;

        private void ValidateNameFiltering(EntityTypeWrapperBase entityWrapper)
        {
            if (entityWrapper != null && entityWrapper.IsSearchEntity)
            {
                throw new ArgumentException("unable to use selected name filter for a search entity type");
            }
        }

        public NameFilteringFactory(ITableSelector tableSelector, DataFilter filter)
        {
            shouldAddNameFiltering = false;

            // Non-exact matching escapes '@', '%' and '_'; an exact match uses the text unchanged.
            if (!string.IsNullOrEmpty(filter.NameFilter))
            {
                string modifiedNameFilter = filter.NameFilter;

                if(!filter.ShouldMatchNameFilterExactly)
                {
                    //escape special chars in filter
                    EscapeCharacterBehavior setEscapeCharState = new EscapeCharacterBehavior();
                    modifiedNameFilter = setEscapeCharState.EscapeSpecialCharacters(filter.NameFilter);
                }

                shouldAddNameFiltering = true;

                entityTypeTableSelectorFactory = new EntityTypeTableSelectorFactory();
                clauseDictionary = new Dictionary<EntityType, INameFilteringClause>();
                
                // The category clause joins on the first category id column only, so the selector
                // must return at least one such column.
                clauseDictionary.Add(EntityType.Category,
                    new SimpleNameFilteringClause(tableSelector.GetTableCategoriesIdColumnNames()[0], modifiedNameFilter,
                        filter.ShouldMatchNameFilterExactly));

                // When the queried table has no domain id column, domains are reached through the
                // site table. That table is joined on its id column from the selector's site id
                // column, and the domain table is then joined on DbNames.ColumnSitesDomainid.
                if (tableSelector.HasDomainId())
                {
                    clauseDictionary.Add(EntityType.Domain,
                        new SimpleNameFilteringClause(tableSelector.GetDomainIdColumnName(), modifiedNameFilter,
                            filter.ShouldMatchNameFilterExactly));
                }
                else
                {
                    clauseDictionary.Add(EntityType.Domain,
                        new DoubleJoinTableNameFilteringClause(DbNames.ColumnSitesDomainid, modifiedNameFilter,
                            filter.ShouldMatchNameFilterExactly, 
                            entityTypeTableSelectorFactory.GetTableSelectorForEntityType(EntityType.Site).TableName,
                            entityTypeTableSelectorFactory.GetTableSelectorForEntityType(EntityType.Site).IdColumnName,
                            tableSelector.GetSiteIdColumnName()));
                }

                clauseDictionary.Add(EntityType.Policy,
                    new SimpleNameFilteringClause(tableSelector.GetPolicyIdColumnName(), modifiedNameFilter,
                        filter.ShouldMatchNameFilterExactly));

                clauseDictionary.Add(EntityType.Site,
                    new SimpleNameFilteringClause(tableSelector.GetSiteIdColumnName(), modifiedNameFilter,
                        filter.ShouldMatchNameFilterExactly));

                clauseDictionary.Add(EntityType.User,
                    new SimpleNameFilteringClause(tableSelector.GetUserIdColumnName(), modifiedNameFilter,
                        filter.ShouldMatchNameFilterExactly));

                clauseDictionary.Add(EntityType.Virus, 
                    new SimpleNameFilteringClause(tableSelector.GetThreatIdColumnName(), modifiedNameFilter,
                        filter.ShouldMatchNameFilterExactly));
            }         
        }

        public void AddNameFilterToSelect(Select select, EntityTypeWrapperBase entityTypeWrapper)
        {
            ValidateNameFiltering(entityTypeWrapper);

            EntityType entityType = entityTypeWrapper.GetEntityType().Value;

            if (shouldAddNameFiltering)
            {
                // An entity type without a clause (anything other than Category, Domain, Policy,
                // Site, User or Virus) throws ArgumentException, but only while name filtering is
                // on.
                if (clauseDictionary.ContainsKey(entityType))
                {
                    // The clause gets the table selector for the entity type itself, and joins and
                    // filters on that selector's table, id and name columns.
                    clauseDictionary[entityType].AddClauseToSelect(select,
                    entityTypeTableSelectorFactory.GetTableSelectorForEntityType(entityType));
                }
                else
                {
                    throw new ArgumentException("unknown entity type: {0}, for adding name filter", Enum.GetName(typeof(EntityType), entityType));
                }
            }            
        }
    }
}
