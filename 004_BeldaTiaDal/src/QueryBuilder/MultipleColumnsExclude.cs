/*
 * Excludes the given ids across several columns at once by calling the shared multiple-column
 * helper with include set to false; the lists are kept as given, not copied, and the command is
 * ignored.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public class MultipleColumnsExclude<Type> : IExcludeIds
    {
        List<string> idColumnNameList;
        List<long> idList;
        bool acceptNulls;

        public MultipleColumnsExclude(List<string> idColumnNameList, List<long> idList, bool acceptNulls)
        {
            this.idColumnNameList = idColumnNameList;
            this.idList = idList;
            this.acceptNulls = acceptNulls;
        }
        #region IExcludeIds Members

        public void ExcludeIds(Select select, DbCommand command = null)
        {
            QueryHelper.AddIdsFilterForMultipleColumns(idColumnNameList, idList, select, acceptNulls, false);
        }

        #endregion
    }
}
