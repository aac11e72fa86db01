/*
 * Imports web access history and block-action records from SQLite files in the configured embedded
 * database folder and hands them to an injected data layer as request messages. Import first loads
 * a map of file type ids to names from configuration.db. It then lists the dated *.db files that
 * fall inside the settings' date range and sums their row counts into itemsCount for progress.
 * Last, it reads each file's rows in batches, turning history rows into access messages and action
 * rows into block messages with policy and threat details. Cancellation on the worker stops both
 * reading rows and adding batches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;

namespace BeldaTia.DataImporter
{
    /// <summary>
    /// Describes one source file: whether it holds history or action rows, its SQLite connection
    /// string, and the date taken from its file name, which gives the calendar day for every row
    /// read from it.
    /// </summary>
    internal class BeldaTia2009Database
    {
        public BeldaTia2009DatabaseType Type;
        public string ConnectionString;
        public DateTime Timestamp;
    }

    /// <summary>
    /// The data layer property is filled by ComposeParts in the constructor; if composition throws,
    /// the error is logged as a warning and rethrown, so the object is never handed out. Each Add
    /// method drops the whole list when cancellation is pending and otherwise adds the full list
    /// size to importedItems.
    /// </summary>
    public class BeldaTiaImporterBase : DataImporterBase
    {
        [Import]
        private IDataLayer DataLayer { get; set; }

        public BeldaTiaImporterBase()
        {
            try
            {
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, @"Failed to initialize DataImporterBase {0}", ex);
                throw;
            }
        }

        /// <summary>
        /// The whole list goes to the data layer in one call, unlike alerts and search terms, which
        /// are added one item at a time.
        /// </summary>
        protected void AddRequestMessages(List<RequestMessage> messages)
        {
            if (!worker.CancellationPending)
            {
                DataLayer.AddRequestMessages(messages);
                importedItems += messages.Count;
            }
        }

        protected void AddAlertMessages(List<AlertLogData> messages)
        {
            if (!worker.CancellationPending)
            {
                foreach (var message in messages)
                {
                    DataLayer.AddAlert(message);
                }
                importedItems += messages.Count;
            }
        }

        protected void AddSearchMessages(List<SearchTermData> messages)
        {
            if (!worker.CancellationPending)
            {
                foreach (var message in messages)
                {
                    DataLayer.AddSearchTerm(message);
                }
                importedItems += messages.Count;
            }
        }
    }

    public class BeldaTia2009Importer : BeldaTiaImporterBase
    {
        /// <summary>
        /// The {0} slot takes the full path of a database file.
        /// </summary>
        private const string sqlLiteConnectionString = @"Data Source={0};Version=3";

        /// <summary>
        /// These fragments are matched against lower-cased paths, so they must stay lower-case; a
        /// path containing the history fragment is read as history and every other dated file as
        /// action.
        /// </summary>
        private const string historyDatabaseName = "wmhistory";
        private const string actionDatabaseName = "wmaction";
        private const string unknownCategory = "Unknown";

        private const string configurationDatabaseName = "configuration.db";

        /// <summary>
        /// A file name carries an eight-digit yyyyMMdd date right after its prefix, an action row's
        /// time of day is six HHmmss digits, and one history time slot or lifetime unit is five
        /// minutes.
        /// </summary>
        private const int dateStringLength = 8;
        private const int timeStringLength = 6;
        private const int timeSlotTimeMultiplication = 5;

        private const string selectHistoryCountQuery = @"SELECT COUNT(0) FROM access";
        /// <summary>
        /// The inner join keeps only access rows whose user and site rowids resolve, while the
        /// count query counts every access row, so the progress total can be larger than the number
        /// of rows read.
        /// </summary>
        private const string selectHistoryQuery = @"SELECT users.name as username, sites.name as sitename, sites.siteinfo as siteinfo, sites.nonreferral as nonreferral, 
                                                    access.timeslot as timeslot, access.bytesin as bytesin, access.bytesout as bytesout, access.lifetime as lifetime
                                                    FROM access, sites, users 
                                                    WHERE access.userROWID = users.rowid AND sites.rowid = access.siteROWID";

        private const string selectActionCountQuery = @"SELECT COUNT(0) FROM access_event";
        private const string selectActionQuery = @"SELECT action, url, domain, category, user, ip, 
                                                   description, descriptionshort, mimetype, realtype, 
                                                   downloadControl, kaspersky, bitdefender, norman, 
                                                   webgrade, antiphishing, timeinday 
                                                   FROM access_event";

        private const string selectCountRealFileTypes = @"SELECT count(tb_FileTypes.name) FROM tb_FileTypes";
        private const string selectRealFileTypes = @"SELECT tb_FileTypes.filetype_id as filetype_id, tb_FileTypes.name as name FROM tb_FileTypes";

        private List<string> realTypeList = new List<string>();

        /// <summary>
        /// Maps a file type id, as text, to its name from configuration.db; a repeated id makes Add
        /// throw, which ends the run through the catch in Import.
        /// </summary>
        private Dictionary<string, string> realTypeDictionary = new Dictionary<string, string>();

        /// <summary>
        /// Groups the trace events of one import run under a single activity id.
        /// </summary>
        static readonly Guid activityId = new Guid(@"{A661F383-1461-4530-A51C-AC47F1D19B8D}");

        public BeldaTia2009Importer()
        {
            supportedTypes.Add(DataImporterType.From2009);
        }

        /// <summary>
        /// Runs on the background worker. On success workerIsDone is set and status becomes
        /// Finished; when any step throws, the catch only records the error, so neither of those
        /// two is set.
        /// </summary>
        protected override void Import(object sender, DoWorkEventArgs e)
        {
            using (new ActivityTracerScope(Log.Trace, "Importing data", activityId))
            {
                try
                {
                    status = DataImporterStatusType.InProgress;
                    workerIsDone.Reset();

                    // A blank or missing folder imports nothing, yet the run still ends with
                    // status Finished.
                    if (!string.IsNullOrWhiteSpace(settings.DatabaseSettings.EmbededDatabasePath) &&
                        Directory.Exists(settings.DatabaseSettings.EmbededDatabasePath))
                    {
                        Log.Trace.TraceEvent(TraceEventType.Verbose, 0, @"Trying to import data from folder {0}",
                                                settings.DatabaseSettings.EmbededDatabasePath);
                        // Has to come before ImportMessages, because each action row turns its
                        // realtype id into a name through this map and throws if the id is absent.
                        ImportRealFileTypes();

                        var databases = GetBeldaTia2009Databases();
                        // The database list is a lazy iterator, so the counting pass and the
                        // import pass each list and filter the folder again.
                        itemsCount = GetItemsCount(databases);
                        ImportMessages(databases);
                    }

                    workerIsDone.Set();

                    status = DataImporterStatusType.Finished;
                }
                catch (Exception exception)
                {
                    SetLastError("Import data from the database failed: {0}", exception.Message);
                }
            }
        }

        /// <summary>
        /// Reads configuration.db from the same folder; cancellation stops the loop early and
        /// leaves the map partly filled.
        /// </summary>
        private void ImportRealFileTypes()
        {
            string connectionString = string.Format(sqlLiteConnectionString, Path.Combine(settings.DatabaseSettings.EmbededDatabasePath, configurationDatabaseName));

            using (var connection = new SQLiteConnection(connectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = selectRealFileTypes;

                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read() && !worker.CancellationPending)
                        {
                            string fileType = reader.GetString("filetype_id");
                            string typeName = reader.GetString("name");
                            realTypeDictionary.Add(fileType, typeName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens one connection per file and picks the row query from the file's type.
        /// </summary>
        private void ImportMessages(IEnumerable<BeldaTia2009Database> databases)
        {
            foreach (var database in databases)
            {
                using (var connection = new SQLiteConnection(database.ConnectionString))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = database.Type == BeldaTia2009DatabaseType.History ? selectHistoryQuery : selectActionQuery;

                        this.ImportMessages(command, database);
                    }
                }
            }
        }

        /// <summary>
        /// Collects rows in one reused list and flushes it whenever it reaches batchSize. With a
        /// batchSize of 1000 and 2500 rows, batches go out at rows 1000 and 2000 and the last 500
        /// after the loop. When cancellation stops the loop, the leftover rows still reach
        /// AddRequestMessages, which then discards them.
        /// </summary>
        private void ImportMessages(SQLiteCommand command, BeldaTia2009Database database)
        {
            List<RequestMessage> messages = new List<RequestMessage>();

            using (SQLiteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read() && !worker.CancellationPending)
                {
                    RequestMessage message = new RequestMessage();

                    if (database.Type == BeldaTia2009DatabaseType.History)
                    {
                        this.ReadHistoryMessage(reader, database.Timestamp, message);
                    }
                    else
                    {
                        this.ReadActionMessage(reader, database.Timestamp, message);
                    }

                    messages.Add(message);

                    if (messages.Count >= batchSize)
                    {
                        this.AddRequestMessages(messages);
                        messages.Clear();
                    }
                }

                if (messages.Count > 0)
                {
                    this.AddRequestMessages(messages);
                }
            }
        }

        /// <summary>
        /// Fills an access message from a joined history row; IsReferral is true when the
        /// nonreferral column is 0.
        /// </summary>
        private void ReadHistoryMessage(SQLiteDataReader reader, DateTime timestamp, RequestMessage message)
        {
            message.Type = MessageType.Access;
            message.Username = reader.GetString("username");
            message.IsReferral = (reader.GetInt32("nonreferral") == 0);
            message.Category = reader.GetString("siteinfo");
            message.BytesIn = reader.GetInt32("bytesin");
            message.BytesOut = reader.GetInt32("bytesout");

            // Times are offsets from midnight of the file date: a timeslot of 30 gives 30 × 5 =
            // 150 minutes, so Start is 02:30, and a lifetime of 2 adds 10 minutes, so End is
            // 02:40.
            message.Start = timestamp.Date.AddMinutes(reader.GetInt32("timeslot") * timeSlotTimeMultiplication);
            message.End = message.Start.Value.AddMinutes(reader.GetInt32("lifetime") * timeSlotTimeMultiplication);
            message.Timestamp = message.Start.Value;

            //cannot determine this values for history database
            message.MIMEType = string.Empty;
            message.RealType = string.Empty;

            // The stored site name is split into site, path, query and domain, and all four fields
            // come from it.
            UrlParser urlParser = new UrlParser(reader.GetString("sitename"));
            message.Site = urlParser.Site;
            message.URLPath = urlParser.UrlPath;
            message.URLParameters = urlParser.UrlQuery;
            message.Domain = urlParser.Domain;

            message.ComputerIP = "";
            if (!string.IsNullOrEmpty(message.Username))
            {
                IPAddress address = null;
                if (IPAddress.TryParse(message.Username, out address))
                {
                    message.ComputerIP = address.ToString();
                }
            }
        }

        /// <summary>
        /// Throws ArgumentException for an id missing from realTypeDictionary. Nothing in the read
        /// loop catches it, so one unknown id ends the whole import through the catch in Import.
        /// </summary>
        private string GetRealFileTypeFromId(string id)
        {
            string result = string.Empty;

            string realType = string.Empty;
            bool isOk = realTypeDictionary.TryGetValue(id, out realType);

            if (!isOk)
            {
                throw new ArgumentException(string.Format("Wrong real file type id received, id: {0}", id));
            }

            result = ContentTypes.ConvertFromOldFormatRealTypeName(realType);

            return result;
        }

        /// <summary>
        /// Every action row becomes a Blocked block-action message; a blank category is stored as
        /// Unknown.
        /// </summary>
        private void ReadActionMessage(SQLiteDataReader reader, DateTime timestamp, RequestMessage message)
        {
            message.Type = MessageType.BlockAction;
            message.ActionType = BlockActionType.Blocked;
            message.Username = reader.GetString("user");
            message.ComputerIP = reader.GetString("ip");
            message.Domain = reader.GetString("domain");
            message.Category = !string.IsNullOrWhiteSpace(reader.GetString("category")) ? reader.GetString("category") : unknownCategory;
            message.MIMEType = reader.GetString("mimetype");
            message.RealType = this.GetRealFileTypeFromId(reader.GetString("realtype"));

            UrlParser urlParser = new UrlParser(reader.GetString("url"));
            message.Site = urlParser.Site;
            message.URLPath = urlParser.UrlPath;
            message.URLParameters = urlParser.UrlQuery;

            // The domain column wins, and the domain parsed from the URL is only a fallback when
            // that column is blank.
            if (string.IsNullOrWhiteSpace(message.Domain))
            {
                message.Domain = urlParser.Domain;
            }

            ReadTimestamp(reader, timestamp, message);

            CreatePolicyInfo(reader, message);
        }

        /// <summary>
        /// Left padding restores leading zeros, so 93005 becomes 093005 and gives 09:30:05 on the
        /// file's day. A value longer than six digits falls back to the file timestamp, which is
        /// midnight because the date comes from the file name. Start and End are always equal.
        /// </summary>
        private static void ReadTimestamp(SQLiteDataReader reader, DateTime timestamp, RequestMessage message)
        {
            string timeStampString = reader.GetString("timeinday").PadLeft(timeStringLength, '0');
            if (timeStampString.Length == timeStringLength)
            {
                DateTime current = DateTime.ParseExact(timeStampString, "HHmmss", CultureInfo.InvariantCulture);
                message.Start = new DateTime(timestamp.Year, timestamp.Month, timestamp.Day, current.Hour, current.Minute, current.Second);
                message.End = message.Start;
            }
            else
            {
                message.Start = timestamp;
                message.End = timestamp;
            }

            message.Timestamp = message.Start.Value;
        }

        /// <summary>
        /// Only the first positive flag counts, checked in this order: antiphishing, webgrade,
        /// download control, then the three scan-engine flags. A row with none of them keeps an
        /// empty PolicyInfo and no threat or engines.
        /// </summary>
        private static void CreatePolicyInfo(SQLiteDataReader reader, RequestMessage message)
        {
            message.Policy = new PolicyInfo();

            if (reader.GetInt32("antiphishing") > 0)
            {
                message.Policy.Name = reader.GetString("description");
                message.Policy.Type = PolicyType.Security;
                message.Policy.BasicPolicyType = BasicPolicyType.AntiPhishing;
            }
            else if (reader.GetInt32("webgrade") > 0)
            {
                message.Policy.Name = reader.GetString("description");
                message.Policy.Type = PolicyType.Filter;
                message.Policy.BasicPolicyType = BasicPolicyType.WebFiltering;
            }
            else if (reader.GetInt32("downloadControl") > 0)
            {
                message.Policy.Name = reader.GetString("description");
                message.Policy.Type = PolicyType.Download;
                message.Policy.BasicPolicyType = BasicPolicyType.DownloadControl;
            }
            else if (reader.GetInt32("kaspersky") > 0 || reader.GetInt32("norman") > 0 || reader.GetInt32("bitdefender") > 0)
            {
                // Scan-engine hits use a fixed policy name; the row's description goes into the
                // threat instead.
                message.Policy.Name = "AntiVirus Policy";
                message.Policy.Type = PolicyType.Security;
                message.Policy.BasicPolicyType = BasicPolicyType.ScanEngines;

                message.Threat = new ThreatInfo();

                message.Threat.Name = reader.GetString("descriptionshort");
                message.Threat.Description = reader.GetString("description");

                // One engine name is added for each positive scan-engine flag, so a row with two
                // of the three flags set lists two engines.
                message.Engines = new List<string>();

                if (reader.GetInt32("kaspersky") > 0)
                {
                    message.Engines.Add("Kaspersky");
                }
                if (reader.GetInt32("norman") > 0)
                {
                    message.Engines.Add("Norman");
                }
                if (reader.GetInt32("bitdefender") > 0)
                {
                    message.Engines.Add("BitDefender");
                }
            }
        }

        /// <summary>
        /// Sums the row counts of all files; a failure on any file is logged with its connection
        /// string, type and date and rethrown, which stops the import before any message is added.
        /// </summary>
        private long GetItemsCount(IEnumerable<BeldaTia2009Database> databases)
        {
            long result = 0;

            foreach (var database in databases)
            {
                try
                {
                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, @"Trying to obtain count for database: {0}",
                                                    database.ConnectionString);

                    using (var connection = new SQLiteConnection(database.ConnectionString))
                    {
                        connection.Open();

                        using (var command = connection.CreateCommand())
                        {
                            command.CommandText = database.Type == BeldaTia2009DatabaseType.History ? selectHistoryCountQuery : selectActionCountQuery;
                            result += GetItemsCount(command);
                        }
                    }
                }
                catch (Exception exception)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, @"Failed to get items count from database: {0}, type: {1}, timestamp: {2}, exception: {3}",
                                                    database.ConnectionString, database.Type, database.Timestamp, exception);

                    throw;
                }
            }

            return result;
        }

        /// <summary>
        /// A null or DBNull scalar counts as 0. Only SQLiteException is logged here; a count too
        /// large for Convert.ToInt32 throws OverflowException without this log.
        /// </summary>
        private int GetItemsCount(SQLiteCommand command)
        {
            int result = 0;

            try
            {
                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, @"Executing get count query: {0}",
                                                command.CommandText);

                object obj = command.ExecuteScalar();
                if (obj != null && obj != DBNull.Value)
                {
                    result = Convert.ToInt32(obj);
                }
            }
            catch (SQLiteException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, @"Failed to get items count: {0}", ex);
                throw;
            }

            return result;
        }

        /// <summary>
        /// Yields only files whose names carry a date and pass CheckFileDate; configuration.db and
        /// other undated files get DateTime.MinValue and are skipped.
        /// </summary>
        private IEnumerable<BeldaTia2009Database> GetBeldaTia2009Databases()
        {
            string[] files = Directory.GetFiles(settings.DatabaseSettings.EmbededDatabasePath, @"*.db");

            foreach (var file in files)
            {
                DateTime timestamp = GetDatabaseFileDate(file);
                if (timestamp != DateTime.MinValue && CheckFileDate(timestamp))
                {
                    BeldaTia2009Database database = new BeldaTia2009Database()
                    {
                        ConnectionString = string.Format(sqlLiteConnectionString, Path.Combine(settings.DatabaseSettings.EmbededDatabasePath, file)),
                        Timestamp = timestamp,
                        Type = file.ToLower().Contains(historyDatabaseName) ? BeldaTia2009DatabaseType.History : BeldaTia2009DatabaseType.Action
                    };

                    yield return database;
                }
            }

        }

        /// <summary>
        /// Replacing the action prefix with the history prefix lets one Substring offset serve both
        /// kinds. A name made of the action prefix followed by eight digits becomes the history
        /// prefix with the same digits, and the substring taken after the prefix's length is those
        /// eight digits. This assumes the name starts with the prefix. ParseExact throws on digits
        /// that do not form a date, and that error propagates to the caller.
        /// </summary>
        private static DateTime GetDatabaseFileDate(string file)
        {
            DateTime result = DateTime.MinValue;

            if (file.ToLower().Contains(historyDatabaseName) || file.ToLower().Contains(actionDatabaseName))
            {
                file = Path.GetFileNameWithoutExtension(file).ToLower().Replace(actionDatabaseName, historyDatabaseName);
                string tsString = file.Substring(historyDatabaseName.Length, dateStringLength);

                result = DateTime.ParseExact(tsString, "yyyyMMdd", CultureInfo.InvariantCulture);
            }

            return result;
        }

        private bool CheckFileDate(DateTime fileDate)
        {
            // Each bound that is given limits the files; with neither, every file passes. The
            // comparison uses the whole DateTime, so a file date of midnight falls before a start
            // bound that has a time part on the same day.
            return (!settings.StartDate.HasValue || fileDate >= settings.StartDate.Value)
                && (!settings.EndDate.HasValue || fileDate <= settings.EndDate.Value);
        }
    }
}
