/*
 * Excludes a list of ids on one column by calling the shared id filter helper with include false.
 * The list is copied at construction and acceptNulls is fixed then; subclasses reuse these
 * protected fields.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public class SimpleExcludeIds<Type> : IExcludeIds
    {
        protected string idColumnName;
        protected List<Type> idList;
        protected bool acceptNulls;

        public SimpleExcludeIds(string idColumnName, List<Type> idList, bool acceptNulls)
        {
            this.idColumnName = idColumnName;
            this.idList = new List<Type>(idList);
            this.acceptNulls = acceptNulls;
        }

        #region IExcludeIds Members

        public virtual void ExcludeIds(Select select, DbCommand command = null)
        {
            QueryHelper.AddIdsFilterToSelect(idColumnName, idList, select, acceptNulls, false);
        }

        #endregion
    }
}
