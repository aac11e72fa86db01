using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using BeldaTia.Common;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// Utility class for carrying database transactions involving quarantine.db.
    /// This class uses SQLite, and the api used is System.Data.SQLite.dll
    /// </summary>
    internal static class QuarantineDbHelper
    {
        /// <summary>
        /// Cached for the process lifetime once the database file has been found; it stays null
        /// while the file is missing.
        /// </summary>
        private static string connectionString;

        /// <summary>
        /// Gets the connection string used for this database
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                // Because a missing file leaves the cache empty, every access checks the disk
                // again until the file appears, and each such check logs a warning.
                if (string.IsNullOrEmpty(connectionString))
                {
                    var path = Path.Combine(
                        new GeneralSettings().GetApplicationDataPath(), 
                        Constants.QuarantineDbFileName
                    );
                    if (File.Exists(path))
                    {
                        // Version=3 selects the SQLite 3 file format for System.Data.SQLite.
                        connectionString = string.Format("Data Source={0};Version=3;", path);
                    }
                    else
                    {
                        Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0,
                            string.Format("Quarantine database file {0} not found", path));
                    }
                }
                // May return null when the file does not exist; the helpers below then pass null
                // on to SQLiteDbHelper, and the failure shows up only when a connection is built
                // or opened.
                return connectionString;
            }
        }

        /// <summary>
        /// Executes an SQL statement and optional parameters on quarantine.db
        /// It uses ExecuteNonQuery method of SQLiteCommand
        /// </summary>
        /// <param name="commandText">SQL command containing insert, update or delete statements</param>
        /// <param name="parameters">array of System.Data.SQLite.SQLiteParameter objects</param>
        /// <returns>created, updated, or deleted row count</returns>
        public static int ExecuteNonQuery(string commandText, params SQLiteParameter[] parameters)
        {
            // Each call builds a new helper, which opens and closes its own connection, so
            // separate calls share no transaction.
            return new SQLiteDbHelper(ConnectionString).ExecuteNonQuery(commandText, parameters);
        }

        /// <summary>
        /// Executes an SQL statement and optional parameters on quarantine.db
        /// It uses ExecuteScalar method of SQLiteCommand
        /// </summary>
        /// <param name="commandText">SQL command containing select statement</param>
        /// <param name="parameters">array of System.Data.SQLite.SQLiteParameter objects</param>
        /// <returns>the matching cell value</returns>
        public static object ExecuteScalar(string commandText, params SQLiteParameter[] parameters)
        {
            return new SQLiteDbHelper(ConnectionString).ExecuteScalar(commandText, parameters);
        }

        /// <summary>
        /// Executes an SQL statement and optional parameters on quarantine.db
        /// It uses SQLiteDataAdapter.Fill method
        /// </summary>
        /// <param name="commandText">SQL command containing select statement</param>
        /// <param name="parameters">array of System.Data.SQLite.SQLiteParameter objects</param>
        /// <returns>DataSet containing the requested data</returns>
        public static DataSet GetDataSet(string commandText, params SQLiteParameter[] parameters)
        {
            return new SQLiteDbHelper(ConnectionString).GetDataSet(commandText, parameters);
        }

        /// <summary>
        /// Executes an SQL statement and optional parameters on quarantine.db
        /// It uses SQLiteCommand.ExecuteReader method to retrieve all rows returned
        /// </summary>
        /// <typeparam name="T">Use a type that closely reflects the expected returned row</typeparam>
        /// <param name="rowConverter">Function or lambda that converts a row in the IDataReader to an object of type T</param>
        /// <param name="commandText">SQL command containing select statement</param>
        /// <param name="parameters">array of System.Data.SQLite.SQLiteParameter objects</param>
        /// <returns>IList containing the returned rows</returns>
        public static IList<T> ReadData<T>(Func<IDataReader, T> rowConverter, string commandText, params SQLiteParameter[] parameters)
        {
            return new SQLiteDbHelper(ConnectionString).ReadData(rowConverter, commandText, parameters);
        }
    }
}
