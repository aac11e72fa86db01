using System;

namespace BeldaTia.Dal.QueryBuilder
{
	/// <summary>
	/// Column handler builder for entity id.
	/// </summary>
	internal class ColumnHandlerBuilderForEntityId : ISeletedColumnHandlerBuilder
	{
		
		/// <summary>
		/// The name of the entity ID column.
		/// </summary>
		private string entityIdColumnName;
		
		/// <summary>
		/// The alias.
		/// </summary>
		private string alias; 
		
		/// <summary>
		/// The should group by.
		/// </summary>
		private bool shouldGroupBy;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BeldaTia.Dal.QueryBuilder.ColumnHandlerBuilderForEntityId"/> class.
		/// </summary>
		/// <param name='entityIdColumnName'>
		/// Entity identifier column name.
		/// </param>
		/// <param name='shouldGroupBy'>
		/// Should group by.
		/// </param>
		public ColumnHandlerBuilderForEntityId (string entityIdColumnName, bool shouldGroupBy = false)
		{
			this.entityIdColumnName = entityIdColumnName;
			// The empty string marks "no alias"; GetColumn then uses the constructor without an
			// alias.
			this.alias = string.Empty;
			this.shouldGroupBy = shouldGroupBy;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BeldaTia.Dal.QueryBuilder.ColumnHandlerBuilderForEntityId"/> class.
		/// </summary>
		/// <param name='entityIdColumnName'>
		/// Entity identifier column name.
		/// </param>
		/// <param name='alias'>
		/// Alias.
		/// </param>
		/// <param name='shouldGroupBy'>
		/// Should group by.
		/// </param>
		public ColumnHandlerBuilderForEntityId (string entityIdColumnName, string alias, bool shouldGroupBy = false)
		{
			this.entityIdColumnName = entityIdColumnName;
			this.alias = alias;
			this.shouldGroupBy = shouldGroupBy;	
		}
		
		/// <summary>
		/// Gets the column.
		/// </summary>
		/// <returns>
		/// The column.
		/// </returns>
		public ISelectedColumnHandler GetColumn ()
		{
			// An explicit empty alias given to the second constructor also takes this branch.
			if (this.alias == string.Empty) {
				return new SelectedColumnHandler(this.entityIdColumnName, this.shouldGroupBy);
			} else {
				return new SelectedColumnHandler(this.entityIdColumnName, this.alias, this.shouldGroupBy);
			}
		}

		/// <summary>
		/// Adds the joining behavior.
		/// </summary>
		/// <param name='join'>
		/// Join.
		/// </param>
		public void AddJoiningBehavior (IJoiningBehavior join)
		{
			// Joins for these columns are built by the column handler itself; adding one from
			// outside throws.
			throw new NotImplementedException();
		}
	}
}
