using System;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
	/// <summary>
	/// Aggergator handler builder for metric hits precalculated.
	/// </summary>
	internal class AggergatorHandlerBuilderForMetricHitsPrecalculated : ISeletedColumnHandlerBuilder
	{
		/// <summary>
		/// The selected aggregator.
		/// </summary>
		private SumAggregatorHandler selectedAggregator;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BeldaTia.Dal.QueryBuilder.AggergatorHandlerBuilderForMetricHitsPrecalculated"/> class.
		/// </summary>
		/// <param name='hitsColumnName'>
		/// Hits column name.
		/// </param>
		/// <param name='blocksColumnName'>
		/// Blocks column name.
		/// </param>
		/// <param name='alias'>
		/// Alias.
		/// </param>
		/// <param name='filter'>
		/// Filter.
		/// </param>
		public AggergatorHandlerBuilderForMetricHitsPrecalculated (
			string hitsColumnName, 
			string blocksColumnName, 
			string alias, 
			DataFilter filter)
		{
			this.selectedAggregator = this.GetSelectedAggregator(hitsColumnName, blocksColumnName, alias, filter);
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BeldaTia.Dal.QueryBuilder.AggergatorHandlerBuilderForMetricHitsPrecalculated"/> class.
		/// </summary>
		/// <param name='hitsColumnName'>
		/// Hits column name.
		/// </param>
		/// <param name='blocksColumnName'>
		/// Blocks column name.
		/// </param>
		/// <param name='alias'>
		/// Alias.
		/// </param>
		/// <param name='filter'>
		/// Filter.
		/// </param>
		/// <param name='isOrderedBy'>
		/// Is ordered by.
		/// </param>
		/// <param name='isOrderedAsc'>
		/// Is ordered asc.
		/// </param>
		/// <param name='sortPriority'>
		/// Sort priority.
		/// </param>
		public AggergatorHandlerBuilderForMetricHitsPrecalculated (
			string hitsColumnName, 
			string blocksColumnName, 
			string alias, 
			DataFilter filter,
			bool isOrderedBy,
			bool isOrderedAsc,
			int sortPriority)
		{
			this.selectedAggregator = this.GetSelectedAggregator(hitsColumnName, blocksColumnName, alias, filter, isOrderedBy, isOrderedAsc, sortPriority);
		}
		
		/// <summary>
		/// Gets the selected aggregator.
		/// </summary>
		/// <returns>
		/// The selected aggregator.
		/// </returns>
		/// <param name='hitsColumnName'>
		/// Hits column name.
		/// </param>
		/// <param name='blocksColumnName'>
		/// Blocks column name.
		/// </param>
		/// <param name='alias'>
		/// Alias.
		/// </param>
		/// <param name='filter'>
		/// Filter.
		/// </param>
		public SumAggregatorHandler GetSelectedAggregator (
			string hitsColumnName, 
			string blocksColumnName, 
			string alias, 
			DataFilter filter,
			bool isOrderedBy = false,
			bool isOrderedAsc = false, 
			int sortPriority = 0)
		{
			SumAggregatorHandler selected = null;
			if (isOrderedBy) {
				// An Allow include sums only the hits column and a Block include only the blocks
				// column.
				if (filter.Include != null && filter.Include.Action == ActionType.Allow) {
					selected = new SumAggregatorHandler(hitsColumnName, alias, isOrderedBy, isOrderedAsc, sortPriority);
				} else if (filter.Include != null && filter.Include.Action == ActionType.Block) {
					selected = new SumAggregatorHandler(blocksColumnName, alias, isOrderedBy, isOrderedAsc, sortPriority);
				} else { 
					// Otherwise sum columns together
					selected = new SumAggregatorHandler (string.Format("{0} + {1}", hitsColumnName, blocksColumnName), alias, isOrderedBy, isOrderedAsc, sortPriority);
				}
				
			} else if (filter.Include != null && filter.Include.Action == ActionType.Allow) {
				// The unordered branches pick the same columns without ORDER BY settings.
				selected = new SumAggregatorHandler(hitsColumnName, alias);
			} else if (filter.Include != null && filter.Include.Action == ActionType.Block) {
				selected = new SumAggregatorHandler(blocksColumnName, alias);
			} else { 
				// Otherwise sum columns together
				selected = new SumAggregatorHandler (string.Format("{0} + {1}", hitsColumnName, blocksColumnName), alias);
			}
			
			return selected;
		}

		/// <summary>
		/// Gets the column.
		/// </summary>
		/// <returns>
		/// The column.
		/// </returns>
		public ISelectedColumnHandler GetColumn ()
		{
			return this.selectedAggregator;
		}

		/// <summary>
		/// Adds the joining behavior.
		/// </summary>
		/// <param name='join'>
		/// Join.
		/// </param>
		public void AddJoiningBehavior (IJoiningBehavior join)
		{
			this.selectedAggregator.AddJoin(join);
		}
	}
}
