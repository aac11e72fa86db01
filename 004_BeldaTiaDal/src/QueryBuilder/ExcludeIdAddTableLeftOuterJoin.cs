/*
 * Variant of the exclusion-with-join handler that adds a left outer join, so rows without a match
 * in the joined table stay in the result unless the id filter removes them.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public class ExcludeIdAddTableLeftOuterJoin<Type> : AbstractExcludeIdAddTable<Type>
    {
        public ExcludeIdAddTableLeftOuterJoin(string tableName, List<Type> idList, string idColumnName, string idColumnForJoin, string idColumnForJoinedTable, bool acceptNulls)
            : base(tableName, idList, idColumnName, idColumnForJoin, idColumnForJoinedTable, acceptNulls)
        {
        }
        protected override void JoinTable(Select select)
        {
            select.LeftOuterJoin(tableName, idJoin, joiningIdColumn);
        }
    }
}
