/*
 * Inclusion handler that adds the id filter and then a left outer join, so rows lacking a match in
 * the joined table are kept by the join and left to the filter.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public class IncludeIdAddTableLeftOuterJoin<Type> : AbstractIncludeIdAddTable<Type>
    {
        public IncludeIdAddTableLeftOuterJoin(string tableName, List<Type> idList, string idColumnName, string idColumnForJoin, string idColumnForJoinedTable)
            : base(tableName, idList, idColumnName, idColumnForJoin, idColumnForJoinedTable)
        {
        }
        protected override void JoinTable(Select select)
        {
            select.LeftOuterJoin(tableName, idJoin, joiningIdColumn);
        }
    }
}
