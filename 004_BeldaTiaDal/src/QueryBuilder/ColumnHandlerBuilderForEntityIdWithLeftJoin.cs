using System;

namespace BeldaTia.Dal.QueryBuilder
{
	/// <summary>
	/// Column handler builder for entity identifier with left join.
	/// </summary>
	internal class ColumnHandlerBuilderForEntityIdWithLeftJoin : ISeletedColumnHandlerBuilder
	{
		/// <summary>
		/// The selected column.
		/// </summary>
		private SelectedColumnHandlerLeftJoinDependency selectedColumn;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BeldaTia.Dal.QueryBuilder.ColumnHandlerBuilderForEntityIdWithLeftJoin"/> class.
		/// </summary>
		/// <param name='name'>
		/// Name.
		/// </param>
		/// <param name='joiningTableColumnId'>
		/// Joining table column identifier.
		/// </param>
		/// <param name='joiningTableName'>
		/// Joining table name.
		/// </param>
		/// <param name='joinedTableJoiningId'>
		/// Joined table joining identifier.
		/// </param>
		/// <param name='shouldGroupBy'>
		/// Should group by.
		/// </param>
		public ColumnHandlerBuilderForEntityIdWithLeftJoin (
			string name, 
			string joiningTableColumnId, 
			string joiningTableName, 
			string joinedTableJoiningId, 
			bool shouldGroupBy = false)
		{
			// A left join keeps activity rows that have no match in the joined table; the joined
			// column is null for those rows.
			this.selectedColumn = new SelectedColumnHandlerLeftJoinDependency(name, joiningTableColumnId, joiningTableName, joinedTableJoiningId, shouldGroupBy);
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BeldaTia.Dal.QueryBuilder.ColumnHandlerBuilderForEntityIdWithLeftJoin"/> class.
		/// </summary>
		/// <param name='name'>
		/// Name.
		/// </param>
		/// <param name='alias'>
		/// Alias.
		/// </param>
		/// <param name='joiningTableColumnId'>
		/// Joining table column identifier.
		/// </param>
		/// <param name='joiningTableName'>
		/// Joining table name.
		/// </param>
		/// <param name='joinedTableJoiningId'>
		/// Joined table joining identifier.
		/// </param>
		/// <param name='shouldGroupBy'>
		/// Should group by.
		/// </param>		
		public ColumnHandlerBuilderForEntityIdWithLeftJoin (
			string name, 
			string alias, 
			string joiningTableColumnId, 
			string joiningTableName, 
			string joinedTableJoiningId, 
			bool shouldGroupBy = false)
		{
			// The alias is passed to the joined column handler together with the join columns.
			this.selectedColumn = new SelectedColumnHandlerLeftJoinDependency(name, alias, joiningTableColumnId, joiningTableName, joinedTableJoiningId, shouldGroupBy);
		}
		
		/// <summary>
		/// Gets the column.
		/// </summary>
		/// <returns>
		/// The column.
		/// </returns>
		public ISelectedColumnHandler GetColumn ()
		{
			return this.selectedColumn;
		}

		/// <summary>
		/// Adds the joining behavior.
		/// </summary>
		/// <param name='join'>
		/// Join.
		/// </param>
		public void AddJoiningBehavior (IJoiningBehavior join)
		{
			// The join is fixed at construction; adding another one here throws.
			throw new NotImplementedException();
		}
	}
}
