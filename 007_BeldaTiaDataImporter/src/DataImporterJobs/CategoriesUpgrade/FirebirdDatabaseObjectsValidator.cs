/*
 * Checks that the connection and transaction belong to the Firebird ADO.NET provider and throws
 * ArgumentException otherwise. A null argument fails too, since the is test is false for null.
 */
using System;
using System.Data;
using FirebirdSql.Data.FirebirdClient;

namespace BeldaTia.DataImporter.DataImporterJobs.CategoriesUpgrade
{
    public class FirebirdDatabaseObjectsValidator : IDatabaseObjectsValidator
    {
        public void ValidateConnection(IDbConnection connection)
        {
            if (!(connection is FbConnection))
                throw new ArgumentException( "FirebirdDatabaseObjectsValidator.ValidateConnection: invalid connection(null)" );
        }

        public void ValidateTransaction(IDbTransaction transaction)
        {
            if (!(transaction is FbTransaction))
                throw new ArgumentException( "FirebirdDatabaseObjectsValidator.ValidateTransaction: invalid transaction(null)" );
        }
    }
}
