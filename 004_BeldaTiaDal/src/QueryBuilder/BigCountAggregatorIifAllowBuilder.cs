namespace BeldaTia.Dal.QueryBuilder
{
	/// <summary>
	/// Big count aggregator iif allow builder.
	/// </summary>
	internal class BigCountAggregatorIifAllowBuilder : ISeletedColumnHandlerBuilder
	{
		/// <summary>
		/// The selected aggregator.
		/// </summary>
		private BigCountAggregatorHandlerIifActivityAllow selectedAggregator;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BeldaTia.Dal.QueryBuilder.BigCountAggregatorIifAllowBuilder"/> class.
		/// </summary>
		/// <param name='columnName'>
		/// Column name.
		/// </param>
		/// <param name='alias'>
		/// Alias.
		/// </param>
		public BigCountAggregatorIifAllowBuilder (string columnName, string alias)
		{
			// The count handler is built from the column and alias alone; no allow value is passed
			// here.
			this.selectedAggregator = new BigCountAggregatorHandlerIifActivityAllow(columnName, alias);	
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
