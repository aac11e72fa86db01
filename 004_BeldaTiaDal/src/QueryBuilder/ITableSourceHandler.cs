/*
 * Contract that adds a source table and a time frame to a Select.
 */
using FirebirdSql.Data.FirebirdClient;

namespace BeldaTia.Dal.QueryBuilder
{
    public interface ITableSourceHandler
    {
        void AddSourceTable(Select select);

        void AddTimeFrame(Select select);
    }
}
