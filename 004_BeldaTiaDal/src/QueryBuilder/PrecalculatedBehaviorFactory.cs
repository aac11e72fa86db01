using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
	/// <summary>
	/// Factory behavior which governs the retrieval selecting based on precalculated table
	/// </summary>
	internal class PrecalculatedBehaviorFactory : IBehaviorFactory
	{
		
		/// <summary>
		/// Table selector factory which chooses betweem default table and/or precalculated
		/// </summary>
		private PrecalculatedTableSelectorFactory tableSelectorFactory;
		
		/// <summary>
		/// Columns selector which does the same for the selected columns
		/// </summary>
		private IdColumnSelectorPrecaulculatedFactory columnSelectorFactory;

		/// <summary>
		/// Flag which indicates whether precalculation is allowed
		/// </summary>
		private bool isPrecalculatedAllowed;
		
		/// <summary>
		/// Flag which indicates whether precalculated should fall back in categories
		/// </summary>
		private bool shouldFallOnActivityCategories;
		
		/// <summary>
		/// Flag which indicates whether or not the precalculated version should focus only
		/// on bandwidth constraints
		/// </summary>
		private bool shouldConsiderBandwidthConstraints;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="PrecalculatedBehaviorFactory"/> class.
		/// </summary>
		/// <param name="isPrecalculatedAllowed">flag that indicates whether behavior should applies</param>
		/// <param name="shouldConsiderBandwidthConstraints">ignores all filters except BandwithConstraints if set true</param>
		public PrecalculatedBehaviorFactory(bool isPrecalculatedAllowed, bool shouldConsiderBandwidthConstraints)
		{
			// shouldFallOnActivityCategories is not set here, so it keeps its default of false
			// and, when the precalculated tables are not used, aggregation goes straight to
			// AggregatorSelectorForMetric rather than the category variant.
			this.isPrecalculatedAllowed = isPrecalculatedAllowed;
			this.shouldConsiderBandwidthConstraints = shouldConsiderBandwidthConstraints;
			
			// Both selector factories are stateless helpers created once per instance; every
			// choice between precalculated and default tables is made per call from
			// ShouldUsePrecalculated.
			this.tableSelectorFactory = new PrecalculatedTableSelectorFactory();
			this.columnSelectorFactory = new IdColumnSelectorPrecaulculatedFactory();
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="PrecalculatedBehaviorFactory"/> class.
		/// </summary>
		/// <param name="shouldFallOnActivityCategories">flag (true as default) that indicates fall back should be permitted
		/// for some queries that cant be handled in the precalculated table, its related to activity category filters</param>
		/// <param name="isPrecalculatedAllowed">flag (true as default) that indicates whether behavior should applies</param>
		/// <param name="shouldConsiderBandwidthConstraints">ignores all filters except BandwithConstraints if set true</param>
		public PrecalculatedBehaviorFactory(bool shouldFallOnActivityCategories = true, bool isPrecalculatedAllowed = true, bool shouldConsiderBandwidthConstraints = true)
		{
			this.tableSelectorFactory = new PrecalculatedTableSelectorFactory();
			this.columnSelectorFactory = new IdColumnSelectorPrecaulculatedFactory();
			
			this.isPrecalculatedAllowed = isPrecalculatedAllowed;
			this.shouldFallOnActivityCategories = shouldFallOnActivityCategories;
			this.shouldConsiderBandwidthConstraints = shouldConsiderBandwidthConstraints;
		}
		
		/// <summary>
		/// Validates the precalculated behavior arguments.
		/// </summary>
		/// <param name='filterWrapper'>
		/// Filter wrapper.
		/// </param>
		/// <param name='entityWrapper'>
		/// Entity wrapper.
		/// </param>
		protected void ValidatePrecalculatedBehaviorArguments(DataFilterWrapperBase filterWrapper, EntityTypeWrapperBase entityWrapper)
		{
			// Search filters and search entities are rejected before any table choice, because the
			// methods below must never build a precalculated query for them.
			if (filterWrapper.IsSearchFilter) {
				throw new System.ArgumentException("unable to generate precalculated behavior for search data filter");
			}
			// entityWrapper may be null for the overloads without an entity type, so only a
			// non-null wrapper is checked.
			if (entityWrapper != null && entityWrapper.IsSearchEntity) {
				throw new System.ArgumentException("unable to generate precalculated behavior for search entity type");
			}
		}
		
		/// <summary>
		/// Gets the table selector.
		/// </summary>
		/// <returns>
		/// original table selector
		/// </returns>
		/// <param name='filter'>
		/// Filter.
		/// </param>
		/// <param name='entityType'>
		/// Entity type.
		/// </param>
		public virtual ITableSelector GetTableSelector (DataFilter filter, EntityType? entityType) 
		{
			// The first argument is passed as null; the table choice depends only on the filter,
			// the entity type and the precalculated decision.
			return this.tableSelectorFactory.GetTableSelectorForFilter(null, this.ShouldUsePrecalculated(filter, entityType), filter, entityType);	
		}
		
		/// <summary>
		/// Gets the column selector retriever.
		/// </summary>
		/// <returns>
		/// The column selector retriever.
		/// </returns>
		/// <param name='filter'>
		/// Filter.
		/// </param>
		/// <param name='entityType'>
		/// Entity type.
		/// </param>
		/// <param name='shouldGroupBy'>
		/// Should group by.
		/// </param>
		public IdColumnForEntityTypeRetriever GetColumnSelectorRetriever (DataFilter filter, EntityType entityType, bool shouldGroupBy)
		{
			// The table selector and the column retriever both call ShouldUsePrecalculated with
			// the same arguments, so the chosen columns match the chosen table.
			ITableSelector tableSelector = this.GetTableSelector(filter, entityType);
			
			return this.columnSelectorFactory.GetColumnForDataFilterEntityRetriever(
				this.ShouldUsePrecalculated(filter, entityType), 
				tableSelector, 
				shouldGroupBy);
		}

		public IIdsHandlerFactory GetIdsHandlerFactory(DataFilterWrapperBase filterWrapper, EntityTypeWrapperBase entityTypeWrapper)
		{
			this.ValidatePrecalculatedBehaviorArguments(filterWrapper, entityTypeWrapper);
			
			DataFilter filter = filterWrapper.GetDataFilter();
			// Value throws if the wrapper holds no entity type; callers without one must use the
			// single-argument overload.
			EntityType entityType = entityTypeWrapper.GetEntityType().Value;
			
			IIdsHandlerFactory idHandlerFactory = null;
			// The ids handler must match the table selector's choice; a precalculated handler
			// against the raw table would filter on the wrong columns.
			if (this.ShouldUsePrecalculated(filter, entityType)) {
				idHandlerFactory = new IdsFilterHandlerPrecalculatedFactory();
			} else {
				idHandlerFactory = new IdsFilterHandlerFactory();
			}
			
			return idHandlerFactory;
		}

		public virtual IIdsHandlerFactory GetIdsHandlerFactory(DataFilterWrapperBase filterWrapper)
		{
			this.ValidatePrecalculatedBehaviorArguments(filterWrapper, null);
			
			DataFilter filter = filterWrapper.GetDataFilter();
			
			IIdsHandlerFactory idHandlerFactory = null;
			if (this.ShouldUsePrecalculated(filter)) {
				idHandlerFactory = new IdsFilterHandlerPrecalculatedFactory();
			} else {
				idHandlerFactory = new IdsFilterHandlerFactory();
			}
			
			return idHandlerFactory;
		}
		
		/// <summary>
		/// Gets the action filtering.
		/// </summary>
		/// <returns>
		/// The action filtering.
		/// </returns>
		/// <param name='filterWrapper'>
		/// Filter wrapper.
		/// </param>
		/// <param name='entityTypeWrapper'>
		/// Entity type wrapper.
		/// </param>
		public IActionFiltering GetActionFiltering (
			DataFilterWrapperBase filterWrapper, 
			EntityTypeWrapperBase entityTypeWrapper)
		{
			
			this.ValidatePrecalculatedBehaviorArguments(filterWrapper, entityTypeWrapper);
			
			DataFilter filter = filterWrapper.GetDataFilter();
			EntityType entityType = entityTypeWrapper.GetEntityType().Value;
			
			IActionFiltering actionFiltering = null;
			if (this.ShouldUsePrecalculated(filter, entityType)) {
				actionFiltering = new PrecalculatedActionFiltering();
			} else {
				actionFiltering = new DefaultActionFiltering();
			}
			
			return actionFiltering;
		}
		
		/// <summary>
		/// Aggregation falls back in order: precalculated sums, then category-aware sums when
		/// shouldFallOnActivityCategories is set, then plain sums on the raw table.
		/// </summary>
		public ColumnSelector<Metric> GetAggregatorSelectorForMetric(
			DataFilter filter, 
			EntityType? entityType,
			ITableSelector tableSelector,
			bool isOrderedBy = false,
			bool isOrderedAsc = false, 
			int sortPrioriy = 0)
		{
			
			ColumnSelector<Metric> columnSelector = null;
			bool shouldUsePrecalculated = false;
			
			// With no entity type, the decision relies on the entity type found in the filter
			// instead.
			if (entityType.HasValue) {
				shouldUsePrecalculated = this.ShouldUsePrecalculated(filter, entityType.Value);
			} else {
				shouldUsePrecalculated = this.ShouldUsePrecalculated(filter);
			}
			
			// The ordered and unordered branches build the same kinds of selector; only the
			// ordered ones carry direction and sort priority into the ORDER BY.
			if (isOrderedBy) {
				if (shouldUsePrecalculated) {
					
					columnSelector = new PrecalculatedAggregatorForMetric(tableSelector, filter, isOrderedBy, isOrderedAsc, sortPrioriy);
					
				} else if (shouldFallOnActivityCategories) {
					columnSelector = new CategoriesAggregatorSelectorForMetric(tableSelector, filter, entityType, isOrderedAsc, sortPrioriy);
				} else {
					// The metric and filter are not passed here, so this aggregator cannot depend
					// on the filter's categories.
					columnSelector = new AggregatorSelectorForMetric(tableSelector, isOrderedBy, isOrderedAsc, sortPrioriy);
				}
				
			} else if (shouldUsePrecalculated) {
				
				columnSelector = new PrecalculatedAggregatorForMetric(
					tableSelector, 
					filter);
				
			} else if (shouldFallOnActivityCategories) {
				columnSelector = new CategoriesAggregatorSelectorForMetric(tableSelector, filter, entityType);
			} else {
				columnSelector = new AggregatorSelectorForMetric(tableSelector);
			}
			
			return columnSelector;
		}
		
		public IActionFiltering GetActionFiltering (DataFilterWrapperBase filterWrapper)
		{
			this.ValidatePrecalculatedBehaviorArguments(filterWrapper, null);
			
			DataFilter filter = filterWrapper.GetDataFilter();
			
			IActionFiltering actionFiltering = null;
			if (this.ShouldUsePrecalculated(filter)) {
				actionFiltering = new PrecalculatedActionFiltering();
			} else {
				actionFiltering = new DefaultActionFiltering();
			}
			
			return actionFiltering;
		}
		
		/// <summary>
		/// Gets the table selector for categories dependencies.
		/// </summary>
		/// <returns>
		/// The table selector for categories dependencies.
		/// </returns>
		/// <param name='tableSelector'>
		/// Table selector.
		/// </param>
		/// <param name='filter'>
		/// Filter.
		/// </param>
		/// <param name='entityType'>
		/// Entity type.
		/// </param>
		public ITableSelector GetTableSelectorForCategoriesDependencies (
			ITableSelector tableSelector, 
			DataFilter filter, 
			EntityType? entityType)
		{
			
			// The result is discarded and the given selector is returned unchanged.
			this.ShouldUsePrecalculated(filter, entityType);
			
			return tableSelector;
			
		}
		
		/// <summary>
		/// Determines whether name filtering should be used.
		/// </summary>
		/// <returns>
		/// <c>true</c> if name filtering should be used; otherwise, <c>false</c>.
		/// </returns>
		/// <param name='filter'>
		/// Filter.
		/// </param>
		/// <param name='entityType'>
		/// Entity type.
		/// </param>
		protected virtual bool ShouldUseNameFiltering(DataFilter filter, EntityType? entityType)
		{
			// Overridable hook; as it stands it never blocks the precalculated path.
			return true;
		}
		
		/// <summary>
		/// Appliegses to constraints bandwidth.
		/// </summary>
		/// <returns>
		/// <c>true</c> if it applies to constraints bandwidth; otherwise, <c>false</c>.
		/// </returns>
		/// <param name="filter">Filter.</param>
		private bool AppliesToConstraintsBandwidth(DataFilter filter)
		{
			// When bandwidth constraints are not considered this returns false, so bandwidth
			// filters never stop the precalculated path.
			bool avoidBandwidthConstraints = false;
			
			if (this.shouldConsiderBandwidthConstraints) {
				avoidBandwidthConstraints = DataFilterUtils.AppliesToConstraintBandwidth(filter);	
			}
			
			return avoidBandwidthConstraints;
		}
		
		/// <summary>
		/// Determines whether this instance should use precalculated for filter the specified filter and entityType.
		/// </summary>
		/// <returns><c>true</c> if this instance should use precalculated for filter the specified filter and entityType; otherwise, <c>false</c>.</returns>
		/// <param name="filter">Filter.</param>
		/// <param name="entityType">Entity type.</param>
		public bool ShouldUsePrecalculated(DataFilter filter, EntityType? entityType)
		{
			
			// Defaults to false: when precalculation is not allowed, every caller falls back to
			// the raw activity table.
			bool shouldUsePrecalculated = false;
			
			if (this.isPrecalculatedAllowed) {
				
				// All three must hold: no bandwidth constraint, an allow-only filter, and name
				// filtering permitted.
				shouldUsePrecalculated = 
					!this.AppliesToConstraintsBandwidth(filter) &&  
					DataFilterUtils.IsAllowedOnly(filter) && 
					this.ShouldUseNameFiltering(filter, entityType);
					
				if (shouldUsePrecalculated) {
					
					if (!entityType.HasValue) {
						
						// A filter with no entity type of its own cannot be served from the
						// precalculated tables.
						EntityType? entityTypeFilter = DataFilterUtils.GetEntityTypeFilter(filter);
						
						// A Category filter that also excludes categories is sent to the raw
						// table, because precalculated rows cannot apply that exclusion.
						if (entityTypeFilter == null
							|| 
							(entityTypeFilter == EntityType.Category 
								&& 
								filter.Exclude != null
								&& DataFilterUtils.AppliesToCategories(filter.Exclude))) {
							shouldUsePrecalculated = false;
						}
					
					} else {
						
						
						// With an explicit entity type, the filter must apply only to that type;
						// otherwise the raw table is used.
						shouldUsePrecalculated = false;
						
						if (DataFilterUtils.AppliesOnlyToEntityType(filter, entityType.Value)) {
							
							// Same rule as above: a category exclusion on a Category query turns
							// the precalculated path off.
							if (entityType == EntityType.Category
							&& filter.Exclude != null
							&& DataFilterUtils.AppliesToCategories(filter.Exclude))
							{
								shouldUsePrecalculated = false;
							} else {
								shouldUsePrecalculated = true;
							}
						}
					}
				}
				
			}
			
			return shouldUsePrecalculated;
		}
				
		/// <summary>
		/// Determines whether this instance should use precalculated for filter the specified filter.
		/// </summary>
		/// <returns><c>true</c> if this instance should use precalculated for filter the specified filter; otherwise, <c>false</c>.</returns>
		/// <param name="filter">Filter.</param>
		public bool ShouldUsePrecalculated(DataFilter filter)
		{
			return this.ShouldUsePrecalculated(filter, null);
		}
		
		/// <summary>
		/// Gets the table source handler.
		/// </summary>
		/// <returns>
		/// The table source handler.
		/// </returns>
		/// <param name='filterWrapper'>
		/// Filter wrapper.
		/// </param>
		/// <param name='tableSelector'>
		/// Table selector.
		/// </param>
		public virtual ITableSourceHandler GetTableSourceHandler (DataFilterWrapperBase filterWrapper, ITableSelector tableSelector)
		{
			// The table source handler is the same whether or not the precalculated table was
			// chosen.
			return new DefaultTableSourceHandler(tableSelector, filterWrapper);
		}
		
		
		/// <summary>
		/// Gets the hits column.
		/// </summary>
		/// <returns>
		/// The hits column.
		/// </returns>
		/// <param name='filterWrapper'>
		/// Filter wrapper.
		/// </param>
		/// <param name='tableSelector'>
		/// Table selector.
		/// </param>
		public virtual List<ISelectedColumnHandler> GetHitsColumn (DataFilterWrapperBase filterWrapper, ITableSelector tableSelector)
		{
			throw new System.NotImplementedException();
		}

		public List<ISelectedColumnHandler> GetDateTimeColumns(DataFilterWrapperBase filterWrapper, EntityTypeWrapperBase entityTypeWrapper, ITableSelector tableSelector)
		{
			// The date column is selected without grouping.
			return new List<ISelectedColumnHandler>
			{
				new SelectedColumnHandler(tableSelector.GetDateColumnName(), false)
			};
		}
	}
}
