/*
 * Internal builder contract: AddJoiningBehavior accepts joins, and GetColumn returns an
 * ISelectedColumnHandler.
 */
using BeldaTia.Common.Data;
using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;

namespace BeldaTia.Dal.QueryBuilder
{
    internal interface ISeletedColumnHandlerBuilder
    {
        ISelectedColumnHandler GetColumn();

        void AddJoiningBehavior(IJoiningBehavior join);
    }
}
