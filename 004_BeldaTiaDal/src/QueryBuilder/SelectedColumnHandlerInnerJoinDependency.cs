/*
 * Column handler that selects one column and also adds an inner join, so the selected column can
 * come from a table other than the query's main one. The four constructors vary only by their
 * alias and sort arguments, which all go to the base SelectedColumnHandler, and each stores the
 * three join fields the same way.
 */
namespace BeldaTia.Dal.QueryBuilder {
	internal class SelectedColumnHandlerInnerJoinDependency : SelectedColumnHandler {
		string joiningTableColumnId;
		string joiningTableName;
		string joinedTableJoiningId;

        public SelectedColumnHandlerInnerJoinDependency(string name, string joiningTableColumnId, string joiningTableName, string joinedTableJoiningId, bool shouldGroupBy = false)
            : base(name, shouldGroupBy) {
			this.joiningTableColumnId = joiningTableColumnId;
			this.joiningTableName = joiningTableName;
			this.joinedTableJoiningId = joinedTableJoiningId;
		}

        public SelectedColumnHandlerInnerJoinDependency(string name, string alias, string joiningTableColumnId, string joiningTableName, string joinedTableJoiningId, bool shouldGroupBy = false)
            : base(name, alias, shouldGroupBy) {
			this.joiningTableColumnId = joiningTableColumnId;
			this.joiningTableName = joiningTableName;
			this.joinedTableJoiningId = joinedTableJoiningId;
		}

        public SelectedColumnHandlerInnerJoinDependency(string name, string joiningTableColumnId, string joiningTableName, string joinedTableJoiningId, bool isSortAsc, 
                                                        int sortPriority, bool shouldGroupBy = false)
            : base(name, isSortAsc, sortPriority, shouldGroupBy) {
			this.joiningTableColumnId = joiningTableColumnId;
			this.joiningTableName = joiningTableName;
			this.joinedTableJoiningId = joinedTableJoiningId;
		}

        /// <summary>
        /// Unlike the other three constructors, this one has no default for shouldGroupBy, so
        /// callers must pass it.
        /// </summary>
        public SelectedColumnHandlerInnerJoinDependency(string name, string alias, string joiningTableColumnId, string joiningTableName, string joinedTableJoiningId, 
				bool isSortAsc, int sortPriority, bool shouldGroupBy) : base(name, alias, isSortAsc, sortPriority, shouldGroupBy) {
			this.joiningTableColumnId = joiningTableColumnId;
			this.joiningTableName = joiningTableName;
			this.joinedTableJoiningId = joinedTableJoiningId;
		}

        public override void ComputeSelectForColumn(Select select) {
            // The base adds the column first. The join is then added with the joining table name
            // first, the joined table's id second and the joining column third.
            base.ComputeSelectForColumn(select);
            select.InnerJoin(joiningTableName, joinedTableJoiningId, joiningTableColumnId);
        }
    }
}
