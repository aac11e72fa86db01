/*
 * Produces the columns for a raw search-log listing: log id and date from the log table, then
 * user, search term and engine columns, each pulled in through an inner join on the matching id.
 * The constructor passes the table selector through the searches validator before storing it, and
 * AddColumnsToSelect applies the list in GetColumnsList order, so the result columns come out in
 * that order.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    ///     Generates columns for all information needed about the entities, stash + internal ones
    /// </summary>
    internal class SearchEntityColumnInfoGenerator
    {
        /// <summary>
        ///     Table selector
        /// </summary>
        private ITableSelector tableSelector;

        /// <summary>
        /// Supplies the table name, id column and name column of each joined search entity.
        /// </summary>
        private EntityTypeTableSelectorFactory entityTypeFactory;

        public SearchEntityColumnInfoGenerator(ITableSelector tableSelector)
        {
            SearchesValidator validator = new SearchesValidator();
            // The check runs once at construction, before the selector is kept for later column
            // building.
            validator.ValidateTableSelector(tableSelector, "unable to generator columns for a non searches table selector");

            this.tableSelector = tableSelector;
            entityTypeFactory = new EntityTypeTableSelectorFactory();
        }

        /// <summary>
        ///     Strict order of columns: log id, date, user id and name, search term name, engine id and name
        /// </summary>
        public List<ISelectedColumnHandler> GetColumnsList()
        {
            // A new list is built on each call, so callers can change it without affecting later
            // calls.
            List<ISelectedColumnHandler> allColumns = new List<ISelectedColumnHandler>();

            // The log id is renamed to the search log id alias, while the date column, given no
            // alias, keeps its own name.
            allColumns.Add(new SelectedColumnHandler(tableSelector.GetTableIdColumnName(), DbNames.ResultColumnSearchLogId, false));
            allColumns.Add(new SelectedColumnHandler(tableSelector.GetDateColumnName(), false));

            // join with Users
            EntityTypeTableSelector entityInfo = entityTypeFactory.GetTableSelectorForEntityType(SearchEntityType.Users);
            // Joins Users on its id equal to the log's user id column and selects both id and name
            // under the user aliases.
            allColumns.Add(new SelectedListColumnHandlerInnerJoinDependency(
                    new List<string> { entityInfo.IdColumnName, entityInfo.NameColumnName },
                    new List<string> { DbNames.ResultColumnUserId, DbNames.ResultColumnUser },
                    entityInfo.TableName,
                    entityInfo.IdColumnName,
                    tableSelector.GetUserIdColumnName(),
                    false));
            // join with SearchTerms
            entityInfo = entityTypeFactory.GetTableSelectorForEntityType(SearchEntityType.SearchTerms);
            // Only the search term name is selected, no id; the join matches the term table id
            // against the log's "search_term_key" column.
            allColumns.Add(new SelectedColumnHandlerInnerJoinDependency(entityInfo.NameColumnName, DbNames.ResultColumnSearchTerm,
                entityInfo.IdColumnName, entityInfo.TableName, tableSelector.GetColumnForKey("search_term_key"), false));
            // join with SearchEngines
            entityInfo = entityTypeFactory.GetTableSelectorForEntityType(SearchEntityType.SearchEngines);
            // Joins the engine table on the log's "search_engine_id" column, selecting id and name
            // under the engine aliases.
            allColumns.Add(new SelectedListColumnHandlerInnerJoinDependency(
                    new List<string> { entityInfo.IdColumnName, entityInfo.NameColumnName },
                    new List<string> { DbNames.ResultColumnEngineId, DbNames.ResultColumnEngine },
                    entityInfo.TableName,
                    entityInfo.IdColumnName,
                    tableSelector.GetColumnForKey("search_engine_id"),
                    false));

            return allColumns;
        }

        public void AddColumnsToSelect(Select select)
        {
            // Each call rebuilds the list, so every select gets fresh handlers in the same fixed
            // order.
            foreach (ISelectedColumnHandler column in GetColumnsList())
            {
                column.ComputeSelectForColumn(select);
            }
        }
    }
}
