namespace BeldaTia.Dal.QueryBuilder
{
	/// <summary>
	/// Selected column handler left join dependency.
	/// </summary>
	internal class SelectedColumnHandlerLeftJoinDependency : SelectedColumnHandler
	{
		
		/// <summary>
		/// The joining table column identifier.
		/// </summary>
		private string joiningTableColumnId;
		
		/// <summary>
		/// The name of the joining table.
		/// </summary>
		private string joiningTableName;
		
		/// <summary>
		/// The joined table joining identifier.
		/// </summary>
		private string joinedTableJoiningId;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BeldaTia.Dal.QueryBuilder.SelectedColumnHandlerLeftJoinDependency"/> class.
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
		/// <see cref="BeldaTia.Dal.QueryBuilder.SelectedColumnHandler"/>
		public SelectedColumnHandlerLeftJoinDependency (
			string name, 
			string joiningTableColumnId, 
			string joiningTableName, 
			string joinedTableJoiningId, 
			bool shouldGroupBy = false) : base (name, shouldGroupBy)
		{
			// The three names describe the join that is added in ComputeSelectForColumn.
			this.joiningTableColumnId = joiningTableColumnId;
			this.joiningTableName = joiningTableName;
			this.joinedTableJoiningId = joinedTableJoiningId;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BeldaTia.Dal.QueryBuilder.SelectedColumnHandlerLeftJoinDependency"/> class.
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
		/// <see cref="BeldaTia.Dal.QueryBuilder.SelectedColumnHandler"/>
		public SelectedColumnHandlerLeftJoinDependency (
			string name, 
			string alias, 
			string joiningTableColumnId, 
			string joiningTableName, 
			string joinedTableJoiningId, 
			bool shouldGroupBy = false) : base (name, alias, shouldGroupBy)
		{
			this.joiningTableColumnId = joiningTableColumnId;
			this.joiningTableName = joiningTableName;
			this.joinedTableJoiningId = joinedTableJoiningId;	
		}
		
		/// <summary>
		/// Computes the select for column.
		/// </summary>
		/// <param name='select'>
		/// Select.
		/// </param>
		/// <see cref="BeldaTia.Dal.QueryBuilder.SelectedColumnHandler.ComputeSelectForColumn"/>
		public override void ComputeSelectForColumn (Select select)
		{
			// The base adds the column itself first, and the left outer join follows from the
			// joined table's column to this table's column.
			base.ComputeSelectForColumn (select);
			select.LeftOuterJoin(this.joiningTableName, this.joinedTableJoiningId, this.joiningTableColumnId);
		}
		
	}
}
