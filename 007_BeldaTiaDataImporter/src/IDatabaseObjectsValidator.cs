/*
 * Declares checks to run against a database connection and a transaction.
 */
using System.Data;


namespace BeldaTia.DataImporter
{
    public interface IDatabaseObjectsValidator
    {
        void ValidateConnection(IDbConnection connection);
        void ValidateTransaction(IDbTransaction transaction);
    }
}
