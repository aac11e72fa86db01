namespace BeldaTia.Dal.SqlServer
{
    #region Using
    using System;
    using System.ComponentModel.Composition;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Data;
    using BeldaTia.Common;
    using BeldaTia.Common.Data;
    using BeldaTia.Common.Interfaces;
    using BeldaTia.Dal.QueryBuilder;
    #endregion

    /// <summary>
    ///   Enables SQL server query manipulation.
    /// </summary>
    public class SqlDataAccessor : IDataAccessor
    {
        #region Nested types

        /// <summary>
        ///   Describes a connection string type to return from <c>GetConnectionString(DatabaseSetting, ConnectionType)</c> method.
        /// </summary>
        public enum ConnectionType
        {
            /// <summary>
            ///   Query database type.
            /// </summary>
            Query,

            /// <summary>
            ///   CreateSchema database type.
            /// </summary>
            CreateSchema,

            /// <summary>
            ///   CheckDatabaseVersion database type.
            /// </summary>
            CheckDatabaseVersion,

            /// <summary>
            /// Connects to master so the database's existence can be checked before it exists; used
            /// by CheckDatabase.
            /// </summary>
            DbCheck
        }

        #endregion

        #region ConfigurationSettings

        /// <summary>
        /// Filled in by the MEF composition in the constructor; every method that builds a
        /// connection string without a passed configuration depends on it being set.
        /// </summary>
        [Import]
        private IGeneralSettings ConfigurationSettings { get; set; }

        #endregion

        #region Fields for DB type determination

        /// <summary>
        ///   SQL server 2008 major version.
        /// </summary>
        private const int sqlServer2008MajorVersion = 10;

        /// <summary>
        ///   SQL server 2005 major version.
        /// </summary>
        private const int sqlServer2005MajorVersion = 9;

        #endregion

        #region Fields for Bulk processing

        /// <summary>
        /// Bulk data sender
        /// </summary>
        private ActivityBulkDataProcessor bulkDataProcessor = ActivityBulkDataProcessor.Instance;

        #endregion

        #region Constructor

        /// <summary>
        ///   Initializes a new instance of the <see cref="SqlDataAccessor" /> type.
        /// </summary>
        public SqlDataAccessor()
        {
            // Must run before any call to GetConnectionString(ConnectionType), which reads
            // ConfigurationSettings.
            CatalogManager.Instance.ComposeParts(this);
        }

        #endregion

        #region Public methods

        /// <summary>
        ///   Returns connection string to database for a specific purpose.
        /// </summary>
        /// <param name="type"> The type specifies what would the connection be used for. </param>
        /// <returns> Connection string to database for a specific purpose. </returns>
        public string GetConnectionString(ConnectionType type)
        {
            // get database configuration
            var configuration = ConfigurationSettings.GetDatabaseSettings();
            // The settings are read again on every call, so changes to them take effect on the
            // next command without recreating this accessor.
            return GetConnectionString(configuration, type);
        }

        /// <summary>
        ///   Returns connection string to SQL database depending on the database type.
        /// </summary>
        /// <param name="configuration"> Database configuration. </param>
        /// <param name="type"> Database type. </param>
        /// <returns> Connection string to a database depending on the database type. </returns>
        public string GetConnectionString(DatabaseSettings configuration, ConnectionType type)
        {
            // Builds a string such as "data Source=srv;Initial
            // Catalog=\"Db\";Trusted_Connection=Yes". Server and catalog values are inserted as
            // they are, without escaping.
            var connectionStringBuilder = new StringBuilder();
            connectionStringBuilder.AppendFormat("data Source={0};", configuration.SQLServerAddress);

            // if type is diffrerent from query connect to master - check and create section
            if (type == ConnectionType.DbCheck)
            {
                // DbCheck targets master because the configured database may not exist yet.
                connectionStringBuilder.Append("Initial Catalog=master;");
            }
            else if (type != ConnectionType.CreateSchema)
            {
                // CreateSchema gets no catalog at all, so the server default database is used and
                // the script itself creates and switches to the target database. Query and
                // CheckDatabaseVersion name it directly.
                connectionStringBuilder.AppendFormat("Initial Catalog=\"{0}\";", configuration.DatabaseName);
            }

            // if windows authetification, append and return
            if (configuration.AuthentificationType == AuthentificationType.Windows)
            {
                // With Windows authentication the string ends here with no trailing semicolon, and
                // the user name and password are left out.
                connectionStringBuilder.Append("Trusted_Connection=Yes");
                return connectionStringBuilder.ToString();
            }

            // trusted_connection must be false
            connectionStringBuilder.Append("Trusted_Connection=False;");

            DbConnectionStringBuilder.AppendKeyValuePair(connectionStringBuilder, "User ID", configuration.UserName);

            if (type == ConnectionType.Query)
            {
                // Query connections take the password from a separate settings call instead of the
                // passed configuration. The other types use configuration.Password, so a caller
                // can test credentials that have not been saved yet.
                DbConnectionStringBuilder.AppendKeyValuePair(connectionStringBuilder, "Password", ConfigurationSettings.GetDatabasePassword());
            }
            else
            {
                DbConnectionStringBuilder.AppendKeyValuePair(connectionStringBuilder, "Password", configuration.Password);
            }

            return connectionStringBuilder.ToString();
        }

        /// <summary>
        ///   Gets a data from SQL database for a query and data setter.
        /// </summary>
        /// <param name="prepareDelegate"> Delegate method to prepare query. </param>
        /// <param name="readHandler"> Read handler delegate to read results. </param>
        /// <param name="resultContainer"> Container to store query results in. </param>
        /// <param name="objects"> Additional parameters for query. </param>
        public void GetData(PrepareCommandHandler prepareDelegate, ReadDataHandler readHandler, object resultContainer, params object[] objects)
        {
            // get query connection string
            string connectionString = GetConnectionString(ConnectionType.Query);
            // Returns without touching resultContainer, so an empty container can mean either no
            // rows or no connection. A null prepareDelegate or readHandler gives the same silent
            // result.
            if (string.IsNullOrEmpty(connectionString))
            {
                return;
            }

            if (prepareDelegate == null || readHandler == null)
            {
                return;
            }

            var parameters = new DALParameters(objects);
            try
            {
                using (
                        var connection =
                            new SqlConnection(connectionString))
                {
                    // open connection
                    connection.Open();

                    // create a database command by specified delegates
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // Set before prepareDelegate runs, so the delegate may override the
                        // timeout.
                        command.CommandTimeout = DataUtils.GetCommandTimeoutSec();

                        prepareDelegate(command, parameters);

                        // output diagnostics
                        Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Executing SQL command. {0}", DataUtils.PrintCommand(command));

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            // The reader is only valid inside this call; readHandler must copy
                            // what it needs into resultContainer before returning.
                            readHandler(reader, resultContainer, parameters);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Logs and rethrows with the stack trace kept; the actual exception is left to the
                // caller's handling.
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Exception occured while executing a SQL command.");
                throw;
            }
        }

        /// <summary>
        /// Checks whether a data table exists in the underlying database.
        /// </summary>
        /// <param name="tableName"> Table name to check. </param>
        /// <returns> True if table exists in the database, false otherwise. </returns>
        public bool TableExists(string tableName)
        {
            // get query connection string
            string connectionString = GetConnectionString(ConnectionType.Query);
            if (string.IsNullOrEmpty(connectionString))
            {
                return false;
            }

            try
            {
                using (
                    var connection =
                        new SqlConnection(connectionString))
                {
                    // open connection
                    connection.Open();

                    // create a database command by specified delegates
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandTimeout = DataUtils.GetCommandTimeoutSec();
                        // OBJECT_ID with type 'U' returns NULL unless a user table of that name
                        // exists, so any non-null result means it exists.
                        command.CommandText = "SELECT OBJECT_ID(@tableName, 'U') ";
                        // A null name is sent as an empty string because AddWithValue with null
                        // would leave the parameter unset and the command would fail.
                        command.Parameters.AddWithValue("@tableName", (object)tableName ?? string.Empty);
                        
                        object countResult = command.ExecuteScalar();
                        if (countResult != null && !(countResult is DBNull))
                        {
                            return true;
                        }

                        return false;
                    }
                }
            }
            catch (System.Exception)
            {
                // Every failure, including connection errors, is reported as "table does not
                // exist".
                return false;
            }
        }

        /// <summary>
        ///   Gets a scalar data from SQL database for a query.
        /// </summary>
        /// <param name="prepareDelegate"> Delegate method to prepare query. </param>
        /// <param name="objects"> Additional parameters for query. </param>
        /// <returns> Scalar result of the query. </returns>
        public object GetScalarData(PrepareCommandHandler prepareDelegate, params object[] objects)
        {
            // get query connection string
            string connectionString = GetConnectionString(ConnectionType.Query);
            if (string.IsNullOrEmpty(connectionString))
            {
                // A null return is ambiguous: it can mean no connection, no delegate, or a query
                // that returned no rows.
                return null;
            }

            if (prepareDelegate == null)
            {
                return null;
            }

            var parameters = new DALParameters(objects);
            try
            {
                using (
                        var connection =
                            new SqlConnection(connectionString))
                {
                    // open connection
                    connection.Open();

                    // create a database command by specified delegates
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandTimeout = DataUtils.GetCommandTimeoutSec();

                        prepareDelegate(command, parameters);

                        // output diagnostics
                        Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Executing SQL command. {0}", DataUtils.PrintCommand(command));

                        // Returning from inside the using blocks still disposes the command and
                        // the connection.
                        return command.ExecuteScalar();
                    }
                }
            }
            catch (System.Exception)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Exception occured while executing a scalar SQL command.");
                throw;
            }
        }

        /// <summary>
        ///   Executes a SQL query on a SQL Server.
        /// </summary>
        /// <param name="prepareProcedureDelegate"> Delegate method to prepare query. </param>
        /// <param name="objects"> Additional parameters for query. </param>
        /// <returns> True if query was executed successfully. False otherwise. </returns>
        public bool ExecuteNonQuery(PrepareCommandHandler prepareProcedureDelegate, params object[] objects)
        {
            // get query connection string
            string connectionString = GetConnectionString(ConnectionType.Query);

            // Returns false instead of throwing when no connection string or no delegate is
            // available.
            if (string.IsNullOrEmpty(connectionString))
            {
                return false;
            }

            if (prepareProcedureDelegate == null)
            {
                return false;
            }

            var parameters = new DALParameters(objects);
            try
            {
                using (
                        var connection =
                            new SqlConnection(connectionString))
                {
                    // open connection
                    connection.Open();

                    // create a database command by specified delegate
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandTimeout = DataUtils.GetCommandTimeoutSec();

                        prepareProcedureDelegate(command, parameters);

                        // output diagnostics
                        Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Executing SQL command. {0}", DataUtils.PrintCommand(command));

                        command.ExecuteNonQuery();
                        return true;
                    }
                }
            }
            catch (InvalidCastException ex)
            {
                // Only InvalidCastException is logged here; all other exceptions pass through
                // without logging.
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Casting exception when executing sql. {0}", ex);

                throw;
            }
        }

        /// <summary>
        ///   Executes SQL query bulk insert
        /// </summary>
        /// <param name="prepareBulkProcedureDelegate"> Delegate method to prepare query. </param>
        /// <param name="objects"> Additional parameters for query. </param>
        /// <returns> True if query was executed successfully. False otherwise. </returns>
        public bool ExecuteBulkNonQuery(PrepareBulkCommandHandler prepareBulkProcedureDelegate, params object[] objects)
        {
            // get query connection string
            string connectionString = GetConnectionString(ConnectionType.Query);

            if (string.IsNullOrEmpty(connectionString))
            {
                return false;
            }

            try
            {
                using (
                        var connection =
                            new SqlConnection(connectionString))
                {
                    // open connection
                    connection.Open();

                    // create a database command by specified delegate
                    using (var transaction = connection.BeginTransaction())
                    {
                        int timeOut = DataUtils.GetCommandTimeoutSec();
                        try
                        {
                            // When objects is empty, or objects[0] is not a RequestMessage[],
                            // nothing is written. In the second case the empty transaction is
                            // still committed.
                            if (objects.Count() > 0)
                            {
                                // Only the first argument is used; any further objects are
                                // ignored.
                                var requestMessageArr = objects[0] as RequestMessage[];

                                if (requestMessageArr != null)
                                {
                                    var reader = new RequestMessageReader(requestMessageArr);

                                    using (var bulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.Default, transaction))
                                    {
                                        bulkCopy.BulkCopyTimeout = timeOut;
                                        // One batch of exactly the array's length means the server
                                        // receives every row in a single batch. An empty array
                                        // gives a BatchSize of 0, which SqlBulkCopy treats as a
                                        // single batch.
                                        bulkCopy.BatchSize = requestMessageArr.Length;
                                        bulkCopy.DestinationTableName = DbNames.TableActivityBulkData;

                                        //add mappings according to columns count
                                        for (int i = 0; i < reader.FieldCount; i++)
                                        {
                                            // Source field i goes to destination column i + 1, so
                                            // the first table column is never written, presumably
                                            // an identity or defaulted key. With 3 reader fields
                                            // the mappings are 0→1, 1→2, 2→3.
                                            bulkCopy.ColumnMappings.Add(i, i + 1);
                                        }

                                        // perform bulk copy
                                        bulkCopy.WriteToServer(reader);
                                    }
                                }
                                // The commit is inside the try, so a commit failure also triggers
                                // the rollback attempt below.
                                transaction.Commit();
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Trace.TraceEvent(
                                TraceEventType.Error,
                                    0,
                                    "Error occurred during bulk operation database. Operation had to be rolled back. {0}", e);
                            try
                            {
                                // A rollback failure is only logged, so the original exception is
                                // still the one rethrown.
                                transaction.Rollback();
                            }
                            catch (Exception e2)
                            {
                                Log.Trace.TraceEvent(
                                    TraceEventType.Error,
                                        0,
                                        "Error occurred during transaction rollback. {0}", e2);
                            }
                            throw;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Exception when executing a transactional sql. {0}", ex);

                throw;
            }

            // Runs only after a successful commit, so the processor never starts on rows that were
            // rolled back. It is also called when nothing was inserted.
            bulkDataProcessor.StartProcessingData(connectionString);

            return true;
        }

        /// <summary>
        ///   Creates database schema for SQL database.
        /// </summary>
        /// <param name="configuration"> Database connection configuration. </param>
        public void CreateDatabaseSchema(DatabaseSettings configuration)
        {
            using (new ActivityTracerScope(Log.Trace, string.Format("Start creating SQL database {0}", configuration.DatabaseName)))
            {
                using (
                    var dbconn =
                        new SqlConnection(GetConnectionString(configuration, ConnectionType.CreateSchema)))
                {
                    // The connection has no Initial Catalog, so the script runs against the server
                    // default database until it switches database itself.
                    dbconn.Open();

                    // script
                    var script = new SqlScript(configuration.DatabaseName, DetermineSQLServerVersion(dbconn));

                    // check if data base already exists
                    bool dbExists = CheckDatabase(configuration);

                    // execute schema for database
                    script.Execute(dbconn, dbExists);

                    // Runs on the same connection after the script, so it depends on the script
                    // leaving the target database as current. Otherwise DBVersion is resolved in
                    // the default database. A row is added on every call, including when the
                    // database already existed.
                    SqlCommand ucmd = dbconn.CreateCommand();
                    ucmd.CommandText =
                        string.Format("INSERT INTO DBVersion(BeldaTia, SchemaVersion) VALUES ('BeldaTia 2013', '{0}')",
                                      Dal.Constants.DBVersion);
                    // This command, and the stored procedure call below, are not disposed
                    // explicitly; they are released with the connection.
                    ucmd.ExecuteNonQuery();


                    // update minutes table
                    SqlCommand cmd = dbconn.CreateCommand();
                    cmd.CommandTimeout = DataUtils.GetCommandTimeoutSec();
                    // Fills the minutes table after the schema is in place; it must come after
                    // script.Execute, which creates the procedure.
                    cmd.CommandText = "SP_POPULATE_MINUTES_TABLE";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.ExecuteNonQuery();
                }

                Log.Trace.TraceInformation("SQL database created.");
            }
        }

        /// <summary>
        ///   Checks if debug database is up to date.
        /// </summary>
        /// <param name="configuration"> Database connection string. </param>
        /// <returns> Database version state. </returns>
        public SchemaCheckResult CheckDatabaseVersion(DatabaseSettings configuration)
        {
            // Stays DatabaseNotFound if DBVersion has no rows, because the loop below never runs.
            SchemaCheckResult stat = SchemaCheckResult.NotPresent;

            try
            {
                // The result is discarded. This only checks that DatabaseName is accepted as a
                // path, for example that it has no invalid path characters, and treats a rejected
                // name as an inaccessible file.
                new FileInfo(configuration.DatabaseName);
            }
            catch (Exception)
            {
                // wrong database file
                return SchemaCheckResult.InvalidDatabase;
            }

            // check if data base exists
            if (!CheckDatabase(configuration))
            {
                return SchemaCheckResult.NotPresent;
            }

            // get query connection string
            string connectionString = GetConnectionString(configuration, ConnectionType.CheckDatabaseVersion);

            if (string.IsNullOrEmpty(connectionString))
            {
                return SchemaCheckResult.NotPresent;
            }

            try
            {
                using (var connection = new SqlConnection(connectionString))
                {
                    connection.Open();

                    using (SqlCommand cmd = connection.CreateCommand())
                    {
                        cmd.CommandText = "SELECT TOP 1 BeldaTia, SchemaVersion FROM DBVersion ORDER BY CASE WHEN SchemaVersion = @version THEN 0 ELSE 1 END";
                        cmd.Parameters.AddWithValue("@version", Dal.Constants.DBVersion);

                        try
                        {
                            using (SqlDataReader reader = cmd.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    // The first column is read but its value is not used.
                                    reader.GetSqlString(0).ToString();
                                    string version = reader.GetSqlString(1).ToString();

                                    // The comparison is exact and case-sensitive; any difference,
                                    // including whitespace, gives DifferentVersion. A NULL
                                    // SchemaVersion becomes the string "Null" and so also counts
                                    // as different.
                                    stat = version.Equals(Dal.Constants.DBVersion)
                                                    ? SchemaCheckResult.Valid : SchemaCheckResult.Different;
                                }
                            }
                        }
                        catch (DbException)
                        {
                            // broken database
                            return SchemaCheckResult.InvalidDatabase;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Exception when executing a CheckDatabaseVersion sql. {0}", ex);

                throw;
            }

            return stat;
        }

        /// <summary>
        ///   Check if a database exists.
        /// </summary>
        /// <param name="configuration"> Database connection config. </param>
        /// <returns> True if database exists, false otherwise. </returns>
        private bool CheckDatabase(DatabaseSettings configuration)
        {
            string connectionString = GetConnectionString(configuration, ConnectionType.DbCheck);
            // Parameterised, so the database name is compared as data and is never spliced into
            // the SQL.
            string query = "select * from master.dbo.sysdatabases where name=@name";
            bool dbExists = false;
            try
            {
                using (var conn = new SqlConnection(connectionString))
                {
                    conn.Open();
                    using (var cmd = new SqlCommand(query, conn))
                    {
                        // The check succeeds as soon as any row exists; the columns are never
                        // read.
                        cmd.Parameters.AddWithValue("@name", (object)configuration.DatabaseName ?? string.Empty);
                        using (SqlDataReader dataReader = cmd.ExecuteReader())
                        {
                            if (dataReader.HasRows)
                            {
                                dbExists = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Connection or query failures are rethrown instead of being reported as "does not
                // exist", so callers can tell the two apart.
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Exception when executing a CheckDatabaseVersion sql. {0}", ex);
                throw;
            }

            return dbExists;
        }

        /// <summary>
        ///   Returns sql server database type.
        /// </summary>
        /// <returns> Sql server database type. </returns>
        public WorkingDBType GetDBType()
        {
            // NotDetermined is returned only when there is no connection string or the version
            // cannot be parsed; connection errors are rethrown.
            var dbtype = WorkingDBType.NotDetermined;

            string connectionString = this.GetConnectionString(ConnectionType.Query);
            if (string.IsNullOrEmpty(connectionString))
            {
                return dbtype;
            }

            try
            {
                using (var sqlConn = new SqlConnection(connectionString))
                {
                    sqlConn.Open();

                    dbtype = this.DetermineSQLServerVersion(sqlConn);
                    return dbtype;
                }
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Error while determining database type. {0}", ex);
                throw;
            }
        }

        /// <summary>
        ///   Determines SQL server version from SQL server query result.
        /// </summary>
        /// <param name="connection"> SQL server connection. </param>
        /// <returns> SQL server database type. </returns>
        private WorkingDBType DetermineSQLServerVersion(SqlConnection connection)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT SERVERPROPERTY('productversion')";

                try
                {
                    // SERVERPROPERTY returns sql_variant. For productversion the value arrives as
                    // a string; any other type would throw InvalidCastException, which this catch
                    // does not handle.
                    var version = (string)command.ExecuteScalar();

                    if (!string.IsNullOrWhiteSpace(version) && version.Contains('.'))
                    {
                        // parse major version
                        int majorVersion;

                        // Takes the text before the first dot, for example "9.00.5000.00" gives 9.
                        // If parsing fails, majorVersion is 0.
                        int.TryParse(version.Substring(0, version.IndexOf('.')), out majorVersion);

                        // Only major version 9 maps to SQL2005. Every other value, including an
                        // unparsable 0 and versions above 10, maps to SQL2008.
                        if (majorVersion == sqlServer2005MajorVersion)
                        {
                            return WorkingDBType.SQL2005;
                        }

                        return WorkingDBType.SQL2008;
                    }
                }
                catch (SqlException)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Exception occurred when trying to determine SQL Server version.");
                    throw;
                }
            }

            // Reached when the value is empty or has no dot.
            return WorkingDBType.NotDetermined;
        }

        #endregion
    }
}
