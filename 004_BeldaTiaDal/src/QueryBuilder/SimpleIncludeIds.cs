/*
 * Restricts one column to a list of ids through the shared filter helper with include true. The
 * list is copied at construction; acceptNulls comes from the caller on every call, defaulting to
 * false.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public class SimpleIncludeIds<Type> : IIncludeIds
    {
        protected string idColumnName;
        protected List<Type> idList;

        public SimpleIncludeIds(string idColumnName, List<Type> idList)
        {
            this.idColumnName = idColumnName;
            this.idList = new List<Type>(idList);
        }

        #region IIncludeIds Members

        public virtual void IncludeIds(Select select, bool acceptNulls = false, DbCommand command = null)
        {
            QueryHelper.AddIdsFilterToSelect(idColumnName, idList, select, acceptNulls, true);
        }

        #endregion
    }
}
