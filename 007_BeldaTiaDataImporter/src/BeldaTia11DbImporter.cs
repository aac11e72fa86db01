/*
 * Copies alert logs, search-term logs and per-day activity-log tables from a version 11.0 source
 * database into a Microsoft SQL destination, as a background worker step. Import checks the
 * destination type and the source version, then counts rows to size the progress bar. It streams
 * each source query through a reader and hands rows to the base-class Add methods in batches.
 * Last, it runs a surf-time stored procedure once per day table. The static activityLogsTableNames
 * list is filled while counting and read by every later step, so GetTotalItemsCount must run
 * before ImportMessages and UpdateSurfTime. Subclasses supply the SQL text, the source connection
 * and how commands are prepared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;
using BeldaTia.Dal;

namespace BeldaTia.DataImporter
{
    /// <summary>
    /// Subclasses supply all source-specific parts: the query strings, the source connection string
    /// and connection, ActivityId for tracing, and PrepareCommand, which joins a select with its
    /// where clause.
    /// </summary>
    internal abstract class BeldaTia11DbImporter : BeldaTiaImporterBase
    {
        /// <summary>
        /// GetDatabaseVersion's result is compared to this value as an exact ordinal string, so a
        /// source reporting "11.00" or "11.0 " is rejected.
        /// </summary>
        private const string currentDbVersion = "11.0";
        /// <summary>
        /// Applied to each SP_COMPUTE_SURFTIME call, and there is one call per activity-log table,
        /// so a run over N tables can take up to N times this limit.
        /// </summary>
        private const int computeSurfTimeExecutionTimeoutInSeconds = 18000; // 5 hours

        /// <summary>
        /// Filled in by MEF composition; supplies the destination database settings and password,
        /// and is read by the destination type check, the destination connection string and the
        /// shrink step.
        /// </summary>
        [Import]
        private IGeneralSettings GeneralSettings { get; set; }

        /// <summary>
        /// Filled in by MEF composition; ProcessPendingBulkData is called after each activity table
        /// and again before surf time is computed, so queued rows are written before the later
        /// steps use them.
        /// </summary>
        [Import]
        protected IBulkDataInserter BulkDataInserter { get; set; }

        /// <summary>
        /// Filled positionally by GetDestinationDatabaseConnectionString: {0} server address, {1}
        /// database name, {2} user name, {3} password; the values are inserted as given.
        /// </summary>
        private const string SqlAuthConnectionString = "Data Source={0};Initial Catalog={1};User ID={2};Password={3}";
        private const string SqlIntegratedConnectionString = "Data Source={0};Initial Catalog={1};Integrated Security=true";

        /// <summary>
        /// Progress units credited per activity table during UpdateSurfTime, set to 5% of the total
        /// row count; for 10,000 rows each table adds 500.
        /// </summary>
        private int surfTimeUpdateProgressMultiplier;

        /// <summary>
        /// Only whether this query's reader returns at least one row matters; no row means the
        /// version table is taken to be absent.
        /// </summary>
        protected abstract string FindVersionTableSql { get; }

        protected abstract string SelectDbVersion { get; }
        protected abstract string SelectActivityLogsTableNamesQuery { get; }
        protected abstract string SelectActivityLogsTableNamesQueryDateRangeCondition { get; }
        protected abstract string SelectAlertLogsCountQuery { get; }
        /// <summary>
        /// These where clauses go with the matching count queries, which are passed to
        /// PrepareCommand as pairs.
        /// </summary>
        protected abstract string SelectCountWhereClauseAlertLogs { get; }
        protected abstract string SelectCountWhereClauseSearchTermLogs { get; }
        protected abstract string SelectActivityLogsCountQuery { get; }
        protected abstract string SelectSearchTermLogsCountQuery { get; }
        protected abstract string SelectAlertLogsQuery { get; }
        /// <summary>
        /// Interval where clauses go with the matching select queries, which are passed to
        /// PrepareCommand as pairs.
        /// </summary>
        protected abstract string SelectAlertLogsIntervalWhereClause { get; }
        protected abstract string SelectSearchesQuery { get; }
        protected abstract string SelectSearchTermLogsIntervalWhereClause { get; }
        /// <summary>
        /// Must contain the literal {DATABASENAME}, which ImportMessages replaces with each
        /// activity-log table name.
        /// </summary>
        protected abstract string SelectRequestMessagesQuery { get; }

        protected abstract Guid ActivityId { get; }
        /// <summary>
        /// Filled by GetActivityLogsTableNames; read by GetTotalItemsCount, ImportMessages and
        /// UpdateSurfTime in that order.
        /// </summary>
        protected static List<string> activityLogsTableNames;

        /// <summary>
        /// Source connection string passed unchanged to GetConnection.
        /// </summary>
        protected abstract string FormattedConnectionString { get; }

        public BeldaTia11DbImporter()
        {
            // Registers the upgrade type this importer handles in the base-class supportedTypes
            // list.
            supportedTypes.Add(DataImporterType.BeldaTia11PaginatedUpgrade);
            // The list is static and shared by all instances. It is created once and emptied at
            // the start of each run, so it only ever holds one run's table names.
            if (activityLogsTableNames == null)
            {
                activityLogsTableNames = new List<string>();
            }
        }

        /// <summary>
        /// Import calls Open on the result itself and disposes it afterwards.
        /// </summary>
        protected abstract DbConnection GetConnection(string connectionString);

        /// <summary>
        /// DoWork handler of the base class's background worker. Failures are recorded through
        /// SetLastError and are not rethrown; in those cases status never becomes Done and
        /// workerIsDone is not set.
        /// </summary>
        protected override void Import(object sender, DoWorkEventArgs e)
        {
            using (new ActivityTracerScope(Log.Trace, "Importing data", ActivityId))
            {
                try
                {
                    // The destination type is checked before anything touches the source.
                    if (!IsDestinationDatabaseTypeSQL())
                    {
                        var message = "Destination database type is not Microsoft SQL!";
                        Log.Trace.TraceEvent(TraceEventType.Warning, 0, message);
                        SetLastError("Import data from the database failed: {0}", message);

                        return;
                    }

                    // workerIsDone is reset here and set only after a full successful run.
                    status = DataImporterStatusType.ImportMessages;
                    workerIsDone.Reset();
                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Trying to import data from {0}", settings.DatabaseSettings.EmbededDatabasePath);

                    var connectionString = FormattedConnectionString;
                    using (var connection = GetConnection(connectionString))
                    {
                        connection.Open();
                        // Must run on the freshly opened connection, before any import query.
                        var dbVersion = GetDatabaseVersion(connection);
                        if (dbVersion != currentDbVersion)
                        {
                            // An empty version (no version table or a null value) is reported as
                            // N/A.
                            var errorMessage = string.Format("Incorrect source database version! Expected: {0}, current: {1}!", currentDbVersion, string.IsNullOrWhiteSpace(dbVersion) ? "N/A" : dbVersion);
                            Log.Trace.TraceEvent(TraceEventType.Warning, 0, errorMessage);
                            SetLastError(errorMessage);
                            return;
                        }

                        // Also fills activityLogsTableNames, which the next line's progress
                        // formula and both later steps depend on.
                        var totalItemsCount = GetTotalItemsCount(connection);
                        // The cast truncates: with 10,000 rows and 4 tables the multiplier is 500
                        // and itemsCount becomes 10,000 + 4 × 500 = 12,000; under 20 rows the
                        // multiplier is 0.
                        surfTimeUpdateProgressMultiplier = (int)(0.05 * totalItemsCount);
                        itemsCount = totalItemsCount + activityLogsTableNames.Count * surfTimeUpdateProgressMultiplier;

                        // UpdateSurfTime comes after ImportMessages so the stored procedure runs
                        // over rows already imported for each day.
                        ImportMessages(connection);
                        UpdateSurfTime();
                    }

                    workerIsDone.Set();
                    status = DataImporterStatusType.Done;
                }
                catch (Exception ex)
                {
                    // Catches everything, including DbExceptions logged and rethrown by the helper
                    // methods and cast errors from scalar results.
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Exception thrown while importing data: {0}", ex);
                    SetLastError("Import data from the database failed: {0}", ex.Message);
                }
            }
        }

        /// <summary>
        /// Builds the destination connection string from the settings. SQL Server authentication
        /// uses the user and password, and Windows authentication uses integrated security. Any
        /// other authentication type yields an empty string.
        /// </summary>
        private string GetDestinationDatabaseConnectionString(DatabaseSettings dbSettings, string password)
        {
            var address = dbSettings.SQLServerAddress;
            var databaseName = dbSettings.DatabaseName;

            if (dbSettings.AuthentificationType == AuthentificationType.SQLServer)
            {
                return String.Format(SqlAuthConnectionString, address, databaseName, dbSettings.UserName, password);
            }

            if (dbSettings.AuthentificationType == AuthentificationType.Windows)
            {
                return String.Format(SqlIntegratedConnectionString, address, databaseName);
            }

            return "";
        }

        /// <summary>
        /// Returns an unopened connection built from the current settings; callers open it and
        /// dispose it.
        /// </summary>
        private SqlConnection GetDestinationDatabaseConnection()
        {
            var dbSettings = GeneralSettings.GetDatabaseSettings();
            var connectionString = GetDestinationDatabaseConnectionString(dbSettings, GeneralSettings.GetDatabasePassword());
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// Runs DBCC SHRINKDATABASE on the destination with the database name as a parameter and a
        /// 1,200-second (20-minute) timeout. It opens its own connection, separate from the source
        /// connection. It is called after each activity table and once more after surf time.
        /// </summary>
        private void ShrinkDatabase()
        {
            using (var connection = GetDestinationDatabaseConnection())
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "dbcc shrinkdatabase (@DatabaseName)";
                    command.CommandTimeout = 1200;
                    var parameterValue = command.CreateParameter();
                    parameterValue.ParameterName = "DatabaseName";
                    parameterValue.Value = GeneralSettings.GetDatabaseSettings().DatabaseName;
                    command.Parameters.Add(parameterValue);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Imports alerts first, then searches, then each activity table in list order. After each
        /// table, pending bulk data is flushed and the destination is shrunk, so that table's rows
        /// are written before the next table is read.
        /// </summary>
        private void ImportMessages(DbConnection connection)
        {
            ImportAlertMessages(connection, ReadAlertMessage);
            ImportSearchMessages(connection, ReadSearchTermMessage);

            var selectQueryActualTableName = string.Empty;
            foreach (var activityLogTableName in activityLogsTableNames)
            {
                // Only the placeholder changes; the table name is inserted as is, and no where
                // clause is added for activity tables.
                selectQueryActualTableName = SelectRequestMessagesQuery.Replace("{DATABASENAME}", activityLogTableName);
                ImportRequestMessages(connection, selectQueryActualTableName, "", ReadRequestMessage, activityLogTableName);
                BulkDataInserter.ProcessPendingBulkData();
                ShrinkDatabase();
            }
        }

        /// <summary>
        /// Row readers take a reader positioned on a row and fill the given message from its
        /// columns by position.
        /// </summary>
        private delegate void ReadAlertMessageDelegate(DbDataReader reader, AlertLogData message);

        private delegate void ReadRequestMessageDelegate(DbDataReader reader, RequestMessage message, string activityLogsTableName);

        private delegate void ReadSearchTermMessageDelegate(DbDataReader reader, SearchTermData message);

        /// <summary>
        /// Streams alert rows and flushes them in groups of batchSize. For example, with batchSize
        /// 1,000 and 2,500 rows there are two full flushes and a final one of 500. If cancellation
        /// stops the loop early, rows already gathered are still added.
        /// </summary>
        private void ImportAlertMessages(DbConnection connection, ReadAlertMessageDelegate readAlertMessage)
        {
            try
            {
                using (var command = connection.CreateCommand())
                {
                    PrepareCommand(command, SelectAlertLogsQuery, SelectAlertLogsIntervalWhereClause);

                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Executing reader query: {0}", command.CommandText);
                    using (var reader = command.ExecuteReader())
                    {
                        var messages = new List<AlertLogData>();
                        // Read is called before the cancellation check, so on cancel the row just
                        // read is dropped and the loop ends.
                        while (reader.Read() && !worker.CancellationPending)
                        {
                            var message = new AlertLogData();
                            readAlertMessage(reader, message);
                            messages.Add(message);

                            if (messages.Count >= batchSize)
                            {
                                AddAlertMessages(messages);
                                // The same list instance is reused for the next batch.
                                messages.Clear();
                            }
                        }

                        // Add messages that are left.
                        if (messages.Count > 0)
                        {
                            AddAlertMessages(messages);
                        }
                    }
                }

                // RFirebirdSql.Data.Bug: Closing and reopening the connection between imports closes open readers and prevents a RFirebirdSql.Data.Bug described at http://www.firebirdsql.org/index.php?op=devel&sub=netprovider&id=NOT_ACCESSIBLE_WHILE_CURSOR_OPEN
                // System.NotSupportedException: Connection cannot be used while an associated reader is open.
                connection.Close();
                connection.Open();
            }
            catch (DbException ex)
            {
                // Only DbException is logged here; it is rethrown so Import records the failure.
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to get items from the database: {0}", ex);
                throw;
            }
        }

        /// <summary>
        /// Same streaming and batching as ImportAlertMessages, for search-term rows read by the
        /// given delegate.
        /// </summary>
        private void ImportSearchMessages(DbConnection connection, ReadSearchTermMessageDelegate readSearchTermMessage)
        {
            try
            {
                using (var command = connection.CreateCommand())
                {
                    PrepareCommand(command, SelectSearchesQuery, SelectSearchTermLogsIntervalWhereClause);

                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Executing reader query: {0}", command.CommandText);
                    using (var reader = command.ExecuteReader())
                    {
                        var messages = new List<SearchTermData>();
                        while (reader.Read() && !worker.CancellationPending)
                        {
                            var message = new SearchTermData();
                            readSearchTermMessage(reader, message);
                            messages.Add(message);

                            if (messages.Count >= batchSize)
                            {
                                AddSearchMessages(messages);
                                messages.Clear();
                            }
                        }

                        // Add messages that are left.
                        if (messages.Count > 0)
                        {
                            AddSearchMessages(messages);
                        }
                    }
                }

                // Firebird.Data.Bug: Closing and reopening the connection between imports closes open readers and prevents a RFirebirdSql.Data.Bug described at http://www.firebirdsql.org/index.php?op=devel&sub=netprovider&id=NOT_ACCESSIBLE_WHILE_CURSOR_OPEN
                // System.NotSupportedException: Connection cannot be used while an associated reader is open.
                connection.Close();
                connection.Open();
            }
            catch (DbException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to get items from the database: {0}", ex);
                throw;
            }
        }

        /// <summary>
        /// Streams one activity table with a 300-second command timeout. The table name is passed
        /// through to the row reader, which takes the row date from it.
        /// </summary>
        private void ImportRequestMessages(DbConnection connection, string select, string selectWhere, ReadRequestMessageDelegate readMessage, String activityLogTableName)
        {
            try
            {
                using (var command = connection.CreateCommand())
                {
                    PrepareCommand(command, select, selectWhere);
                    command.CommandTimeout = 300;
                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Executing reader query: {0}", command.CommandText);
                    using (var reader = command.ExecuteReader())
                    {
                        var messages = new List<RequestMessage>();
                        while (reader.Read() && !worker.CancellationPending)
                        {
                            var message = new RequestMessage();
                            readMessage(reader, message, activityLogTableName);
                            messages.Add(message);

                            if (messages.Count >= batchSize)
                            {
                                try
                                {
                                    AddRequestMessages(messages);
                                }
                                catch (SqlException e)
                                {
                                    // SqlException number -2 is the client-side timeout. A full
                                    // batch gets one retry after the wait, and a second failure
                                    // propagates. The final partial batch below is added without
                                    // this retry.
                                    if (e.Number == -2) //On Timeout
                                    {
                                        Thread.Sleep(300000); //sleep 5 mins
                                        AddRequestMessages(messages); // Retry
                                    }
                                    else
                                    {
                                        throw;
                                    }
                                }

                                // Reached after either a first-time success or a successful retry.
                                messages.Clear();
                            }
                        }

                        // Add messages that are left.
                        if (messages.Count > 0)
                        {
                            AddRequestMessages(messages);
                        }
                    }
                }

                // Firebird.Data.Bug: Closing and reopening the connection between imports closes open readers and prevents a RFirebirdSql.Data.Bug described at http://www.firebirdsql.org/index.php?op=devel&sub=netprovider&id=NOT_ACCESSIBLE_WHILE_CURSOR_OPEN
                // System.NotSupportedException: Connection cannot be used while an associated reader is open.
                connection.Close();
                connection.Open();
            }
            catch (DbException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to get items from the database: {0}", ex);
                throw;
            }
        }

        /// <summary>
        /// Flushes pending bulk data first, then calls the surf-time procedure once per activity
        /// table, with the date taken from the table name. Each table adds the multiplier to
        /// importedItems. After a final shrink, importedItems is set to itemsCount so progress ends
        /// at exactly the total.
        /// </summary>
        private void UpdateSurfTime()
        {
            try
            {
                status = DataImporterStatusType.ComputingSurfTimeForRequests;
                BulkDataInserter.ProcessPendingBulkData();
                DbProvider provider = new DbProvider();
                foreach (string tableName in activityLogsTableNames)
                {
                    // CompleteComputeSurfTimeCommand fills in the command; the table's date is the
                    // value it later reads back from the parameters.
                    provider.GetDataAccessor().ExecuteNonQuery(CompleteComputeSurfTimeCommand, null, true, BeldaTiaImporterHelper.GetDateFromTableName(tableName));
                    // With the earlier example, 4 tables add 4 × 500 = 2,000 units on top of the
                    // imported rows.
                    importedItems += surfTimeUpdateProgressMultiplier;
                }
                ShrinkDatabase();
                importedItems = itemsCount;
            }
            catch (DbException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to update surf time in the database: {0}", ex);
                throw;
            }
        }

        /// <summary>
        /// Callback that turns the command into a stored-procedure call with the long surf-time
        /// timeout and a single DATEVALUE parameter.
        /// </summary>
        private void CompleteComputeSurfTimeCommand(DbCommand command, DALParameters parameters)
        {
            command.CommandText = "SP_COMPUTE_SURFTIME";
            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.CommandTimeout = computeSurfTimeExecutionTimeoutInSeconds;

            // Reads back the date passed to ExecuteNonQuery in UpdateSurfTime.
            DateTime dateValue = parameters.GetValueData<DateTime>(typeof(DateTime));

            DbParameter parameterValue = command.CreateParameter();
            parameterValue.ParameterName = "DATEVALUE";
            parameterValue.Value = dateValue;

            command.Parameters.Add(parameterValue);
        }

        /// <summary>
        /// Also refills activityLogsTableNames as a side effect. It sums the row counts of every
        /// activity table, then adds the alert and search-term counts. One command object is
        /// reused, and each query reconfigures it through PrepareCommand.
        /// </summary>
        private long GetTotalItemsCount(DbConnection connection)
        {
            long totalItemsCount = 0;

            using (var command = connection.CreateCommand())
            {
                GetActivityLogsTableNames(command, SelectActivityLogsTableNamesQuery);

                foreach (string tableName in activityLogsTableNames)
                {
                    // For a SQL-type database the name is bracketed so that names with '-' from
                    // the yyyy-MM-dd suffix parse as one identifier.
                    var tableNameWithBrackets = settings.DatabaseSettings.DatabaseType == DatabaseType.SQL ? "[" + tableName + "]" : tableName;

                    // SelectActivityLogsCountQuery must take the table name as {0}.
                    var selectActivityLogsActualTableName = String.Format(SelectActivityLogsCountQuery, tableNameWithBrackets);
                    totalItemsCount += GetItemsCount(command, selectActivityLogsActualTableName, "");
                }
                
                totalItemsCount += GetItemsCount(command, SelectAlertLogsCountQuery, SelectCountWhereClauseAlertLogs);
                totalItemsCount += GetItemsCount(command, SelectSearchTermLogsCountQuery, SelectCountWhereClauseSearchTermLogs);
            }

            return totalItemsCount;
        }

        /// <summary>
        /// Empties the shared list and reads the TABLE_NAME column of each row into it.
        /// Cancellation stops the read early and leaves a partial list.
        /// </summary>
        private void GetActivityLogsTableNames(DbCommand command, String selectTables)
        {
            try
            {
                activityLogsTableNames.Clear();
                command.CommandText = PrepareActivityLogsTableNamesSelectCommand(command, SelectActivityLogsTableNamesQuery);
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Executing get activity logs table names query: {0}", command.CommandText);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read() && !worker.CancellationPending)
                    {
                        // Trim removes surrounding spaces, so the name fits cleanly into the {0}
                        // and {DATABASENAME} substitutions.
                        var tableName = reader.GetString("TABLE_NAME").Trim();
                        activityLogsTableNames.Add(tableName);
                    }
                }
            }
            catch (DbException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to get activity logs table names: {0}", ex);
                throw;
            }
        }

        /// <summary>
        /// Returns 0 when the scalar is null or DBNull. The unboxing cast needs an Int32 result: a
        /// bigint count throws InvalidCastException, which is not a DbException, so it is not
        /// logged here and goes straight to Import.
        /// </summary>
        private int GetItemsCount(DbCommand command, string selectCount, string selectWhere)
        {
            var itemsCount = 0;

            try
            {
                PrepareCommand(command, selectCount, selectWhere);

                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Executing get count query: {0}", command.CommandText);
                var count = command.ExecuteScalar();
                if (count != null && count != DBNull.Value)
                {
                    itemsCount = (int)count;
                }
            }
            catch (DbException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to get items count: {0}", ex);
                throw;
            }

            return itemsCount;
        }

        /// <summary>
        /// Must set the command text from the select and its where clause; an empty where clause is
        /// passed for activity tables.
        /// </summary>
        protected abstract void PrepareCommand(DbCommand command, string select, string selectWhere);

        private string PrepareActivityLogsTableNamesSelectCommand(DbCommand command, string select)
        {
            string startDate = string.Empty;

            // The date range condition is added only when both dates are set: the start date is
            // put into it, and the end date's table name is its @LastTable parameter.
            if (settings.StartDate != null && settings.EndDate != null)
            {
                // The fixed en-US culture and the yyyy-MM-dd pattern keep the digits and
                // separators the same whatever the machine's culture.
                startDate = Convert.ToDateTime(settings.StartDate).ToString("yyyy-MM-dd", CultureInfo.CreateSpecificCulture("en-US"));
                DbParameter lastTable = command.CreateParameter();
                lastTable.ParameterName = "@LastTable";
                lastTable.Value = "ACTIVITYLOGS_" + Convert.ToDateTime(settings.EndDate).ToString("yyyy-MM-dd", CultureInfo.CreateSpecificCulture("en-US"));
                command.Parameters.Add(lastTable);
                var selectWhere = String.Format(SelectActivityLogsTableNamesQueryDateRangeCondition, startDate);
                return select + selectWhere;
            }

            return select;
        }

        /// <summary>
        /// Reads six columns by position (date, type, message, details, approved flag, email), so
        /// the alert select must return them in this order.
        /// </summary>
        private void ReadAlertMessage(DbDataReader reader, AlertLogData message)
        {
            int column = 0;

            message.TriggeredDate = DataUtils.ReadDateTime(reader, column++);
            // The stored 16-bit value is mapped to the alert type enum.
            message.Type = DataUtils.ParseAlertTypeFromDbValue(DataUtils.ReadInt16(reader, column++));
            message.Message = DataUtils.ReadString(reader, column++);
            message.Details = DataUtils.ReadString(reader, column++);
            message.IsApproved = DataUtils.ReadBoolean(reader, column++);
            message.EmailAddress = DataUtils.ReadString(reader, column++);
        }

        /// <summary>
        /// Reads four columns by position: date, user name, search term, engine.
        /// </summary>
        private void ReadSearchTermMessage(DbDataReader reader, SearchTermData message)
        {
            int column = 0;

            message.TriggerDate = DataUtils.ReadDateTime(reader, column++);
            message.Username = DataUtils.ReadString(reader, column++);
            message.SearchTerm = DataUtils.ReadString(reader, column++);
            message.Engine = DataUtils.ReadString(reader, column++);
        }

        /// <summary>
        /// Reads 26 columns by position, indexes 0 to 25, and every branch below must advance
        /// column by the same amount. If no date can be taken from the table name, it returns and
        /// leaves the message at its defaults.
        /// </summary>
        private void ReadRequestMessage(DbDataReader reader, RequestMessage message, string activityLogsTableName)
        {
            int column = 0;

            var date = BeldaTiaImporterHelper.GetDateFromTableName(activityLogsTableName);
            if (date == DateTime.MinValue)
            {
                return;
            }

            // Time columns are combined with the table's date; a null leaves Start or End unset.
            if (!reader.IsDBNull(column))
            {
                message.Start = DataUtils.ReadTime(date, reader, column);
            }
            column++;

            if (!reader.IsDBNull(column))
            {
                message.End = DataUtils.ReadTime(date, reader, column);
            }
            column++;

            // A message without a start time gets default(DateTime) as its timestamp.
            message.Timestamp = message.Start ?? default(DateTime);
            message.BytesIn = DataUtils.ReadInt64(reader, column++);
            message.BytesOut = DataUtils.ReadInt64(reader, column++);

            // One column feeds both ActionType and Type.
            int type = DataUtils.ReadInt16(reader, column++);
            message.ActionType = DataUtils.ParseActionTypeFromDbValue(type);
            message.Type = DataUtils.ParseMessageTypeFromDbValue(type);

            // Convert.ToByte throws OverflowException for values outside 0 to 255.
            message.ReputationIndex = Convert.ToByte(DataUtils.ReadInt16(reader, column++));

            // Read WebCategories
            message.WebCategories = ReadCategories(reader, ref column);

            message.Computer = DataUtils.ReadString(reader, column++);
            message.ClientIP = DataUtils.ReadString(reader, column++);
            message.DestinationIP = DataUtils.ReadString(reader, column++);

            // The first column only signals whether a policy is present; the name is in the next
            // column. Both branches consume two columns.
            if (reader.IsDBNull(column++))
            {
                message.Policy = null;
                column++;
            }
            else
            {
                message.Policy = new PolicyInfo();
                message.Policy.Name = DataUtils.ReadString(reader, column++);
            }

            // Three columns follow: scheme, domain, rest. UrlParser is given scheme plus rest
            // without the domain, which is stored separately.
            string scheme = DataUtils.ReadString(reader, column++);
            string domain = DataUtils.ReadString(reader, column++);
            string rest = DataUtils.ReadString(reader, column++);
            UrlParser urlParser = new UrlParser(scheme + rest);
            message.Site = scheme;
            message.URLPath = urlParser.UrlPath;
            message.URLParameters = urlParser.UrlQuery;
            message.Domain = domain;
            message.StoreFullUrl = true;

            message.Username = DataUtils.ReadString(reader, column++);
            message.MIMEType = DataUtils.ReadString(reader, column++);
            message.IsReferral = false;
            message.Engines = null;

            // An indicator column is followed by three threat-name columns. The null branch skips
            // those three, so both branches consume four columns.
            if (reader.IsDBNull(column++))
            {
                message.Threat = null;
                column += 3;
            }
            else
            {
                message.Threat = new ThreatInfo();

                // Read threat names
                message.Threat.Names = ReadThreatNames(reader, ref column);
            }

            // Application and AppCategory each use one nullable column, and both branches advance
            // by one.
            if (reader.IsDBNull(column))
            {
                message.Application = null;
                column++;
            }
            else
            {
                message.Application = DataUtils.ReadString(reader, column++);
            }

            if (reader.IsDBNull(column))
            {
                message.AppCategory = null;
                column++;
            }
            else
            {
                message.AppCategory = DataUtils.ReadString(reader, column++);
            }

            // The last column, index 25 in the count above.
            message.IsMalicious = DataUtils.ReadBoolean(reader, column++);
        }

        /// <summary>
        /// The loop counter only counts: exactly three columns are read. Null or empty categories
        /// are dropped and order is kept, so the list holds 0 to 3 entries.
        /// </summary>
        private List<string> ReadCategories(DbDataReader reader, ref int column)
        {
            var result = new List<string>();

            for (int i = 3; i > 0; i--)
            {
                var category = DataUtils.ReadString(reader, column++);
                if (!String.IsNullOrEmpty(category))
                {
                    result.Add(category);
                }
            }

            return result;
        }

        /// <summary>
        /// Reads three columns and keeps the non-empty names in column order, giving 0 to 3
        /// entries.
        /// </summary>
        private List<string> ReadThreatNames(DbDataReader reader, ref int column)
        {
            var names = new List<string>();

            var threat1 = DataUtils.ReadString(reader, column++);
            var threat2 = DataUtils.ReadString(reader, column++);
            var threat3 = DataUtils.ReadString(reader, column++);

            if (!string.IsNullOrEmpty(threat1))
            {
                names.Add(threat1);
            }
            if (!string.IsNullOrEmpty(threat2))
            {
                names.Add(threat2);
            }
            if (!string.IsNullOrEmpty(threat3))
            {
                names.Add(threat3);
            }

            return names;
        }

        /// <summary>
        /// Uses the destination settings from GeneralSettings.
        /// </summary>
        private bool IsDestinationDatabaseTypeSQL()
        {
            var dbSettings = GeneralSettings.GetDatabaseSettings();
            return dbSettings.DatabaseType == DatabaseType.SQL;
        }

        /// <summary>
        /// Returns an empty string when the version table is absent or the value is null. Otherwise
        /// it returns the scalar as a string; a non-string result throws InvalidCastException.
        /// </summary>
        private string GetDatabaseVersion(DbConnection connection)
        {
            string dbVersion = String.Empty;

            try
            {
                using (var tableCheckCommand = connection.CreateCommand())
                {
                    tableCheckCommand.CommandText = FindVersionTableSql;
                    using (var reader = tableCheckCommand.ExecuteReader())
                    {
                        // Returning here disposes the reader and the command before leaving.
                        if (!reader.Read()) return dbVersion;
                    }
                }

                using (var command = connection.CreateCommand())
                {
                    command.CommandText = SelectDbVersion;

                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Determining database version with query: {0}", command.CommandText);
                    var count = command.ExecuteScalar();
                    if (count != null && count != DBNull.Value)
                    {
                        dbVersion = (string)count;
                    }
                }
            }
            catch (DbException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to get items count: {0}", ex);
                throw;
            }

            return dbVersion;
        }
    }
}
