/*
 * Database access contract: runs commands prepared by caller-supplied delegates as reader, scalar,
 * non-query or bulk calls, creates and checks the schema, tests whether a table exists and reports
 * the working database type.
 */
using System.Data.Common;

using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public interface IDataAccessor
    {
        void GetData(PrepareCommandHandler prepareDelegate, ReadDataHandler readHandler, object resultContainer, params object[] objects);

        object GetScalarData(PrepareCommandHandler prepareDelegate, params object[] objects);

        bool ExecuteNonQuery(PrepareCommandHandler prepareProcedureDelegate, params object[] objects);

        bool ExecuteBulkNonQuery(PrepareBulkCommandHandler prepareBulkProcedureDelegate, params object[] objects);

        void CreateDatabaseSchema(DatabaseSettings configuration);

        SchemaCheckResult CheckDatabaseVersion(DatabaseSettings configuration);

        bool TableExists(string tableName);

        WorkingDBType GetDBType();
    }
}
