using System.Collections.Generic;
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
	/// <summary>
	/// Calculate security count handler.
	/// </summary>
	internal class CalculateSecurityCountHandler
	{
		
		/// <summary>
		/// The filter wrapper.
		/// </summary>
		private DataFilterWrapperBase filterWrapper;
		
		/// <summary>
		/// The type of the basic policy.
		/// </summary>
		private BasicPolicyType basicPolicyType;
		
		/// <summary>
		/// The provider.
		/// </summary>
		private DbProviderBase provider;
		
		/// <summary>
		/// The table selector.
		/// </summary>
		private ITableSelector tableSelector;
		
		/// <summary>
		/// The activity select calculator.
		/// </summary>
		private ActivitySelectCalculator activitySelectCalculator;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BeldaTia.Dal.QueryBuilder.CalculateSecurityCountHandler"/> class.
		/// </summary>
		/// <param name='provider'>
		/// Provider.
		/// </param>
		/// <param name='filter'>
		/// Filter.
		/// </param>
		/// <param name='basicPolicyType'>
		/// Basic policy type.
		/// </param>
		public CalculateSecurityCountHandler (DbProviderBase provider, DataFilter filter, BasicPolicyType basicPolicyType)
		{
			this.provider = provider;
			this.filterWrapper = new DataFilterWrapperBase(filter);
			this.basicPolicyType = basicPolicyType;
			// Security counts always read the raw activity table; precalculated tables are never
			// considered.
			this.tableSelector = new DefaultTableSelector();
			
			AggregatorSelectorForMetric selectedColumns = new AggregatorSelectorForMetric(tableSelector);
			List<ISelectedColumnHandler> handlers = new List<ISelectedColumnHandler>();
			// Only one column is selected: the Activities metric aggregated over the raw table.
			handlers.Add(selectedColumns.GetColumnDataForKey(Metric.Activities));
			this.activitySelectCalculator = 
				new ActivitySelectCalculator(this.provider, 
					this.filterWrapper, 
					null, 
					this.tableSelector, 
					new DefaultActionFiltering(), 
					new IdsFilterHandlerFactory(), 
					handlers, 
					new DefaultTableSourceHandler(this.tableSelector, this.filterWrapper));
		}
		
		/// <summary>
		/// Prepares the calculate security count.
		/// </summary>
		/// <param name='command'>
		/// Command.
		/// </param>
		public void PrepareCalculateSecurityCount (DbCommand command)
		{
			Select select = this.activitySelectCalculator.ComputeSelect(command);
			
			SecurityConstraintsHandler constraintsHandler = new SecurityConstraintsHandler(this.tableSelector, this.basicPolicyType);
			// The join to the constraints must be added before ComputeSelectForConstraints so that
			// its conditions have the joined table to refer to.
			constraintsHandler.AddInnerJoinBehavior();
			constraintsHandler.ComputeSelectForConstraints(select);
			
			select.PrepareCommand(command);
		
		}
	}
}
