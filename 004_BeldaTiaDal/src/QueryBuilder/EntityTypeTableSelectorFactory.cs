/*
 * Maps each EntityType and SearchEntityType to an EntityTypeTableSelector. Each selector names the
 * entity's lookup table, its id and name columns and, where set, the column in a main table that
 * holds the entity's id. Both maps are filled once in the constructor, and the same selector
 * instances are handed out on every lookup. A lookup for a type without an entry throws
 * ArgumentException, except EntityType.SearchEntity, which returns null; search entities are
 * served by the SearchEntityType overload.
 */
using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public class EntityTypeTableSelectorFactory
    {
        /// <summary>
        /// Keyed by EntityType, with eight entries; the search map below has four.
        /// </summary>
        Dictionary<EntityType, EntityTypeTableSelector> tableSelectorDictionary;
        Dictionary<SearchEntityType, EntityTypeTableSelector> searchTableSelectorDictionary;

        public EntityTypeTableSelectorFactory()
        {
            this.tableSelectorDictionary = new Dictionary<EntityType, EntityTypeTableSelector>();
            this.searchTableSelectorDictionary = new Dictionary<SearchEntityType, EntityTypeTableSelector>();
            CreateDictionary();
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each type may appear only once in each map.
        /// </summary>
        private void CreateDictionary()
        {
            tableSelectorDictionary.Add(EntityType.Category, new EntityTypeTableSelector(DbNames.TableCategories, DbNames.ColumnCategoriesId, DbNames.ColumnCategoriesName));
            // Domain is the only general entity given a main-table id column, and that column is
            // the domain id column of the sites table.
            tableSelectorDictionary.Add(EntityType.Domain, new EntityTypeTableSelector(DbNames.TableDomains, DbNames.ColumnDomainsId, DbNames.ColumnDomainsName, DbNames.ColumnSitesDomainid));
            tableSelectorDictionary.Add(EntityType.MimeType, new EntityTypeTableSelector(DbNames.TableRealtypes, DbNames.ColumnRealtypesId, DbNames.ColumnRealtypesName));
            // For IpAddress, the name column is the ip address column of the computers table.
            tableSelectorDictionary.Add(EntityType.IpAddress, new EntityTypeTableSelector(DbNames.TableComputers, DbNames.ColumnComputersId, DbNames.ColumnComputersIpaddress));
            tableSelectorDictionary.Add(EntityType.ProtectionPolicy, new EntityTypeTableSelector(DbNames.TablePolicies, DbNames.ColumnPoliciesId, DbNames.ColumnPoliciesName));
            tableSelectorDictionary.Add(EntityType.Site, new EntityTypeTableSelector(DbNames.TableSites, DbNames.ColumnSitesId, DbNames.ColumnSitesName));
            tableSelectorDictionary.Add(EntityType.User, new EntityTypeTableSelector(DbNames.TableUsers, DbNames.ColumnUsersId, DbNames.ColumnUsersName));
            tableSelectorDictionary.Add(EntityType.Threat, new EntityTypeTableSelector(DbNames.TableThreats, DbNames.ColumnThreatsId, DbNames.ColumnThreatsName));

            searchTableSelectorDictionary.Add(SearchEntityType.SearchEngine, new EntityTypeTableSelector(DbNames.TableSearchEngines, DbNames.ColumnSearchEnginesId, DbNames.ColumnSearchEnginesName, DbNames.ColumnSearchTermLogsSeachEngineId));
            searchTableSelectorDictionary.Add(SearchEntityType.SearchTerm, new EntityTypeTableSelector(DbNames.TableSearchTerms, DbNames.ColumnSearchTermsId, DbNames.ColumnSearchTermsName, DbNames.ColumnSearchTermLogsSearchTermId));
            // Search users reuse the users table and are linked through the user id column of the
            // search term log.
            searchTableSelectorDictionary.Add(SearchEntityType.SearchUser, new EntityTypeTableSelector(DbNames.TableUsers, DbNames.ColumnUsersId, DbNames.ColumnUsersName, DbNames.ColumnSearchTermLogsUserId));
            // Search domains get no main-table id column, so their MainTableIdColumnName is empty.
            searchTableSelectorDictionary.Add(SearchEntityType.SearchDomain, new EntityTypeTableSelector(DbNames.TableDomains, DbNames.ColumnDomainsId, DbNames.ColumnDomainsName));            
        }

        public virtual EntityTypeTableSelector GetTableSelectorForEntityType(EntityType entityType)
        {
            if (tableSelectorDictionary.ContainsKey(entityType))
            {
                return tableSelectorDictionary[entityType];
            }
            else if(entityType == EntityType.SearchEntity)
            {
                // Callers must handle a null result for SearchEntity.
                return null;
            }
            else
            {
                // Enum.GetName returns null for an undefined enum value, so in that case the
                // message ends without a name.
                throw new ArgumentException(String.Format("EntityType Table Selector Factory: unknown entity type {0}", Enum.GetName(typeof(EntityType), entityType)));
            }
        }

        public virtual EntityTypeTableSelector GetTableSelectorForEntityType(SearchEntityType entityType)
        {
            if(searchTableSelectorDictionary.ContainsKey(entityType))
            {
                return searchTableSelectorDictionary[entityType];
            }
            else
            {
                throw new ArgumentException(String.Format("EntityType Table Selector Factory: unkown entity type {0}", Enum.GetName(typeof(SearchEntityType), entityType)));
            }            
        }
    }
}
