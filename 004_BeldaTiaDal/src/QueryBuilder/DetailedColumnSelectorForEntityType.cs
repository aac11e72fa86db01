/*
 * Builds, for a detailed table, a map from entity type to column-handler builder that selects
 * readable details of related entities (names, policy types, ids) by joining lookup tables onto
 * the table the given selector describes. The constructor asks one EntityTypeTableSelectorFactory
 * for each entity's lookup table. It then registers a builder through AddColumnBuilder for each
 * entity whose key column the given selector exposes. isNameMainColumn decides whether the name or
 * the id column becomes each builder's final selected column. Mime types are never registered;
 * GetMimeTypesSelectedColumn builds their handler on demand after checking that the selector
 * passes DetailedTableSelectorValidator.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BeldaTia.Common.Data;

    /// <summary>
    /// Represents a column selector that returns details instead of just entities,
    /// For example  whereas <see cref="EntityTableColumnSelector"/> returns 
    /// just the policy column, <see cref="DetailedColumnSelectorForEntityType"/>, returns the policies and policy_type columns.
    /// </summary>
    internal class DetailedColumnSelectorForEntityType : ColumnSelector<EntityType> 
    {
        #region ColumnNames
        /// <summary>
        /// Result column aliases, each forwarding a DbNames constant; the helpers below pass them
        /// as aliases, so callers can read result rows by these same names.
        /// </summary>
        public static string ResultComputerName
        {
            get { return DbNames.ResultColumnComputer; }
        }
        public static string ResultDomainName
        {
            get { return DbNames.ResultColumnDomain; }
        }
        public static string ResultPolicyName
        {
            get { return DbNames.ResultColumnPolicies; }
        }
        public static string ResultPolicyType
        {
            get { return DbNames.ResultColumnPolicyType; }
        }
        public static string ResultColumnSite
        {
            get { return DbNames.ResultColumnSites; }
        }
        public static string ResultColumnUser
        {
            get { return DbNames.ResultColumnUser; }
        }
        public static string ResultColumnRealType
        {
            get { return DbNames.ResultcolumnRealType; }
        }
        public static string ResultColumnMimeType
        {
            get { return DbNames.ResultColumnMimeType; }
        }
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="DetailedColumnSelectorForEntityType"/> class.
        /// </summary>
        /// <param name="tableSelector">The table selector.</param>
        public DetailedColumnSelectorForEntityType(ITableSelector tableSelector, bool isNameMainColumn, bool shouldRequestId)
        {
            // One factory instance serves every helper; it supplies the lookup table name together
            // with its id and name columns for each entity type.
            EntityTypeTableSelectorFactory entityFactory = new EntityTypeTableSelectorFactory();
            
            // Each helper checks its own condition on the table selector, so any subset of
            // entities may be registered. Domains and sites both depend on the site id column, so
            // they are registered together or not at all.
            AddCategoriesColumns(entityFactory, isNameMainColumn, shouldRequestId, tableSelector);
            AddDomainsColumns(entityFactory, isNameMainColumn, shouldRequestId, tableSelector);
            AddPolicyColumns(entityFactory, isNameMainColumn, shouldRequestId, tableSelector);
            AddSiteColumns(entityFactory, isNameMainColumn, shouldRequestId, tableSelector);
            AddUserColumns(entityFactory, isNameMainColumn, shouldRequestId, tableSelector);
            AddRealTypesColumns(entityFactory, isNameMainColumn, shouldRequestId, tableSelector);
            AddComputerColumns(entityFactory, isNameMainColumn,shouldRequestId, tableSelector);
        }

        /// <summary>
        /// Returns a ready handler instead of registering a builder, so mime type columns exist
        /// only for callers that ask for them.
        /// </summary>
        public ISelectedColumnHandler GetMimeTypesSelectedColumn(ITableSelector tableSelector, bool isNameMainColumn, bool shouldRequestId)
        {
            // validating if the table selector is a detailed table selector
            DetailedTableSelectorValidator tableSelectorValidator = new DetailedTableSelectorValidator();
            // Throws for any selector that fails the detailed checks. For example, a selector with
            // only two category id columns, or one lacking the "mime_type" key, is rejected before
            // GetColumnForKey("mime_type") is reached.
            if (!tableSelectorValidator.ValidateTableSelector(tableSelector))
            {
                throw new System.ArgumentException("unable to add mime type columns, for non-detailed table selector");
            }

            // adding the columns that will return mime type, and the id when requested.
            string finalSelectedColumn = DbNames.ColumnMimetypesId;
            // Example: isNameMainColumn false with shouldRequestId true gives columns [mimetypes
            // name, mimetypes id], aliases [ResultColumnMimeType, ResultColumnMimeTypeId], and the
            // id column as the final selected column.
            if (isNameMainColumn)
            {
                finalSelectedColumn = DbNames.ColumnMimetypesName;
            }

            // The name column is always selected, and the two lists are kept index-aligned so each
            // column pairs with its alias.
            List<string> columnNames = new List<string> { DbNames.ColumnMimetypesName };
            List<string> columnAliases = new List<string> { ResultColumnMimeType };
            if (shouldRequestId)
            {
                columnNames.Add(DbNames.ColumnMimetypesId);
                columnAliases.Add(DbNames.ResultColumnMimeTypeId);
            }

            // Creating the join behavior from scratch, because there is no specific table selector associated with this table
            IJoiningBehavior joiningBehavior = new LeftOuterJoinBehavior(DbNames.ColumnMimetypesId, tableSelector.GetColumnForKey("mime_type"), DbNames.TableMimetypes);
            // The join matches the mimetypes id column to whatever column the selector maps to the
            // "mime_type" key.
            return new SelectedListColumnHandlerWithCustomJoin(columnNames, columnAliases ,joiningBehavior, finalSelectedColumn);
        }

        #region CtorHelpers
        /// <summary>
        /// Registers a category builder only when the selector has at least one category id column.
        /// </summary>
        private void AddCategoriesColumns(EntityTypeTableSelectorFactory entityFactory, bool isNameMainColumn, bool shouldRequestId, ITableSelector tableSelector)
        {
            if (tableSelector.GetTableCategoriesIdColumnNames().Count != 0)
            {
                var selector = entityFactory.GetTableSelectorForEntityType(EntityType.Category);
                string finalSelectedColumn = string.Empty;
                // The same name-or-id choice recurs in every helper below and sets which column
                // the builder treats as its final selected column.
                if(isNameMainColumn)
                {
                    finalSelectedColumn = selector.NameColumnName;
                }
                else
                {
                    finalSelectedColumn = selector.IdColumnName;
                }

                // This joining behavior left-joins the categories table on the table's first
                // category id column, so each row stays once, and is passed to the builder below.
                var joiningBehavior = new LeftOuterJoinBehavior(selector.IdColumnName, tableSelector.GetTableCategoriesIdColumnNames().First(), selector.TableName);
                // new List copies the entries, so the builder and the table selector never share
                // one list instance.
                var categoriesIdColumnNamesCopy = new List<string>(tableSelector.GetTableCategoriesIdColumnNames());

                // Unlike the other helpers, this passes the table's category id column names
                // themselves, with no alias list. shouldRequestId is not consulted here.
                AddColumnBuilder(EntityType.Category, new ColumnHandlerBuilderForListWithCustomJoin(categoriesIdColumnNamesCopy, joiningBehavior, finalSelectedColumn));
            }
        }

        private void AddDomainsColumns(EntityTypeTableSelectorFactory entityFactory, bool isNameMainColumn, bool shouldRequestId, ITableSelector tableSelector)
        {
            // Domains are reached through sites, so the presence of a site id column on the main
            // table is the condition rather than a domain column.
            if (!tableSelector.GetSiteIdColumnName().Equals(string.Empty))
            {
                var siteSelector = entityFactory.GetTableSelectorForEntityType(EntityType.Site);
                var selector = entityFactory.GetTableSelectorForEntityType(EntityType.Domain);

                string finalSelectedColumn = string.Empty;
                if (isNameMainColumn)
                {
                    finalSelectedColumn = selector.NameColumnName;
                }
                else
                {
                    finalSelectedColumn = selector.IdColumnName;
                }

                // The inner domain join matches the domain id column to the domain selector's
                // MainTableIdColumnName.
                var joiningDomainBehavior = new InnerJoinBehavior(selector.IdColumnName, selector.MainTableIdColumnName, selector.TableName);
                // Wraps the domain join in a join on the sites table, keyed by the sites id column
                // and the main table's site id column, so domain details come through each row's
                // site.
                var joiningBehavior = new RecursiveInnerJoinBehavior(siteSelector.TableName, siteSelector.IdColumnName, tableSelector.GetSiteIdColumnName(), joiningDomainBehavior);

                List<string> columnNames = new List<string> { selector.NameColumnName };
                List<string> columnAliases = new List<string> { ResultDomainName };

                // With shouldRequestId, the domain id is appended after the name, keeping aliases
                // at the same index.
                if (shouldRequestId)
                {
                    columnNames.Add(selector.IdColumnName);
                    columnAliases.Add(DbNames.ResultColumnDomainId);
                }

                AddColumnBuilder(EntityType.Domain, new ColumnHandlerBuilderForListWithCustomJoin(columnNames, columnAliases, joiningBehavior, finalSelectedColumn));
            }
        }

        private void AddPolicyColumns(EntityTypeTableSelectorFactory entityFactory, bool isNameMainColumn, bool shouldRequestId, ITableSelector tableSelector)
        {
            if (!tableSelector.GetPolicyIdColumnName().Equals(string.Empty))
            {
                string finalSelectedColumn = string.Empty;
                // Policies join on the selector's policy id column.
                var selector = entityFactory.GetTableSelectorForEntityType(EntityType.Policy);

                if (isNameMainColumn)
                {
                    finalSelectedColumn = selector.NameColumnName;
                }
                else
                {
                    finalSelectedColumn = selector.IdColumnName;
                }

                var joiningBehavior = new LeftOuterJoinBehavior(selector.IdColumnName, tableSelector.GetPolicyIdColumnName(), selector.TableName);


                // Always selects four policy columns (id, name, policy type, basic type) with
                // matching aliases. shouldRequestId has no effect here.
                AddColumnBuilder(
                    EntityType.Policy,
                    new ColumnHandlerBuilderForListWithCustomJoin(
                        new List<string> { selector.IdColumnName, selector.NameColumnName, DbNames.ColumnPoliciesPolicytype, DbNames.ColumnPoliciesBasicType },
                        new List<string> { DbNames.ResultColumnPolicyId, ResultPolicyName, ResultPolicyType, DbNames.ResultColumnBasicPolicy },
                        joiningBehavior,
                        finalSelectedColumn));
            }
        }

        private void AddSiteColumns(EntityTypeTableSelectorFactory entityFactory, bool isNameMainColumn, bool shouldRequestId, ITableSelector tableSelector)
        {
            if (!tableSelector.GetSiteIdColumnName().Equals(string.Empty))
            {
                string finalSelectedColumn = string.Empty;
                var selector = entityFactory.GetTableSelectorForEntityType(EntityType.Site);

                if (isNameMainColumn)
                {
                    finalSelectedColumn = selector.NameColumnName;
                }
                else
                {
                    finalSelectedColumn = selector.IdColumnName;
                }

                List<string> columnNames = new List<string> { selector.NameColumnName };
                List<string> columnAliases = new List<string> { ResultColumnSite };

                if (shouldRequestId)
                {
                    columnNames.Add(selector.IdColumnName);
                    columnAliases.Add(DbNames.ResultColumnSiteId);
                }

                // Matches the sites table's id column to the main table's site id column.
                var joiningBehavior = new InnerJoinBehavior(selector.IdColumnName, tableSelector.GetSiteIdColumnName(), selector.TableName);
                // Column aliases are passed, so sites come back under the result column names.
                AddColumnBuilder(EntityType.Site, new ColumnHandlerBuilderForListWithCustomJoin(columnNames, columnAliases, joiningBehavior, finalSelectedColumn));
            }
        }

        private void AddUserColumns(EntityTypeTableSelectorFactory entityFactory, bool isNameMainColumn, bool shouldRequestId, ITableSelector tableSelector)
        {
            // Registered only when the selector names a user id column.
            if (!tableSelector.GetUserIdColumnName().Equals(string.Empty))
            {
                string finalSelectedColumn = string.Empty;
                var selector = entityFactory.GetTableSelectorForEntityType(EntityType.User);

                if (isNameMainColumn)
                {
                    finalSelectedColumn = selector.NameColumnName;
                }
                else
                {
                    finalSelectedColumn = selector.IdColumnName;
                }

                var joiningBehavior = new InnerJoinBehavior(selector.IdColumnName, tableSelector.GetUserIdColumnName(), selector.TableName);

                // Always selects both the user id and name, whatever shouldRequestId says.
                AddColumnBuilder(EntityType.User, new ColumnHandlerBuilderForListWithCustomJoin(new List<string> { selector.IdColumnName, selector.NameColumnName }, new List<string> { DbNames.ResultColumnUserId, ResultColumnUser }, joiningBehavior, finalSelectedColumn));
            }
        }

        private void AddRealTypesColumns(EntityTypeTableSelectorFactory entityFactory, bool isNameMainColumn, bool shouldRequestId, ITableSelector tableSelector)
        {
            // Real types are found by the "real_type" key instead of a dedicated getter, and the
            // join column comes from GetColumnForKey with that same key.
            if (tableSelector.ContainsKey("real_type"))
            {
                string finalSelectedColumn = string.Empty;
                var selector = entityFactory.GetTableSelectorForEntityType(EntityType.Realtype);

                if (isNameMainColumn)
                {
                    finalSelectedColumn = selector.NameColumnName;
                }
                else
                {
                    finalSelectedColumn = selector.IdColumnName;
                }

                List<string> columnNames = new List<string>() { selector.NameColumnName };
                List<string> columnAliases = new List<string>() { ResultColumnRealType };

                if (shouldRequestId)
                {
                    columnNames.Add(selector.IdColumnName);
                    columnAliases.Add(DbNames.ResultColumnRealTypeId);
                }

                var joiningBehavior = new LeftOuterJoinBehavior(selector.IdColumnName, tableSelector.GetColumnForKey("real_type"), selector.TableName);

                AddColumnBuilder(EntityType.Realtype, new ColumnHandlerBuilderForListWithCustomJoin(columnNames, columnAliases, joiningBehavior, finalSelectedColumn));
            }

            return;
        }

        private void AddComputerColumns(EntityTypeTableSelectorFactory entityFactory, bool isNameMainColumn, bool shouldRequestId, ITableSelector tableSelector)
        {
            // Computers are found through the "computer_id" key. Like users, both id and name are
            // always selected.
            if (tableSelector.ContainsKey("computer_id"))
            {
                string finalSelectedColumn = string.Empty;
                var selector = entityFactory.GetTableSelectorForEntityType(EntityType.Computer);

                if (isNameMainColumn)
                {
                    finalSelectedColumn = selector.NameColumnName;
                }
                else
                {
                    finalSelectedColumn = selector.IdColumnName;
                }

                var joiningBehavior = new InnerJoinBehavior(selector.IdColumnName, tableSelector.GetColumnForKey("computer_id"), selector.TableName);

                AddColumnBuilder(EntityType.Computer, new ColumnHandlerBuilderForListWithCustomJoin(new List<string> { selector.IdColumnName, selector.NameColumnName }, new List<string> { DbNames.ResultColumnComputerId, ResultComputerName }, joiningBehavior, finalSelectedColumn));
            }

            return;
        }
        #endregion
    }
}
