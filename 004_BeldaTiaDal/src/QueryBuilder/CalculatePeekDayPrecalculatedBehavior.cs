using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
	/// <summary>
	/// Calculate peek day precalculated behavior.
	/// </summary>
	internal class CalculatePeekDayPrecalculatedBehavior : PrecalculatedBehaviorFactory
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="CalculatePeekDayPrecalculatedBehavior"/> class.
		/// </summary>
		public CalculatePeekDayPrecalculatedBehavior () : base (false, true, true)
		{				
		}
		
		
		/// <summary>
		/// Shoulds the order by date.
		/// </summary>
		/// <returns>
		/// <c>true</c>, if order by date should be done, <c>false</c> otherwise.
		/// </returns>
		/// <param name='filter'>
		/// Filter.
		/// </param>
		public bool ShouldOrderByDate(DataFilter filter)
		{
			// The precalculated path orders by the date column directly; the raw path orders
			// through the date aggregator instead.
			return !this.ShouldUsePrecalculated(filter);
		}
		
		/// <summary>
		/// Gets the date column.
		/// </summary>
		/// <returns>
		/// The date column.
		/// </returns>
		/// <param name='tableSelector'>
		/// Table selector.
		/// </param>
		/// <param name='sortPriority'>
		/// Sort priority.
		/// </param>
		/// <param name='filter'>
		/// Filter.
		/// </param>
		public ISelectedColumnHandler GetDateColumn(ITableSelector tableSelector, int sortPriority, DataFilter filter)
		{
			ISelectedColumnHandler dateColumn = null;
			
			// On the precalculated table the date column is selected and grouped as it is; on the
			// raw table it goes through DateAggregatorHandler, which produces the day result
			// column.
			if (this.ShouldUsePrecalculated(filter)) {
				dateColumn = new SelectedColumnHandler(tableSelector.GetDateColumnName(), true);
			} else {
				dateColumn = new DateAggregatorHandler(
					tableSelector.GetDateColumnName(), 
					CalculatePeekDayHandler.DateResultColumnName, 
					this.ShouldOrderByDate(filter),
					true,
					sortPriority);
			}
			
			return dateColumn;
		}
		
	}
}
