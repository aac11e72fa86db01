/*
 * Copies alert, search-term and per-table activity log rows from a source database into a
 * Microsoft SQL destination, and runs as the DoWork handler of a background worker. Import checks
 * the destination type and the source version. GetTotalItemsCount then fills the shared
 * activityLogsTableNames list and sizes progress. ImportMessages reads each source query through a
 * per-row reader method into batches passed to the Add methods, and after each activity table it
 * flushes BulkDataInserter and shrinks the destination. UpdateSurfTime comes last and runs a
 * stored procedure once per table date; derived classes supply the SQL text, connection and
 * command preparation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Text;
using System.Threading;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;
using BeldaTia.Dal;

namespace BeldaTia.DataImporter
{
    internal abstract class BeldaTia2013DbImporter : BeldaTiaImporterBase
    {
        /// <summary>
        /// Compared as a string with the value GetDatabaseVersion returns, so a missing version
        /// table (empty string) or any other value stops the import before anything is read.
        /// </summary>
        private const string currentDbVersion = "7";
        private const int computeSurfTimeExecutionTimeoutInSeconds = 18000; // 300 * 60

        /// <summary>
        /// Progress units counted for each activity table during the surf time step, set in Import
        /// to 5% of the total row count.
        /// </summary>
        private int surfTimeUpdateProgressMultiplier;

        /// <summary>
        /// Static, so every instance shares one list: each constructor replaces it, and
        /// GetActivityLogsTableNames clears and refills it. ImportMessages, UpdateSurfTime and the
        /// progress maths in Import all read it afterwards.
        /// </summary>
        protected static List<string> activityLogsTableNames;

        /// <summary>
        /// SQL text and clauses supplied by the derived class for the source database's dialect;
        /// the where clauses are combined with their selects by PrepareCommand.
        /// </summary>
        protected abstract string FindVersionTableSql { get; }
        protected abstract string SelectDbVersion { get; }

        protected abstract string SelectActivityLogsTableNamesQuery { get; }
        protected abstract string SelectActivityLogsTableNamesQueryDateRangeCondition { get; }

        protected abstract string SelectAlertLogsCountQuery { get; }
        protected abstract string SelectCountWhereClause { get; }
        protected abstract string SelectActivityLogsCountQuery { get; }
        protected abstract string SelectSearchTermLogsCountQuery { get; }
        protected abstract string SelectAlertLogsQuery { get; }
        protected abstract string SelectAlertLogsIntervalWhereClause { get; }
        protected abstract string SelectSearchesQuery { get; }
        protected abstract string SelectSearchTermLogsIntervalWhereClause { get; }
        protected abstract string SelectRequestMessagesQuery { get; }

        protected abstract Guid ActivityId { get; }
        protected abstract string FormattedConnectionString { get; }

        /// <summary>
        /// Source side hooks: GetConnection opens nothing itself (Import calls Open), and
        /// PrepareCommand must set the command text from a select plus an optional where clause,
        /// which may be empty.
        /// </summary>
        protected abstract DbConnection GetConnection(string connectionString);
        protected abstract void PrepareCommand(DbCommand command, string select, string selectWhere);

        [Import]
        private IGeneralSettings GeneralSettings { get; set; }

        [Import]
        protected IBulkDataInserter BulkDataInserter { get; set; }

        /// <summary>
        /// Destination connection string templates filled in order with server address, database
        /// name, and for SQL authentication the user name and password.
        /// </summary>
        private const string SqlAuthConnectionString = "Data Source={0};Initial Catalog={1};User ID={2};Password={3}";
        private const string SqlIntegratedConnectionString = "Data Source={0};Initial Catalog={1};Integrated Security=true";

        /// <summary>
        /// Per-row readers: each fills the passed message from the current reader row, so the
        /// import loops stay the same for every record type.
        /// </summary>
        private delegate void ReadAlertMessageDelegate(DbDataReader reader, AlertLogData message);

        private delegate void ReadRequestMessageDelegate(DbDataReader reader, RequestMessage message, string activityLogsTableName);

        private delegate void ReadSearchTermMessageDelegate(DbDataReader reader, SearchTermData message);

        /// <summary>
        /// Registers this importer for the 2013 format and resets the shared table name list.
        /// </summary>
        public BeldaTia2013DbImporter()
        {
            supportedTypes.Add(DataImporterType.From2013);
            activityLogsTableNames = new List<string>();
        }

        /// <summary>
        /// Runs the whole import under an activity trace scope. Errors are logged and stored
        /// through SetLastError rather than rethrown, so the worker completes normally.
        /// workerIsDone and the Finished status are set only on the full success path, not on early
        /// return, cancellation or exception.
        /// </summary>
        protected override void Import(object sender, DoWorkEventArgs e)
        {
            using (var activityScope = new ActivityTracerScope(Log.Trace, "Importing data", ActivityId))
            {
                try
                {
                    // The destination check happens before status changes, so a non SQL
                    // destination leaves the status as it was.
                    if (IsDestinationDatabaseTypeSQL() == false)
                    {
                        string errorDescription = "Destination database type is not Microsoft SQL!";
                        Log.Trace.TraceEvent(TraceEventType.Warning, 0, errorDescription);
                        SetLastError("Import data from the database failed: {0}", errorDescription);
                        return;
                    }

                    // Marks the work as running and clears the done signal, which is set again
                    // only when both the import and the surf time update finish.
                    status = DataImporterStatusType.InProgress;
                    workerIsDone.Reset();
                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Trying to import data from {0}", settings.DatabaseSettings.EmbededDatabasePath);

                    string embededDbConnectionString = FormattedConnectionString;
                    using (var connection = GetConnection(embededDbConnectionString))
                    {
                        connection.Open();
                        // The version must match exactly; an empty result is shown as "N/A" in the
                        // error message.
                        string version = GetDatabaseVersion(connection);
                        if (version != currentDbVersion)
                        {
                            string msg = string.Format("Incorrect source database version! Expected: {0}, current: {1}!", currentDbVersion, string.IsNullOrWhiteSpace(version) ? "N/A" : version);
                            Log.Trace.TraceEvent(TraceEventType.Warning, 0, msg);
                            SetLastError(msg);
                            return;
                        }
                        // Must run before ImportMessages and UpdateSurfTime because it also fills
                        // activityLogsTableNames, which both iterate and which the next two lines
                        // count.
                        var totalItemsCount = GetTotalItemsCount(connection);
                        // Example: 10,000 rows in 3 activity tables gives a multiplier of 500 and
                        // itemsCount 10,000 + 3 × 500 = 11,500, leaving room for the surf time
                        // step in the progress total.
                        surfTimeUpdateProgressMultiplier = (int)(0.05 * totalItemsCount);
                        itemsCount = totalItemsCount + activityLogsTableNames.Count * surfTimeUpdateProgressMultiplier;
                        ImportMessages(connection);
                        // The readers stop early on cancellation but still flush their partial
                        // batch, so rows read so far stay imported; the surf time step is skipped.
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                        // Has to be last because just then we can splitt data to users and domains successfully
                        UpdateSurfTime();
                    }
                    workerIsDone.Set();
                    status = DataImporterStatusType.Finished;
                }
                catch (Exception exc)
                {
                    // Catches everything, including rethrown DbExceptions already logged by the
                    // inner methods, so they are logged a second time here with the full
                    // exception.
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Exception thrown while importing data: {0}", exc);
                    SetLastError("Import data from the database failed: {0}", exc.Message);
                }
            }
        }

        /// <summary>
        /// Builds the destination connection string from the given settings. Any authentication
        /// type other than the two handled yields an empty string.
        /// </summary>
        private string GetDestinationDatabaseConnectionString(DatabaseSettings dbSettings, string password)
        {
            var host = dbSettings.SQLServerAddress;
            var databaseName = dbSettings.DatabaseName;
            if (dbSettings.AuthentificationType == AuthentificationType.SQLServerAuthentification)
            {
                return string.Format(SqlAuthConnectionString, host, databaseName, dbSettings.UserName, password);
            }
            else if (dbSettings.AuthentificationType == AuthentificationType.WindowsAuthentification)
            {
                return string.Format(SqlIntegratedConnectionString, host, databaseName);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Returns an unopened connection built from the current destination settings; callers own
        /// it and must open and dispose it.
        /// </summary>
        private SqlConnection GetDestinationDatabaseConnection()
        {
            var destinationDatabaseSettings = GeneralSettings.GetDatabaseSettings();
            var destinationDatabaseConnectionstring = GetDestinationDatabaseConnectionString(destinationDatabaseSettings, GeneralSettings.GetDatabasePassword());
            var destinationDatabaseConnection = new SqlConnection(destinationDatabaseConnectionstring);
            return destinationDatabaseConnection;
        }

        /// <summary>
        /// Shrinks the destination database after large inserts, using a fresh connection each
        /// call.
        /// </summary>
        private void ShrinkDatabase()
        {
            using (var connection = GetDestinationDatabaseConnection())
            {
                connection.Open();
                using (SqlCommand cmd = connection.CreateCommand())
                {
                    string databaseName = GeneralSettings.GetDatabaseSettings().DatabaseName ?? string.Empty;
                    // The name is wrapped in brackets with each "]" doubled, so a name such as a]b
                    // becomes [a]]b]; a null name becomes an empty one.
                    cmd.CommandText = string.Format("dbcc shrinkdatabase ([{0}])", databaseName.Replace("]", "]]"));
                    // 1200 seconds, that is 20 minutes, because shrinking a large database can run
                    // far past the default command timeout.
                    cmd.CommandTimeout = 1200;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Order matters: alerts, then searches, then one activity table at a time. Each activity
        /// table is flushed to the destination and the destination is shrunk before the next one is
        /// read.
        /// </summary>
        private void ImportMessages(DbConnection connection)
        {
            ImportAlertMessages(connection, ReadAlertMessage);
            ImportSearchMessages(connection, ReadSearchTermMessage);
            string select = string.Empty;
            foreach (string tableName in activityLogsTableNames)
            {
                if (worker.CancellationPending)
                {
                    break;
                }
                // The request query holds a {DATABASENAME} placeholder that is replaced by the
                // current table name; no where clause is added.
                select = SelectRequestMessagesQuery.Replace("{DATABASENAME}", tableName);
                ImportRequestMessages(connection, select, "", ReadRequestMessage, tableName);
                // Pushes any rows still pending in the bulk inserter before shrinking.
                BulkDataInserter.ProcessPendingBulkData();
                ShrinkDatabase();
            }
        }

        /// <summary>
        /// Streams alert rows in batches of batchSize and hands each full batch, then the
        /// remainder, to AddAlertMessages. The buffer is cleared only after a batch is added, so a
        /// failed add leaves its rows unsent and the exception propagates.
        /// </summary>
        private void ImportAlertMessages(DbConnection connection, ReadAlertMessageDelegate readAlertMessage)
        {
            try
            {
                using (var cmd = connection.CreateCommand())
                {
                    PrepareCommand(cmd, SelectAlertLogsQuery, SelectAlertLogsIntervalWhereClause);
                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Executing reader query: {0}", cmd.CommandText);
                    using (var reader = cmd.ExecuteReader())
                    {
                        var messageBuffer = new List<AlertLogData>();
                        // Cancellation is checked only after Read has advanced, so a cancelled run
                        // drops at most the current row and then flushes the rest of the buffer
                        // below.
                        while (reader.Read() && !worker.CancellationPending)
                        {
                            var message = new AlertLogData();
                            readAlertMessage(reader, message);
                            messageBuffer.Add(message);
                            if (messageBuffer.Count >= batchSize)
                            {
                                AddAlertMessages(messageBuffer);
                                messageBuffer.Clear();
                            }
                        }

                        // Sends the final partial batch, which is smaller than batchSize,
                        // including after cancellation.
                        if (messageBuffer.Count > 0)
                        {
                            AddAlertMessages(messageBuffer);
                        }
                    }
                }

                // Fixed - Writing in destination database while connectionReader is open (accessing the source database) would result in concurrency problems - unreleased dbFile
                connection.Close();
                connection.Open();
            }
            catch (DbException exc)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to get items from the database: {0}", exc);
                throw;
            }
        }

        /// <summary>
        /// Same batching as ImportAlertMessages, for search term rows.
        /// </summary>
        private void ImportSearchMessages(DbConnection connection, ReadSearchTermMessageDelegate readSearchTermMessage)
        {
            try
            {
                using (var cmd = connection.CreateCommand())
                {
                    PrepareCommand(cmd, SelectSearchesQuery, SelectSearchTermLogsIntervalWhereClause);
                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Executing reader query: {0}", cmd.CommandText);
                    using (var reader = cmd.ExecuteReader())
                    {
                        var messageBuffer = new List<SearchTermData>();
                        while (reader.Read() && !worker.CancellationPending)
                        {
                            var message = new SearchTermData();
                            readSearchTermMessage(reader, message);
                            messageBuffer.Add(message);
                            if (messageBuffer.Count >= batchSize)
                            {
                                AddSearchMessages(messageBuffer);
                                messageBuffer.Clear();
                            }
                        }

                        if (messageBuffer.Count > 0)
                        {
                            AddSearchMessages(messageBuffer);
                        }
                    }
                }

                //Fixed - Writing in destination database while connectionReader is open (accessing the source database) would result in concurrency problems - unreleased dbFile
                connection.Close();
                connection.Open();
            }
            catch (DbException exc)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to get items from the database: {0}", exc);
                throw;
            }
        }

        /// <summary>
        /// Same batching for one activity table, with a longer read timeout and one retry for full
        /// batches whose insert times out.
        /// </summary>
        private void ImportRequestMessages(DbConnection connection, string select, string selectWhere, ReadRequestMessageDelegate readMessage, string activityLogTableName)
        {
            try
            {
                using (var cmd = connection.CreateCommand())
                {
                    PrepareCommand(cmd, select, selectWhere);
                    cmd.CommandTimeout = 300; // add more time to retrieve data from database, increases import stability in the same time

                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Executing reader query: {0}", cmd.CommandText);
                    using (var reader = cmd.ExecuteReader())
                    {
                        var messageBuffer = new List<RequestMessage>();
                        while (reader.Read() && !worker.CancellationPending)
                        {
                            var message = new RequestMessage();
                            readMessage(reader, message, activityLogTableName);
                            messageBuffer.Add(message);
                            if (messageBuffer.Count >= batchSize)
                            {
                                try
                                {
                                    AddRequestMessages(messageBuffer);
                                }
                                catch (SqlException ex)
                                {
                                    //Timeout Error
                                    //Bulk insert can timeout due to SQL Query timeout. In this case we'll wait for the specified period of time
                                    //after the insert process will restart.

                                    if (ex.Number == -2)
                                    {
                                        // SqlException number -2 is the client timeout; after
                                        // 300,000 ms (5 minutes) the same buffer is sent once
                                        // more, and a second failure propagates.
                                        Thread.Sleep(300000);
                                        AddRequestMessages(messageBuffer);
                                    }
                                    else
                                    {
                                        throw;
                                    }
                                }
                                // Cleared only after a successful add, so a retried batch is sent
                                // with the same rows.
                                messageBuffer.Clear();
                            }
                        }

                        // The final partial batch is sent without the timeout retry.
                        if (messageBuffer.Count > 0)
                        {
                            AddRequestMessages(messageBuffer);
                        }
                    }
                }

                // Fixed - Writing in destination database while connectionReader is open (accessing the source database) would result in concurrency problems - unreleased dbFile
                connection.Close();
                connection.Open();
            }
            catch (DbException exc)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to get items from the database: {0}", exc);
                throw;
            }
        }

        /// <summary>
        /// Switches status, flushes pending bulk data so the stored procedure sees every imported
        /// row, and then runs the surf time computation once per activity table date.
        /// </summary>
        private void UpdateSurfTime()
        {
            try
            {
                status = DataImporterStatusType.UpdateSurfTime;

                // put data in statistics tables
                BulkDataInserter.ProcessPendingBulkData();

                // crate new data accesor contained in a data accesor provider
                var dbProvider = new DbProvider();

                // Each run adds surfTimeUpdateProgressMultiplier to importedItems, matching the
                // share reserved for it in Import.
                foreach (string tableName in activityLogsTableNames)
                {
                    // The table name is turned into a date by the helper, and that date is passed
                    // to the accessor, which hands it to CompleteComputeSurfTimeCommand to build
                    // the call.
                    dbProvider.GetDataAccessor().ExecuteNonQuery(CompleteComputeSurfTimeCommand, BeldaTia2013FbImporterHelper.GetDateFromTableName(tableName));
                    importedItems += surfTimeUpdateProgressMultiplier;
                }
                ShrinkDatabase();
                // Forces progress to exactly the total so rounding in the multiplier cannot leave
                // it short.
                importedItems = itemsCount;
            }
            catch (DbException exc)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to update surf time in the database: {0}", exc);
                throw;
            }
        }

        /// <summary>
        /// Fills the accessor's command for the surf time stored procedure with a single DATEVALUE
        /// parameter taken from the DateTime in the passed parameters.
        /// </summary>
        private void CompleteComputeSurfTimeCommand(DbCommand command, DALParameters parameters)
        {
            command.CommandText = "SP_COMPUTE_SURFTIME";
            command.CommandType = CommandType.StoredProcedure;
            // 18000 seconds, because the procedure can run for hours on a large day's data.
            command.CommandTimeout = computeSurfTimeExecutionTimeoutInSeconds;
            DateTime date = parameters.GetValueData<DateTime>(typeof(DateTime));
            DbParameter param = command.CreateParameter();
            param.ParameterName = "DATEVALUE";
            param.Value = date;
            command.Parameters.Add(param);
        }

        /// <summary>
        /// Fills the table name list and sums row counts over all activity tables, alerts and
        /// search terms, reusing one command for each query.
        /// </summary>
        private long GetTotalItemsCount(DbConnection connection)
        {
            long totalItemsCount = 0;
            using (var cmd = connection.CreateCommand())
            {
                GetActivityLogsTableNames(cmd, SelectActivityLogsTableNamesQuery);
                string tableNameWithBrackets;
                string selectActivityLogsQuery;
                foreach (var tableName in activityLogsTableNames)
                {
                    // For an MsSql source the name is bracket-quoted with "]" doubled before it is
                    // put into the count query; for other types it is used as is.
                    tableNameWithBrackets = settings.DatabaseSettings.DatabaseType == DatabaseType.MsSql ? "[" + tableName.Replace("]", "]]") + "]" : tableName;
                    selectActivityLogsQuery = string.Format(SelectActivityLogsCountQuery, tableNameWithBrackets);
                    // Activity tables are counted without a where clause, while alert and search
                    // counts use SelectCountWhereClause.
                    totalItemsCount += GetItemsCount(cmd, selectActivityLogsQuery, "");
                }
                totalItemsCount += GetItemsCount(cmd, SelectAlertLogsCountQuery, SelectCountWhereClause);
                totalItemsCount += GetItemsCount(cmd, SelectSearchTermLogsCountQuery, SelectCountWhereClause);
            }
            return totalItemsCount;
        }

        /// <summary>
        /// Reads TABLE_NAME from each row, trimmed, into the shared list. Cancellation stops
        /// reading early and leaves a shorter list.
        /// </summary>
        private void GetActivityLogsTableNames(DbCommand command, string selectTables)
        {
            try
            {
                activityLogsTableNames.Clear();
                // The text comes from SelectActivityLogsTableNamesQuery, plus the date-range
                // condition when both dates are set; that condition also adds an @LastTable
                // parameter to this command.
                command.CommandText = PrepareActivityLogsTableNamesSelectCommand(command, SelectActivityLogsTableNamesQuery);

                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Executing get activity logs table names query: {0}", command.CommandText);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read() && !worker.CancellationPending)
                    {
                        activityLogsTableNames.Add(reader.GetString("TABLE_NAME").Trim());
                    }
                }
            }
            catch (DbException exc)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to get activity logs table names: {0}", exc);
                throw;
            }
        }

        /// <summary>
        /// Runs a count query and returns its scalar, or 0 when it yields null or DBNull. The
        /// scalar must be a boxed int for the cast to succeed.
        /// </summary>
        private int GetItemsCount(DbCommand command, string selectCount, string selectWhere)
        {
            var result = 0;
            try
            {
                PrepareCommand(command, selectCount, selectWhere);
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Executing get count query: {0}", command.CommandText);
                var rows = command.ExecuteScalar();
                if (rows != null && rows != DBNull.Value)
                {
                    result = (int)rows;
                }
            }
            catch (DbException exc)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to get items count: {0}", exc);
                throw;
            }
            return result;
        }

        private string PrepareActivityLogsTableNamesSelectCommand(DbCommand command, string select)
        {
            var selectCommand = string.Empty;
            // The date-range condition applies only when both dates are set. The start date,
            // formatted as yyyy-MM-dd, is passed to the condition, and the end date's table name
            // is its @LastTable parameter.
            if (settings.StartDate.HasValue && settings.EndDate.HasValue)
            {
                // Both dates are formatted as yyyy-MM-dd; the end date gets the ACTIVITYLOGS_
                // prefix to form the last table name.
                var suffix = Convert.ToDateTime(settings.StartDate).ToString("yyyy-MM-dd");
                DbParameter lastTable = command.CreateParameter();
                lastTable.ParameterName = "@LastTable";
                lastTable.Value = "ACTIVITYLOGS_" + Convert.ToDateTime(settings.EndDate).ToString("yyyy-MM-dd");
                command.Parameters.Add(lastTable);
                selectCommand = select + string.Format(SelectActivityLogsTableNamesQueryDateRangeCondition, suffix);
            }
            else
            {
                selectCommand = select;
            }
            return selectCommand;
        }

        /// <summary>
        /// Reads columns 0 to 4 in order: name, trigger date, alert type, user, and notification
        /// text.
        /// </summary>
        private void ReadAlertMessage(DbDataReader reader, AlertLogData message)
        {
            int column = 0;
            message.Name = reader.ReadString(column++);
            message.TriggerDate = reader.ReadDateTime(column++);
            message.AlertType = DataUtils.ParseAlertTypeFromDbValue(reader.ReadInt16(column++));

            // A null user means the alert applies to all users; the index still advances so the
            // notification text is read from column 4.
            if (reader.IsDBNull(column))
            {
                message.AppliesToAllUsers = true;
                column++;
            }
            else
            {
                message.User = reader.GetString(column++);
            }

            message.NotificationMessage = reader.ReadString(column++);
        }

        /// <summary>
        /// Reads columns 0 to 3: trigger date, user name, search term and engine.
        /// </summary>
        private void ReadSearchTermMessage(DbDataReader reader, SearchTermData message)
        {
            int column = 0;
            message.TriggerDate = reader.ReadDateTime(column++);
            message.Username = reader.ReadString(column++);

            message.SearchTerm = reader.ReadString(column++);
            message.Engine = reader.ReadString(column++);
        }

        /// <summary>
        /// Maps a fixed column layout by position, so the column index must advance for every
        /// column, including skipped null groups, or every later field shifts.
        /// </summary>
        private void ReadRequestMessage(DbDataReader reader, RequestMessage message, string activityLogsTableName)
        {
            int column = 0;
            // Activity rows hold only times of day, so the date comes from the table name; if no
            // date can be taken from it, the message is left with its default values.
            DateTime activityLogDate = BeldaTia2013FbImporterHelper.GetDateFromTableName(activityLogsTableName);
            if (activityLogDate == DateTime.MinValue)
            {
                return;
            }

            // Start and end times are combined with the table date and stay unset when null.
            if (!reader.IsDBNull(column))
            {
                message.Start = DataUtils.ReadTime(activityLogDate, reader, column);
            }
            column++;
            if (!reader.IsDBNull(column))
            {
                message.End = DataUtils.ReadTime(activityLogDate, reader, column);
            }
            column++;

            // A missing start time gives a timestamp of default(DateTime).
            message.Timestamp = message.Start.GetValueOrDefault();
            message.BytesIn = reader.ReadInt64(column++);
            message.BytesOut = reader.ReadInt64(column++);
            // One stored value gives both the block action type and the message type.
            int messageTypeByteValue = reader.ReadInt16(column++);
            message.ActionType = DataUtils.ParseBlockActionTypeFromDbValue(messageTypeByteValue);
            message.Type = DataUtils.ParseMessageTypeFromDbValue(messageTypeByteValue);
            // Convert.ToByte throws OverflowException for values outside 0 to 255.
            message.ReputationIndex = Convert.ToByte(reader.ReadInt16(column++));

            // Reads columns 6 to 8 and merges them into one category string.
            var categories = ReadCategories(reader, ref column);
            message.Category = BeldaTia2013FbImporterHelper.ComposeCategory(categories);

            message.RealType = reader.ReadString(column++);
            message.ComputerIP = reader.ReadString(column++);

            // Column 11 is a marker column: when it is null, the four policy columns are skipped
            // and the policy is null. Either way the URL is read from column 16.
            if (reader.IsDBNull(column++))
            {
                message.Policy = null;
                column += 4;
            }
            else
            {
                message.Policy = new PolicyInfo();
                message.Policy.Name = reader.ReadString(column++);
                message.Policy.Type = DataUtils.ParsePolicyTypeFromDbValue((int)reader.ReadInt16(column++));
                message.Policy.BasicPolicyType = DataUtils.ParseBasicPolicyTypeFromDbValue(reader.ReadInt16(column++));
                message.Policy.Description = reader.ReadString(column++);
            }

            // The domain is taken as stored, while the path and parameters come from parsing the
            // URL joined with the query string.
            string url = reader.ReadString(column++);
            string accessedDomain = reader.ReadString(column++);
            string query = reader.ReadString(column++);
            var parser = new UrlParser(url + query);

            message.Site = url;
            message.URLPath = parser.UrlPath;
            message.URLParameters = parser.UrlQuery;
            message.Domain = accessedDomain;
            message.Username = reader.ReadString(column++);
            message.MIMEType = reader.ReadString(column++);
            message.IsReferral = false;
            message.Engines = null;

            // Column 21 marks whether threat data exists; when it is null the threat stays null
            // and reading ends here.
            if (reader.IsDBNull(column++))
            {
                message.Threat = null;
                column += 2;
                return;
            }

            message.Threat = new ThreatInfo();
            message.Threat.Name = "DummyThreatName";
            message.Threat.Description = ComposeThreatDescription(reader, ref column);
        }

        /// <summary>
        /// Always reads exactly three consecutive columns, advancing the caller's index by three.
        /// </summary>
        private List<string> ReadCategories(DbDataReader reader, ref int column)
        {
            var categories = new List<string>();

            for (int i = 3; i > 0; i--)
            {
                categories.Add(reader.ReadString(column++));
            }

            return categories;
        }

        /// <summary>
        /// Reads three consecutive scanner result columns and joins the non-empty ones as labelled
        /// entries, each starting with a space. The second column is appended first, then the
        /// first, then the third; if all three are empty the result is an empty string.
        /// </summary>
        private string ComposeThreatDescription(DbDataReader reader, ref int column)
        {
            string threatDescription = string.Empty;

            string viprInfected = reader.ReadString(column++);
            string bitdefInfected = reader.ReadString(column++);
            string kasperskyInfected = reader.ReadString(column++);

            if (!string.IsNullOrEmpty(bitdefInfected))
            {
                threatDescription += string.Format(" Bitdefender:  Infected:{0}", bitdefInfected);
            }
            if (!string.IsNullOrEmpty(viprInfected))
            {
                threatDescription += string.Format(" VIPRE:  Infected:{0}", viprInfected);
            }
            if (!string.IsNullOrEmpty(kasperskyInfected))
            {
                threatDescription += string.Format(" Kaspersky:  Infected:{0}", kasperskyInfected);
            }
            return threatDescription;
        }

        /// <summary>
        /// Checks the destination settings, not the source settings used elsewhere in the import.
        /// </summary>
        private bool IsDestinationDatabaseTypeSQL()
        {
            var dbSettings = GeneralSettings.GetDatabaseSettings();
            return dbSettings.DatabaseType == DatabaseType.MsSql;
        }

        /// <summary>
        /// Returns the source version string, or an empty string when the version table lookup
        /// returns no row.
        /// </summary>
        private string GetDatabaseVersion(DbConnection connection)
        {
            string version = string.Empty;

            try
            {
                using (var cmd = connection.CreateCommand())
                {
                    // The first query only tests that the version table exists; the reader is
                    // closed before the second command runs.
                    cmd.CommandText = FindVersionTableSql;
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (!reader.Read())
                        {
                            return version;
                        }
                    }
                }

                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = SelectDbVersion;
                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Determining database version with query: {0}", cmd.CommandText);
                    var dbVessionValue = cmd.ExecuteScalar();
                    // The scalar must be a string for the cast to succeed; null or DBNull leaves
                    // the version empty.
                    if (dbVessionValue != null && dbVessionValue != DBNull.Value)
                    {
                        version = (string)dbVessionValue;
                    }
                }
            }
            catch (DbException exc)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to get items count: {0}", exc);
                throw;
            }
            return version;
        }
    }
}
