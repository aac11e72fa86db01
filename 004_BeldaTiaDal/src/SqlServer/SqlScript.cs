namespace BeldaTia.Dal.SqlServer
{
    #region Using
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;
    using BeldaTia.Common;

    #endregion

    /// <summary>
    ///   Controls SQL scripts excution.
    /// </summary>
    internal class SqlScript
    {
        #region Constructor

        /// <summary>
        ///   Initializes a new instance of the<c> SqlScript </c> class.
        /// </summary>
        /// <param name="DBName"> Database name. </param>
        /// <param name="dbType">Sql server database type</param>
        public SqlScript(string DBName, WorkingDBType dbType)
        {
            // Brackets the name as a T-SQL delimited identifier and doubles any ']' so the name
            // cannot close the bracket early. For example a]b becomes [a]]b]. A null name becomes
            // "[]".
            this.DBName = "[" + (DBName == null ? null : DBName.Replace("]", "]]")) + "]";
            this.dbType = dbType;
        }

        #endregion

        #region Fields

        private WorkingDBType dbType = WorkingDBType.NotDetermined;

        #endregion

        #region Properties

        /// <summary>
        ///   Gets database name.
        /// </summary>
        public string DBName
        {
            get;
            set;
        }

        /// <summary>
        ///   Gets database type.
        /// </summary>
        public WorkingDBType DbType
        {
            get { return dbType; }
        }

        /// <summary>
        ///   Gets database script name.
        /// </summary>
        private string ScriptName
        {
            get
            {
                if (this.dbType == WorkingDBType.SQL2008)
                {
                    // Only SQL2008 gets this script; SQL2005 and NotDetermined both fall back to
                    // the 2005 script.
                    return "BeldaTia.Dal.sqlCreateDB.sql";
                }

                return "BeldaTia.Dal.sqlCreateDB2005.sql";
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Executes script for creating database and tables
        /// </summary>
        /// <param name="connection">Database connection</param>
        /// <param name="DBalreadyExists">Database already exists</param>
        public void Execute(SqlConnection connection, bool DBalreadyExists)
        {
            var sql = new StringBuilder();
            // Splits on "GO" at the start of any line, as the batch separator. A line that only
            // begins with GO also splits, and the GO text itself is removed.
            Regex RE = new Regex(@"^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            String[] lines;

            // read non transaction script
            if (!DBalreadyExists)
            {
                // The non-transaction part is skipped for an existing database. It is expected to
                // hold statements, such as creating the database, that cannot run inside a
                // transaction or must not run twice.
                ReadNonTransactionScript(sql);

                // split lines by GO string
                lines = RE.Split(sql.ToString());

                ExecuteNonTransactionScript(connection, lines);
            }

            // read transaction script
            sql.Clear();
            ReadTransactionScript(sql);

            // split lines by GO string
            lines = RE.Split(sql.ToString());

            ExecuteTransactionScript(connection, lines);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Executes non-transactional database script
        /// </summary>
        /// <param name="connection">Database connection</param>
        /// <param name="commands">All commands from script</param>
        private void ExecuteNonTransactionScript(SqlConnection connection, String[] commands)
        {
            using (var command = connection.CreateCommand())
            {
                command.Connection = connection;

                // execute
                foreach (var cmdText in commands)
                {
                    // Split pieces can be empty, for example when the script starts with GO. Those
                    // pieces are skipped, but pieces with only whitespace are still sent.
                    if (cmdText.Length > 0)
                    {
                        command.CommandText = cmdText;
                        command.CommandType = CommandType.Text;

                        try
                        {
                            command.ExecuteNonQuery();
                        }
                        catch (SqlException)
                        {
                            // A failing statement is ignored only if it mentions one of the option
                            // names below; any other failure stops the script.
                            if (!CanHandleNonTransactionScriptException(cmdText))
                            {
                                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Exception occured on non-transactional sql from script, but could not be handled.");
                                throw;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Determines if command execution exception could be ignored
        /// </summary>
        /// <param name="command">SQL command which failed to execute and threw an exception</param>
        /// <returns>True if exception could be ignored, false otherwise</returns>
        private bool CanHandleNonTransactionScriptException(string command)
        {
            bool canHandle = false;

            if (!string.IsNullOrEmpty(command))
            {
                // These option statements may not be supported by every server version, so their
                // failure is not treated as fatal.
                if (command.IndexOf("COMPATIBILITY_LEVEL", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    canHandle = true;
                }
                // HONOR_BROKER_PRIORITY is ON by default in SQL2008
                else if (command.IndexOf("HONOR_BROKER_PRIORITY", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    canHandle = true;
                }
            }

            return canHandle;
        }

        /// <summary>
        /// Executes transactional SQL script
        /// </summary>
        /// <param name="connection">Database connection</param>
        /// <param name="lines">Lines from database script</param>
        private void ExecuteTransactionScript(SqlConnection connection, String[] lines)
        {
            // All transaction-section batches succeed or fail together. This statement must run
            // after the non-transaction section so the database already exists.
            var trans = connection.BeginTransaction();

            using (var command = connection.CreateCommand())
            {
                command.Connection = connection;
                command.Transaction = trans;
                foreach (var cmdText in lines)
                {
                    if (cmdText.Length > 0)
                    {
                        command.CommandText = cmdText;
                        command.CommandType = CommandType.Text;

                        try
                        {
                            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Executing transacted command: {0}", command.CommandText);

                            command.ExecuteNonQuery();
                        }
                        catch (SqlException sqlException)
                        {
                            Log.Trace.TraceEvent(TraceEventType.Warning, 0, "SQL Transactional command from script failed. {0}", sqlException);

                            // Rolled back before rethrowing so the connection is not left inside
                            // an open transaction. The transaction object itself is never
                            // disposed.
                            trans.Rollback();
                            throw;
                        }
                    }
                }

                trans.Commit();
            }
        }

        /// <summary>
        /// Reads non-transactional database script from resources
        /// </summary>
        /// <param name="sql">Non-transactional script lines</param>
        private void ReadNonTransactionScript(StringBuilder sql)
        {
            // Returns null if ScriptName does not match an embedded resource name, and the reader
            // would then fail on it.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(ScriptName))
            {
                var reader = new StreamReader(stream);

                string line;
                bool read = false;

                while ((line = reader.ReadLine()) != null)
                {
                    // The non-transaction section ends at the transaction marker, so it must come
                    // before that marker in the script.
                    if (line.StartsWith("-- Transaction section"))
                    {
                        read = false;
                        break;
                    }

                    if (line.StartsWith("-- Non transaction section"))
                    {
                        read = true;
                    }

                    if (read)
                    {
                        // {DBNAME} is replaced with the already bracketed and escaped name, so the
                        // script must not add its own brackets around it.
                        line = line.Replace("{DBNAME}", DBName);
                        // The marker line itself is included; it is an SQL comment, so it does not
                        // affect execution.
                        sql.Append(line + "\r\n");
                    }
                }
            }
        }

        /// <summary>
        /// Reads transactional database script from resources
        /// </summary>
        /// <param name="sql">Transactional script lines</param>
        private void ReadTransactionScript(StringBuilder sql)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(ScriptName))
            {
                var reader = new StreamReader(stream);
                string line;
                bool read = false;
                while ((line = reader.ReadLine()) != null)
                {
                    // Everything from this marker to the end of the file is read, so the
                    // transaction section must be last in the script.
                    if (line.StartsWith("-- Transaction section"))
                    {
                        read = true;
                    }

                    if (read)
                    {
                        line = line.Replace("{DBNAME}", DBName);
                        sql.Append(line + "\r\n");
                    }
                }
            }
        }

        #endregion
    }
}
