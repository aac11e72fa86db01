using System;
using System.Collections.Generic;

namespace BeldaTia.Dal.QueryBuilder
{
	/// <summary>
	/// Column handler builder for list with custom join.
	/// </summary>
	internal class ColumnHandlerBuilderForListWithCustomJoin : ISeletedColumnHandlerBuilder
	{
	
		/// <summary>
		/// The selected column.
		/// </summary>
		private SelectedListColumnHandlerWithCustomJoin selectedColumn;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BeldaTia.Dal.QueryBuilder.ColumnHandlerBuilderForListWithCustomJoin"/> class.
		/// </summary>
		/// <param name='columnNameList'>
		/// Column name list.
		/// </param>
		/// <param name='joiningBehavior'>
		/// Joining behavior.
		/// </param>
		/// <param name='mainColumn'>
		/// Main column.
		/// </param>
		public ColumnHandlerBuilderForListWithCustomJoin (
			List<string> columnNameList, 
			IJoiningBehavior joiningBehavior,
			string mainColumn)
		{
			// The join is supplied by the caller; mainColumn is passed to the handler along with
			// the column list.
			this.selectedColumn = new SelectedListColumnHandlerWithCustomJoin(columnNameList, joiningBehavior, mainColumn);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BeldaTia.Dal.QueryBuilder.ColumnHandlerBuilderForListWithCustomJoin"/> class.
		/// </summary>
		/// <param name='columnNameList'>
		/// Column name list.
		/// </param>
		/// <param name='aliasList'>
		/// Alias list.
		/// </param>
		/// <param name='joiningBehavior'>
		/// Joining behavior.
		/// </param>
		/// <param name='mainColumn'>
		/// Main column.
		/// </param>
		public ColumnHandlerBuilderForListWithCustomJoin (
			List<string> columnNameList, 
			List<string> aliasList, 
			IJoiningBehavior joiningBehavior,
			string mainColumn)
		{
			this.selectedColumn = new SelectedListColumnHandlerWithCustomJoin(columnNameList, aliasList, joiningBehavior, mainColumn);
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
			// The custom join is fixed at construction; adding another one here throws.
			throw new NotImplementedException();
		}
	}
}
