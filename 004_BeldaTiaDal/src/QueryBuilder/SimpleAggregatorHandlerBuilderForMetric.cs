namespace BeldaTia.Dal.QueryBuilder
{
	/// <summary>
	/// Simple aggregator handler builder for metric.
	/// </summary>
	internal class SimpleAggregatorHandlerBuilderForMetric :  ISeletedColumnHandlerBuilder
	{
		/// <summary>
		/// The selected aggregator.
		/// </summary>
		private SumAggregatorHandler selectedAggregator;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BeldaTia.Dal.QueryBuilder.SimpleAggregatorHandlerBuilderForMetric"/> class.
		/// </summary>
		/// <param name='columnName'>
		/// Column name.
		/// </param>
		/// <param name='alias'>
		/// Alias.
		/// </param>
		public SimpleAggregatorHandlerBuilderForMetric (string columnName, string alias)
		{
			// Sums a single column under the given alias.
			this.selectedAggregator = new SumAggregatorHandler (
				columnName, 
				alias);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BeldaTia.Dal.QueryBuilder.SimpleAggregatorHandlerBuilderForMetric"/> class.
		/// </summary>
		/// <param name='columnName'>
		/// Column name.
		/// </param>
		/// <param name='alias'>
		/// Alias.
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
		public SimpleAggregatorHandlerBuilderForMetric (
			string columnName, 
			string alias, 
			bool isOrderedBy, 
			bool isOrderedAsc, 
			int sortPriority)
		{
			this.selectedAggregator = new SumAggregatorHandler (
				columnName, 
				alias, 
				isOrderedBy, 
				isOrderedAsc,
				sortPriority);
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
