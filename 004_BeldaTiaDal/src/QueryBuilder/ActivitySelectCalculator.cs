/*
 * Assembles a Select for activity data from pluggable parts: a table selector, a source handler
 * for the source table and time frame, the column handlers, an action filter, and a factory for
 * the id include/exclude generator. The constructors differ in which parts get defaults and in
 * whether the filter and entity type arrive raw or already wrapped. ComputeSelect runs the parts
 * in a fixed order on one Select obtained from the provider. The action filter and the id
 * generator read the same table selector and filter wrapper.
 */
using System.Collections.Generic;

using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;

using BeldaTia.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Class that provide the functionality for converting select request
    /// </summary>
    public class ActivitySelectCalculator
    {
        /// <summary>
        /// Passed to the action filter and to the id generator factory at query time; constructors
        /// that build a DefaultTableSourceHandler hand it this same instance.
        /// </summary>
        private ITableSelector tableSelector;
        private ITableSourceHandler tableSourceHandler;
        private IActionFiltering actionFilter;
        private IIdsHandlerFactory idsHandlerFactory;
        /// <summary>
        /// Every constructor makes its own copy of the caller's list, so later changes to the
        /// caller's list do not alter this calculator's columns.
        /// </summary>
        private List<ISelectedColumnHandler> selectedColumnsHandlers;

        private DbProviderBase provider;

        private DataFilterWrapperBase filterWrapper;
        /// <summary>
        /// Stays null when a raw constructor gets an entity type with no value; that null is passed
        /// on to GetIncludeGenerator unchanged.
        /// </summary>
        private EntityTypeWrapperBase entityTypeWrapper;

        /// <summary>
        /// With default tableSelector, with default actionFilter, with default idsHandler - default TableSourceHandler is passed
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="filter"></param>
        /// <param name="entityType"></param>
        /// <param name="selectedColumns"></param>
        public ActivitySelectCalculator(DbProviderBase provider, DataFilter filter, EntityType? entityType, List<ISelectedColumnHandler> selectedColumns)
        {
            this.provider = provider;
            // In this constructor the action filter, the id generator and the source handler all
            // use this one wrapper instance.
            filterWrapper = new DataFilterWrapperBase(filter);
            if (entityType.HasValue)
                entityTypeWrapper = new EntityTypeWrapperBase(entityType.Value);

            tableSelector = new DefaultTableSelector();
            actionFilter = new DefaultActionFiltering();
            idsHandlerFactory = new IdsFilterHandlerFactory();

            selectedColumnsHandlers = new List<ISelectedColumnHandler>(selectedColumns);

            tableSourceHandler = new DefaultTableSourceHandler(tableSelector, filterWrapper);

        }

        /// <summary>
        /// With default actionFilter, with default idsHandler - default TableSourceHandler is passed
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="filter"></param>
        /// <param name="entityType"></param>
        /// <param name="selectedColumns"></param>
        /// <param name="tableSelector"></param>
        /// <param name="idsHandlerFactory"></param>
        public ActivitySelectCalculator(DbProviderBase provider, DataFilter filter, EntityType? entityType, List<ISelectedColumnHandler> selectedColumns, 
            ITableSelector tableSelector, IIdsHandlerFactory idsHandlerFactory)
        {
            this.tableSelector = tableSelector;
            this.provider = provider;

            filterWrapper = new DataFilterWrapperBase(filter);
            if (entityType.HasValue)
                entityTypeWrapper = new EntityTypeWrapperBase(entityType.Value);

            this.idsHandlerFactory = idsHandlerFactory;
            actionFilter = new DefaultActionFiltering();

            selectedColumnsHandlers = new List<ISelectedColumnHandler>(selectedColumns);

            // The source handler gets its own wrapper over the same filter, separate from the
            // filterWrapper that the action filter and id generator use.
            tableSourceHandler = new DefaultTableSourceHandler(tableSelector, new DataFilterWrapperBase(filter));
        }

        /// <summary>
        /// With default tableSourceHandler - default TableSourceHandler is passed
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="filter"></param>
        /// <param name="entityType"></param>
        /// <param name="tableSelector"></param>
        /// <param name="actionFilter"></param>
        /// <param name="idsHandlerFactory"></param>
        /// <param name="selectedColumns"></param>
        public ActivitySelectCalculator(DbProviderBase provider, DataFilter filter, EntityType? entityType, ITableSelector tableSelector,
            IActionFiltering actionFilter, IIdsHandlerFactory idsHandlerFactory, List<ISelectedColumnHandler> selectedColumns)
        {
            this.tableSelector = tableSelector;
            this.provider = provider;

            filterWrapper = new DataFilterWrapperBase(filter);
            if (entityType.HasValue)
                entityTypeWrapper = new EntityTypeWrapperBase(entityType.Value);

            this.idsHandlerFactory = idsHandlerFactory;
            this.actionFilter = actionFilter;

            selectedColumnsHandlers = new List<ISelectedColumnHandler>(selectedColumns);

            tableSourceHandler = new DefaultTableSourceHandler(tableSelector, new DataFilterWrapperBase(filter));
        }

        public ActivitySelectCalculator(DbProviderBase provider, DataFilter filter, EntityType? entityType, ITableSelector tableSelector,
            IActionFiltering actionFilter, IIdsHandlerFactory idsHandlerFactory, List<ISelectedColumnHandler> selectedColumns, ITableSourceHandler tableSourceHandler)
        {
            this.idsHandlerFactory = idsHandlerFactory;
            this.actionFilter = actionFilter;
            this.tableSelector = tableSelector;
            this.provider = provider;

            this.provider = provider;
            filterWrapper = new DataFilterWrapperBase(filter);
            if (entityType.HasValue)
                entityTypeWrapper = new EntityTypeWrapperBase(entityType.Value);

            selectedColumnsHandlers = new List<ISelectedColumnHandler>(selectedColumns);

            // The caller's source handler is used as given; this constructor does not give it
            // filterWrapper.
            this.tableSourceHandler = tableSourceHandler;
        }

        public ActivitySelectCalculator(DbProviderBase provider, DataFilterWrapperBase filter, EntityTypeWrapperBase entityType, ITableSelector tableSelector,
            IActionFiltering actionFilter, IIdsHandlerFactory idsHandlerFactory, List<ISelectedColumnHandler> selectedColumns)
        {
            this.idsHandlerFactory = idsHandlerFactory;
            this.actionFilter = actionFilter;
            this.tableSelector = tableSelector;
            this.provider = provider;

            filterWrapper = filter;
            entityTypeWrapper = entityType;


            selectedColumnsHandlers = new List<ISelectedColumnHandler>(selectedColumns);

            // Here the source handler shares the caller's wrapper instance with the action filter
            // and the id generator.
            tableSourceHandler = new DefaultTableSourceHandler(this.tableSelector, filterWrapper);
        }


        /// <summary>
        /// this ctor is mainly for the precalculated select computer
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="filter"></param>
        /// <param name="entityType"></param>
        /// <param name="tableSelector"></param>
        /// <param name="actionFilter"></param>
        /// <param name="idsHandlerFactory"></param>
        /// <param name="selectedColumns"></param>
        /// <param name="tableSourceHandler"></param>
        public ActivitySelectCalculator(DbProviderBase provider, DataFilterWrapperBase filter, EntityTypeWrapperBase entityType, ITableSelector tableSelector,
            IActionFiltering actionFilter, IIdsHandlerFactory idsHandlerFactory, List<ISelectedColumnHandler> selectedColumns, ITableSourceHandler tableSourceHandler)
        {
            this.idsHandlerFactory = idsHandlerFactory;
            this.actionFilter = actionFilter;
            this.tableSelector = tableSelector;
            this.provider = provider;

            filterWrapper = filter;
            entityTypeWrapper = entityType;

            selectedColumnsHandlers = new List<ISelectedColumnHandler>(selectedColumns);
            this.tableSourceHandler = tableSourceHandler;            
        }


        /// <summary>
        /// Steps run in this order: source table, time frame, each column handler in list order,
        /// the action condition, then the id include/exclude conditions. The shown action filters
        /// throw ArgumentException when their selector or search-filter check fails.
        /// idsHandlerFactory is used without a null check.
        /// </summary>
        public Select ComputeSelect(DbCommand command)
        {
            Select select = provider.GetEmptySelect();


            tableSourceHandler.AddSourceTable(select);
            tableSourceHandler.AddTimeFrame(select);

            foreach (var columnHandler in selectedColumnsHandlers)
            {
                columnHandler.ComputeSelectForColumn(select);                
            }

            // A null action filter can come only from a caller-supplied argument; it skips the
            // action conditions entirely.
            if (actionFilter != null)
            {
                actionFilter.CompleteActionFromFilter(select, tableSelector, filterWrapper);
            }

            // A new generator is requested on each call, and the command goes both to the factory
            // and to CompleteIncludeExcludeIdsFromFilter.
            IIdsListIncludeGenerator includeGenerator = idsHandlerFactory.GetIncludeGenerator(provider, command, filterWrapper, entityTypeWrapper, tableSelector);
            includeGenerator.CompleteIncludeExcludeIdsFromFilter(select, tableSelector, command);

            return select;
        }


        /// <summary>
        /// Wraps existing SQL text as the source under the given alias. No column handler, action
        /// filter or id condition is applied here, so the caller adds any columns.
        /// </summary>
        public Select ComputeSelectFromInnerSelect(string existingSelectText, string aliasForInnerSelect)
        {
            Select innerSelect = provider.GetEmptySelect();
            innerSelect.FromInner(existingSelectText, aliasForInnerSelect);

            return innerSelect;
        }
    }
}
