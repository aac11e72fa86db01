namespace BeldaTia.DataImporter
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Text;

    using FirebirdSql.Data.FirebirdClient;
    using FirebirdSql.Data.Isql;
    using System.Diagnostics;
    using System.Threading;

    public class FirebirdUpdaterWorker : DbUpdaterBase
    {
        /// <summary>
        /// ServerType=1 selects the embedded Firebird server, so the database file is opened
        /// in-process. {0} takes the database file path. Pooling=false: closing a connection
        /// detaches it at once, so no attachment outlives the file that Terminate copies and
        /// deletes.
        /// </summary>
        private const string firebirdConnectionString = "User=SYSDBA; Password=masterkey; Database={0}; ServerType=1; Charset=UTF8; Pooling=false;";

        /// <summary>
        /// On initialize we retain the working path. 
        /// This is useful during the import process. We will work on a temp copy of the database. 
        /// On finalize we will update the original database with one from the temp worker folder and delete the temporary file.
        /// </summary>
        private string tempFilePath = String.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="FirebirdUpdaterWorker"/> class.
        /// </summary>
        /// <param name="settings">
        /// </param>
        public FirebirdUpdaterWorker(Common.Data.DataImporterSettings settings)
            : base(settings)
        {
        }

        /// <summary>
        /// Copies the firebird database to a temporary file next to the original one.
        /// The connections created by <see cref="CreateConnection"/> work on this copy.
        /// </summary>
        /// <param name="importerId">
        /// The importer Id is needed to have different names for the different import processes
        /// that can run in the same time
        /// </param>
        public override void Initialize(Guid importerId)
        {
            // The temp copy sits in the same folder as the original and is named only by the
            // importer id, with no extension. This lets concurrent imports keep separate copies.
            this.tempFilePath = Path.Combine(Directory.GetParent(this.settings.DatabaseSettings.EmbededDatabasePath).FullName, importerId.ToString());
            // A leftover copy from an earlier run with the same id is replaced. File.Copy without
            // overwrite would throw if it stayed.
            if (File.Exists(this.tempFilePath))
            {
                File.Delete(this.tempFilePath);
            }
                
            File.Copy(this.settings.DatabaseSettings.EmbededDatabasePath, this.tempFilePath);
        }

        /// <summary>
        /// The connection is returned already open and points at the temp copy, not at the original
        /// database.
        /// </summary>
        public override IDbConnection CreateConnection()
        {
            // Pooling only works well if you enable it globally, database specific pooling seems to fail fairly often.
            FbConnection connection = new FbConnection(string.Format(firebirdConnectionString, this.tempFilePath));
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Used to create a connection for the original database. <see cref="CreateConnection"/> 
        /// which creates the connection on the temporary database.
        /// </summary>
        /// <returns>A connection that is not opened yet</returns>
        public IDbConnection CreateConnectionInitialDb()
        {
            // Pooling only works well if you enable it globally, database specific pooling seems to fail fairly often.
            FbConnection connection = new FbConnection(string.Format(firebirdConnectionString, this.settings.DatabaseSettings.EmbededDatabasePath));
            // The caller must open this connection. GetDbVersion opens it when it finds it closed.
            return connection;
        }

        public override bool DoesDbExist()
        {
            return (!string.IsNullOrWhiteSpace(this.settings.DatabaseSettings.EmbededDatabasePath) && File.Exists(this.settings.DatabaseSettings.EmbededDatabasePath));
        }

        public override List<string> GetTaskNames()
        {
            // Each entry must match the text after "[TAG] " in the SQL script, because
            // ParseDbTaskFromStream searches for "[TAG] " plus this name. New objects are listed
            // before the ALTER tasks that change them.
            return new List<string>(
                new string[] { 
                    // New Tasks
                    "CREATE PROCEDURE SP_ADD_ACTIVITY_CATEGORIES",
                    "CREATE PROCEDURE SP_ADD_CATEGORIES",
                    "CREATE PROCEDURE SP_ADD_DAILY_ACTIVITY_CATEGORY",
                    "CREATE TABLE ACTIVITYCATEGORIES",
                    
                    // Updated Tasks
                    "ALTER TABLE ACTIVITYCATEGORIES",
                    "ALTER PROCEDURE SP_ADD_DAILY_ACTIVITY_LOG",
                    "ALTER PROCEDURE SP_ADD_ACTIVITY_CATEGORIES", 
                    "ALTER PROCEDURE SP_ADD_CATEGORY_STATISTICS",
                    "ALTER PROCEDURE SP_ADD_CATEGORIES",
                    "ALTER PROCEDURE SP_ADD_DAILY_ACTIVITY_CATEGORY",
                    "ALTER PROCEDURE SP_ADD_ACTIVITY_LOG",
                    "ALTER PROCEDURE SP_ADD_BLOCK_LOG",
                    "ALTER PROCEDURE SP_COMPUTE_USER_CATEG_SURFTIME",
                    "ALTER PROCEDURE SP_CREATE_DAILY_ACTIVITY_LOG",
                    "ALTER PROCEDURE SP_DO_MAINTENANCE",
                    "ALTER PROCEDURE SP_DELETE_ALL"
                });
        }

        /// <summary>
        /// No explicit transaction is used here, so each parsed statement runs on its own.
        /// Statements already executed stay in place if a later one throws.
        /// </summary>
        public override void ExecuteTask(IDbConnection connection, StreamReader source, string taskName)
        {
            var firebirdConnection = connection as FbConnection;
            if (firebirdConnection == null)
            {
                throw new ArgumentException();
            }

            // An empty string comes back when the tag is not found. The script then parses to no
            // commands and nothing runs.
            string taskContent = ParseDbTaskFromStream(source, taskName);

            // FbScript splits the text into single statements and handles SET TERM blocks. This is
            // why procedure bodies with inner semicolons survive.
            FbScript script = new FbScript(taskContent);
            script.Parse();
            foreach (FbStatement cmd in script.Results)
            {
                using (FbCommand command = firebirdConnection.CreateCommand())
                {
                    command.CommandText = cmd.Text;
                    command.ExecuteNonQuery();
                }
            }
        }

        public override List<string> GetActivityLogsTables(IDbConnection connection)
        {
            var firebirdConnection = connection as FbConnection;
            if (firebirdConnection == null)
            {
                throw new ArgumentException();
            }

            List<string> activityLogTableNames = new List<string>();
            using (FbCommand command = firebirdConnection.CreateCommand())
            {
                // The underscore in the LIKE pattern matches any one character. So "ACTIVITYLOGS"
                // followed by any character and any suffix is returned, not only names with a
                // literal underscore. TRIM removes the blank padding of the system column.
                command.CommandText = "SELECT TRIM(RDB$RELATION_NAME) FROM RDB$RELATIONS WHERE LOWER(RDB$RELATION_NAME) LIKE LOWER('ACTIVITYLOGS_%')";
                FbDataReader reader = command.ExecuteReader(); 
                while (reader.Read())
                {
                    activityLogTableNames.Add(reader.GetString(0));
                }
            }

            return activityLogTableNames;
        }

        public override void AlterActivityTable(IDbConnection connection, string tableName)
        {
            var firebirdConnection = connection as FbConnection;
            if (firebirdConnection == null)
            {
                throw new ArgumentException();
            }

            // Quotes inside the name are doubled so it stays one quoted identifier. For example,
            // a"b becomes "a""b". Quoting also makes the name case-sensitive.
            string command = string.Format("ALTER TABLE \"{0}\" ADD Category1 SMALLINT, ADD Category2 SMALLINT, ADD Category3 SMALLINT ", QuoteIdentifier(tableName));

            using (FbCommand command2 = firebirdConnection.CreateCommand())
            {
                command2.CommandText = command;
                command2.ExecuteNonQuery();
            }
        }

        public override void UpdateActivityTableWithCategories(IDbConnection connection, string tableName)
        {
            var firebirdConnection = connection as FbConnection;
            if (firebirdConnection == null)
            {
                throw new ArgumentException();
            }

            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("UPDATE \"{0}\" A ", QuoteIdentifier(tableName));
            // ROWS n TO n picks the n-th category of the site, ordered by category name. A site
            // with only one category gets NULL in Category2 and Category3. Every row of the table
            // is updated, with no WHERE clause.
            sb.Append("SET A.Category1 = (SELECT Categoryid FROM SITESCATEGORIES INNER JOIN CATEGORIES on Categoryid = id WHERE siteid = A.SITEID ORDER BY Name ASC ROWS 1 to 1), ");
            sb.Append(" A.Category2 = (SELECT Categoryid FROM SITESCATEGORIES INNER JOIN CATEGORIES on Categoryid = id WHERE siteid = A.SITEID ORDER BY Name ASC ROWS 2 to 2), ");
            sb.Append(" A.Category3 = (SELECT Categoryid FROM SITESCATEGORIES INNER JOIN CATEGORIES on Categoryid = id WHERE siteid = A.SITEID ORDER BY Name ASC ROWS 3 to 3)");

            using (FbCommand command = firebirdConnection.CreateCommand())
            {
                command.CommandText = sb.ToString();
                command.ExecuteNonQuery();
            }

        }

        public override void SetDbForReading(IDbConnection connection)
        {
            base.SetDbForReading(connection);
            // The temp copy is written over the original while the import is still running, so
            // readers see the imported data. Terminate later copies it again.
            File.Copy(this.tempFilePath, this.settings.DatabaseSettings.EmbededDatabasePath, true);
        }

        public override void DeleteSitesCategoriesTable(IDbConnection connection)
        {
            var firebirdConnection = connection as FbConnection;
            if (firebirdConnection == null)
            {
                throw new ArgumentException();
            }

            // The procedure is dropped and committed first. Firebird refuses to drop a table that
            // a procedure still references, so reversing the order makes the table drop fail.
            using (FbTransaction transaction = firebirdConnection.BeginTransaction())
            {
                using (FbCommand command = firebirdConnection.CreateCommand())
                {
                    command.CommandText = "DROP PROCEDURE SP_ADD_SITE_CATEGORY";
                    command.Transaction = transaction;
                    command.ExecuteNonQuery();
                }

                transaction.Commit();
                // Dispose is also called by the using block, so the transaction is released twice.
                // Disposing twice has no further effect.
                transaction.Dispose();
            }

            using (FbTransaction transaction = firebirdConnection.BeginTransaction())
            {
                using (FbCommand command = firebirdConnection.CreateCommand())
                {
                    command.CommandText = "DROP TABLE SitesCategories";
                    command.Transaction = transaction;
                    command.ExecuteNonQuery();
                }

                transaction.Commit();
                transaction.Dispose();
            }

        }

        public override void PopulateActivityCategories(IDbConnection connection, List<DateTime> availableDates)
        {
            var firebirdConnection = connection as FbConnection;
            if (firebirdConnection == null)
            {
                throw new ArgumentException();
            }

            using (FbTransaction transaction = firebirdConnection.BeginTransaction())
            {
                var sb = new StringBuilder();

                // This adds one row per pair of activity statistic and site category. A site in
                // three categories copies its download, upload and hits three times. Sites with no
                // category add nothing.
                sb.Append("INSERT INTO ActivityCategories (ActivityStatisticsId, CategoryId, Download, Upload, Hits) ");
                sb.Append("SELECT ActivityStatistics.Id, SitesCategories.CategoryId, ActivityStatistics.Download, ActivityStatistics.Upload, ActivityStatistics.Hits ");
                sb.Append("FROM ActivityStatistics ");
                sb.Append("INNER JOIN SitesCategories ON SitesCategories.SITEID = ActivityStatistics.SITEID");

                using (FbCommand command = firebirdConnection.CreateCommand())
                {
                    command.CommandText = sb.ToString();
                    command.Transaction = transaction;
                    command.ExecuteNonQuery();
                }

                transaction.Commit();
            }
        }

        public override void TriggerSurfTimeCalculation(IDbConnection connection, DateTime date)
        {
            var firebirdConnection = connection as FbConnection;
            if (firebirdConnection == null)
            {
                throw new ArgumentException();
            }

            using (FbCommand command = firebirdConnection.CreateCommand())
            {
                // The procedure also receives the activity log table name, so that table must
                // already exist for the given date.
                command.CommandText = "SP_COMP_USERCATEGSITESURFTIME";
                command.CommandType = CommandType.StoredProcedure;
                // The timeout is in seconds, so 300 means five minutes. Surf-time calculation over
                // a full day can run longer than the default.
                command.CommandTimeout = 300;

                FbParameter dateParam = command.CreateParameter();
                dateParam.ParameterName = "DATEVALUE";
                dateParam.Value = date;
                command.Parameters.Add(dateParam);

                FbParameter tableNameParam = command.CreateParameter();
                tableNameParam.ParameterName = "TABLENAME";
                // For a date value, this produces a name of the form ACTIVITYLOGS_yyyy-MM-dd. The
                // time part is dropped, and the year, month and day are zero-padded.
                tableNameParam.Value = string.Format("ACTIVITYLOGS_{0:yyyy-MM-dd}", date);
                command.Parameters.Add(tableNameParam);

                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// DB version is used to track which version is being used. If future 
        /// upgrades are required it will use the version written in this table
        /// </summary>
        /// <param name="connection">An open connection</param>
        /// <param name="version">Which version will it be writen on DB</param>
        public override void UpgradeVersion(IDbConnection connection, BeldaTiaSchemaVersion version)
        {
            var firebirdConnection = connection as FbConnection;
            if (firebirdConnection == null)
            {
                throw new ArgumentException();
            }

            // The enum is written as its integer value straight into the SQL text, while the
            // description goes in as a parameter. Every row of DBVersion is overwritten.
            string sql = string.Format("UPDATE DBVersion SET SchemaVersion = {0}, BELDATIA = @description", 
                ((int)version).ToString());
            using (FbCommand command = firebirdConnection.CreateCommand())
            {
                command.CommandText = sql;
                command.Parameters.AddWithValue("@description", this.GetDbSchemaDescription(version));
                command.ExecuteNonQuery();
            }
        }

        public override BeldaTiaSchemaVersion GetDbVersion(IDbConnection connection = null)
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "FirebirdUpdaterWorker: GetDbVersion");
            BeldaTiaSchemaVersion version = BeldaTiaSchemaVersion.NotAvailable;
            // Only a connection created here is local. The finally block closes only a local
            // connection, so one passed in by the caller stays open.
            bool localConnection = connection == null;
            try
            {
                if (localConnection)
                {
                    connection = this.CreateConnectionInitialDb();
                }

                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }

                string sql = "SELECT FIRST 1 SchemaVersion FROM DBVersion";
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    object result = command.ExecuteScalar();
                    // An empty DBVersion table gives null here, and NotAvailable is returned.
                    if (result == null)
                    {
                        Log.Trace.TraceEvent(TraceEventType.Warning, 0, "FirebirdUpdaterWorker: SchemaVersion version not found");
                    }
                    else
                    {
                        // An integer with no matching enum member is still cast without error.
                        // Callers must handle undefined values.
                        version = (BeldaTiaSchemaVersion)Convert.ToInt32(result);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed. Callers then see NotAvailable instead of an
                // exception.
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "FirebirdUpdaterWorker: GetDbVersion failed with error " + ex);
            }
            finally
            {
                if (localConnection)
                {
                    connection.Close();
                }
            }

            return version;
        }

        public override void Terminate(IDbConnection connection, bool isNormal)
        {
            // Pooled connections keep the embedded database file open. The copy and delete below
            // would fail until the pools are cleared, and the step's own connection, still open
            // here, is closed first.
            connection.Close();
            FbConnection.ClearAllPools(); // we need this here to relese the db so we can delete or write over the file
            // After a failed import the temp file is left in place and the original is not
            // touched.
            if (!isNormal) 
            {
                // if we are on exception mode we have no other operation;			
                return;
            }

            // Small safewall to ensure the filesystem semd fires updated and the 
            // file is copied. In order to delete the tempFile we need success on copy
            bool deleteNewData = false;
            int maxRetries = 5;
            int retryInterval = 0;
            // This makes up to 5 attempts, one second apart. Copy and delete must both succeed
            // before it stops, so a failed delete repeats the copy next time. After the last
            // failure it returns without throwing and the temp file remains.
            do
            {
                try
                {
                    File.Copy(this.tempFilePath, this.settings.DatabaseSettings.EmbededDatabasePath, true);
                    File.Delete(this.tempFilePath);
                    deleteNewData = true;
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0,
                        "Atempt to terminate the import failed (see error at the end). There might be another try to finalize the import. {0}", ex.Message);

                    retryInterval++;
                    Thread.Sleep(1000); // wait one second to give the underlying file a chance to be released
                }
            } while ((deleteNewData == false) && (retryInterval < maxRetries));
        }

        /// <summary>
        /// Reads the lines of a db task from the sql file.
        /// </summary>
        /// <param name="source">The sourse file to parse</param>
        /// <param name="taskName">The task that we need to parse</param>
        /// <returns>The script lines that belong to the task</returns>
        private string ParseDbTaskFromStream(StreamReader source, string taskName)
        {
            StringBuilder resultDbTask = new StringBuilder();
            string taskTag = String.Empty;
            // Procedure blocks end on the line that resets the terminator. The comparison
            // lowercases the line, so this delimiter must stay lowercase.
            string dataLocationDelimiter = "set term ; ^";
            taskTag = String.Format("[TAG] {0}", taskName);
            // Special case: if this is a DDL or and stored procedure record modified the termination token.
            if (taskName.ToLower().Contains(" table ") || taskName.ToLower().Contains(" index "))
            {
                dataLocationDelimiter = ";";
            }

            bool skipToStart = true;
            string resultLine;
            // Every block with the same tag is collected. Only the first search starts from the
            // top of the stream, and later ones continue after the previous block.
            while (DbUpdaterBase.FindTextInStream(source, taskTag, skipToStart, out resultLine))
            {
                skipToStart = false;
                string resultLineTmp = string.Empty;
                do
                {
                    resultLineTmp = source.ReadLine();
                    resultDbTask.AppendLine(resultLineTmp);
                }
                while (!source.EndOfStream && !resultLineTmp.ToLower().EndsWith(dataLocationDelimiter));
            }

            return resultDbTask.ToString();
        }

        private static string QuoteIdentifier(string identifier)
        {
            // A null name is passed through unchanged.
            return identifier == null ? identifier : identifier.Replace("\"", "\"\"");
        }
        
        /// <summary>
        /// Operations that need to be called at the end of the sql script execution.
        /// </summary>
        /// <param name="connection">
        /// Open connection to the database
        /// </param>
        public override void ExecuteSpecificTasks(IDbConnection connection)
        {
            // Not used on Firebird
        }

        /// <summary>
        /// This moethod calls the SR2 upgrade scrip on the database 
        /// </summary>
        /// <param name="connection">Connection open on database</param>
        public override void UpgradeDBToSr2(IDbConnection connection)
        {
            var firebirdConnection = connection as FbConnection;
            if (firebirdConnection == null)
            {
                throw new ArgumentException("FirebirdUpdaterWorker.UpgradeDBToSr2: invalid connection(null)");
            }

            // Each upgrade method asks for the script of the version it upgrades from. Here that
            // is SR1 to SR2.
            string resourceName = GetUpgradeScriptResourceName(BeldaTiaSchemaVersion.BeldaTia2012SR1);

            // Read the embeded resource
            Stream scriptStream = GetScriptResourceStream(resourceName);

            ExecuteFirebirdScript(firebirdConnection, scriptStream);
        }

        public override void UpgradeDbStructureToBeldatia2013(System.Data.IDbConnection connection)
        {
            var firebirdConnection = connection as FbConnection;
            if (firebirdConnection == null)
            {
                throw new ArgumentException("FirebirdUpdaterWorker.UpgradeDbStructureToBeldatia2013: invalid connection(null)");
            }

            string resourceName = GetUpgradeScriptResourceName(BeldaTiaSchemaVersion.BeldaTia2012R2SR);

            // Read the embeded resource
            Stream scriptStream = GetScriptResourceStream(resourceName);

            ExecuteFirebirdScript(firebirdConnection, scriptStream);
        }

        public override void UpgradeDbStructureToBeldatia2012R2SR(System.Data.IDbConnection connection)
        {
            var firebirdConnection = connection as FbConnection;
            if (firebirdConnection == null)
            {
                throw new ArgumentException("FirebirdUpdaterWorker.UpgradeDbStructureToBeldatia2012R2SR: invalid connection(null)");
            }

            string resourceName = GetUpgradeScriptResourceName(BeldaTiaSchemaVersion.BeldaTia2012R2);

            // Read the embeded resource
            Stream scriptStream = GetScriptResourceStream(resourceName);

            ExecuteFirebirdScript(firebirdConnection, scriptStream);
        }

        private void ExecuteFirebirdScript(FbConnection connection, Stream scriptStream)
        {
            // Parse the script 
            FbScript script = null;
            using (StreamReader sr = new StreamReader(scriptStream))
            {
                String sql = sr.ReadToEnd();
                script = new FbScript(sql);
            }
            script.Parse();

            // The whole upgrade script runs in one transaction, so a failing statement leaves none
            // of it committed.
            using (FbTransaction transaction = connection.BeginTransaction())
            {
                foreach (FbStatement cmd in script.Results)
                {
                    using (FbCommand command = connection.CreateCommand())
                    {
                        command.Transaction = transaction;
                        command.CommandText = cmd.Text;
                        command.ExecuteNonQuery();
                    }
                }

                transaction.Commit();
            }
        }

        public override string GetUpgradeScriptResourceName(BeldaTiaSchemaVersion currentVersion)
        {
            // These are manifest resource names and must match exactly, including case and spaces.
            // Note "firebird" in lowercase for SR1. The 2012 R2 SR version maps to the 2013
            // script. Any other version throws.
            switch (currentVersion)
            {
                case BeldaTiaSchemaVersion.BeldaTia2012:
                    return "BeldaTia.DataImporter.Firebird 2012 upgrade.sql";
                case BeldaTiaSchemaVersion.BeldaTia2012SR1:
                    return "BeldaTia.DataImporter.firebird 2012SR1 upgrade.sql";
                case BeldaTiaSchemaVersion.BeldaTia2012R2:
                    return "BeldaTia.DataImporter.Firebird 2012 R2 upgrade.sql";
                case BeldaTiaSchemaVersion.BeldaTia2012R2SR:
                    return "BeldaTia.DataImporter.Firebird 2013 upgrade.sql";
                default:
                    throw new ArgumentException(string.Format("GetUpgradeScriptResourceName: Invalid Schema Version {0}", currentVersion.ToString()), "currentVersion");
            }
        }
    }
}
