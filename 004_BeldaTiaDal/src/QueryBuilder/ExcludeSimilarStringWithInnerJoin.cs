/*
 * Excludes rows whose joined name column holds any of the given words, either as the whole value
 * or as a space-separated word inside it.
 */
using System.Collections.Generic;

namespace BeldaTia.Dal.QueryBuilder
{
    public class ExcludeSimilarStringWithInnerJoin : ExcludeIdAddTableInnerJoin<string>
    {
        public ExcludeSimilarStringWithInnerJoin(string tableName, List<string> namesList, string nameColumnName, string idColumnForJoin, string idColumnForJoinedTable,
            bool acceptNulls)
            : base(tableName, namesList, nameColumnName, idColumnForJoin, idColumnForJoinedTable, acceptNulls)
        {
        }

        public override void ExcludeIds(Select select, System.Data.Common.DbCommand command = null)
        {
            base.JoinTable(select);

            // For "foo" the four conditions drop "foo", "foo bar", "a foo b" and "bar foo" but
            // keep "foobar"; an empty list adds only the join, and acceptNulls is not used.
            for (int index = 0; index < idList.Count; index++)
            {
                select.And(idColumnName).IsNotEqualTo(idList[index]);
                select.And(idColumnName).NotLike(string.Format("{0} %", idList[index]));
                select.And(idColumnName).NotLike(string.Format("% {0} %", idList[index]));
                select.And(idColumnName).NotLike(string.Format("% {0}", idList[index]));
            }
        }
    }

}
