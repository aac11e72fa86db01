/*
 * Checks that the connection and transaction belong to System.Data.SqlClient and throws
 * ArgumentException otherwise. A null argument fails too, because the is test is false for null.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace BeldaTia.DataImporter.DataImporterJobs.CategoriesUpgrade
{
    public class SqlDatabaseObjectsValidator : IDatabaseObjectsValidator
    {
        public void ValidateConnection(IDbConnection connection)
        {
            if (!(connection is SqlConnection))
                throw new ArgumentException( "SqlDatabaseObjectsValidator.ValidateConnection: invalid connection(null)" );
        }

        public void ValidateTransaction(IDbTransaction transaction)
        {
            if (!(transaction is SqlTransaction))
                throw new ArgumentException( "SqlDatabaseObjectsValidator.ValidateTransaction: invalid transaction(null)" );
        }
    }
}
