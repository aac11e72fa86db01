namespace BeldaTia.Dal.QueryBuilder
{
	/// <summary>
	/// Sum aggregator handle builder.
	/// </summary>
	internal class SumAggregatorHandlerBuilder : ISeletedColumnHandlerBuilder
	{
		/// <summary>
		/// The selected aggregator.
		/// </summary>
		private SumAggregatorHandler selectedAggregator;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BeldaTia.Dal.QueryBuilder.SumAggregatorHandlerBuilder"/> class.
		/// </summary>
		/// <param name='downloadColumnName'>
		/// Download column name.
		/// </param>
		/// <param name='uploadColumnName'>
		/// Upload column name.
		/// </param>
		/// <param name='alias'>
		/// Alias.
		/// </param>
		public SumAggregatorHandlerBuilder (string downloadColumnName, string uploadColumnName, string alias)
		{
			// The download and upload columns are added row by row inside one SUM; for example,
			// rows of 10+5 and 20+0 give a total of 35.
			this.selectedAggregator = new SumAggregatorHandler (
				string.Format("{0} + {1}", downloadColumnName, uploadColumnName), 
				alias);
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BeldaTia.Dal.QueryBuilder.SumAggregatorHandlerBuilder"/> class.
		/// </summary>
		/// <param name='downloadColumnName'>
		/// Download column name.
		/// </param>
		/// <param name='uploadColumnName'>
		/// Upload column name.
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
		public SumAggregatorHandlerBuilder (
			string downloadColumnName, 
			string uploadColumnName, 
			string alias,
			bool isOrderedBy,
			bool isOrderedAsc,
			int sortPriority)
		{
			// Same summed expression, also taking part in ORDER BY with the given direction and
			// priority.
			this.selectedAggregator = new SumAggregatorHandler (
				string.Format("{0} + {1}", downloadColumnName, uploadColumnName), 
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
			// Joins go to the aggregator, so its expression can refer to columns of the joined
			// tables.
			this.selectedAggregator.AddJoin(join);
		}
	}
}
