using System.Collections.Generic;
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
	/// <summary>
	/// Calculate sum handler.
	/// </summary>
	public class CalculateSumHandler
	{
		/// <summary>
		/// The metric.
		/// </summary>
		private Metric metric;
		
		/// <summary>
		/// The filter wrapper.
		/// </summary>
		private DataFilterWrapperBase filterWrapper;
		
		/// <summary>
		/// The precalculated behavior.
		/// </summary>
		private PrecalculatedBehaviorFactory precalculatedBehavior;
		
		/// <summary>
		/// The table selector.
		/// </summary>
		private ITableSelector tableSelector;
		
		/// <summary>
		/// The activity select calculator.
		/// </summary>
		private ActivitySelectCalculator activitySelectCalculator;
		
		/// <summary>
		/// The column selector for metric.
		/// </summary>
		private ColumnSelector<Metric> columnSelectorForMetric;
		
		/// <summary>
		/// The provider.
		/// </summary>
		private DbProviderBase provider;

		/// <summary>
		/// Initializes a new instance of the <see cref="BeldaTia.Dal.QueryBuilder.CalculateSumHandler"/> class.
		/// </summary>
		/// <param name='provider'>
		/// Provider.
		/// </param>
		/// <param name='metric'>
		/// Metric.
		/// </param>
		/// <param name='filter'>
		/// Filter.
		/// </param>
		public CalculateSumHandler (DbProviderBase provider, Metric metric, DataFilter filter)
		{
			this.metric = metric;
			this.filterWrapper =  new DataFilterWrapperBase(filter);
			// The category fallback is off; precalculation is allowed and bandwidth constraints
			// are considered.
			this.precalculatedBehavior = new PrecalculatedBehaviorFactory(false, true, true);
			
			// With no entity type given, the precalculated decision rests only on the entity type
			// inside the filter.
			this.tableSelector = this.precalculatedBehavior.GetTableSelector(filter, null);
			
			this.columnSelectorForMetric = 
				this.precalculatedBehavior.GetAggregatorSelectorForMetric(
					filter, 
					null, 
					this.tableSelector);
			
			this.provider = provider;
		}
		
		/// <summary>
		/// Prepares the calculate sum.
		/// </summary>
		/// <param name='command'>
		/// Command.
		/// </param>
		public void PrepareCalculateSum (DbCommand command)
		{
			// The calculator is built once on first use; the filter and metric are fixed at
			// construction.
			if (this.activitySelectCalculator == null) {
				this.activitySelectCalculator = new ActivitySelectCalculator(
					this.provider, 
					this.filterWrapper, 
					null, 
					this.tableSelector, 
					this.precalculatedBehavior.GetActionFiltering(this.filterWrapper),
					this.precalculatedBehavior.GetIdsHandlerFactory(this.filterWrapper),
					new List<ISelectedColumnHandler> { 
						this.columnSelectorForMetric.GetColumnDataForKey(this.metric) 
					});
			}
			
			// No paging or sorting is applied; the query returns a single aggregate row over the
			// whole filter.
			Select select = this.activitySelectCalculator.ComputeSelect(command);
			
			select.PrepareCommand(command);
		}
		
	}
}
