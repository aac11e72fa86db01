using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Reuses the inner join's fields and argument order; only the Select call differs. In a left
    /// outer join, rows without a match are kept.
    /// </summary>
    public class LeftOuterJoinBehavior : InnerJoinBehavior
    {
        public LeftOuterJoinBehavior(string joiningTableColumnId,
                                     string originalTableColumnId,
                                     string joiningTableName) :
            base(joiningTableColumnId, originalTableColumnId, joiningTableName)
        {
        }

        /// <summary>
        /// Adds a left outer join for the specified select
        /// </summary>
        /// <param name="select">The select to use</param>
        public override void AddJoin(Select select)
        {
            select.LeftOuterJoin(joiningTableName, originalTableColumnId, joiningTableColumnId);
        }
    }
}
