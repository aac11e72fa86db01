/*
 * Contract that adds ids to a Select; acceptNulls defaults to false and command to null.
 */
using BeldaTia.Common.Data;
using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;

namespace BeldaTia.Dal.QueryBuilder
{
    public interface IIncludeIds
    {
        void IncludeIds(Select select, bool acceptNulls = false, DbCommand command = null);
    }
}
