/*
 * Two inclusion handlers: one filters several id columns at once through a shared helper, the
 * other keeps rows whose joined name column contains any given word. The word handler joins the
 * table itself and builds one grouped OR expression instead of the base id filter.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;	
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class MultipleIncludeIds<Type> : IIncludeIds
    {
        protected List<string> idColumnNamesList;
        protected List<long> idList;


        public MultipleIncludeIds(List<string> idColumnNamesList, List<long> idList)
        {
            this.idColumnNamesList = idColumnNamesList;
            this.idList = idList;
        }

        #region IIncludeIds Members
        /// <summary>
        /// Passes true for include to the helper that the multiple-column exclude handler calls
        /// with false.
        /// </summary>
        public void IncludeIds(Select select, bool acceptNulls = false, DbCommand command = null)
        {
            QueryHelper.AddIdsFilterForMultipleColumns(idColumnNamesList, idList, select, acceptNulls, true);
        }
        #endregion
    }


    class IncludeSimilarStringAddTableInnerJoin : IncludeIdAddTableInnerJoin<string>
    {
        public IncludeSimilarStringAddTableInnerJoin(string tableName, List<string> namesList, string nameColumnName, string idColumnForJoin, string idColumnForJoinedTable)
            : base(tableName, namesList, nameColumnName, idColumnForJoin, idColumnForJoinedTable)
        {
        }

        public override void IncludeIds(Select select, bool acceptNulls = false, DbCommand command = null)
        {
            base.JoinTable(select);

            // For "foo" each word adds four tests: equal to "foo", starting with "foo ",
            // containing " foo ", ending with " foo", so "foo bar" matches but "foobar" does not.
            // An empty list adds only the join, and the group is closed once after all words.
            if (idList.Count > 0)
            {
                select.AndExpression(idColumnName).IsEqualTo(idList[0]);
                select.Or(idColumnName).StartsWith(string.Format("{0} ", idList[0]));
                select.Or(idColumnName).ContainsString(string.Format(" {0} ", idList[0]));
                select.Or(idColumnName).EndsWith(string.Format(" {0}", idList[0]));
                for (int index = 1; index < idList.Count; index++)
                {
                    select.Or(idColumnName).IsEqualTo(idList[index]);
                    select.Or(idColumnName).StartsWith(string.Format("{0} ", idList[index]));
                    select.Or(idColumnName).ContainsString(string.Format(" {0} ", idList[index]));
                    select.Or(idColumnName).EndsWith(string.Format(" {0}", idList[index]));
                }
                select.CloseExpression();
            }
        }
    }
}
