/*
 * Builds a command that counts the entities, or search entities, matching a filter. Each
 * constructor prepares an ActivitySelectCalculator whose only selected column is the entity type's
 * id column, plus a name filtering helper. PrepareGetCount first builds the inner select and
 * renders it into the command. It then wraps that SQL text in an outer select that counts its rows
 * and renders again, so the command ends up holding the count query.
 */
using System.Collections.Generic;
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Handles computing the select statement for getting the number of entities
    /// </summary>
    class GetCountHandler
    {
        private DataFilterWrapperBase filterWrapper;
        private EntityTypeWrapperBase entityTypeWrapper;
        private DbProviderBase provider;
        private PrecalculatedBehaviorFactory precalculatedBehavior;

        private ActivitySelectCalculator activitySelectCalculator;
        private ITableSelector tableSelector;
        private IdColumnForEntityTypeRetriever columnRetriever;
        private INameFilteringFactory nameFilteringFactory;

        public GetCountHandler(EntityType entityType, DataFilter filter, DbProviderBase provider)
        {
            entityTypeWrapper = new EntityTypeWrapperBase(entityType);
            filterWrapper = new DataFilterWrapperBase(filter);
            this.provider = provider;
            precalculatedBehavior = new PrecalculatedBehaviorFactory(true, true, false);

            tableSelector = precalculatedBehavior.GetTableSelector(filter, entityType);

            // The retriever is built with grouping requested and is initialized before its column
            // for the entity type is read below.
            columnRetriever = precalculatedBehavior.GetColumnSelectorRetriever(filter, entityType, true);
            columnRetriever.Initialize();

            // Name filtering is applied later, in PrepareGetCount, and not by the calculator.
            nameFilteringFactory = new NameFilteringFactory(tableSelector, filter);

            // This calculator overload takes the raw filter and entity type rather than the
            // wrappers, and no table source handler is passed.
            activitySelectCalculator = new ActivitySelectCalculator(
                provider, filter, entityType, tableSelector, precalculatedBehavior.GetActionFiltering(filterWrapper, entityTypeWrapper), 
                    precalculatedBehavior.GetIdsHandlerFactory(filterWrapper, entityTypeWrapper), new List<ISelectedColumnHandler>() { columnRetriever.GetColumnDataForKey(entityType) }
                );
        }

        /// <summary>
        /// The search path uses no behavior factory. It fixes the default search table selector, an
        /// id column retriever for search types, search name filtering, null action filtering and a
        /// trimmed-date table source.
        /// </summary>
        public GetCountHandler(SearchEntityType searchEntityType, SearchDataFilter searchFilter, DbProviderBase provider)
        {
            entityTypeWrapper = new EntityTypeWrapperBase(searchEntityType);
            filterWrapper = new DataFilterWrapperBase(searchFilter);
            this.provider = provider;

            tableSelector = new DefaultSearchTableSelector();
            ColumnSelector<SearchEntityType> columnSelector = new IdColumnForSearchEntityTypeRetriever(tableSelector, true);
            nameFilteringFactory = new SearchNameFiltering(tableSelector, searchFilter);

            activitySelectCalculator = new ActivitySelectCalculator(provider, filterWrapper, entityTypeWrapper, tableSelector,
                    null, new IdsSearchFilterHandlerFactory(), new List<ISelectedColumnHandler>() { 
                        columnSelector.GetColumnDataForKey(searchEntityType) 
                    }, 
                    new TrimmedDateTableSourceHandler(tableSelector, filterWrapper)
            );
        }

        /// <summary>
        /// Nothing is built here; every collaborator comes from the caller. The precalculated
        /// behavior stays null, and a null nameFilteringFactory makes PrepareGetCount skip name
        /// filtering.
        /// </summary>
        public GetCountHandler(EntityType entityType, DataFilter filter, DbProviderBase provider, ActivitySelectCalculator activitySelectCalculator,
            ITableSelector tableSelector, IdColumnForEntityTypeRetriever columnRetriever, NameFilteringFactory nameFilteringFactory)
        {
            entityTypeWrapper = new EntityTypeWrapperBase(entityType);
            filterWrapper = new DataFilterWrapperBase(filter);
            this.provider = provider;

            this.activitySelectCalculator = activitySelectCalculator;
            this.tableSelector = tableSelector;
            this.columnRetriever = columnRetriever;
            this.nameFilteringFactory = nameFilteringFactory;
        }

        public void PrepareGetCount(DbCommand command)
        {
            // Inner select: the entity type's id column over the filtered activity rows.
            Select select = activitySelectCalculator.ComputeSelect(command);

            //Sometimes shouldn't filter for name (when using precalculated tables)
            if (nameFilteringFactory != null)
                nameFilteringFactory.AddNameFilterToSelect(select, entityTypeWrapper);

            // Rendered here only so CommandText holds the inner SQL, which the next line reads
            // back.
            select.PrepareCommand(command);

            // Wraps the inner SQL text as a subquery under the DbNames.ResultTabel name, so the
            // count below runs over the inner select's rows.
            Select countSelect = activitySelectCalculator.ComputeSelectFromInnerSelect(command.CommandText, DbNames.ResultTabel);

            //Only column selected is to count all
            new CountAllAggregatorHandler().ComputeSelectForColumn(countSelect);

            // The second render overwrites the command text with the count query.
            countSelect.PrepareCommand(command);
        }
    }
}
