namespace BeldaTia.DataImporter
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel.Composition;
  using System.Data;
  using System.Data.Common;
  using System.Data.SqlClient;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using System.Globalization;
  using System.Text;
  using System.Threading;
  using BeldaTia.Common;
  using BeldaTia.Common.Data;
  using BeldaTia.Dal;

  /// <summary>
  /// Imports data from an existing BeldaTia 10.0 database.
  /// This is an abstract class that must be derived in order for a specific database type to be supported.
  /// <para>To support a database version X:
  /// - derive from this class with type "ClassNameX"
  /// - implement abstract properties and methods</para>
  /// </summary>
  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Manages import 10 db logic, cannot split.")]
  internal abstract class BeldaTia10DbImporter : BeldaTiaImporterBase
  {
    protected static List<string> activityLogsTableNames;

    private const string currentDbVersion = "10.0";

    private const int computeSurfTimeExecutionTimeoutInSeconds = 18000;

    private const string SqlAuthConnectionString = "Data Source={0};Initial Catalog={1};User ID={2};Password={3}";

    private const string SqlIntegratedConnectionString = "Data Source={0};Initial Catalog={1};Integrated Security=true";

    /// <summary>
    /// For each surf time batch (= 1 day) execution, the progress will be updated with surfTimeUpdateProgressMultiplier = 5% * itemsCount.
    /// </summary>
    private int surfTimeUpdateProgressMultiplier;

    /// <summary>
    /// Gets query to find whether database version table exists in active database.
    /// </summary>
    protected abstract string FindVersionTableSql { get; }

    /// <summary>
    /// Gets query to select current database version from active database.
    /// </summary>
    protected abstract string SelectDbVersion { get; }

    /// <summary>
    /// Gets query to select activity logs table names from specific period.
    /// </summary>
    protected abstract string SelectActivityLogsTableNamesQuery { get; }

    /// <summary>
    /// Gets query for a where clause to select activity logs table names from specific period.
    /// </summary>
    protected abstract string SelectActivityLogsTableNamesQueryDateRangeCondition { get; }

    /// <summary>
    /// Gets query to select alert logs count from database.
    /// </summary>
    protected abstract string SelectAlertLogsCountQuery { get; }

    /// <summary>
    /// Gets query for a where clause to select alert logs count from database.
    /// </summary>
    protected abstract string SelectCountWhereClauseAlertLogs { get; }

    /// <summary>
    /// Gets query for a where clause to select search term logs count from database.
    /// </summary>
    protected abstract string SelectCountWhereClauseSearchTermLogs { get; }

    /// <summary>
    /// Gets query to select activity logs count from database.
    /// </summary>
    protected abstract string SelectActivityLogsCountQuery { get; }

    /// <summary>
    /// Gets query to select search term logs count from database.
    /// </summary>
    protected abstract string SelectSearchTermLogsCountQuery { get; }

    /// <summary>
    /// Gets query to select alert logs from database.
    /// </summary>
    protected abstract string SelectAlertLogsQuery { get; }

    /// <summary>
    /// Gets query for where clause to initially select alert logs from database.
    /// </summary>
    protected abstract string SelectAlertLogsIntervalWhereClause { get; }

    /// <summary>
    /// Gets query to select searches from database.
    /// </summary>
    protected abstract string SelectSearchesQuery { get; }

    /// <summary>
    /// Gets query for where clause to initially select search term logs from database.
    /// </summary>
    protected abstract string SelectSearchTermLogsIntervalWhereClause { get; }

    /// <summary>
    /// Gets query to select activity logs from database.
    /// </summary>
    protected abstract string SelectRequestMessagesQuery { get; }

    /// <summary>
    /// Gets ActivityID of the source database, for tracing purposes.
    /// </summary>
    protected abstract Guid ActivityId { get; }

    /// <summary>
    /// Gets the formatted source database connection string.
    /// </summary>
    protected abstract string FormattedConnectionString { get; }

    /// <summary>
    /// Creates a connection to the source database.
    /// </summary>
    /// <param name="connectionString">The source database connection string.</param>
    /// <returns>The source database connection.</returns>
    protected abstract DbConnection GetConnection(string connectionString);

    /// <summary>
    /// Prepares a command for the source database.
    /// </summary>
    /// <param name="command">The command to prepare.</param>
    /// <param name="select">The select query.</param>
    /// <param name="selectWhere">The where clause.</param>
    protected abstract void PrepareCommand(DbCommand command, string select, string selectWhere);

    private delegate void ReadAlertMessageDelegate(DbDataReader reader, AlertLogData message);

    private delegate void ReadRequestMessageDelegate(DbDataReader reader, RequestMessage message, string activityLogsTableName);

    private delegate void ReadSearchTermMessageDelegate(DbDataReader reader, SearchTermData message);

    /// <summary>
    /// Gets or sets an instance of BeldaTia settings managed by this extension.
    /// </summary>
    [Import]
    private BeldaTia.Common.Interfaces.IGeneralSettings GeneralSettings { get; set; }

    /// <summary>
    /// Gets or sets a BulkDataInserter for this extension.
    /// </summary>
    [Import]
    protected IBulkDataInserter BulkDataInserter { get; set; }

    /// <summary>
    /// Initializes the DataImporter.
    /// </summary>
    public BeldaTia10DbImporter()
    {
      supportedTypes.Add(DataImporterType.Local);
      // The table name list is static, so every instance shares it. Each new instance empties it
      // before names are collected again.
      BeldaTia10DbImporter.activityLogsTableNames = new List<string>();
    }

    /// <summary>
    /// An handler for DoWork event from worker.
    /// </summary>
    /// <param name="sender">Who called this method.</param>
    /// <param name="e">DoWork parameters.</param>
    protected override void Import(object sender, System.ComponentModel.DoWorkEventArgs e)
    {
      using (new ActivityTracerScope(Log.Trace, "Importing data", ActivityId))
      {
        try
        {
          // Only a Microsoft SQL destination is supported, because the shrink and bulk steps use
          // SqlClient.
          if (!this.IsDestinationDatabaseTypeSQL())
          {
            string errorMessage = "Destination database type is not Microsoft SQL!";
            Log.Trace.TraceEvent(TraceEventType.Warning, 0, errorMessage);
            this.SetLastError("Import data from the database failed: {0}", errorMessage);
            return;
          }

          this.status = DataImporterStatusType.Working;
          this.workerIsDone.Reset();

          Log.Trace.TraceEvent(TraceEventType.Information, 0, "Trying to import data from {0}", settings.DatabaseSettings.EmbededDatabasePath);
          string connectionString = this.FormattedConnectionString;
          using (DbConnection connection = this.GetConnection(connectionString))
          {
            connection.Open();

            // Check database version
            string databaseVersion = this.GetDatabaseVersion(connection);

            // Only the exact string "10.0" is accepted. Any other text, including surrounding
            // whitespace, stops the import.
            if (databaseVersion != BeldaTia10DbImporter.currentDbVersion)
            {
              string errorMessage = string.Format(
                CultureInfo.CurrentCulture,
                "Incorrect source database version! Expected: {0}, current: {1}!",
                BeldaTia10DbImporter.currentDbVersion,
                string.IsNullOrWhiteSpace(databaseVersion) ? "N/A" : databaseVersion);
              Log.Trace.TraceEvent(TraceEventType.Warning, 0, errorMessage);
              this.SetLastError(errorMessage);
              return;
            }

            long itemsCount = this.GetTotalItemsCount(connection);
            // The multiplier is truncated to an int, so with fewer than 20 items it is zero and
            // the surf-time phase adds nothing to progress.
            this.surfTimeUpdateProgressMultiplier = (int)(0.05 * itemsCount);

            // The total includes one surf-time step per activity log table, so progress does not
            // reach the total until the surf time has been recomputed. Example: 2,000 source rows
            // give a multiplier of 100, and 3 tables give a total of 2,300.
            this.itemsCount = itemsCount + (BeldaTia10DbImporter.activityLogsTableNames.Count * this.surfTimeUpdateProgressMultiplier);

            this.ImportMessages(connection);

            this.UpdateSurfTime();
          }

          // The done signal and status are set only on success. After an exception the error is
          // recorded instead, and workerIsDone is left reset.
          this.workerIsDone.Set();
          this.status = DataImporterStatusType.Done;
        }
        catch (Exception exception)
        {
          Log.Trace.TraceEvent(TraceEventType.Error, 0, "Exception thrown while importing data: {0}", exception);
          this.SetLastError("Import data from the database failed: {0}", exception.Message);
        }
      }
    }

    /// <summary>
    /// Gets the connection string from the specified destination database settings.
    /// </summary>
    /// <param name="dbSettings">The database settings.</param>
    /// <param name="password">The database password.</param>
    /// <returns>The MSSQL database connection string.</returns>
    private string GetDestinationDatabaseConnectionString(DatabaseSettings dbSettings, string password)
    {
      string address = dbSettings.SQLServerAddress;
      string database = dbSettings.DatabaseName;

      if (dbSettings.AuthentificationType == AuthentificationType.SQLAuthentification)
      {
        return string.Format(
          CultureInfo.CurrentCulture,
          BeldaTia10DbImporter.SqlAuthConnectionString,
          address,
          database,
          dbSettings.UserName,
          password);
      }
      else if (dbSettings.AuthentificationType == AuthentificationType.WindowsAuthentification)
      {
        return string.Format(
          CultureInfo.CurrentCulture,
          BeldaTia10DbImporter.SqlIntegratedConnectionString,
          address,
          database);
      }
      else
      {
        // Any other authentication type yields an empty connection string, so opening the
        // connection fails.
        return string.Empty;
      }
    }

    /// <summary>
    /// Gets the destination database connection, with integrated or SQL authentification.
    /// </summary>
    /// <returns>Destination database connection</returns>
    private SqlConnection GetDestinationDatabaseConnection()
    {
      DatabaseSettings dbSettings = this.GeneralSettings.GetDatabaseSettings();
      string password = this.GeneralSettings.GetDatabasePassword();
      string connectionString = this.GetDestinationDatabaseConnectionString(dbSettings, password);

      return new SqlConnection(connectionString);
    }

    /// <summary>
    /// Shrinks the destination database.
    /// </summary>
    private void ShrinkDatabase()
    {
      using (SqlConnection connection = this.GetDestinationDatabaseConnection())
      {
        connection.Open();

        using (SqlCommand sqlCommand = connection.CreateCommand())
        {
          sqlCommand.CommandText = "dbcc shrinkdatabase (@DatabaseName)";
          // The shrink is given up to 20 minutes.
          sqlCommand.CommandTimeout = 1200;

          SqlParameter parameter = sqlCommand.CreateParameter();
          parameter.ParameterName = "DatabaseName";
          parameter.Value = this.GeneralSettings.GetDatabaseSettings().DatabaseName;
          sqlCommand.Parameters.Add(parameter);

          sqlCommand.ExecuteNonQuery();
        }
      }
    }

    /// <summary>
    /// Imports the messages from source database.
    /// </summary>
    /// <param name="connection">The source database connection.</param>
    private void ImportMessages(DbConnection connection)
    {
      this.ImportAlertMessages(connection, this.ReadAlertMessage);
      this.ImportSearchMessages(connection, this.ReadSearchTermMessage);

      foreach (string tableName in BeldaTia10DbImporter.activityLogsTableNames)
      {
        string select1 = this.SelectRequestMessagesQuery.Replace("{DATABASENAME}", tableName);
        string trimmedTableName1 = tableName;

        this.ImportRequestMessages(
          connection,
          select1,
          string.Empty,
          this.ReadRequestMessage,
          trimmedTableName1);

        // Pending bulk data is flushed before the shrink, so the shrink runs after each day's rows
        // have been written.
        this.BulkDataInserter.ProcessPendingBulkData();
        // The destination is shrunk after every activity log table, which costs time on each
        // iteration.
        this.ShrinkDatabase();
      }
    }

    private void ImportAlertMessages(
      DbConnection connection,
      ReadAlertMessageDelegate readAlertMessage)
    {
      try
      {
        using (DbCommand command = connection.CreateCommand())
        {
          this.PrepareCommand(command, this.SelectAlertLogsQuery, this.SelectAlertLogsIntervalWhereClause);
          Log.Trace.TraceEvent(TraceEventType.Information, 0, "Executing reader query: {0}", command.CommandText);

          using (DbDataReader reader = command.ExecuteReader())
          {
            var messages = new List<AlertLogData>();
            // Cancellation stops reading, but rows already gathered are still written below.
            while (reader.Read() && !this.worker.CancellationPending)
            {
              AlertLogData message = new AlertLogData();
              readAlertMessage(reader, message);
              messages.Add(message);

              if (messages.Count >= this.batchSize)
              {
                this.AddAlertMessages(messages);
                messages.Clear();
              }
            }

            if (messages.Count > 0)
            {
              this.AddAlertMessages(messages);
            }
          }
        }

        // The source connection is closed and reopened after each table so the next import starts
        // on a fresh connection.
        connection.Close();
        connection.Open();
      }
      catch (DbException exception)
      {
        Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to get items from the database: {0}", exception);
        throw;
      }
    }

    private void ImportSearchMessages(
      DbConnection connection,
      ReadSearchTermMessageDelegate readSearchTermMessage)
    {
      try
      {
        using (DbCommand command = connection.CreateCommand())
        {
          this.PrepareCommand(command, this.SelectSearchesQuery, this.SelectSearchTermLogsIntervalWhereClause);
          Log.Trace.TraceEvent(TraceEventType.Information, 0, "Executing reader query: {0}", command.CommandText);

          using (DbDataReader reader = command.ExecuteReader())
          {
            var messages = new List<SearchTermData>();
            while (reader.Read() && !this.worker.CancellationPending)
            {
              SearchTermData message = new SearchTermData();
              readSearchTermMessage(reader, message);
              messages.Add(message);

              if (messages.Count >= this.batchSize)
              {
                this.AddSearchMessages(messages);
                messages.Clear();
              }
            }

            if (messages.Count > 0)
            {
              this.AddSearchMessages(messages);
            }
          }
        }

        connection.Close();
        connection.Open();
      }
      catch (DbException exception)
      {
        Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to get items from the database: {0}", exception);
        throw;
      }
    }

    private void ImportRequestMessages(
      DbConnection connection,
      string select,
      string selectWhere,
      ReadRequestMessageDelegate readMessage,
      string activityLogTableName)
    {
      try
      {
        using (DbCommand command = connection.CreateCommand())
        {
          this.PrepareCommand(command, select, selectWhere);
          command.CommandTimeout = 300;
          Log.Trace.TraceEvent(TraceEventType.Information, 0, "Executing reader query: {0}", command.CommandText);

          using (DbDataReader reader = command.ExecuteReader())
          {
            var messages = new List<RequestMessage>();
            while (reader.Read() && !this.worker.CancellationPending)
            {
              RequestMessage message = new RequestMessage();
              readMessage(reader, message, activityLogTableName);
              messages.Add(message);

              if (messages.Count >= this.batchSize)
              {
                try
                {
                  this.AddRequestMessages(messages);
                }
                catch (SqlException ex)
                {
                  // Error number -2 is the SqlClient timeout. The same batch is retried once after
                  // a five-minute pause. Any other SqlException is rethrown.
                  if (ex.Number == -2)
                  {
                    Thread.Sleep(300000);
                    this.AddRequestMessages(messages);
                  }
                  else
                  {
                    throw;
                  }
                }

                messages.Clear();
              }
            }

            if (messages.Count > 0)
            {
              // The final partial batch has no timeout retry, so an exception here propagates.
              this.AddRequestMessages(messages);
            }
          }
        }

        connection.Close();
        connection.Open();
      }
      catch (DbException exception)
      {
        Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to get items from the database: {0}", exception);
        throw;
      }
    }

    /// <summary>
    /// Executes the procedure to update surf time.
    /// </summary>
    private void UpdateSurfTime()
    {
      try
      {
        this.status = DataImporterStatusType.UpdatingSurfTime;

        // Pending bulk rows must be written before the stored procedure reads them.
        this.BulkDataInserter.ProcessPendingBulkData();

        DbProvider provider = new DbProvider();

        foreach (string tableName in BeldaTia10DbImporter.activityLogsTableNames)
        {
          // The surf time is recomputed once per imported day, using the date encoded in the table
          // name.
          provider.GetDataAccessor().ExecuteNonQuery(this.CompleteComputeSurfTimeCommand, null, true, BeldaTiaImporterHelper.GetDateFromTableName(tableName));
          this.importedItems += this.surfTimeUpdateProgressMultiplier;
        }

        this.ShrinkDatabase();

        // Progress is forced to the total because the per-day increments may not add up to it
        // exactly.
        this.importedItems = this.itemsCount;
      }
      catch (DbException exception)
      {
        Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to update surf time in the database: {0}", exception);
        throw;
      }
    }

    private void CompleteComputeSurfTimeCommand(DbCommand command, DALParameters parameters)
    {
      command.CommandText = "SP_COMPUTE_SURFTIME";
      command.CommandType = CommandType.StoredProcedure;
      // The timeout is five hours per day of data.
      command.CommandTimeout = BeldaTia10DbImporter.computeSurfTimeExecutionTimeoutInSeconds;

      DateTime dateValue = parameters.GetValueData<DateTime>(typeof(DateTime));

      // Add parameters
      var param = command.CreateParameter();
      param.ParameterName = "DATEVALUE";
      param.Value = dateValue;
      command.Parameters.Add(param);
    }

    /// <summary>
    /// Gets the total items count in selected period.
    /// </summary>
    /// <param name="connection">The source database connection.</param>
    /// <returns>The total number of items to be imported.</returns>
    private long GetTotalItemsCount(DbConnection connection)
    {
      long itemCount = 0;
      using (DbCommand command = connection.CreateCommand())
      {
        // The list of table names is filled here and reused by ImportMessages and UpdateSurfTime.
        // The counting step must therefore run first.
        this.GetActivityLogsTableNames(command, this.SelectActivityLogsTableNamesQuery);

        foreach (var tableName in BeldaTia10DbImporter.activityLogsTableNames)
        {
          // Brackets are added only when the configured type is LocalMicrosoftSQL. Other providers
          // get the bare name.
          string nameWithBrackets = this.settings.DatabaseSettings.DatabaseType == DatabaseType.LocalMicrosoftSQL ? "[" + tableName + "]" : tableName;
          string selectQuery = string.Format(
            CultureInfo.InvariantCulture,
            this.SelectActivityLogsCountQuery,
            nameWithBrackets);
          itemCount += this.GetItemsCount(command, selectQuery, string.Empty);
        }

        itemCount += this.GetItemsCount(command, this.SelectAlertLogsCountQuery, this.SelectCountWhereClauseAlertLogs);
        itemCount += this.GetItemsCount(command, this.SelectSearchTermLogsCountQuery, this.SelectCountWhereClauseSearchTermLogs);
      }

      return itemCount;
    }

    /// <summary>
    /// Gets all the activity logs table names.
    /// </summary>
    /// <param name="command">The DBCommand from source database.</param>
    private void GetActivityLogsTableNames(DbCommand command, string selectTables)
    {
      try
      {
        command.CommandText = this.PrepareActivityLogsTableNamesSelectCommand(
          command,
          this.SelectActivityLogsTableNamesQuery);

        Log.Trace.TraceEvent(
          TraceEventType.Information,
          0,
          "Executing get activity logs table names query: {0}",
          command.CommandText);

        using (DbDataReader reader = command.ExecuteReader())
        {
          while (reader.Read() && !this.worker.CancellationPending)
          {
            // Names are trimmed because they are later substituted into queries and parsed for
            // their date.
            BeldaTia10DbImporter.activityLogsTableNames.Add(reader.GetString("TABLE_NAME").Trim());
          }
        }
      }
      catch (DbException exception)
      {
        Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to get activity logs table names: {0}", exception);
        throw;
      }
    }

    /// <summary>
    /// Gets the items count for a specific table from a specific period.
    /// </summary>
    /// <param name="command">The DBCommand from source database.</param>
    /// <param name="selectCount">The query with where clause from source database.</param>
    /// <param name="selectWhere">The where clause from source database.</param>
    /// <returns>The items count for specified table.</returns>
    private int GetItemsCount(DbCommand command, string selectCount, string selectWhere)
    {
      int itemsCount = 0;
      try
      {
        PrepareCommand(command, selectCount, selectWhere);

        Log.Trace.TraceEvent(
          TraceEventType.Information,
          0,
          "Executing get count query: {0}",
          command.CommandText);

        object result = command.ExecuteScalar();
        if (result != null && result != DBNull.Value)
        {
          // The cast from object to int needs the provider to return an Int32 boxed value. A wider
          // count type throws InvalidCastException.
          itemsCount = (int)result;
        }
      }
      catch (DbException exception)
      {
        Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to get items count: {0}", exception);
        throw;
      }

      return itemsCount;
    }

    /// <summary>
    /// Gets the select text for activity logs table names with WHERE clause.
    /// </summary>
    /// <param name="command">The current database type.</param>
    /// <param name="select">The select query.</param>
    /// <returns>Select statement for activity logs table names with WHERE clause.</returns>
    private string PrepareActivityLogsTableNamesSelectCommand(DbCommand command, string select)
    {
      if (this.settings.StartDate.HasValue && this.settings.EndDate.HasValue)
      {
        // The start date is placed into the condition, and the end date's table name is its
        // @LastTable parameter. The fixed en-US culture keeps the yyyy-MM-dd text free of local digits.
        string whereDateText = Convert.ToDateTime(this.settings.StartDate).ToString("yyyy-MM-dd", CultureInfo.CreateSpecificCulture("en-US"));
        DbParameter lastTable = command.CreateParameter();
        lastTable.ParameterName = "@LastTable";
        lastTable.Value = "ACTIVITYLOGS_" + Convert.ToDateTime(this.settings.EndDate).ToString("yyyy-MM-dd", CultureInfo.CreateSpecificCulture("en-US"));
        command.Parameters.Add(lastTable);
        return select + string.Format(CultureInfo.InvariantCulture, this.SelectActivityLogsTableNamesQueryDateRangeCondition, whereDateText);
      }
      else
      {
        return select;
      }
    }

    /// <summary>
    /// Reads an AlertMessage object from a DBDataReader object from source database.
    /// </summary>
    /// <param name="reader">The DBDataReader from source database.</param>
    /// <param name="message">The alert message to be read.</param>
    private void ReadAlertMessage(DbDataReader reader, AlertLogData message)
    {
      int i = 0;
      message.TriggeredDate = reader.ReadDateTime(i++);
      message.Type = reader.ReadInt16(i++).ParseAlertTypeFromDbValue();
      message.Message = reader.ReadString(i++);
      message.Details = reader.ReadString(i++);
      message.IsApproved = reader.ReadBoolean(i++);
      message.EmailAddress = reader.ReadString(i++);
    }

    /// <summary>
    /// Reads an SearchTermMessage object from a DBDataReader object from source database.
    /// </summary>
    /// <param name="reader">The DBDataReader from source database.</param>
    /// <param name="message">The search term message to be read.</param>
    private void ReadSearchTermMessage(DbDataReader reader, SearchTermData message)
    {
      int i = 0;
      message.TriggerDate = reader.ReadDateTime(i++);
      message.Username = reader.ReadString(i++);
      message.SearchTerm = reader.ReadString(i++);
      message.Engine = reader.ReadString(i++);
    }

    /// <summary>
    /// Reads a RequestMessage object from a DBDataReader object from source database.
    /// </summary>
    /// <param name="reader">The DBDataReader from import database.</param>
    /// <param name="message">The request message to be read.</param>
    /// <param name="activityLogsTableName">The activity logs table name that has the timestamp encoded.</param>
    private void ReadRequestMessage(DbDataReader reader, RequestMessage message, string activityLogsTableName)
    {
      int i = 0;
      DateTime tableTimestamp = BeldaTiaImporterHelper.GetDateFromTableName(activityLogsTableName);
      // A table name with no parseable date leaves the message empty. The message is still added
      // to the batch by the caller.
      if (tableTimestamp == DateTime.MinValue)
      {
        return;
      }

      if (!reader.IsDBNull(i))
      {
        message.Start = DataUtils.ReadTime(tableTimestamp, reader, i);
      }

      i++;

      if (!reader.IsDBNull(i))
      {
        message.End = DataUtils.ReadTime(tableTimestamp, reader, i);
      }

      i++;
      // Timestamp falls back to DateTime default when the start column is null.
      message.Timestamp = message.Start.GetValueOrDefault();
      message.BytesIn = reader.ReadInt64(i++);
      message.BytesOut = reader.ReadInt64(i++);

      int actionType = reader.ReadInt16(i++);
      message.ActionType = actionType.ParseActionTypeFromDbValue();
      message.Type = actionType.ParseMessageTypeFromDbValue();

      // Convert.ToByte throws OverflowException for values outside 0 to 255, and that aborts the
      // import.
      message.ReputationIndex = Convert.ToByte(reader.ReadInt16(i++));

      message.WebCategories = this.ReadCategories(reader, ref i);

      message.Computer = reader.ReadString(i++);
      message.ClientIP = reader.ReadString(i++);
      message.DestinationIP = reader.ReadString(i++);
      // A null policy still occupies one more column, so the index is advanced past it to keep
      // later reads aligned.
      if (reader.IsDBNull(i++))
      {
        message.Policy = null;
        i++;
      }
      else
      {
        message.Policy = new PolicyInfo();
        message.Policy.Name = reader.ReadString(i++);
      }

      string site = reader.ReadString(i++);
      string domain = reader.ReadString(i++);
      string urlPath = reader.ReadString(i++);
      // The URL is rebuilt from site plus path so the parser can split the path from the query
      // string.
      var urlParser = new BeldaTia.Common.Utils.UrlParser(site + urlPath);
      message.Site = site;
      message.URLPath = urlParser.UrlPath;
      message.URLParameters = urlParser.UrlQuery;
      message.Domain = domain;
      message.StoreFullUrl = true;
      message.Username = reader.ReadString(i++);
      message.MIMEType = reader.ReadString(i++);

      message.IsReferral = false;
      message.Engines = null;

      // The threat block spans a marker column plus three name columns; when the marker is null
      // the three names are skipped so the following columns stay aligned.
      if (reader.IsDBNull(i++))
      {
        message.Threat = null;
        i += 3;
      }
      else
      {
        message.Threat = new ThreatInfo();
        message.Threat.Names = this.ReadThreatNames(reader, ref i);
      }

      if (reader.IsDBNull(i))
      {
        message.Application = null;
        i++;
      }
      else
      {
        message.Application = reader.ReadString(i++);
      }

      if (reader.IsDBNull(i))
      {
        message.AppCategory = null;
        i++;
      }
      else
      {
        message.AppCategory = reader.ReadString(i++);
      }

      message.IsMalicious = reader.ReadBoolean(i++);
    }

    private List<string> ReadCategories(DbDataReader reader, ref int column)
    {
      List<string> categories = new List<string>();
      // This reads exactly three consecutive category columns and advances the caller's index by
      // three. Empty entries are dropped.
      for (int i = 3; i > 0; i--)
      {
        string category = reader.ReadString(column++);
        if (!string.IsNullOrEmpty(category))
        {
          categories.Add(category);
        }
      }

      return categories;
    }

    /// <summary>
    /// This reads exactly three name columns in order, keeping only the non-empty ones.
    /// </summary>
    private List<string> ReadThreatNames(DbDataReader reader, ref int column)
    {
      List<string> threatNames = new List<string>();
      string name1 = reader.ReadString(column++);
      string name2 = reader.ReadString(column++);
      string name3 = reader.ReadString(column++);
      if (!string.IsNullOrEmpty(name1))
      {
        threatNames.Add(name1);
      }

      if (!string.IsNullOrEmpty(name2))
      {
        threatNames.Add(name2);
      }

      if (!string.IsNullOrEmpty(name3))
      {
        threatNames.Add(name3);
      }

      return threatNames;
    }

    /// <summary>
    /// Checks if destination database type is MSSQL.
    /// </summary>
    /// <returns>True if destination database is of type MSSQL, otherwise false.</returns>
    private bool IsDestinationDatabaseTypeSQL()
    {
      var dbSettings = this.GeneralSettings.GetDatabaseSettings();
      return dbSettings.DatabaseType == DatabaseType.LocalMicrosoftSQL;
    }

    /// <summary>
    /// Gets the Database version.
    /// </summary>
    /// <param name="connection">The source database connection.</param>
    /// <returns>The Database version.</returns>
    private string GetDatabaseVersion(DbConnection connection)
    {
      string databaseVersion = string.Empty;
      try
      {
        using (DbCommand command = connection.CreateCommand())
        {
          command.CommandText = this.FindVersionTableSql;

          using (DbDataReader reader = command.ExecuteReader())
          {
            // If the version table is missing, an empty version is returned, and the caller
            // reports it as N/A.
            if (!reader.Read())
            {
              return databaseVersion;
            }
          }
        }

        using (DbCommand command = connection.CreateCommand())
        {
          command.CommandText = this.SelectDbVersion;
          Log.Trace.TraceEvent(TraceEventType.Information, 0, "Determining database version with query: {0}", command.CommandText);

          object result = command.ExecuteScalar();
          if (result != null && result != DBNull.Value)
          {
            databaseVersion = (string)result;
          }
        }
      }
      catch (DbException exception)
      {
        Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to get items count: {0}", exception);
        throw;
      }

      return databaseVersion;
    }
  }
}
