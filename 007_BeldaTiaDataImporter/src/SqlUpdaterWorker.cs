/*
 * Carries out database upgrade and data-migration steps against SQL Server. It builds connection
 * strings from the importer settings, opens connections that each carry one registered
 * transaction, and runs T-SQL scripts split on GO lines. It also fills per-day activity tables
 * with category columns, one day at a time. Each command-running method looks its connection up in
 * the transactions map, so its work joins whatever unit is currently registered, while the
 * updating-state map records whether the dates table existed when the connection opened.
 * Initialize must run first so the server major version can steer script choice, and Terminate
 * ends each connection by committing or rolling back.
 */
namespace BeldaTia.DataImporter
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using BeldaTia.Common.Data;
    using System.Data.SqlTypes;

    /// <summary>
    /// Apart from GetDbVersion, every public method that takes an IDbConnection casts it to
    /// SqlConnection and throws ArgumentException when the cast yields null. The two activity-table
    /// methods may return early, before that check, when their gate flag is off.
    /// </summary>
    public class SqlUpdaterWorker : DbUpdaterBase
    {
        /// <summary>
        /// Reported major versions below this value select the SqlServer2005 script variants in
        /// GetUpgradeScriptResourceName; this value and above select the SqlServer2008 ones.
        /// </summary>
        private const int sqlServer2008MajorVersion = 10; //10 SQL Server 2008 (and SQL Server 2008 R2

        /// <summary>
        /// Work table holding pending migration dates as DateTime tick counts; finding it when a
        /// connection opens marks that connection as resuming an interrupted migration.
        /// </summary>
        private const string UpdateTableName = "DatesToUpdate";
        /// <summary>
        /// The three tables whose Name column ExecuteSpecificTasks rebuilds as NVARCHAR(255)
        /// through UpdateToUnicode.
        /// </summary>
        private const string SitesTableName = "Sites";
        private const string DomainsTableName = "Domains";
        private const string SearchTermsTableName = "SearchTerms";

        /// <summary>
        /// Holds the major version parsed by DetermineSQLServerVersion. It keeps this starting
        /// value if Initialize is never called or the reported text has no dot, and since 6 is
        /// below 10 the 2005 script variants are then chosen.
        /// </summary>
        private int sqlServerMajorVersion = 6;
        /// <summary>
        /// Gate for AlterActivityTable and UpdateActivityTableWithCategories:
        /// PopulateActivityCategories sets it just before its per-day loop and clears it after the
        /// loop, so calls made at other times are only logged.
        /// </summary>
        private bool safeToUpdateActivity = false;
        /// <summary>
        /// The transaction each connection's commands must join. CreateConnection registers one,
        /// PopulateActivityCategories swaps in one per day and then a final one, and Terminate ends
        /// and removes whatever is registered; a connection with no entry runs its commands with no
        /// transaction.
        /// </summary>
        private Dictionary<SqlConnection, SqlTransaction> transactions;
        /// <summary>
        /// Whether the dates table existed when each connection was opened; the value is captured
        /// once in CreateConnection and not refreshed, so creating the table later on the same
        /// connection does not change it.
        /// </summary>
        private Dictionary<SqlConnection, bool> updateingStates;

        public SqlUpdaterWorker(DataImporterSettings dbSettings)
            : base(dbSettings)
        {
            // Both maps are keyed by connection object reference, so one worker can track several
            // open connections, each with its own transaction and state.
            this.transactions = new Dictionary<SqlConnection, SqlTransaction>();
            this.updateingStates = new Dictionary<SqlConnection, bool>();
        }

        /// <summary>
        /// Returns null for any database type other than MsSql. With check set, the catalog is
        /// master, which lets Initialize and DoesDbExist connect whether or not the target database
        /// exists; otherwise the configured database name becomes the initial catalog in double
        /// quotes.
        /// </summary>
        protected string GetConnectionString(bool check = false)
        {
            StringBuilder connStr = new StringBuilder();
            if (this.settings.DatabaseSettings.DatabaseType != DatabaseType.MsSql)
            {
                return null;
            }

            connStr.AppendFormat("data Source={0};", this.settings.DatabaseSettings.SQLServerAddress);
            if (check)
            {
                connStr.Append("Initial Catalog=master;");
            }
            else
            {
                connStr.AppendFormat("Initial Catalog=\"{0}\";", this.settings.DatabaseSettings.DatabaseName);
            }

            // Windows authentication uses the process identity, so no credentials are added; this
            // entry comes last, so it needs no trailing semicolon.
            if (this.settings.DatabaseSettings.AuthentificationType == AuthentificationType.WindowsAuthentification)
            {
                connStr.Append("Trusted_Connection=Yes");
            }
            else
            {
                connStr.Append("Trusted_Connection=False;");
                // AppendKeyValuePair adds the separator and quotes or escapes the value when it
                // holds separators or quotes, so a password containing a semicolon stays one
                // value.
                System.Data.Common.DbConnectionStringBuilder.AppendKeyValuePair(connStr, "User ID", this.settings.DatabaseSettings.UserName);
                System.Data.Common.DbConnectionStringBuilder.AppendKeyValuePair(connStr, "Password", this.settings.DatabaseSettings.Password);
            }

            return connStr.ToString();
        }

        /// <summary>
        /// Connects through master rather than the target catalog so the version probe works even
        /// when the configured database is absent; the connection closes right after, leaving only
        /// the parsed major version behind.
        /// </summary>
        public override void Initialize(Guid importerId)
        {
            using (SqlConnection connection = new SqlConnection(this.GetConnectionString(true)))
            {
                connection.Open();
                this.DetermineSQLServerVersion(connection);
            }
        }

        /// <summary>
        /// Opens a connection to the configured database and registers it in both maps; the caller
        /// owns it and must hand it to Terminate, which resolves the transaction and closes it.
        /// </summary>
        public override IDbConnection CreateConnection()
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "SqlUpdaterWorker: CreateConnection");
            SqlConnection connection = new SqlConnection(this.GetConnectionString(false));
            connection.Open();

            // The dates-table check runs before BeginTransaction because its helper's command
            // carries no transaction, which SqlClient rejects while a local transaction is pending
            // on the connection.
            bool updatingState = this.DoesTempUpdateTableExists(connection);
            this.updateingStates.Add(connection, updatingState);

            // Everything run on this connection afterwards joins this transaction until Terminate
            // or PopulateActivityCategories ends it. Dictionary.Add throws if the same connection
            // object is ever registered twice.
            this.transactions.Add(connection, connection.BeginTransaction());

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "SqlUpdaterWorker: CreateConnection success");
            return connection;
        }

        /// <summary>
        /// Looks the configured name up in master's sysdatabases. A null name is sent as an empty
        /// string, which matches nothing, so the result is false. A SqlException, such as an
        /// unreachable server, is logged and also yields false, while other exception types
        /// propagate.
        /// </summary>
        public override bool DoesDbExist()
        {
            string query = "SELECT * FROM master.dbo.sysdatabases where name = @name";
            bool dbUpdatePresent = true;
            try
            {
                using (SqlConnection connection = new SqlConnection(this.GetConnectionString(true)))
                {
                    connection.Open();

                    using (IDbCommand dbCmd = connection.CreateCommand())
                    {
                        dbCmd.CommandText = query;
                        IDbDataParameter nameParameter = dbCmd.CreateParameter();
                        nameParameter.ParameterName = "@name";
                        nameParameter.Value = this.settings.DatabaseSettings.DatabaseName ?? string.Empty;
                        dbCmd.Parameters.Add(nameParameter);
                        SqlDataReader reader = (SqlDataReader)dbCmd.ExecuteReader();
                        // Any returned row counts as existence; the row's columns are never read.
                        if (!reader.Read())
                        {
                            dbUpdatePresent = false;
                        }
                    }
                }

            }
            catch (SqlException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "SqlWorkerUpdater: DoesDbExist failed, db name: {0}, exception message: {1}", this.settings.DatabaseSettings.DatabaseName, ex.Message);
                dbUpdatePresent = false;
            }

            return dbUpdatePresent;
        }

        /// <summary>
        /// Commits the registered transaction when isNormal is true and rolls it back otherwise,
        /// then unregisters it; the connection is closed either way. After
        /// PopulateActivityCategories has run, the registered transaction is the one holding the
        /// drop of the dates table, so a normal termination is what makes that drop permanent.
        /// </summary>
        public override void Terminate(IDbConnection connection, bool isNormal)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "SqlUpdaterWorker: Terminate");
            SqlConnection sqlConnection = connection as SqlConnection;
            if (sqlConnection == null)
            {
                throw new ArgumentException("SqlUpdaterWorker.Terminate: invalid connection(null)");
            }

            if (this.transactions.ContainsKey(sqlConnection))
            {
                var transaction = this.transactions[sqlConnection];
                if (isNormal)
                {
                    Log.Trace.TraceEvent(TraceEventType.Information, 0, "SqlUpdaterWorker: Terminate: Commit transaction");
                    transaction.Commit();
                }
                else
                {
                    Log.Trace.TraceEvent(TraceEventType.Information, 0, "SqlUpdaterWorker: Terminate: rollback transaction");
                    transaction.Rollback();
                }

                this.transactions.Remove(sqlConnection);
            }

            sqlConnection.Close();
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "SqlUpdaterWorker: Terminate: close connection");
        }

        /// <summary>
        /// Returns a fresh list of script object names for ExecuteTask. The text from the first '['
        /// on must match an object header in the script, and the leading verb decides handling: the
        /// three CREATE entries run as scripted, the twelve ALTER entries get CREATE PROCEDURE
        /// rewritten to ALTER PROCEDURE, and the one entry containing TABLE is looked up under a
        /// Table header.
        /// </summary>
        public override List<string> GetTaskNames()
        {
            return new List<string>()
                {
                    "CREATE PROCEDURE [dbo].[SP_ADD_ACTIVITY_CATEGORIES]",
                    "CREATE PROCEDURE [dbo].[SP_ADD_DAILY_ACTIVITY_CATEGORIES]",
                    "CREATE TABLE [dbo].[ACTIVITYCATEGORIES]",
                    "ALTER PROCEDURE [dbo].[SP_ADD_DOMAIN]",
                    "ALTER PROCEDURE [dbo].[SP_ADD_SITE]",
                    "ALTER PROCEDURE [dbo].[SP_ADD_DAILY_ACTIVITY_LOG]",
                    "ALTER PROCEDURE [dbo].[SP_ADD_CATEGORY_STATISTICS]",
                    "ALTER PROCEDURE [dbo].[SP_ADD_ACTIVITY_LOG]",
                    "ALTER PROCEDURE [dbo].[SP_ADD_BLOCK_LOG]",
                    "ALTER PROCEDURE [dbo].[SP_ADD_SEARCHTERM]",
                    "ALTER PROCEDURE [dbo].[SP_ADD_SEARCHTERMLOG]",
                    "ALTER PROCEDURE [dbo].[SP_COMPUTE_USER_CATEGORY_SURFTIME]",
                    "ALTER PROCEDURE [dbo].[SP_CREATE_DAILY_ACTIVITY_LOG]",
                    "ALTER PROCEDURE [dbo].[SP_DELETE_ALL]",
                    "ALTER PROCEDURE [dbo].[SP_DO_MAINTENANCE]"
                };
        }

        /// <summary>
        /// Executs a sequence of T_SQL commands, from sql server, passed by the streamreader object
        /// </summary>
        /// <param name="connection">the sql connection object, opened, used to execute the script</param>
        /// <param name="source">the sql server script, as a stream</param>
        /// <param name="taskName">the object for which thes script is meant, in order to eltater the initial streamreader text</param>
        public override void ExecuteTask(IDbConnection connection, StreamReader source, string taskName)
        {
            SqlConnection sqlConnection = connection as SqlConnection;
            if (sqlConnection == null)
            {
                throw new System.ArgumentException("SqlUpdaterWorker.ExecuteTask: invalid connection(null), task: {0}", taskName ?? string.Empty);
            }

            // A connection opened while the dates table existed is in resumed-migration state, so
            // the task is only logged and skipped; that state is set in CreateConnection alone.
            if (this.updateingStates.ContainsKey(sqlConnection) && this.updateingStates[sqlConnection])
            {
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "SqlUpdaterWorker.ExecuteTask: task {0} already updated", taskName ?? string.Empty);
                return;
            }

            Log.Trace.TraceEvent(TraceEventType.Information, 0, "SqlUpdaterWorker: executing task: {0}", taskName ?? string.Empty);

            // A connection with no registered transaction runs the script batches outside any
            // transaction, each one committing on its own.
            SqlTransaction transaction = null;
            if (this.transactions.ContainsKey(sqlConnection))
            {
                transaction = this.transactions[sqlConnection];
            }

            bool isTable = taskName.ToLower().Contains(" table ");
            string searchText = string.Format("/****** Object:  {0} {1}    Script Date:", isTable ? "Table" : "StoredProcedure", taskName.Substring(taskName.IndexOf('[')));
            // Yields the script lines after the marker up to the next object header. If the marker
            // is not found the text is empty, the split below produces one empty piece, and
            // nothing is executed.
            string scriptPart = this.ParseTextAfter(source, searchText);

            // Every CREATE PROCEDURE in the slice is rewritten, so the server redefines the
            // existing procedure instead of rejecting a second CREATE of the same name.
            if (taskName.ToLower().StartsWith("alter procedure "))
            {
                scriptPart = scriptPart.Replace("CREATE PROCEDURE ", "ALTER PROCEDURE ");
            }

            // GO is a batch separator for client tools, not a server statement, so the slice is
            // split at each line beginning with GO in any letter case; only the matched GO is
            // removed, and the rest of that line starts the next piece.
            Regex splitter = new Regex(@"^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            var commandSequence = splitter.Split(scriptPart);
            var trimChars = new char[] { '\n', '\r', ' ' };

            foreach (string singleCommand in commandSequence)
            {
                // Pieces holding only spaces, carriage returns and newlines, such as the text
                // around the separators at the ends, are skipped.
                if (!string.IsNullOrEmpty(singleCommand.Trim(trimChars)))
                {
                    using (SqlCommand command = sqlConnection.CreateCommand())
                    {
                        Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "SqlUpdaterWorker: executing command: {0}", singleCommand);
                        command.CommandText = singleCommand;
                        command.CommandType = CommandType.Text;
                        // Each batch joins the registered transaction, so batches already run are
                        // undone only if Terminate later rolls back.
                        command.Transaction = transaction;

                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Reads matching activity-log table names through the registered transaction. When the
        /// dates table exists at call time, an empty list is returned without querying.
        /// </summary>
        public override List<string> GetActivityLogsTables(IDbConnection connection)
        {
            SqlConnection sqlConnection = connection as SqlConnection;
            if (sqlConnection == null)
            {
                throw new ArgumentException("SqlUpdaterWorker.GetActivityLogsTables: invalid connection(null)");
            }

            List<string> tableNamesList = new List<string>();

            if (this.DoesTempUpdateTableExists(sqlConnection))
            {
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "SqlUpdaterWorker: GetActivityLogsTables. Temp update table already present, returning empty table name list");
                return tableNamesList;
            }

            SqlTransaction transaction = null;
            if (this.transactions.ContainsKey(sqlConnection))
            {
                transaction = this.transactions[sqlConnection];
            }

            Log.Trace.TraceEvent(TraceEventType.Information, 0, "SqlUpdaterWorker: GetActivityLogsTables: Executing query");
            using (SqlCommand command = sqlConnection.CreateCommand())
            {
                // Matching uses the server's LIKE, and with no ORDER BY the names come back in no
                // guaranteed order.
                command.CommandText = "SELECT TABLE_NAME FROM information_schema.tables where table_name like 'Activitylogs_%'";
                command.Transaction = transaction;
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        tableNamesList.Add(reader.GetString(0));
                    }
                }
            }

            return tableNamesList;
        }

        public override void AlterActivityTable(IDbConnection connection, string tableName)
        {
            // Outside PopulateActivityCategories' per-day loop the call is only logged, before the
            // connection is even validated.
            if (!this.safeToUpdateActivity)
            {
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "SqlUpdaterWorker: AlterActivityTable: not safe to alter activity table for table name: {0}", tableName ?? string.Empty);
                return;
            }

            SqlConnection sqlConnection = connection as SqlConnection;
            if (sqlConnection == null)
            {
                throw new ArgumentException("SqlUpdaterWorker.AlterActivityTable: invalid connection(null), table: {0}", tableName ?? string.Empty);
            }

            SqlTransaction transaction = null;
            if (this.transactions.ContainsKey(sqlConnection))
            {
                transaction = this.transactions[sqlConnection];
            }

            // Add the three unindexed columns that will later filled with the categoryId
            string alterCommentText =
                string.Format(@"ALTER TABLE ""{0}"" ADD Category1 SMALLINT, Category2 SMALLINT, Category3 SMALLINT ", tableName);
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "SqlUpdaterWorker: AlterActivityTable: alter table {0}", tableName ?? string.Empty);
            using (SqlCommand command = sqlConnection.CreateCommand())
            {
                // The double quotes make the table name a delimited identifier under SQL Server's
                // usual QUOTED_IDENTIFIER ON setting, so hyphens in a date-based name are
                // accepted. The statement fails if any of the three columns already exists, and
                // inside a day transaction that failure takes the whole day back.
                command.CommandText = alterCommentText;
                command.Transaction = transaction;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Update SITESCATEGORIES to add the three columns with the first categories, assuming that sites have about three categories
        /// Some sites may just not be in the SITESCATEGORIES table
        /// </summary>
        /// <param name="connection">The sql connection, must be in time</param>
        /// <param name="tableName">The name of the activitylogs table</param>
        public override void UpdateActivityTableWithCategories(IDbConnection connection, string tableName)
        {
            if (!this.safeToUpdateActivity)
            {
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "SqlUpdaterWorker: AlterActivityTable: not safe to update activity for table name: {0}", tableName ?? string.Empty);
                return;
            }

            SqlConnection sqlConnection = connection as SqlConnection;
            if (sqlConnection == null)
            {
                throw new ArgumentException("SqlUpdaterWorker.UpdateActivityTable: invalid connection(null), table: {0}", tableName ?? string.Empty);
            }

            SqlTransaction transaction = null;
            if (this.transactions.ContainsKey(sqlConnection))
            {
                transaction = this.transactions[sqlConnection];
            }

            // Qualifies the log table with the configured database and the dbo schema,
            // bracket-quoting both names.
            string fullTableName = string.Format(
                                    @"[{0}].[dbo].[{1}]",
                                    this.settings.DatabaseSettings.DatabaseName,
                                    tableName);

            StringBuilder commandTextBuilder = new StringBuilder();
            // First pass: each row's Category1 becomes the category of its SiteID whose
            // CATEGORIES.Name sorts first. The inner join leaves out category ids missing from
            // CATEGORIES, and a site with no SITESCATEGORIES rows gets NULL because the subquery
            // returns nothing.
            commandTextBuilder.Append("UPDATE A  ");
            commandTextBuilder.Append("SET A.Category1 = ( ");
            commandTextBuilder.Append("\t\tselect top 1 sc.CategoryId ");
            commandTextBuilder.AppendFormat("\t\tfrom [{0}].[dbo].SITESCATEGORIES as sc ", this.settings.DatabaseSettings.DatabaseName);
            commandTextBuilder.AppendFormat("\t\tinner join [{0}].[dbo].CATEGORIES cat on cat.Id = sc.categoryid ", this.settings.DatabaseSettings.DatabaseName);
            commandTextBuilder.Append("\t\twhere sc.siteid = A.SiteID order by cat.Name asc ");
            commandTextBuilder.Append("\t  )");
            commandTextBuilder.AppendFormat("FROM {0} AS A  ", fullTableName);
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "SqlUpdaterWorker: updating first category column from table: {0}", tableName ?? string.Empty);

            using (SqlCommand command = sqlConnection.CreateCommand())
            {
                command.CommandText = commandTextBuilder.ToString();
                // 1200 seconds, that is 20 minutes, for this pass, which rewrites every row of the
                // day's log table.
                command.CommandTimeout = 1200;
                command.Transaction = transaction;
                command.ExecuteNonQuery();
            }

            commandTextBuilder.Clear();
            // Second pass reads the Category1 values just written, so it must follow the first.
            // Where Category1 is NULL, the inequality is unknown under standard null handling, no
            // row qualifies and Category2 stays NULL. This pass and the third use a left outer
            // join, so category ids missing from CATEGORIES stay candidates.
            commandTextBuilder.Append("UPDATE A  ");
            commandTextBuilder.Append("SET A.Category2 = ( ");
            commandTextBuilder.Append("\t\t\tselect top 1 sc.CategoryId ");
            commandTextBuilder.AppendFormat("\t\t\t from [{0}].[dbo].SITESCATEGORIES as sc ", this.settings.DatabaseSettings.DatabaseName);
            commandTextBuilder.AppendFormat("\t\t\t left outer join [{0}].[dbo].CATEGORIES cat on cat.Id = sc.categoryid ", this.settings.DatabaseSettings.DatabaseName);
            commandTextBuilder.Append("\t\t\t where sc.siteid = A.SiteID and (sc.categoryid <> A.Category1) order by cat.Name asc\t\t\t");
            commandTextBuilder.Append("\t  ) ");
            commandTextBuilder.AppendFormat("FROM {0} AS A  ", fullTableName);
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "SqlUpdaterWorker: updating second category column from table: {0}", tableName ?? string.Empty);
            using (SqlCommand command = sqlConnection.CreateCommand())
            {
                command.CommandText = commandTextBuilder.ToString();
                command.CommandTimeout = 1200;
                command.Transaction = transaction;
                command.ExecuteNonQuery();
            }

            commandTextBuilder.Clear();
            // Third pass excludes both earlier picks. For example, a site with categories named B,
            // A and C gets A, B and C in order; a site with one category gets NULL in Category2,
            // and then NULL in Category3 by the same null rule.
            commandTextBuilder.Append("UPDATE A  ");
            commandTextBuilder.Append("SET A.Category3 = ( ");
            commandTextBuilder.Append("\t\tselect top 1 sc.CategoryId ");
            commandTextBuilder.AppendFormat("\t\tfrom [{0}].[dbo].SITESCATEGORIES as sc ", this.settings.DatabaseSettings.DatabaseName);
            commandTextBuilder.AppendFormat("\t\tleft outer join [{0}].[dbo].CATEGORIES cat on cat.Id = sc.categoryid ", this.settings.DatabaseSettings.DatabaseName);
            commandTextBuilder.Append("\t\twhere sc.siteid = a.siteid and (sc.categoryid <> A.Category1 and sc.categoryid <> A.Category2) order by cat.Name asc ");
            commandTextBuilder.Append("\t   ) ");
            commandTextBuilder.AppendFormat("FROM {0} AS A  ", fullTableName);
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "SqlUpdaterWorker: updating third category column from table: {0}", tableName ?? string.Empty);

            using (SqlCommand command = sqlConnection.CreateCommand())
            {
                command.CommandText = commandTextBuilder.ToString();
                command.CommandTimeout = 1200; // 20 min
                command.Transaction = transaction;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Drops SP_ADD_SITE_CATEGORY and then SitesCategories in the registered transaction, so
        /// both drops share the connection's Terminate outcome. Either statement raises
        /// SqlException if its object is already gone. PopulateActivityCategories joins
        /// SitesCategories, so it cannot run once these drops are committed.
        /// </summary>
        public override void DeleteSitesCategoriesTable(IDbConnection connection)
        {
            SqlConnection sqlConnection = connection as SqlConnection;
            if (sqlConnection == null)
            {
                throw new ArgumentException("SqlUpdaterWorker.DeleteSitesCategoriesTable: invalid connection(null)");
            }

            SqlTransaction transaction = null;
            if (this.transactions.ContainsKey(sqlConnection))
            {
                transaction = this.transactions[sqlConnection];
            }

            Log.Trace.TraceEvent(TraceEventType.Information, 0, "SqlUpdaterWorker: DeleteSitesCateoriesTable: Attempting to drop SitesCategories table and sp_add_site_category procedure");

            // delete the procedure
            using (SqlCommand command = sqlConnection.CreateCommand())
            {
                command.CommandText = "DROP PROCEDURE SP_ADD_SITE_CATEGORY";
                command.Transaction = transaction;
                command.ExecuteNonQuery();
            }

            // delete si sitescategories
            using (SqlCommand command = sqlConnection.CreateCommand())
            {
                command.CommandText = "DROP TABLE SitesCategories";
                command.Transaction = transaction;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Fills ActivityCategories and each day's log-table category columns, committing one
        /// transaction per date so an interrupted run can resume. Pending dates live in the dates
        /// table: created and filled on a fresh run, read back on a resumed one. Each date's row is
        /// deleted in the same transaction that processes that date.
        /// </summary>
        public override void PopulateActivityCategories(IDbConnection connection, List<DateTime> availableDates)
        {
            SqlConnection sqlConnection = connection as SqlConnection;
            if (sqlConnection == null)
            {
                throw new ArgumentException("SqlUpdaterWorker.PopulateActivityCategories: invalid connection(null), for number of dates: {0}", availableDates == null ? string.Empty : availableDates.Count.ToString());
            }

            SqlTransaction transaction = null;
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "SqlUpdaterWorker: PopulateActivityCategories for {0} available dates", availableDates != null ? availableDates.Count.ToString() : string.Empty);
            // The transaction from CreateConnection is used once here and then committed, so the
            // setup work below is durable before any day is processed.
            if (this.transactions.ContainsKey(sqlConnection))
            {
                transaction = this.transactions[sqlConnection];

                // prepare the update table
                if (!this.IsUpdateing(sqlConnection))
                {
                    this.PrepareTemporaryTable(sqlConnection, transaction, availableDates);
                }

                SetDbVersion(sqlConnection, transaction, "3.5", string.Empty);

                // commit new created tables
                // this was the first try to add acvitity, so the script failed, database schema must be update to prevent data corruption
                // in further script execution
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "SqlUpdaterWorker: PopulateActivityCategories: commit to change database version to 3.5 and create new temp update table");
                // Makes the version change and the dates list permanent together; from here until
                // a day transaction is installed, the connection has no registered transaction.
                transaction.Commit();

                this.transactions.Remove(sqlConnection);
            }

            // Uses the state captured at connect time, so a fresh run does not re-read the rows it
            // just wrote and keeps the caller's list, which holds the same values.
            if (this.IsUpdateing(sqlConnection))
            {
                availableDates = this.ReadDatesFromTemporaryTable(sqlConnection);
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "SqlUpdaterWorker: PopulateActivityCategories: read {0} available dates from temp update table", availableDates != null ? availableDates.Count.ToString() : string.Empty);
            }

            StringBuilder commandTextBuilder = new StringBuilder();
            // One parameterized statement is reused for every date. Each ActivityStatistics row of
            // that date yields one ActivityCategories row per category its site has in
            // SitesCategories, copying download, upload and hit counts, so a site with three
            // categories yields three rows per statistics row.
            commandTextBuilder.Append("INSERT INTO ActivityCategories (ActivityStatisticsId, CategoryId, Download, Upload, Hits) ");
            commandTextBuilder.Append("SELECT ActivityStatistics.Id, SitesCategories.CategoryId, ActivityStatistics.Download, ActivityStatistics.Upload, ActivityStatistics.Hits ");
            commandTextBuilder.Append("FROM ActivityStatistics ");
            commandTextBuilder.Append("INNER JOIN SitesCategories ON SitesCategories.SITEID = ActivityStatistics.SITEID ");
            commandTextBuilder.Append("WHERE ActivityStatistics.\"Date\" = @GivenDate");

            // Opens the gate for AlterActivityTable and UpdateActivityTableWithCategories, which
            // receive only the connection and find the day transaction through the map.
            this.safeToUpdateActivity = true;

            foreach (var dateValue in availableDates)
            {
                using (SqlTransaction dayTransaction = sqlConnection.BeginTransaction())
                {
                    try
                    {
                        //// each day: insert into activitycategories and update the table
                        this.transactions[sqlConnection] = dayTransaction;
                        // The indexer above adds or replaces the entry, so the helpers' map
                        // lookups put their commands into this day's transaction whether or not an
                        // entry existed.
                        using (SqlCommand command = sqlConnection.CreateCommand())
                        {
                            command.CommandText = commandTextBuilder.ToString();
                            command.Transaction = dayTransaction;
                            command.CommandTimeout = 1200; // 20 min
                            SqlParameter dateParameter = command.CreateParameter();
                            dateParameter.ParameterName = "GivenDate";
                            dateParameter.Value = dateValue;
                            command.Parameters.Add(dateParameter);
                            Log.Trace.TraceEvent(TraceEventType.Information, 0, "SqlUpdaterWorker: PopulateActivityCategories: adding entries to activitycategories table from date: {0}", dateValue);
                            command.ExecuteNonQuery();
                        }

                        // The log table name is the fixed prefix plus the date as year, month and
                        // day joined by hyphens; the time part of the date is ignored.
                        string activityLogsTableName = string.Format("Activitylogs_{0:yyyy-MM-dd}", dateValue);
                        this.AlterActivityTable(connection, activityLogsTableName);
                        this.UpdateActivityTableWithCategories(connection, activityLogsTableName);

                        // remove it from the update table
                        this.RemoveDateFromUpdateTable(sqlConnection, dayTransaction, dateValue);
                        // Unregistering before Commit keeps the map from holding a finished
                        // transaction.
                        this.transactions.Remove(sqlConnection);
                        Log.Trace.TraceEvent(TraceEventType.Information, 0, "SqlUpdaterWorker: PopulateActivityCategories: Commit to adding values to activity categories, updateing activity logs table and removing date from temp update table for date: {0}", dateValue);
                        // The commit covers the inserted rows, the new columns and their values,
                        // and the removal of the date row, so a failure before this point leaves
                        // that day untouched and still listed.
                        dayTransaction.Commit();
                    }
                    catch
                    {
                        // The day transaction is rolled back when disposed, so it must not stay
                        // registered for Terminate.
                        this.transactions.Remove(sqlConnection);
                        // Rethrowing leaves earlier days committed and the failed date, with all
                        // dates after it, still listed in the dates table for the next run.
                        throw;
                    }
                }


                // shrink the database
                using (SqlCommand command = sqlConnection.CreateCommand())
                {
                    // Runs after the day's commit and with no transaction set, which SqlClient
                    // accepts only because no local transaction is pending on the connection at
                    // this point. NOTRUNCATE moves pages toward the front of the files without
                    // releasing space to the operating system.
                    command.CommandText = string.Format("dbcc shrinkdatabase ([{0}], NOTRUNCATE)", this.settings.DatabaseSettings.DatabaseName);
                    command.CommandTimeout = 1200; // 20 min
                    Log.Trace.TraceEvent(TraceEventType.Information, 0, "SqlUpdaterWorker: PopulateActivityCategories: shrink database after processing date {0}", dateValue);
                    command.ExecuteNonQuery();
                }
            }

            // Closes the gate once every listed date has been processed.
            this.safeToUpdateActivity = false;

            // A new transaction holds the drop of the dates table and any later work on this
            // connection, and Terminate ends it. No entry for this connection exists on any path
            // here, since the setup transaction and each day transaction were removed, so Add does
            // not throw.
            transaction = sqlConnection.BeginTransaction();
            this.transactions.Add(sqlConnection, transaction);

            // we need to delete activity update table (bye bye)
            this.RemoveTemporaryTable(sqlConnection, transaction);
        }

        /// <summary>
        /// True only for a connection CreateConnection recorded while the dates table existed;
        /// connections it never saw count as not updating.
        /// </summary>
        private bool IsUpdateing(SqlConnection sqlConnection)
        {
            return this.updateingStates.ContainsKey(sqlConnection) && this.updateingStates[sqlConnection];
        }

        public override void TriggerSurfTimeCalculation(IDbConnection connection, DateTime date)
        {
            SqlConnection sqlConnection = connection as SqlConnection;
            if (sqlConnection == null)
            {
                throw new ArgumentException("SqlUpdaterWorker.TriggerSurfTimeCalculation: invalid connection(null), for date: {0}", date.ToString());
            }

            SqlTransaction transaction = null;
            if (this.transactions.ContainsKey(sqlConnection))
            {
                transaction = this.transactions[sqlConnection];
            }

            // Runs the surf-time procedure for one date inside the registered transaction, passing
            // the date and the day's log-table name, built with an upper-case prefix and the
            // yyyy-MM-dd form of the date.
            using (SqlCommand command = sqlConnection.CreateCommand())
            {
                command.CommandText = "SP_COMP_USERCATEGSITESURFTIME";
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = 300; // 5 min - or we timeout!
                command.Transaction = transaction;
                SqlParameter datetimeParameter = command.CreateParameter();
                datetimeParameter.ParameterName = "DATE";
                datetimeParameter.Value = date;
                command.Parameters.Add(datetimeParameter);
                SqlParameter tablenameParameter = command.CreateParameter();
                tablenameParameter.ParameterName = "TABLENAME";
                tablenameParameter.Value = string.Format("ACTIVITYLOGS_{0:yyyy-MM-dd}", date);
                command.Parameters.Add(tablenameParameter);
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "SqlUpdaterWorker.TriggerSurfTimeCalculation: computing surf time for date: {0}", date);
                command.ExecuteNonQuery();
            }
                
        }

        /// <summary>
        /// Writes the enum's integer value as the schema version, with the base class's description
        /// for it, into DBVersion in the registered transaction; without one the update takes
        /// effect immediately.
        /// </summary>
        public override void UpgradeVersion(IDbConnection connection, BeldaTiaSchemaVersion version)
        {
            SqlConnection sqlConnection = connection as SqlConnection;
            if (sqlConnection == null)
            {
                throw new ArgumentException("sqlUpdaterWorker.UpgradeVersion: invalid connection(null)");
            }

            SqlTransaction transaction = null;
            if (this.transactions.ContainsKey(sqlConnection))
            {
                transaction = this.transactions[sqlConnection];
            }

            SetDbVersion(sqlConnection, transaction, ((int)version).ToString(), GetDbSchemaDescription(version));
        }

        /// <summary>
        /// Uses the passed connection or, when none is given, a new one to the configured database,
        /// which finally closes again. A passed connection that was closed is opened and left open.
        /// Any exception, such as an unreachable server or a missing DBVersion table, is logged and
        /// leaves the result NotAvailable.
        /// </summary>
        public override BeldaTiaSchemaVersion GetDbVersion(IDbConnection connection = null)
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "SqlUpdaterWorker: GetDbVersion");
            var version = BeldaTiaSchemaVersion.NotAvailable;
            bool localConnection = connection == null;

            try
            {
                if (localConnection)
                {
                    connection = new SqlConnection(this.GetConnectionString(false));
                }

                // Only the Closed state triggers Open; a passed connection in any other state is
                // used as it is.
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }

                string sqlCmd = string.Format("SELECT TOP 1 SchemaVersion FROM DBVersion");
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = sqlCmd;

                    var versionObj = command.ExecuteScalar();
                    if (versionObj == null)
                    {
                        Log.Trace.TraceEvent(TraceEventType.Warning, 0, "SqlUpdaterWorker: SchemaVersion version not found");
                    }
                    else
                    {
                        // Going through double accepts integer or fractional stored values; the
                        // int cast truncates, so a stored 3.5 becomes version 3.
                        version = (BeldaTiaSchemaVersion)(int)Convert.ToDouble(versionObj);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "SqlUpdaterWorker: GetDbVersion failed with error " + ex);
            }
            finally
            {
                // Only a connection created here is closed; one passed in by the caller stays open.
                if (localConnection)
                {
                    connection.Close();
                }
            }

            return version;
        }

        /// <summary>
        /// Converts the three tables in a fixed order, all in the registered transaction; a failure
        /// on one table stops the rest and leaves the outcome to Terminate.
        /// </summary>
        public override void ExecuteSpecificTasks(IDbConnection connection)
        {
            SqlConnection sqlConnection = connection as SqlConnection;
            if (sqlConnection == null)
            {
                throw new ArgumentException("sqlUpdaterWorker.ExecuteSpecificTasks: invalid connection(null)");
            }

            this.UpdateToUnicode(sqlConnection, SitesTableName);
            this.UpdateToUnicode(sqlConnection, DomainsTableName);
            this.UpdateToUnicode(sqlConnection, SearchTermsTableName);
        }

        /// <summary>
        /// Rebuilds Name as NVARCHAR(255) through a temporary Aux column: copy out, drop the index
        /// and the column, re-add the column, copy back, drop Aux, recreate the index. For Sites
        /// the index handled is IX_Sites_Name on [database].[dbo].[Sites]. The re-added Name has no
        /// NOT NULL and is placed after the existing columns.
        /// </summary>
        private void UpdateToUnicode(SqlConnection sqlConnection, string tableName)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "SqlUpdateWorker: UpdateToUnicode for table: {0}", tableName ?? string.Empty);
            SqlTransaction transaction = null;
            if (this.transactions.ContainsKey(sqlConnection))
            {
                transaction = this.transactions[sqlConnection];
            }

            string fullTableName = string.Format(
                                    @"[{0}].[dbo].[{1}]",
                                    this.settings.DatabaseSettings.DatabaseName,
                                    tableName);

            // Aux receives every Name value before the original column is dropped, so no name is
            // lost between the drop and the re-add.
            string alterCommentText = string.Format("alter table {0} add Aux NVARCHAR(255)", fullTableName);
            this.ExecuteCommandText(alterCommentText, transaction, sqlConnection);

            alterCommentText = string.Format("update A SET A.Aux = A.Name from {0} as A", fullTableName);
            this.ExecuteCommandText(alterCommentText, transaction, sqlConnection);

            // The index goes first because SQL Server refuses to drop a column that an index
            // depends on; this statement fails if no index with exactly this name exists.
            alterCommentText = string.Format("drop index IX_{0}_Name on {1}", tableName, fullTableName);
            this.ExecuteCommandText(alterCommentText, transaction, sqlConnection);

            alterCommentText = string.Format("alter table {0} drop column Name", fullTableName);
            this.ExecuteCommandText(alterCommentText, transaction, sqlConnection);
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "SqlUpdaterWorker: UpdateToUnicode: updating table: {0}, dropped old name column", tableName ?? string.Empty);

            // The new column takes the original name, so the copy back and the rebuilt index below
            // refer to Name as before.
            alterCommentText = string.Format("alter table {0} add Name NVARCHAR(255)", fullTableName);
            this.ExecuteCommandText(alterCommentText, transaction, sqlConnection);

            alterCommentText = string.Format("update A set A.Name = A.Aux from {0} as A", fullTableName);
            this.ExecuteCommandText(alterCommentText, transaction, sqlConnection);

            alterCommentText = string.Format("alter table {0} drop column Aux", fullTableName);
            this.ExecuteCommandText(alterCommentText, transaction, sqlConnection);

            // Recreates the nonclustered index under its original name, ascending on Name, with
            // explicit options and on the PRIMARY filegroup.
            alterCommentText = string.Format("CREATE NONCLUSTERED INDEX [IX_{0}_Name] ON {1} (" +
                                              "\t[Name] ASC " +
                                              ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY] ", tableName, fullTableName);
            this.ExecuteCommandText(alterCommentText, transaction, sqlConnection);
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "SqlUpdaterWorker: UpdateToUnicode: updating table: {0} finished", tableName ?? string.Empty);
        }

        /// <summary>
        /// Updates every row of DBVersion, as there is no WHERE clause. The version text goes into
        /// the SQL unquoted, so it must be a numeric literal such as "3.5" or an integer string;
        /// the description goes through a parameter, and null is stored as an empty string.
        /// </summary>
        private static void SetDbVersion(SqlConnection sqlConnection, SqlTransaction sqlTransaction, string version, string versionDescription)
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "SqlUpdaterWorker: SetDbVersion {0} - {1}", version, versionDescription);
            string commandText = string.Format("UPDATE DBVersion SET SchemaVersion = {0}, BELDATIA = @description", version);
            using (SqlCommand command = sqlConnection.CreateCommand())
            {
                command.CommandText = commandText;
                command.Transaction = sqlTransaction;
                command.Parameters.AddWithValue("@description", versionDescription ?? string.Empty);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Determines the version of the SQL Server
        /// </summary>
        /// <param name="connection">SqlConneciton with an open connection</param>
        private void DetermineSQLServerVersion(SqlConnection connection)
        {
            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT SERVERPROPERTY('productversion')";

                try
                {
                    // SERVERPROPERTY('productversion') comes back as a string value, so the direct
                    // cast holds.
                    var version = (string)command.ExecuteScalar();
                    // format is 9.00.5000.00 for 2005, so we extract the first one.
                    if (!string.IsNullOrWhiteSpace(version) && version.Contains('.'))
                    {
                        // Only the text before the first dot is parsed: for 9.00.5000.00 that is
                        // 9, below 10, so the 2005 scripts are chosen later. A failed parse writes
                        // 0 into the field through the out argument, which also selects the 2005
                        // scripts.
                        int.TryParse(version.Substring(0, version.IndexOf('.')), out this.sqlServerMajorVersion);
                        // 9 = SQL Server 2005
                        // 10 = SQL Server 2008
                        // 10 = SQL Server 2008 R2
                        // 11 = SQL Server 2012 
                    }
                }
                catch (SqlException)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Parses the stream after encountering a specific string, at the end of sql code
        /// </summary>
        /// <param name="source">the stream to parse</param>
        /// <param name="start">the sequencce to stop parsing</param>
        /// <returns>the string sequence</returns>
        private string ParseTextAfter(StreamReader source, string start)
        {
            string foundTableCreationSequence;
            StringBuilder builder = new StringBuilder();

            // Further lines are read only when the base-class search reports the marker found.
            // Reading stops at end of stream or at the next line beginning with an object header;
            // that line is consumed but not kept, so the result holds just this object's script,
            // each line ending with the platform newline.
            if (DbUpdaterBase.FindTextInStream(source, start, true, out foundTableCreationSequence))
            {
                string currentLine = string.Empty;
                bool isFinished = false;
                while (!source.EndOfStream && !isFinished)
                {
                    currentLine = source.ReadLine();
                    if (currentLine.StartsWith("/****** Object:"))
                    {
                        isFinished = true;
                    }
                    else
                    {
                        builder.AppendLine(currentLine);
                    }
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// One row from information_schema means the table exists. The command carries no
        /// transaction, and any exception, whatever its cause, is reported as false rather than
        /// thrown.
        /// </summary>
        private bool DoesTempUpdateTableExists(SqlConnection connection)
        {
            string query = string.Format("SELECT 1 FROM information_schema.tables where table_name = '{0}'", UpdateTableName);
            try
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = query;
                    bool exists = false;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        exists = reader.Read();
                        reader.Close();
                    }

                    return exists;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// prepares the temp table as activitylogs do not share the same category, we need a table
        /// to store the dates we need to update, in case we run the update again - there could be a system crash
        /// </summary>
        /// <param name="connection">the sql connection, opened</param>
        /// <param name="transaction">the transaction, newly created, to set the scope</param>
        /// <param name="availableDates">the available dates list</param>
        private void PrepareTemporaryTable(SqlConnection connection, SqlTransaction transaction, List<DateTime> availableDates)
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "SqlUpdaterWorker: PrepareTemporaryTable for {0} dates", availableDates != null ? availableDates.Count : 0);
            // One bigint column of DateTime tick counts keeps each date's full value, so the later
            // reads and the delete match exact values; the DateTimeKind is not stored.
            string command = string.Format(
                        "create table [dbo].[{0}] ([DateTicksValue] [bigint] NOT NULL)",
                        UpdateTableName);
            using (SqlCommand sqlCommand = connection.CreateCommand())
            {
                sqlCommand.Transaction = transaction;
                sqlCommand.CommandText = command;

                // create it
                sqlCommand.ExecuteNonQuery();
            }

            // very slow approach, but it doesn't matter, in case the service crash
            // we don't loose a lot of activity information and don't ruin the days activitylogs
            foreach (var dateValue in availableDates)
            {
                using (SqlCommand sqlCommand = connection.CreateCommand())
                {
                    sqlCommand.Transaction = transaction;
                    // Ticks are a long, so they go straight into the statement text with no
                    // quoting; each insert joins the setup transaction and commits with it.
                    sqlCommand.CommandText = string.Format("insert into [dbo].[{0}] values({1})", UpdateTableName, dateValue.Ticks);
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Runs with no transaction, which works because PopulateActivityCategories has already
        /// committed and unregistered its setup transaction before calling this. With no ORDER BY,
        /// resumed dates may come back in a different order from the original list.
        /// </summary>
        private List<DateTime> ReadDatesFromTemporaryTable(SqlConnection connection)
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "SqlUpdaterWorker: ReadDatesFromTemporaryTable");
            List<DateTime> dates = new List<DateTime>();
            using (SqlCommand sqlCommand = connection.CreateCommand())
            {
                sqlCommand.CommandText = string.Format("select DateTicksValue from {0}", UpdateTableName);
                using (SqlDataReader reader = sqlCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var dateTicks = reader.GetInt64(0);
                        dates.Add(new DateTime(dateTicks));
                    }
                }
            }
            
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "SqlUpdaterWorker: ReadDatesFromTemporaryTable: found {0} dates", dates.Count);
            return dates;
        }

        /// <summary>
        /// Deletes every row with this exact tick count inside the day transaction, so the removal
        /// commits or rolls back with that day's changes.
        /// </summary>
        private void RemoveDateFromUpdateTable(SqlConnection connection, SqlTransaction transaction, DateTime dateValue)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "SqlUpdaterWorker: RemoveDateFromUpdateTable date {0}", dateValue);
            using (SqlCommand command = connection.CreateCommand())
            {
                command.Transaction = transaction;
                command.CommandText = string.Format("delete from [dbo].[{0}] where [DateTicksValue] = {1}", UpdateTableName, dateValue.Ticks);
                command.ExecuteNonQuery();
            }

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "SqlUpdaterWorker: RemoveDateFromUpdateTable: date {0} removed", dateValue);
        }

        /// <summary>
        /// Drops the dates table in the given transaction, which PopulateActivityCategories leaves
        /// registered for Terminate. After a rollback the table remains, and the next connection
        /// starts in updating state.
        /// </summary>
        private void RemoveTemporaryTable(SqlConnection connection, SqlTransaction transaction)
        {
            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "SqlUpdaterWorker: RemoveTemporaryTable");
            string command = string.Format("drop table [dbo].[{0}]", UpdateTableName);
            using (SqlCommand sqlCommand = connection.CreateCommand())
            {
                sqlCommand.Transaction = transaction;
                sqlCommand.CommandText = command;

                sqlCommand.ExecuteNonQuery();
            }

            Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "SqlUpdaterWorker: RemoveTemporaryTable: removed");
        }

        /// <summary>
        /// Runs one statement with SqlClient's default 30-second command timeout, unlike the longer
        /// explicit timeouts elsewhere.
        /// </summary>
        private void ExecuteCommandText(string commandText, SqlTransaction transaction, SqlConnection connection)
        {
            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandText = commandText;
                command.Transaction = transaction;
                command.ExecuteNonQuery();
            }
        }

        public override void UpgradeDBToSr2(IDbConnection connection)
        {
            SqlConnection sqlConnection = connection as SqlConnection;
            if (sqlConnection == null)
            {
                throw new ArgumentException("sqlUpdaterWorker.UpgradeDBToSr2: invalid connection(null)");
            }

            // The resource is chosen by the version being upgraded from, so the move to SR2 uses
            // the script stored under BeldaTia2012SR1.
            var scriptReosurceName = this.GetUpgradeScriptResourceName(BeldaTiaSchemaVersion.BeldaTia2012SR1);
            var resourceStream = this.GetScriptResourceStream(scriptReosurceName);
            // The script runs in whatever transaction is registered, and ExecuteSqlScript disposes
            // the resource stream when done.
            this.ExecuteSqlScript(sqlConnection, resourceStream);
        }

        public override void UpgradeDbStructureToBeldatia2013(IDbConnection connection)
        {
            SqlConnection sqlConnection = connection as SqlConnection;
            if (sqlConnection == null)
            {
                throw new ArgumentException("sqlUpdaterWorker.UpgradeDbStructureToBeldatia2013: invalid connection(null)");
            }

            // The key is the R2 SR value, the version this step upgrades from, so the
            // SqlServer2005 or SqlServer2008 "2013 upgrade" script is chosen.
            var scriptReosurceName = this.GetUpgradeScriptResourceName(BeldaTiaSchemaVersion.BeldaTia2012R2SR);
            var resourceStream = this.GetScriptResourceStream(scriptReosurceName);
            this.ExecuteSqlScript(sqlConnection, resourceStream);
        }

        public override void UpgradeDbStructureToBeldatia2012R2SR(IDbConnection connection)
        {
            SqlConnection sqlConnection = connection as SqlConnection;
            if (sqlConnection == null)
            {
                throw new ArgumentException("SqlUpdaterWorker.UpgradeDbStructureToBeldatia2012R2SR: invalid connection(null)");
            }

            // The key is the R2 value, the version being upgraded from, which selects the "2012 R2
            // upgrade" script for the detected server.
            var scriptReosurceName = this.GetUpgradeScriptResourceName(BeldaTiaSchemaVersion.BeldaTia2012R2);
            var resourceStream = this.GetScriptResourceStream(scriptReosurceName);
            this.ExecuteSqlScript(sqlConnection, resourceStream);
        }

        /// <summary>
        /// Reads the whole script, splits it at lines beginning with GO as ExecuteTask does, and
        /// runs each non-blank batch with a 600-second timeout. Disposing the StreamReader also
        /// closes the passed stream.
        /// </summary>
        private void ExecuteSqlScript(SqlConnection connection, Stream scriptStream)
        {
            string[] commandSequence = null;
            Regex splitter = new Regex(@"^GO", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            var trimChars = new char[] { '\n', '\r', ' ' };

            using (StreamReader reader = new StreamReader(scriptStream))
            {
                string sqlCommands = reader.ReadToEnd();
                commandSequence = splitter.Split(sqlCommands);
            }

            foreach (string singleCommand in commandSequence)
            {
                if (!string.IsNullOrEmpty(singleCommand.Trim(trimChars)))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = singleCommand;
                        command.CommandTimeout = 600; // 10 min
                        command.CommandType = CommandType.Text;

                        // The map is checked for each batch, so every batch joins whatever
                        // transaction is registered at that moment, or none.
                        command.Transaction = this.transactions.ContainsKey(connection) ? this.transactions[connection] : null;
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Maps the version being upgraded from to an embedded script name, choosing the
        /// SqlServer2005 or SqlServer2008 variant by the major version Initialize found. A reported
        /// 9.00.5000.00 gives 9, so the SR1 case returns the SqlServer2005 2012 SR1 name, while 10
        /// or more returns the SqlServer2008 one. Any other enum value, including NotAvailable,
        /// throws ArgumentException.
        /// </summary>
        public override string GetUpgradeScriptResourceName(BeldaTiaSchemaVersion currentVersion)
        {
            switch (currentVersion)
            {
                case BeldaTiaSchemaVersion.BeldaTia2012:
                    if (this.sqlServerMajorVersion < sqlServer2008MajorVersion) // is it possible?
                    {
                        return "BeldaTia.DataImporter.SqlServer2005 2012 upgrade.sql";
                    }
                    else
                    {
                        return "BeldaTia.DataImporter.SqlServer2008 2012 upgrade.sql";
                    }
                case BeldaTiaSchemaVersion.BeldaTia2012SR1:
                    if (this.sqlServerMajorVersion < sqlServer2008MajorVersion) // even if highly improbable
                    {
                        return "BeldaTia.DataImporter.SqlServer2005 2012 SR1 upgrade.sql";
                    }
                    else
                    {
                        return "BeldaTia.DataImporter.SqlServer2008 2012 SR1 upgrade.sql";
                    }

                case BeldaTiaSchemaVersion.BeldaTia2012R2:
                    if (this.sqlServerMajorVersion < sqlServer2008MajorVersion) // even if highly improbable
                    {
                        return "BeldaTia.DataImporter.SqlServer2005 2012 R2 upgrade.sql";
                    }
                    else
                    {
                        return "BeldaTia.DataImporter.SqlServer2008 2012 R2 upgrade.sql";
                    }
                case BeldaTiaSchemaVersion.BeldaTia2012R2SR:
                    if (this.sqlServerMajorVersion < sqlServer2008MajorVersion) // even if highly improbable
                    {
                        return "BeldaTia.DataImporter.SqlServer2005 2013 upgrade.sql";
                    }
                    else
                    {
                        return "BeldaTia.DataImporter.SqlServer2008 2013 upgrade.sql";
                    }
                default:
                    throw new ArgumentException("GetUpgradeScriptResourceName: Invalid Schema Version {0}", currentVersion.ToString());
            }
        }
    }
}
