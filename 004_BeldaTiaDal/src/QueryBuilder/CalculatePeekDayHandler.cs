using System.Collections.Generic;
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
	/// <summary>
	/// Calculate peek day handler.
	/// </summary>
	internal class CalculatePeekDayHandler
	{
		/// <summary>
		/// The date sort priority.
		/// </summary>
		private const int dateSortPriority = 2;
		/// <summary>
		/// The metric sort priority.
		/// </summary>
		private const int metricSortPriority = 1;
		
		/// <summary>
		/// The metric.
		/// </summary>
		private Metric metric;
		
		/// <summary>
		/// The filter wrapper.
		/// </summary>
		private DataFilterWrapperBase filterWrapper;
		
		/// <summary>
		/// The provider.
		/// </summary>
		private DbProviderBase provider;
		
		/// <summary>
		/// The precalculated behavior.
		/// </summary>
		private CalculatePeekDayPrecalculatedBehavior precalculatedBehavior;
		
		/// <summary>
		/// The table selector.
		/// </summary>
		private ITableSelector tableSelector;
		
		/// <summary>
		/// The activity select calculator.
		/// </summary>
		private ActivitySelectCalculator activitySelectCalculator;
		
		/// <summary>
		/// The aggregator selector for metric.
		/// </summary>
		private ColumnSelector<Metric> aggregatorSelectorForMetric;

		/// <summary>
		/// The name of the date result column.
		/// </summary>
		public static string DateResultColumnName {
			// This is the alias the date aggregator gives the day result, so readers of the
			// peak-day result look it up by this name.
			get {
				return DbNames.ResultColumnDays;
			}
		}
		
		/// <summary>
		/// Gets the page info.
		/// </summary>
		/// <value>
		/// The page info.
		/// </value>
		private PageInfo pageInfo {
			// Only the first row is fetched, which after sorting by metric descending is the
			// busiest day.
			get {
				return new PageInfo {
						StartRecord = 1,
						RecordCount = 1
				};
			}
		}
		
		/// <summary>
		/// The selected columns list.
		/// </summary>
		private List<ISelectedColumnHandler> selectedColumnsList;
		
		/// <summary>
		/// The sorting behavior.
		/// </summary>
		private PrioritySortingBehavior sortingBehavior; 
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BeldaTia.Dal.QueryBuilder.CalculatePeekDayHandler"/> class.
		/// </summary>
		/// <param name='provider'>
		/// Provider.
		/// </param>
		/// <param name='filter'>
		/// Filter.
		/// </param>
		/// <param name='metric'>
		/// Metric.
		/// </param>
		public CalculatePeekDayHandler (DbProviderBase provider, DataFilter filter, Metric metric)
		{
			this.provider = provider;
			this.metric = metric;
			this.filterWrapper = new DataFilterWrapperBase(filter);
				
			// The behavior disables the category fallback, so non-precalculated filters use plain
			// aggregation.
			this.precalculatedBehavior = new CalculatePeekDayPrecalculatedBehavior();
			this.tableSelector = this.precalculatedBehavior.GetTableSelector(filter, null);

			// The metric is ordered descending with priority 1 and the date with priority 2, so
			// the highest total wins and the date breaks ties.
			this.aggregatorSelectorForMetric = 
				this.precalculatedBehavior.GetAggregatorSelectorForMetric(
					filter, 
					null, 
					this.tableSelector, 
					true, // isOrderedBy
					false, // isOrderedAsc
					CalculatePeekDayHandler.metricSortPriority);
			
			this.sortingBehavior = new PrioritySortingBehavior();
			
			ISelectedColumnHandler metricColumn = this.aggregatorSelectorForMetric.GetColumnDataForKey(metric);
			ISelectedColumnHandler dateColumn = this.precalculatedBehavior.GetDateColumn(this.tableSelector, CalculatePeekDayHandler.dateSortPriority, filter);
			
			// Both columns go to the sorting behavior, which orders them by their own priorities
			// and not by the order they are added.
			this.sortingBehavior.AddColumn(metricColumn);
			this.sortingBehavior.AddColumn(dateColumn);
			this.selectedColumnsList = new List<ISelectedColumnHandler> {
				dateColumn,
				metricColumn,
			};
		}
		
		/// <summary>
		/// Prepares the calculate peek day.
		/// </summary>
		/// <param name='command'>
		/// Command.
		/// </param>
		public void PrepareCalculatePeekDay (DbCommand command)
		{
			// The calculator is built lazily once and reused for every command this handler
			// prepares.
			if (this.activitySelectCalculator == null) {
				
				this.activitySelectCalculator = 
					new ActivitySelectCalculator(this.provider, 
					                             this.filterWrapper, 
					                             null, 
					                             this.tableSelector, 
					                             this.precalculatedBehavior.GetActionFiltering(this.filterWrapper),
					                             this.precalculatedBehavior.GetIdsHandlerFactory(this.filterWrapper),
					                             this.selectedColumnsList);
			}
						
			Select select = this.activitySelectCalculator.ComputeSelect(command);
			
			// Paging is applied before sorting is added; both change the same select before the
			// command is prepared.
			DefaultPageingBehavior pageingBehavior = new DefaultPageingBehavior(this.pageInfo);
			
			pageingBehavior.CompletePageing(select);
			
			this.sortingBehavior.AddSort(select);
									
			select.PrepareCommand(command);
		}
		
	}
}
