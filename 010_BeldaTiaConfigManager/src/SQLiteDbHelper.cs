using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SQLite;
using BeldaTia.Common;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// Utility class for carrying database transactions.
    /// This class uses SQLite, and the api used is System.Data.SQLite.dll
    /// </summary>
    internal class SQLiteDbHelper
    {
        /// <summary>
        /// Constructor. Connection string is mandatory.
        /// </summary>
        /// <param name="connectionString"></param>
        public SQLiteDbHelper(string connectionString)
        { 
            // Not checked here; a null or invalid value fails only when a command opens the
            // connection.
            ConnectionString = connectionString;
        }

        private string ConnectionString { get; set; }

        /// <summary>
        /// Executes an SQL statement and optional parameters on this database
        /// It uses ExecuteNonQuery method of SQLiteCommand
        /// </summary>
        /// <param name="commandText">SQL command containing insert, update or delete statements</param>
        /// <param name="parameters">array of System.Data.SQLite.SQLiteParameter objects</param>
        /// <returns>created, updated, or deleted row count</returns>
        public int ExecuteNonQuery(string commandText, params SQLiteParameter[] parameters)
        {
            // Every public method rejects a null or empty command before touching the database. A
            // null parameters array is not checked, and the foreach loop below would throw on it.
            if (string.IsNullOrEmpty(commandText))
            {
                throw new ArgumentException("commandText parameter value cannot be null or empty");
            }
            // Stays -1 only if execution throws, in which case the exception propagates instead of
            // being returned.
            int result = -1;

            using (var connection = new SQLiteConnection(ConnectionString))
            {
                using (var command = new SQLiteCommand(commandText, connection))
                {
                    // add parameters to command
                    foreach (var param in parameters)
                    {
                        command.Parameters.Add(param);
                    }
                    // Logs before the connection opens, so the entry is written even when opening
                    // or execution later fails.
                    LogCommandInfo("Executing SQLiteDbHelper.ExecuteNonQuery with", command);

                    connection.Open();
                    // Returns the number of rows changed. Statements that change no rows return 0.
                    result = command.ExecuteNonQuery();
                }
            }
            return result;
        }

        /// <summary>
        /// Executes an SQL statement and optional parameters on this database
        /// It uses ExecuteScalar method of SQLiteCommand
        /// </summary>
        /// <param name="commandText">SQL command containing select statement</param>
        /// <param name="parameters">array of System.Data.SQLite.SQLiteParameter objects</param>
        /// <returns>the matching cell value</returns>
        public object ExecuteScalar(string commandText, params SQLiteParameter[] parameters)
        {
            if (string.IsNullOrEmpty(commandText))
            {
                throw new ArgumentException("commandText parameter value cannot be null or empty");
            }
            object result = null;

            using (var connection = new SQLiteConnection(ConnectionString))
            {
                using (var command = new SQLiteCommand(commandText, connection))
                {
                    // add parameters to command
                    foreach (var param in parameters)
                    {
                        command.Parameters.Add(param);
                    }
                    LogCommandInfo("Executing SQLiteDbHelper.ExecuteScalar with", command);

                    connection.Open();
                    // Null when the query returns no rows; a SQL NULL in the first cell comes back
                    // as DBNull.Value.
                    result = command.ExecuteScalar();
                }
            }
            return result;
        }

        /// <summary>
        /// Executes an SQL statement and optional parameters on this database
        /// It uses SQLiteDataAdapter.Fill method
        /// </summary>
        /// <param name="commandText">SQL command containing select statement</param>
        /// <param name="parameters">array of System.Data.SQLite.SQLiteParameter objects</param>
        /// <returns>DataSet containing the requested data</returns>
        public DataSet GetDataSet(string commandText, params SQLiteParameter[] parameters)
        {
            if (string.IsNullOrEmpty(commandText))
            {
                throw new ArgumentException("commandText parameter value cannot be null or empty");
            }
            DataSet result = null;

            using (var connection = new SQLiteConnection(ConnectionString))
            {
                using (var command = new SQLiteCommand(commandText, connection))
                {
                    // add parameters to command
                    foreach (var param in parameters)
                    {
                        command.Parameters.Add(param);
                    }
                    LogCommandInfo("Executing SQLiteDbHelper.GetDataSet with", command);

                    // The connection is not opened here because DataAdapter.Fill opens a closed
                    // connection itself and closes it again afterward.
                    using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                    {
                        result = new DataSet();
                        adapter.Fill(result);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Executes an SQL statement and optional parameters on this database
        /// It uses SQLiteCommand.ExecuteReader method to retrieve all rows returned
        /// </summary>
        /// <typeparam name="T">Use a type that closely reflects the expected returned row</typeparam>
        /// <param name="rowConverter">Function or lambda that converts a row in the IDataReader to an object of type T</param>
        /// <param name="commandText">SQL command containing select statement</param>
        /// <param name="parameters">array of System.Data.SQLite.SQLiteParameter objects</param>
        /// <returns>IList containing the returned rows</returns>
        public IList<T> ReadData<T>(Func<IDataReader, T> rowConverter, string commandText, params SQLiteParameter[] parameters)
        {
            if (string.IsNullOrEmpty(commandText))
            {
                throw new ArgumentException("commandText parameter value cannot be null or empty");
            }
            IList<T> result = new List<T>();

            using (var connection = new SQLiteConnection(ConnectionString))
            {
                using (var command = new SQLiteCommand(commandText, connection))
                {
                    // add parameters to command
                    foreach (var param in parameters)
                    {
                        command.Parameters.Add(param);
                    }
                    LogCommandInfo("Executing SQLiteDbHelper.ReadData with", command);
                    
                    connection.Open();
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // delegate row conversion to rowConverter
                            result.Add(rowConverter(reader));                            
                        }
                    }
                }
            }
            // An empty list, never null, when the query returns no rows.
            return result;
        }

        /// <summary>
        /// Logs the SQLiteCommand for testing/troubleshooting purposes
        /// </summary>
        /// <param name="message">Purpose of command execution</param>
        /// <param name="command">SQLiteCommand to log</param>
        public static void LogCommandInfo(string message, SQLiteCommand command)
        {
            // "none" separates a command with no parameters from one whose values are all empty.
            string parameters = "none";
            if (command.Parameters != null && command.Parameters.Count > 0)
            {
                parameters = string.Empty;
                foreach (System.Data.Common.DbParameter param in command.Parameters)
                {
                    // Example output: "@id=5;@name=null;".
                    parameters += string.Format("{0}={1};", param.ParameterName, 
                        param.Value == null ? "null" : param.Value.ToString());
                }
            }
            Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0,
                "{0} CommandText: \"{1}\", Parameters: {2}", message, command.CommandText, parameters);
        }
    }
}
