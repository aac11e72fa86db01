namespace BeldaTia.Dal.QueryBuilder
{
	/// <summary>
	/// Aggregator handler builder for metric blocked hits.
	/// </summary>
	internal class AggregatorHandlerBuilderForMetricBlockedHits : ISeletedColumnHandlerBuilder
	{
		/// <summary>
		/// The selected aggregator.
		/// </summary>
		private SumAggregatorIfGreaterThanHandler selectedAggregator;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BeldaTia.Dal.QueryBuilder.AggregatorHandlerBuilderForMetricBlockedHits"/> class.
		/// </summary>
		/// <param name='blockedHitsColumnName'>
		/// Blocked hits column name.
		/// </param>
		/// <param name='alias'>
		/// Alias.
		/// </param>
		/// <param name='comparedColumnName'>
		/// Compared column name.
		/// </param>
		public AggregatorHandlerBuilderForMetricBlockedHits (
			string blockedHitsColumnName, 
			string alias, 
			string comparedColumnName)
		{
			// The blocked-hits column is summed only when the compared column is greater than
			// Constants.DbActivityAllow.
			this.selectedAggregator = new SumAggregatorIfGreaterThanHandler (
				blockedHitsColumnName, 
				alias, 
				comparedColumnName, 
				Constants.DbActivityAllow);
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BeldaTia.Dal.QueryBuilder.AggregatorHandlerBuilderForMetricBlockedHits"/> class.
		/// </summary>
		/// <param name='blockedHitsColumnName'>
		/// Blocked hits column name.
		/// </param>
		/// <param name='alias'>
		/// Alias.
		/// </param>
		/// <param name='comparedColumnName'>
		/// Compared column name.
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
		public AggregatorHandlerBuilderForMetricBlockedHits (
			string blockedHitsColumnName, 
			string alias, 
			string comparedColumnName,
			bool isOrderedBy,
			bool isOrderedAsc,
			int sortPriority)
		{
			// Same conditional sum, also ordered with the given direction and priority.
			this.selectedAggregator = new SumAggregatorIfGreaterThanHandler (
				blockedHitsColumnName, 
				alias, 
				comparedColumnName, 
				Constants.DbActivityAllow,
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
