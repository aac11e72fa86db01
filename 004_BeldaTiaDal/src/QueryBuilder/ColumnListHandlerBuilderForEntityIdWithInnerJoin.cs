using System;
using System.Collections.Generic;

namespace BeldaTia.Dal.QueryBuilder
{
	/// <summary>
	/// Column list handler builder for entity identifier with inner join.
	/// </summary>
	internal class ColumnListHandlerBuilderForEntityIdWithInnerJoin : ISeletedColumnHandlerBuilder
	{
		/// <summary>
		/// The selected column.
		/// </summary>
		private SelectedListColumnHandlerInnerJoinDependency selectedColumn;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BeldaTia.Dal.QueryBuilder.ColumnListHandlerBuilderForEntityIdWithInnerJoin"/> class.
		/// </summary>
		/// <param name='selectedColumnNameList'>
		/// Selected column name list.
		/// </param>
		/// <param name='joiningTableName'>
		/// Joining table name.
		/// </param>
		/// <param name='joiningColumnName'>
		/// Joining column name.
		/// </param>
		/// <param name='joinedColumnName'>
		/// Joined column name.
		/// </param>
		public ColumnListHandlerBuilderForEntityIdWithInnerJoin (
			List<string> selectedColumnNameList, 
			string joiningTableName,
			string joiningColumnName,
			string joinedColumnName)
		{
			// Grouping is always off for list columns built here.
			this.selectedColumn = new SelectedListColumnHandlerInnerJoinDependency(selectedColumnNameList, joiningTableName, joiningColumnName, joinedColumnName, false);
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BeldaTia.Dal.QueryBuilder.ColumnListHandlerBuilderForEntityIdWithInnerJoin"/> class.
		/// </summary>
		/// <param name='selectedColumnNameList'>
		/// Selected column name list.
		/// </param>
		/// <param name='aliasList'>
		/// Alias list.
		/// </param>
		/// <param name='joiningTableName'>
		/// Joining table name.
		/// </param>
		/// <param name='joiningColumnName'>
		/// Joining column name.
		/// </param>
		/// <param name='joinedColumnName'>
		/// Joined column name.
		/// </param>
		public ColumnListHandlerBuilderForEntityIdWithInnerJoin (
			List<string> selectedColumnNameList, 
			List<string> aliasList, 
			string joiningTableName,
			string joiningColumnName,
			string joinedColumnName)
		{
			// The alias list is passed through alongside the column list, without any check of its
			// length here.
			this.selectedColumn = new SelectedListColumnHandlerInnerJoinDependency(selectedColumnNameList, aliasList, joiningTableName, joiningColumnName, joinedColumnName, false);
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
