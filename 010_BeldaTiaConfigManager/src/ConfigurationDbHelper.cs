/*
 * Resolves the SQLite connection string for the configuration database file in the application
 * data folder and caches it in a static field. Each query method builds a new SQLiteDbHelper from
 * that string and forwards its command text and parameters to it, so no helper state is shared
 * between calls.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Collections.Generic;
using System.IO;

namespace BeldaTia.ConfigManager
{
    static class ConfigurationDbHelper
    {
        /// <summary>
        /// Set only once the database file is found; until then it stays null and the next getter
        /// call checks the file again.
        /// </summary>
        static string connectionString;

        public static string ConnectionString
        {
            get
            {
                // Because this test runs on every access, a database file that appears later is
                // picked up on the next call.
                if(string.IsNullOrEmpty(connectionString))
                {
                    var generalSettings = new GeneralSettings();
                    var appDataPath = generalSettings.GetApplicationDataPath();
                    var configDbPath = Path.Combine(appDataPath, "configuration.db");
                    if (File.Exists(configDbPath))
                        connectionString = string.Format("Data Source={0};Version=3;", configDbPath);
                    else
                    {
                        // In this branch nothing is assigned, so the getter logs a warning and
                        // returns null.
                        Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Configuration database file " + configDbPath + " not found");
                    }
                }
                return connectionString;
            }
        }

        public static int ExecuteNonQuery(string commandText, params SQLiteParameter[] parameters)
        {
            // ConnectionString is read here, so the first query triggers the file lookup.
            var helper = new SQLiteDbHelper(ConnectionString);
            return helper.ExecuteNonQuery(commandText, parameters);
        }

        public static object ExecuteScalar(string commandText, params SQLiteParameter[] parameters)
        {
            var helper = new SQLiteDbHelper(ConnectionString);
            return helper.ExecuteScalar(commandText, parameters);
        }

        public static DataSet GetDataSet(string commandText, params SQLiteParameter[] parameters)
        {
            var helper = new SQLiteDbHelper(ConnectionString);
            return helper.GetDataSet(commandText, parameters);
        }

        public static IList<T> ReadData<T>(Func<IDataReader, T> rowConverter, string commandText, params SQLiteParameter[] parameters)
        {
            var helper = new SQLiteDbHelper(ConnectionString);
            return helper.ReadData<T>(rowConverter, commandText, parameters);
        }

    }
}
