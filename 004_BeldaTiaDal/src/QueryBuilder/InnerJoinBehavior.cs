using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Handler for determining a simple inner join with a column with an ID
    /// between tables
    /// </summary>
    public class InnerJoinBehavior : IJoiningBehavior
    {
        protected string joiningTableColumnId;
        protected string originalTableColumnId;
        protected string joiningTableName;

        public InnerJoinBehavior(string joiningTableColumnId,
                                 string originalTableColumnId,
                                 string joiningTableName)
        {
            this.joiningTableColumnId = joiningTableColumnId;
            this.originalTableColumnId = originalTableColumnId;
            this.joiningTableName = joiningTableName;
        }

        /// <summary>
        /// Answers if inner join is allowed as a behavior
        /// </summary>
        /// <returns>TRUE when the inner join is allowed</returns>
        public bool IsJoinedAllowed()
        {
            // Always true; this behavior never vetoes its join.
            return true;
        }

        /// <summary>
        /// Adds a inner join for the specified select
        /// </summary>
        /// <param name="select">The select to use</param>
        public virtual void AddJoin(Select select)
        {
            select.InnerJoin(joiningTableName, originalTableColumnId, joiningTableColumnId);
        }
    }
}
