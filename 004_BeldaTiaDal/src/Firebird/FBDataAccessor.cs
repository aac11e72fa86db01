/*
 * Runs commands against an embedded Firebird database file. Each public method opens a fresh
 * unpooled connection built from the current settings and holds the static attachLock for that
 * connection's whole life. It then hands the created command to a caller-supplied delegate, which
 * fills in text and parameters before execution. The read, scalar, non-query and multi-step
 * transactional paths share this shape. CreateDatabaseSchema builds a new database from a template
 * file and an embedded script, and CheckDatabaseVersion classifies an existing file by its
 * DBVERSION row. Settings come through a MEF import composed in the constructor, so that import
 * must be satisfied before any call.
 */
using System;
using System.ComponentModel.Composition;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Dal.QueryBuilder;

namespace BeldaTia.Dal.Firebird
{
    ///<summary>
    /// Provides operation over embadded database
    ///</summary>
    public class FBDataAccessor : IDataAccessor
    {
        /// <summary>
        /// Set by CheckDatabasePath to the configured path; the connection string itself is rebuilt
        /// from settings on each use.
        /// </summary>
        private string databasePath = string.Empty;

        // Under Mono with Firebird 3's embedded engine, a detach that closes the database while
        // another thread attaches to it hangs both, so the connections are open one at a time.
        private static readonly object attachLock = new object();

        /// <summary>
        /// Private MEF import, filled by ComposeParts in the constructor; ConnectionString,
        /// CheckDatabasePath and CreateDatabaseSchema all read it.
        /// </summary>
        [Import]
        private IGeneralSettings GeneralSettings { get; set; }

        public FBDataAccessor()
        {
            CatalogManager.Instance.ComposeParts(this);
        }

        /// <summary>
        /// Executes a prepared command and passes its reader to the read handler
        /// </summary>
        public void GetData(PrepareCommandHandler prepareDelegate, ReadDataHandler readHandler, object resultContainer, params object[] objects)
        {
            // With no delegate or no handler nothing runs and resultContainer is left as it was.
            if (prepareDelegate == null || readHandler == null)
                return;

            CheckDatabasePath();

            // Wraps the trailing arguments once; the same object goes to both the prepare delegate
            // and the read handler.
            var param = new DALParameters(objects);

            try
            {
                // The lock is shared by every instance and held until the connection is disposed,
                // so the read handler also runs inside it and a slow handler delays all other
                // database calls.
                lock (attachLock)
                using (var conn = new FbConnection(this.ConnectionString))
                {
                    conn.Open();
                    using (var comm = conn.CreateCommand())
                    {
                        comm.CommandTimeout = DataUtils.GetCommandTimeoutSec();

                        // The delegate sets the command text and parameters; only the timeout is
                        // set here beforehand.
                        prepareDelegate(comm, param);

                        Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Executing firebird command. {0}", DataUtils.PrintCommand(comm));

                        // The reader is disposed as soon as the handler returns, so the handler
                        // must copy what it needs into resultContainer before returning.
                        using (var reader = comm.ExecuteReader())
                        {
                            readHandler(reader, resultContainer, param);
                        }
                    }
                    conn.Close();
                }
            }
            catch
            {
                // Any failure, whether from opening, preparing, executing or reading, is logged
                // without details and rethrown unchanged.
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Exception occured while executing a Firebird command.");
                throw;
            }
        }

        /// <summary>
        /// Answers false both when the table is absent and when anything throws, such as an
        /// unreachable database or a null name.
        /// </summary>
        public bool TableExists(string tableName)
        {
            try
            {
                lock (attachLock)
                using (var conn = new FbConnection(this.ConnectionString))
                {
                    conn.Open();
                    using (var comm = conn.CreateCommand())
                    {
                        comm.CommandTimeout = DataUtils.GetCommandTimeoutSec();

                        comm.CommandText = "select 1 from rdb$relations where lower(trim(rdb$relation_name)) = @tableName";
                        // Quotes are stripped and the name lowercased to match the lowered,
                        // trimmed system name, so a name given as "Orders" is compared as orders.
                        comm.Parameters.AddWithValue("@tableName", tableName.Replace("\"", "").ToLowerInvariant());

                        var result = comm.ExecuteScalar();
                        conn.Close();

                        // One matching row yields 1; no row yields null from ExecuteScalar.
                        return result != null && !(result is DBNull);
                    }
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Executes a prepared command and returns its scalar result.
        /// </summary>
        /// <param name="prepareDelegate"></param>
        /// <param name="objects"></param>
        /// <returns></returns>
        public object GetScalarData(PrepareCommandHandler prepareDelegate, params object[] objects)
        {
            // Returns null for a missing delegate, which a caller cannot tell apart from a query
            // that returns no rows.
            if (prepareDelegate == null)
                return null;

            CheckDatabasePath();

            var param = new DALParameters(objects);

            try
            {
                lock (attachLock)
                using (var conn = new FbConnection(this.ConnectionString))
                {
                    conn.Open();
                    using (var comm = conn.CreateCommand())
                    {
                        comm.CommandTimeout = DataUtils.GetCommandTimeoutSec();

                        prepareDelegate(comm, param);

                        Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Executing firebird command. {0}", DataUtils.PrintCommand(comm));

                        // Gives the first column of the first row, or null when there are no rows.
                        var result = comm.ExecuteScalar();
                        conn.Close();
                        return result;
                    }
                }
            }
            catch
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Exception occured while executing a scalar Firebird command.");
                throw;
            }
        }

        /// <summary>
        /// Procedure that runs non query commands and procedures a against a firebird database
        /// </summary>
        /// <param name="prepareProcedureDelegate"></param>
        /// <param name="objects"></param>
        /// <returns></returns>
        public bool ExecuteNonQuery(PrepareCommandHandler prepareProcedureDelegate, params object[] objects)
        {
            // The return value is false only for a missing delegate; any execution failure throws
            // instead.
            if (prepareProcedureDelegate == null)
                return false;

            CheckDatabasePath();

            var parameters = new DALParameters(objects);

            try
            {
                lock (attachLock)
                using (var conn = new FbConnection(this.ConnectionString))
                {
                    conn.Open();
                    using (var comm = conn.CreateCommand())
                    {
                        comm.CommandTimeout = DataUtils.GetCommandTimeoutSec();

                        prepareProcedureDelegate(comm, parameters);

                        Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Executing non-query firebird command. {0}", DataUtils.PrintCommand(comm));

                        comm.ExecuteNonQuery();

                        conn.Close();
                    }

                    return true;
                }
            }
            catch (InvalidCastException ex)
            {
                // Only cast failures are logged here; other exceptions leave the method without a
                // log entry.
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Casting exception when executing sql. {0}", ex);
                throw;
            }
        }

        /// <summary>
        /// Executes more non query procedures delegated from a single commands.
        /// Only One connection used.
        /// </summary>
        /// <param name="prepareBulkProcedureDelegate"></param>
        /// <param name="objects"></param>
        /// <returns></returns>
        public bool ExecuteBulkNonQuery(PrepareBulkCommandHandler prepareBulkProcedureDelegate, params object[] objects)
        {
            if (prepareBulkProcedureDelegate == null)
                return false;

            CheckDatabasePath();

            try
            {
                // All steps share one connection and one transaction, held under the static lock
                // for the whole batch.
                lock (attachLock)
                using (var conn = new FbConnection(this.ConnectionString))
                {
                    conn.Open();

                    using (var tran = conn.BeginTransaction())
                    {
                        var timeout = DataUtils.GetCommandTimeoutSec();

                        try
                        {
                            // The delegate gets step numbers 0, 1, 2 and so on, and a fresh
                            // DALParameters over the same arguments on each call.
                            int bstep = 0;
                            var action = true;

                            // The delegate clears action on its last step, and that step's command
                            // is still executed before the loop ends. A delegate that never clears
                            // it keeps the loop going.
                            while (action)
                            {
                                using (var comm = conn.CreateCommand())
                                {
                                    comm.CommandTimeout = timeout;
                                    comm.Transaction = tran;

                                    prepareBulkProcedureDelegate(comm, new DALParameters(objects), bstep++, ref action);

                                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Executing transacted firebird command. {0}", DataUtils.PrintCommand(comm));

                                    comm.ExecuteNonQuery();
                                }
                            }

                            // Commits only after every step has succeeded; a failure in any step
                            // rolls the whole batch back.
                            tran.Commit();
                        }
                        catch (Exception ex)
                        {
                            Log.Trace.TraceEvent(TraceEventType.Error, 0, "Error occured during bulk operation database. Operation had to be rolledback. {0}", ex);
                            tran.Rollback();
                            throw;
                        }
                        conn.Close();
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                // The error is logged again at this level, as a warning, and then rethrown.
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Exception when executing a transactional sql. {0}", ex);
                throw;
            }
        }

        /// <summary>
        /// Overwrites the target file with the template database shipped under the application's
        /// Data folder, then runs the embedded creation script against the copy.
        /// </summary>
        public void CreateDatabaseSchema(DatabaseSettings configuration)
        {
            var appPath = GeneralSettings.GetApplicationInfo().ApplicationPath;
            var originalFdbPath = Path.Combine(appPath, "Data", "emptywebmon.fdb");
            var newFdbPath = configuration.EmbededDatabasePath;

            File.Copy(originalFdbPath, newFdbPath, true);

            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            // The script is compiled into this assembly as a manifest resource. Without it, the
            // copied template is left as it is and a plain Exception is thrown.
            var resourceStream = assembly.GetManifestResourceStream("BeldaTia.Dal.fbCreateDB.sql");

            if (resourceStream == null)
                throw new Exception("Firebird script is missing");

            using (var s = new ActivityTracerScope(Log.Trace, string.Format("Starting creating database {0}", newFdbPath)))
            {
                var reader = new StreamReader(resourceStream);
                var script = new FbScript(reader.ReadToEnd());
                // FbScript splits the script text into separate statements, which are then run one
                // command at a time.
                script.Parse();

                // Builds the connection from the passed settings rather than the stored ones, so
                // it targets the newly copied file.
                lock (attachLock)
                using (var conn = new FbConnection(this.GetFirebirdConnectionString(configuration, configuration.Password)))
                {
                    conn.Open();
                    using (var t = conn.BeginTransaction())
                    {
                        // All script statements share one transaction, and no commit is reached
                        // when a statement throws.
                        foreach (var sql in script.Results)
                        {
                            using (var comm = conn.CreateCommand())
                            {
                                comm.CommandTimeout = DataUtils.GetCommandTimeoutSec();
                                comm.Transaction = t;
                                comm.CommandText = sql.Text;
                                comm.ExecuteNonQuery();
                            }
                        }

                        t.Commit();

                        // The version row and the minutes procedure run after the commit, on
                        // commands with no transaction assigned.
                        using (var commInsert = conn.CreateCommand())
                        {
                            // The row stores Constants.DBVersion, the value that
                            // CheckDatabaseVersion later compares against.
                            commInsert.CommandText = string.Format("INSERT INTO DBVERSION (BeldaTia, SchemaVersion) VALUES ('BeldaTia 2013', '{0}');", Constants.DBVersion);

                            commInsert.ExecuteNonQuery();
                        }

                        using (var comm = conn.CreateCommand())
                        {
                            comm.CommandTimeout = DataUtils.GetCommandTimeoutSec();
                            comm.CommandText = "SP_POPULATE_MINUTES_TABLE";
                            comm.CommandType = CommandType.StoredProcedure;
                            comm.ExecuteNonQuery();
                        }
                    }

                    conn.Close();
                }

                Log.Trace.TraceInformation("Database created.");
            }
        }

        private string GetFirebirdConnectionString(DatabaseSettings settings, string realPassword)
        {
            var userName = settings.UserName;
            var password = realPassword;

            // For the Firebird database type, the configured user name and the given password are
            // replaced by fixed built-in credentials; other types keep them.
            if (settings.DatabaseType == DatabaseType.Firebird)
            {
                userName = "SYSDBA";
                password = "masterkey";
            }

            var builder = new StringBuilder();
            // ServerType=1 selects the embedded Firebird engine, and Database is read as a local
            // file path. Connections are not pooled: each call attaches and detaches on its own
            // thread, under attachLock. Under Mono, FirebirdClient's pool cleanup (a timer detaching
            // idle embedded connections from pool threads, and the same at the domain's unload) hangs.
            builder.AppendFormat("User={0}; Password={1}; Database={2}; ServerType=1; Charset=UTF8; Pooling=false;", userName, password, settings.EmbededDatabasePath);

            return builder.ToString();
        }


        /// <summary>
        /// Retrieves the connectionstring defined in the settings
        /// </summary>
        public string ConnectionString
        {
            get
            {
                // Read on every access, so a changed path or password in settings applies to the
                // next connection.
                var configuration = this.GeneralSettings.GetDatabaseSettings();
                var realPass = this.GeneralSettings.GetDatabasePassword();

                var connectionString = GetFirebirdConnectionString(configuration, realPass);

                return connectionString;
            }
        }

        /// <summary>
        /// Checks if the embedded database's version is correct.
        /// </summary>
        /// <returns></returns>
        public SchemaCheckResult CheckDatabaseVersion(DatabaseSettings configuration)
        {
            // Checks run from cheapest to costliest. A malformed path gives InvalidDatabase, a
            // missing file gives NotPresent, and an InvalidOperationException on open gives
            // ConnectFailed; other exceptions on open propagate.
            FileInfo fi = null;

            try
            {
                fi = new FileInfo(configuration.EmbededDatabasePath);
            }
            catch (Exception)
            {
                return SchemaCheckResult.InvalidDatabase;
            }

            if (!File.Exists(configuration.EmbededDatabasePath))
            {
                return SchemaCheckResult.NotPresent;
            }

            // Matches only a user table named exactly DBVERSION, not a view or a system relation.
            var tableExistsSql = "select rdb$relation_name from rdb$relations where rdb$view_blr is null and (rdb$system_flag is null or rdb$system_flag = 0) and rdb$relation_name = 'DBVERSION'";

            lock (attachLock)
            using (var connection = new FbConnection(this.GetFirebirdConnectionString(configuration, configuration.Password)))
            {
                try
                {
                    connection.Open();
                }
                catch (InvalidOperationException)
                {
                    return SchemaCheckResult.ConnectFailed;
                }

                using (var command1 = connection.CreateCommand())
                {
                    command1.CommandText = tableExistsSql;

                    using (var reader = command1.ExecuteReader())
                    {
                        // A database that opens but has no DBVERSION table counts as
                        // InvalidDatabase.
                        if (!reader.Read())
                        {
                            connection.Close();
                            return SchemaCheckResult.InvalidDatabase;
                        }
                    }
                }

                var checkSql = "select SchemaVersion from DBVERSION";

                using (var command = connection.CreateCommand())
                {
                    command.CommandText = checkSql;

                    using (var reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            // Only the first row is read. Its value, converted to a string, must
                            // equal Constants.DBVersion to count as Valid.
                            var tableSchemaVersion = Convert.ToString(reader[0]);
                            connection.Close();

                            return tableSchemaVersion.Equals(Constants.DBVersion) ? SchemaCheckResult.Valid : SchemaCheckResult.Different;
                        }
                        else
                        {
                            // An empty DBVERSION table is treated as a schema mismatch, not as an
                            // invalid database.
                            Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Firebird data: DBVersion table does not contain any data. Inconsistency!");
                            connection.Close();
                            return SchemaCheckResult.Different;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Remembers the configured database path when it differs from the stored one
        /// </summary>
        private void CheckDatabasePath()
        {
            var configuration = this.GeneralSettings.GetDatabaseSettings();

            // The comparison ignores case, so a path that differs only by letter case does not
            // replace the stored one.
            if (!configuration.EmbededDatabasePath.Equals(databasePath, StringComparison.InvariantCultureIgnoreCase))
            {
                databasePath = configuration.EmbededDatabasePath;
            }
        }

        public WorkingDBType GetDBType()
        {
            return WorkingDBType.Firebird;
        }
    }
}
