using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Inner join many rows to one row behavior. Intended to map Many IDs to one row
    /// </summary>
    public class InnerJoinManyToOneBehavior : IJoiningBehavior
    {
        protected List<string> joinedIdsColumnList;
        protected string joiningTableColumnId;
        protected string joiningTableName;

        public InnerJoinManyToOneBehavior(string joiningTableName,
                                          string joiningTableColumnId,
                                          List<string> joinedIdsColumnList)
        {
            // The list is copied, so later changes to the caller's list do not alter the join. A
            // null list throws ArgumentNullException here.
            this.joinedIdsColumnList = new List<string>(joinedIdsColumnList);
            this.joiningTableColumnId = joiningTableColumnId;
            this.joiningTableName = joiningTableName;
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
            // The whole id column list goes in one InnerJoinOneToMany call, together with
            // joiningTableColumnId.
            select.InnerJoinOneToMany(joiningTableName, joiningTableColumnId, joinedIdsColumnList);
        }
    }
}
