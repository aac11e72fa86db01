namespace BeldaTia.Dal.QueryBuilder
{
	/// <summary>
	/// Big count aggregator builder.
	/// </summary>
	internal class BigCountAggregatorBuilder : ISeletedColumnHandlerBuilder
	{
		/// <summary>
		/// The selected aggregator.
		/// </summary>
		private BigCountAggregatorHandler selectedAggregator;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BeldaTia.Dal.QueryBuilder.BigCountAggregatorBuilder"/> class.
		/// </summary>
		/// <param name='columnName'>
		/// Column name.
		/// </param>
		/// <param name='alias'>
		/// Alias.
		/// </param>
		public BigCountAggregatorBuilder (string columnName, string alias) 
		{
			// Only the column and alias are handed to the count handler.
			this.selectedAggregator = new BigCountAggregatorHandler(columnName, alias);	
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
