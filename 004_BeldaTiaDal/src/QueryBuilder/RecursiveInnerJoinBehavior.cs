using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Adds its own inner join, then delegates to the nested behavior, so joins are added in chain
    /// order. The nested behavior must not be null.
    /// </summary>
    public class RecursiveInnerJoinBehavior : IJoiningBehavior
    {
        protected string joinedIdColumn;
        protected string joiningTableColumnId;
        protected string joiningTableName;
        protected IJoiningBehavior joiningBehavior;

        public RecursiveInnerJoinBehavior(string joiningTableName, string joiningTableColumnId, string joinedIdColumn, IJoiningBehavior joiningBehavior)
        {
            this.joiningTableName = joiningTableName;
            this.joiningTableColumnId = joiningTableColumnId;
            this.joinedIdColumn = joinedIdColumn;
            this.joiningBehavior = joiningBehavior;
        }

        /// <summary>
        /// Answers if inner join is allowed as a behavior
        /// </summary>
        /// <returns>TRUE when the inner join is allowed</returns>
        public bool IsJoinedAllowed()
        {
            return true;
        }

        /// <summary>
        /// Adds a inner join for the specified select
        /// </summary>
        /// <param name="select">The select to use</param>
        public void AddJoin(Select select)
        {
            // Unlike InnerJoinBehavior, the joining table's column is passed before the other
            // column.
            select.InnerJoin(joiningTableName, joiningTableColumnId, joinedIdColumn);
            joiningBehavior.AddJoin(select);
        }
    }
}
