/*
 * Adds to the outer select, built over the stash result table, the id and name of the reported
 * entity by joining the stash's entity id column to that entity's own table, and groups by them.
 * The constructor validates the result-table selector and registers one column builder per search
 * entity type, engines, terms and users, in the inherited ColumnSelector dictionary.
 * AddEntityInfoColumnToSelect looks up the builder for the wrapper's type, adds its columns and
 * the matching grouping. SearchRequests gets no builder, which fits
 * GetSearchEntitiesStatisticsHandler calling this only for the other types.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    ///     Column Selector for entity type search, based on TableSelector configuration
    /// </summary>
    internal class SearchEntityTypeOuterSelectColumnSelector : ColumnSelector<SearchEntityType>
    {
        /// <summary>
        ///     Table selector
        /// </summary>
        private ITableSelector tableSelector;

        /// <summary>
        /// Kept so AddEntityInfoColumnToSelect can check the entity wrapper later.
        /// </summary>
        private SearchesValidator validator;

        public SearchEntityTypeOuterSelectColumnSelector(ITableSelector tableSelector)
        {
            validator = new SearchesValidator();
            // The message calls tableSelector.GetTableName(), so a null selector cannot get past
            // this line.
            validator.ValidateTableSelector(tableSelector, string.Format("unable to create outer query columns for provided table selector {0}", tableSelector.GetTableName()));

            this.tableSelector = tableSelector;
            // The dictionary is filled here, so all three builders are registered before any
            // lookup.
            CreateDictionary();
        }

        private void CreateDictionary()
        {
            // Create the static dictionary of column id and names
            EntityTypeTableSelectorFactory factory = new EntityTypeTableSelectorFactory();
            // Used only for aliases: GetIdAliasForEntity and GetNameAliasForEntity ignore the
            // entity type and return the common ID and name columns, so every builder exposes its
            // columns under the same two aliases.
            SearchSortingBehavior behavior = new SearchSortingBehavior();
            // Search engines

            EntityTypeTableSelector entityTypeInfo;

            // Each entity table selector is validated before its id column is used as the join
            // key.
            entityTypeInfo = factory.GetTableSelectorForEntityType(SearchEntityType.SearchEngines);
            validator.ValidateEntityTypeTableSelector(entityTypeInfo, "unable to use provided entity type table selector, it is missing the main table column id");
            // Engines are joined on their id equal to the stash's ResultEnginesId column, which
            // the stash select aliased from the log's engine id.
            AddColumnBuilder(
                SearchEntityType.SearchEngines,
                new ColumnListHandlerBuilderForEntityIdWithInnerJoin(
                    new List<string> { entityTypeInfo.IdColumnName, entityTypeInfo.NameColumnName },
                    new List<string> { behavior.GetIdAliasForEntity(SearchEntityType.SearchEngines), behavior.GetNameAliasForEntity(SearchEntityType.SearchEngines) },
                    entityTypeInfo.TableName,
                    entityTypeInfo.IdColumnName,
                    SearchTermLogColumnHandler.ResultEnginesId));

            // Search terms
            entityTypeInfo = factory.GetTableSelectorForEntityType(SearchEntityType.SearchTerms);
            validator.ValidateEntityTypeTableSelector(entityTypeInfo, "unable to use provided entity type table selector, it is missing the main table column id");
            // Search terms follow the same pattern, joined on the stash's ResultSearchTermId
            // column.
            AddColumnBuilder(
                SearchEntityType.SearchTerms,
                new ColumnListHandlerBuilderForEntityIdWithInnerJoin(
                    new List<string> { entityTypeInfo.IdColumnName, entityTypeInfo.NameColumnName },
                    new List<string> { behavior.GetIdAliasForEntity(SearchEntityType.SearchTerms), behavior.GetNameAliasForEntity(SearchEntityType.SearchTerms) },
                    entityTypeInfo.TableName,
                    entityTypeInfo.IdColumnName,
                    SearchTermLogColumnHandler.ResultSearchTermId));

            // Users
            entityTypeInfo = factory.GetTableSelectorForEntityType(SearchEntityType.Users);
            validator.ValidateEntityTypeTableSelector(entityTypeInfo, "unable to use provided entity type table selector, it is missing the main table column id");
            // Users are joined on the stash's ResultUserId column.
            AddColumnBuilder(
                SearchEntityType.Users,
                new ColumnListHandlerBuilderForEntityIdWithInnerJoin(
                    new List<string> { entityTypeInfo.IdColumnName, entityTypeInfo.NameColumnName },
                    new List<string> { behavior.GetIdAliasForEntity(SearchEntityType.Users), behavior.GetNameAliasForEntity(SearchEntityType.Users) },
                    entityTypeInfo.TableName,
                    entityTypeInfo.IdColumnName,
                    SearchTermLogColumnHandler.ResultUserId));
        }

        /// <summary>
        ///     Using entity wrapper, add entity selection and grouping
        /// </summary>
        /// <param name="select">Select to alter</param>
        /// <param name="entityWrapper">Entity wrapper information</param>
        public void AddEntityInfoColumnToSelect(Select select, EntityTypeWrapperBase entityWrapper)
        {
            // The wrapper must hold a search entity type, since GetSearchEntityType().Value is
            // read next.
            validator.ValidateEntityTypeWrapper(entityWrapper, "unable to use non search entity type");

            // For example a SearchTerms wrapper picks the builder joining the term table on
            // ResultSearchTermId.
            ISelectedColumnHandler builder = GetColumnDataForKey(entityWrapper.GetSearchEntityType().Value);
            builder.ComputeSelectForColumn(select);
            // Grouping by the entity id and name lets the finisher's sums be computed per entity
            // row.
            builder.GroupBy(select);
        }
    }
}
