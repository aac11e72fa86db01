/*
 * Selects entity names for a table by registering, for each entity whose key column the table
 * selector names, a builder that joins the entity's lookup table and selects its name column. A
 * static dictionary separately maps category, domain, policy, site and user to their name and id
 * columns for static lookups.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    using Common.Data;
    using System.Collections.Generic;
    /// <summary>
    /// represents a Column selector for table selectors, that are taken from 
    /// entity type factory
    /// </summary>
    internal class EntityTableColumnSelector : ColumnSelector<EntityType>
    {
        /// <summary>
        /// Shared by every instance and filled only once, on first read through
        /// ColumnNamesDictionary. Each entry holds the name column as Item1 and the id column as
        /// Item2.
        /// </summary>
        private static Dictionary<EntityType, System.Tuple<string, string>> columnNamesDictionary = new Dictionary<EntityType, System.Tuple<string, string>>();
        private static bool isInitalized = false;

        public static string policyNameColumn
        {
            get { return DbNames.ColumnPoliciesName; }
        }
        public static string userNameColumn
        {
            get { return DbNames.ColumnUsersName; }
        }
        public static string siteNameColumn
        {
            get { return DbNames.ColumnSitesName; }
        }
        public static string domainNameColumn
        {
            get { return DbNames.ColumnDomainsName; }
        }

        public static string categoryNameColumn
        {
            get { return DbNames.ColumnCategoriesName; }
        }

        private static Dictionary<EntityType, System.Tuple<string, string>> ColumnNamesDictionary
        {
            get
            {
                // The first access adds all five entries and sets the flag, so later reads return
                // the same dictionary without adding anything again.
                if (isInitalized == false)
                {
                    columnNamesDictionary.Add(EntityType.Category, new System.Tuple<string, string>(categoryNameColumn, DbNames.ColumnCategoriesId));
                    columnNamesDictionary.Add(EntityType.Domain, new System.Tuple<string, string>(domainNameColumn, DbNames.ColumnDomainsId));
                    columnNamesDictionary.Add(EntityType.Policy, new System.Tuple<string, string>(policyNameColumn, DbNames.ColumnPoliciesId));
                    columnNamesDictionary.Add(EntityType.Site, new System.Tuple<string, string>(siteNameColumn, DbNames.ColumnSitesId));
                    columnNamesDictionary.Add(EntityType.User, new System.Tuple<string, string>(userNameColumn, DbNames.ColumnUsersId));

                    isInitalized = true;
                }

                return columnNamesDictionary;
            }
        }

        /// <summary>
        /// Returns Item1, the name column. The dictionary indexer throws KeyNotFoundException for
        /// entity types outside the five entries.
        /// </summary>
        public static string GetColumnNameByEntity(EntityType entityType)
        {
            return ColumnNamesDictionary[entityType].Item1;
        }

        /// <summary>
        /// Returns Item2, the id column, under the same five-entity restriction.
        /// </summary>
        public static string GetIdColumnNameByEntity(EntityType entityType)
        {
            return ColumnNamesDictionary[entityType].Item2;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityTableColumnSelector"/> class.
        /// </summary>
        /// <param name="tableSelector">The table selector.</param>
        /// <param name="shouldUseAliases">Weather or not, the column should use aliases</param>
        public EntityTableColumnSelector(ITableSelector tableSelector, bool shouldGroupBy = false, bool shouldUseAliases = false)
        {
            var entityFactory = new EntityTypeTableSelectorFactory();

            // The Count check comes first, so indexing [0] only happens when a first entry exists.
            // An empty string in the first slot also skips categories.
            if (tableSelector.GetTableCategoriesIdColumnNames().Count > 0 && tableSelector.GetTableCategoriesIdColumnNames()[0] != string.Empty)
            {
                // With shouldUseAliases false, the alias is null. Each entity below follows the
                // same pattern with its own result alias.
                string aliasName = shouldUseAliases ? DbNames.ResultColumnCategory : null;

                EntityTypeTableSelector selector = entityFactory.GetTableSelectorForEntityType(EntityType.Category);
                // Joins the categories table on the table's first category id column only.
                AddColumnBuilder(EntityType.Category, new ColumnHandlerBuilderForEntityIdWithInnerJoin(selector.NameColumnName, aliasName, selector.IdColumnName, selector.TableName, tableSelector.GetTableCategoriesIdColumnNames()[0], shouldGroupBy));
            }

            if (tableSelector.GetDomainIdColumnName() != string.Empty)
            {
                string aliasName = shouldUseAliases ? DbNames.ResultColumnDomain : null;
                
                EntityTypeTableSelector selector = entityFactory.GetTableSelectorForEntityType(EntityType.Domain);
                AddColumnBuilder(EntityType.Domain, new ColumnHandlerBuilderForEntityIdWithInnerJoin(selector.NameColumnName, aliasName, selector.IdColumnName, selector.TableName, tableSelector.GetDomainIdColumnName(), shouldGroupBy));
            }

            if (tableSelector.GetSiteIdColumnName() != string.Empty)
            {
                string aliasName = shouldUseAliases ? DbNames.ResultColumnSite : null;

                EntityTypeTableSelector selector = entityFactory.GetTableSelectorForEntityType(EntityType.Site);
                AddColumnBuilder(EntityType.Site, new ColumnHandlerBuilderForEntityIdWithInnerJoin(selector.NameColumnName, aliasName, selector.IdColumnName, selector.TableName, tableSelector.GetSiteIdColumnName(), shouldGroupBy));
            }

            if (tableSelector.GetUserIdColumnName() != string.Empty)
            {
                string aliasName = shouldUseAliases ? DbNames.ResultColumnUser : null;

                EntityTypeTableSelector selector = entityFactory.GetTableSelectorForEntityType(EntityType.User);
                AddColumnBuilder(EntityType.User, new ColumnHandlerBuilderForEntityIdWithInnerJoin(selector.NameColumnName, aliasName, selector.IdColumnName, selector.TableName, tableSelector.GetUserIdColumnName(), shouldGroupBy));
            }

            if (tableSelector.GetPolicyIdColumnName() != string.Empty)
            {
                string aliasName = shouldUseAliases ? DbNames.ResultColumnPolicy : null;

                EntityTypeTableSelector selector = entityFactory.GetTableSelectorForEntityType(EntityType.Policy);
                // Policies are the only entity here built with the left-join builder; the other
                // four use the inner-join builder.
                AddColumnBuilder(EntityType.Policy, new ColumnHandlerBuilderForEntityIdWithLeftJoin(selector.NameColumnName, aliasName, selector.IdColumnName, selector.TableName, tableSelector.GetPolicyIdColumnName(), shouldGroupBy));
            }
        }
    }
}
