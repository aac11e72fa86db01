/*
 * Reads web access, blocked and soft-blocked records from an embedded Firebird database and turns
 * each row into a RequestMessage, which is handed to the base importer in batches. Import runs on
 * a background worker. It opens one connection, sums the count queries into itemsCount, and then
 * runs one select per table. A delegate for each table maps the reader's aliased columns onto a
 * message, splits URLs with UrlParser and maps block engines onto policy info. Settings choose the
 * R3 query set, which adds reputation columns and the soft-blocked table, or the R2 set; an
 * optional date pair narrows every query through a matching where clause.
 */
using System;
using System.Collections.Generic;
using FirebirdSql.Data.FirebirdClient;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Utils;
using System.Diagnostics;
using System.ComponentModel;

namespace BeldaTia.DataImporter
{
    /// <summary>
    /// Handles both DataImporterType.From2011 and From2011R3; settings, worker, batchSize, status,
    /// itemsCount and AddRequestMessages are inherited from the base class.
    /// </summary>
    public class BeldaTia2011Importer : BeldaTiaImporterBase
    {
        /// <summary>
        /// Fixed activity id passed to ActivityTracerScope, so the trace output of an import run is
        /// grouped under one activity.
        /// </summary>
        private static readonly Guid activityId = new Guid("{2ABD6F0F-B46C-4686-8B80-6E7EB9EE11C1}");
        /// <summary>
        /// Shape of the per-table row readers: each fills a message the caller has already created,
        /// from the reader's current row, by column alias.
        /// </summary>
        private delegate void ReadMessageDelegate(FbDataReader reader, RequestMessage message);       
        /// <summary>
        /// Template for string.Format in Import; {0} receives the embedded database file path.
        /// </summary>
        private const string firebirdConnectionString = "User=SYSDBA; Password=masterkey; Database={0}; ServerType=1; Charset=UTF8; Pooling=false;";

        /// <summary>
        /// Each count query aliases its table with the same letter as the matching select, so the
        /// same interval where clause, which names a., b. or sb., can be appended to either.
        /// </summary>
        private const string selectAccessCountQuery = "SELECT COUNT(0) FROM ACCESS a";
        /// <summary>
        /// Column aliases must match the names ReadAccessMessage reads. Adding ACCESSDATE to
        /// TIMEFROM or TIMETO and casting to TIMESTAMP joins the separate date and time columns
        /// into one instant. IsReferral inverts NONREFERRAL: any nonzero value gives 0 and zero
        /// gives 1.
        /// </summary>
        private const string selectAccessR3Query = @"SELECT a.FROMIP AS ComputerIP,
												a.BYTESIN AS BytesIn,
												a.BYTESOUT AS BytesOut,    
												a.REPUTATIONINDEX AS ReputationIndex,    
												CAST(a.ACCESSDATE + a.TIMEFROM AS TIMESTAMP) AS StartDate,
												CAST(a.ACCESSDATE + a.TIMETO AS TIMESTAMP) AS EndDate,
												CASE WHEN (a.NONREFERRAL <> 0) THEN 0 ELSE 1 END AS IsReferral,	
												s.SITE AS Site,	
												s.DOMAINNAME AS DomainName,
												u.USERNAME AS Username,    
												c.CATEGORYNAME AS Category
											FROM ACCESS a
											INNER JOIN SITES s ON s.SITEID = a.SITEID
											INNER JOIN USERS u ON u.USERID = a.USERID
											INNER JOIN CATEGORIES c ON c.CATEGORYID = a.CATEGORYID";
        /// <summary>
        /// Same as the R3 access query without ReputationIndex; ReadAccessMessage reads that column
        /// only when settings select R3, so the two must stay in step.
        /// </summary>
        private const string selectAccessR2Query = @"SELECT a.FROMIP AS ComputerIP,
												a.BYTESIN AS BytesIn,
												a.BYTESOUT AS BytesOut,    												   
												CAST(a.ACCESSDATE + a.TIMEFROM AS TIMESTAMP) AS StartDate,
												CAST(a.ACCESSDATE + a.TIMETO AS TIMESTAMP) AS EndDate,
												CASE WHEN (a.NONREFERRAL <> 0) THEN 0 ELSE 1 END AS IsReferral,	
												s.SITE AS Site,	
												s.DOMAINNAME AS DomainName,
												u.USERNAME AS Username,    
												c.CATEGORYNAME AS Category
											FROM ACCESS a
											INNER JOIN SITES s ON s.SITEID = a.SITEID
											INNER JOIN USERS u ON u.USERID = a.USERID
											INNER JOIN CATEGORIES c ON c.CATEGORYID = a.CATEGORYID";
        /// <summary>
        /// Only the date column is compared, and PrepareCommand passes date parts only, so both
        /// bounds are whole days and inclusive: a start and end on the same day import just that
        /// day.
        /// </summary>
        private const string selectAccessIntervalWhereClause = "WHERE a.ACCESSDATE >= @StartDate AND a.ACCESSDATE <= @EndDate";

        private const string selectBlockedCountQuery = "SELECT COUNT(0) FROM BLOCKED b";
        /// <summary>
        /// A block has a single time, so StartDate and EndDate are the same instant. The derived
        /// table folds the ENGINEBLOCKED rows of each blocked record into one EngineList of
        /// distinct engine names. Because it is an INNER JOIN, blocked rows with no engine row are
        /// not returned.
        /// </summary>
        private const string selectBlockedR3Query = @"SELECT     
												b.FROMIP AS ComputerIP,
												b.REPUTATIONINDEX AS ReputationIndex,    
												b.MIMETYPE AS MIMEType,
												b.FULLSITE AS URL,
												b.REALTYPE AS RealType,
												b.POLICYNAME AS PolicyName,    
												b.VIRUSNAME AS ThreatName,
												b.DESCRIPTION AS ThreatDescription,                        
												CAST(b.DATEBLOCKED + b.TIMEBLOCKED AS TIMESTAMP) AS StartDate,
												CAST(b.DATEBLOCKED + b.TIMEBLOCKED AS TIMESTAMP) AS EndDate,    
												s.SITE AS Site,
												s.DOMAINNAME AS DomainName,
												u.USERNAME AS Username,    
												c.CATEGORYNAME AS Category,
												BlockEngines.EngineList
											FROM BLOCKED b
											INNER JOIN SITES s ON s.SITEID = b.SITEID
											INNER JOIN USERS u ON u.USERID = b.USERID
											INNER JOIN CATEGORIES c ON c.CATEGORYID = b.CATEGORYID
											INNER JOIN (SELECT eb.BLOCKEDID, LIST(DISTINCT e.ENGINENAME) AS EngineList FROM ENGINEBLOCKED eb INNER JOIN ENGINES e ON e.ENGINEID = eb.ENGINEID GROUP BY eb.BLOCKEDID) BlockEngines ON BlockEngines.BLOCKEDID = b.BLOCKEDID";
        /// <summary>
        /// R2 form of the blocked query: identical apart from the missing ReputationIndex column.
        /// </summary>
        private const string selectBlockedR2Query = @"SELECT     
												b.FROMIP AS ComputerIP,											
												b.MIMETYPE AS MIMEType,
												b.FULLSITE AS URL,
												b.REALTYPE AS RealType,
												b.POLICYNAME AS PolicyName,    
												b.VIRUSNAME AS ThreatName,
												b.DESCRIPTION AS ThreatDescription,                        
												CAST(b.DATEBLOCKED + b.TIMEBLOCKED AS TIMESTAMP) AS StartDate,
												CAST(b.DATEBLOCKED + b.TIMEBLOCKED AS TIMESTAMP) AS EndDate,    
												s.SITE AS Site,
												s.DOMAINNAME AS DomainName,
												u.USERNAME AS Username,    
												c.CATEGORYNAME AS Category,
												BlockEngines.EngineList
											FROM BLOCKED b
											INNER JOIN SITES s ON s.SITEID = b.SITEID
											INNER JOIN USERS u ON u.USERID = b.USERID
											INNER JOIN CATEGORIES c ON c.CATEGORYID = b.CATEGORYID
											INNER JOIN (SELECT eb.BLOCKEDID, LIST(DISTINCT e.ENGINENAME) AS EngineList FROM ENGINEBLOCKED eb INNER JOIN ENGINES e ON e.ENGINEID = eb.ENGINEID GROUP BY eb.BLOCKEDID) BlockEngines ON BlockEngines.BLOCKEDID = b.BLOCKEDID";
        private const string selectBlockedIntervalWhereClause = "WHERE b.DATEBLOCKED >= @StartDate AND b.DATEBLOCKED <= @EndDate";

        /// <summary>
        /// Counted and imported only when settings select R3; R2 has no soft-blocked query.
        /// </summary>
        private const string selectSoftBlockedCountQuery = "SELECT COUNT(0) FROM SOFTBLOCKED sb";
        /// <summary>
        /// SoftBlockAction carries a numeric action code that ReadSoftBlockMessage turns into a
        /// BlockActionType.
        /// </summary>
        private const string selectSoftBlockedR3Query = @"SELECT 
													sb.FROMIP AS ComputerIP,
													sb.REPUTATIONINDEX AS ReputationIndex,    
													sb.MIMETYPE AS MIMEType,
													sb.FULLSITE AS URL,
													sb.REALTYPE AS RealType,
													sb.POLICYNAME AS PolicyName,
													sb.SOFTBLOCKACTION as SoftBlockAction,
													CAST(sb.DATESOFTBLOCKED + sb.TIMESOFTBLOCKED AS TIMESTAMP) AS StartDate,
													CAST(sb.DATESOFTBLOCKED + sb.TIMESOFTBLOCKED AS TIMESTAMP) AS EndDate, 
													s.SITE AS Site,
													s.DOMAINNAME AS DomainName,
													u.USERNAME AS Username,    
													c.CATEGORYNAME AS Category
												FROM SOFTBLOCKED sb
												INNER JOIN SITES s ON s.SITEID = sb.SITEID
												INNER JOIN USERS u ON u.USERID = sb.USERID
												INNER JOIN CATEGORIES c ON c.CATEGORYID = sb.CATEGORYID";
        private const string selectSoftBlockedIntervalWhereClause = "WHERE sb.DATESOFTBLOCKED >= @StartDate AND sb.DATESOFTBLOCKED <= @EndDate";

        /// <summary>
        /// Registers the two importer types this class accepts.
        /// </summary>
        public BeldaTia2011Importer() 
        {
            supportedTypes.Add(DataImporterType.From2011);
            supportedTypes.Add(DataImporterType.From2011R3);
        }

        /// <summary>
        /// DoWork handler for the base class worker. A blank or missing database path is not
        /// treated as an error: nothing is read and the importer still reaches Finished. The counts
        /// are taken before any message is added, so itemsCount is already set while batches
        /// arrive.
        /// </summary>
        protected override void Import(object sender, DoWorkEventArgs e)
        {
            using (ActivityTracerScope trace = new ActivityTracerScope(Log.Trace, "Importing data", activityId))
            {
                try
                {                    
                    // Status and the done signal are reset before any work, so a waiter blocks
                    // until this run ends.
                    status = DataImporterStatusType.InProgress;
                    workerIsDone.Reset();
              
                    if (string.IsNullOrWhiteSpace(settings.DatabaseSettings.EmbededDatabasePath) == false && 
                        System.IO.File.Exists(settings.DatabaseSettings.EmbededDatabasePath) == true)
                    {
                        Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Trying to import data from {0}", settings.DatabaseSettings.EmbededDatabasePath);

                        // The database path is inserted into the connection string as given, and
                        // ServerType=1 selects the embedded Firebird engine. Pooling is off, as in
                        // the DAL: under Mono, FirebirdClient's pool cleanup, which detaches idle
                        // embedded connections from pool threads, hangs.
                        string connectionString = string.Format(firebirdConnectionString, settings.DatabaseSettings.EmbededDatabasePath);
                        using (FbConnection connection = new FbConnection(connectionString))
                        {
                            connection.Open();

                            // The same open connection serves the count queries and then the
                            // imports.
                            itemsCount = GetItemsCount(connection);

                            ImportMessages(connection);
                        }
                    }

                    // Reached only when no exception was thrown. On failure the catch logs the
                    // exception and passes its message to SetLastError instead.
                    workerIsDone.Set();
                    status = DataImporterStatusType.Finished;
                }
                catch (Exception ex)
                {                    
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Exception thrown while importing data: {0}", ex);
                    SetLastError("Import data from the database failed: {0}", ex.Message);
                }
            }
        }

        private void ImportMessages(FbConnection connection)
        {
            // R3 imports three tables and any other type imports two, in the order access,
            // blocked, soft-blocked. This matches the tables summed in GetItemsCount.
            if (settings.Type == DataImporterType.From2011R3)
            {
                ImportMessages(connection, selectAccessR3Query, selectAccessIntervalWhereClause, ReadAccessMessage);
                ImportMessages(connection, selectBlockedR3Query, selectBlockedIntervalWhereClause, ReadBlockMessage);
                ImportMessages(connection, selectSoftBlockedR3Query, selectSoftBlockedIntervalWhereClause, ReadSoftBlockMessage);
            }
            else
            {
                ImportMessages(connection, selectAccessR2Query, selectAccessIntervalWhereClause, ReadAccessMessage);
                ImportMessages(connection, selectBlockedR2Query, selectBlockedIntervalWhereClause, ReadBlockMessage);
            }
        }

        /// <summary>
        /// Streams one table. Each row becomes a new message filled by readMessage, and the list is
        /// flushed to AddRequestMessages whenever it reaches batchSize. With batchSize 1000 and
        /// 2500 rows, there are two flushes of 1000 and a final flush of 500.
        /// </summary>
        private void ImportMessages(FbConnection connection, string select, string selectWhere, ReadMessageDelegate readMessage)
        { 
            try
            {
                using (FbCommand command = connection.CreateCommand())
                {
                    PrepareCommand(command, select, selectWhere);

                    Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Executing reader query: {0}", command.CommandText);

                    using (FbDataReader reader = command.ExecuteReader())
                    {
                        List<RequestMessage> requestMessages = new List<RequestMessage>();

                        // Cancellation is checked once per row. On cancel the loop stops, but the
                        // rows already read in the current batch are still flushed below.
                        while (reader.Read() == true && worker.CancellationPending == false)
                        {
                            RequestMessage message = new RequestMessage();

                            readMessage(reader, message);
                            requestMessages.Add(message);

                            if (requestMessages.Count >= batchSize)
                            {
                                AddRequestMessages(requestMessages);
                                // The same list is reused for the next batch.
                                requestMessages.Clear();
                            }
                        }

                        // Sends the remainder smaller than batchSize; it is skipped when the row
                        // count is an exact multiple of batchSize.
                        if (requestMessages.Count > 0)
                        { 
                            AddRequestMessages(requestMessages);
                        }
                    }
                }

                // Closing and reopening after each table leaves the connection open for the next
                // ImportMessages call and for nothing else in between.
                connection.Close();
                connection.Open();
            }
            catch (FbException ex)
            {
                // Only FbException is logged here; it is rethrown so Import's catch records the
                // failure and stops the remaining tables.
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to get items from the database: {0}", ex);
                throw;
            }
        }

        /// <summary>
        /// Sums the rows that ImportMessages will read, as a long. One command is reused because
        /// PrepareCommand rewrites its text and parameters on every call.
        /// </summary>
        private long GetItemsCount(FbConnection connection)
        {
            long count = 0;

            using (FbCommand command = connection.CreateCommand()) 
            {
                count += GetItemsCount(command, selectAccessCountQuery, selectAccessIntervalWhereClause);
                count += GetItemsCount(command, selectBlockedCountQuery, selectBlockedIntervalWhereClause);

                if (settings.Type == DataImporterType.From2011R3)
                { 
                    count += GetItemsCount(command, selectSoftBlockedCountQuery, selectSoftBlockedIntervalWhereClause);
                }
            }

            return count;
        }

        /// <summary>
        /// Returns 0 when the scalar comes back null or DBNull, so an empty result adds nothing to
        /// the total.
        /// </summary>
        private int GetItemsCount(FbCommand command, string selectCount, string selectWhere)
        {
            int count = 0;

            try
            {
                PrepareCommand(command, selectCount, selectWhere);

                Log.Trace.TraceEvent(TraceEventType.Verbose, 0, "Executing get count query: {0}", command.CommandText);
                object scalarResult = command.ExecuteScalar();

                if (scalarResult != null && scalarResult != DBNull.Value)
                {
                    count = Convert.ToInt32(scalarResult);                    
                }
            }
            catch (FbException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to get items count: {0}", ex);
                throw;
            }

            return count;
        }

        /// <summary>
        /// The where clause and both parameters are added only when start and end are both set. If
        /// only one is set, the query runs unfiltered. Parameters are cleared first because the
        /// count queries share one command and would otherwise accumulate duplicates. Taking .Date
        /// drops the time of day to match the date-only column comparison.
        /// </summary>
        private void PrepareCommand(FbCommand command, string select, string selectWhere)
        {
            if (settings.StartDate.HasValue == true && settings.EndDate.HasValue == true)
            {
                command.CommandText = string.Format("{0} {1}", select, selectWhere);
                command.Parameters.Clear();
                command.Parameters.AddWithValue("@StartDate", settings.StartDate.Value.Date);
                command.Parameters.AddWithValue("@EndDate", settings.EndDate.Value.Date);
            }
            else
            {
                command.CommandText = select;
            }
        }

        /// <summary>
        /// Reads an access row. ReputationIndex is read only in R3 mode because the R2 query has no
        /// such column; otherwise it is 0. Access rows carry no URL column, so the Site column is
        /// split by UrlParser into site, path and query.
        /// </summary>
        private void ReadAccessMessage(FbDataReader reader, RequestMessage message)
        {
            message.Type = MessageType.Access;
            message.ComputerIP = reader.GetString("ComputerIP");
            message.BytesIn = reader.GetInt64("BytesIn");
            message.BytesOut = reader.GetInt64("BytesOut");
            message.ReputationIndex = settings.Type == DataImporterType.From2011R3 ? reader.GetByte("ReputationIndex") : (byte)0;
            message.IsReferral = reader.GetInt32("IsReferral") == 1;
            message.Domain = reader.GetString("DomainName");
            message.Username = reader.GetString("Username");
            message.Category = reader.GetString("Category");
            message.Start = reader.GetDateTime("StartDate");
            message.End = reader.GetDateTime("EndDate");
            // Timestamp follows Start, and becomes DateTime's default value if Start is null.
            message.Timestamp = message.Start.GetValueOrDefault();
            message.MIMEType = string.Empty; //Not applicable to an access record.
            message.RealType = string.Empty; //Not applicable to an access record.

            UrlParser parser = new UrlParser(reader.GetString("Site"));

            message.Site = parser.Site;
            message.URLPath = parser.UrlPath;
            message.URLParameters = parser.UrlQuery;
            // The DomainName column takes precedence; the domain parsed from the URL is used only
            // when that column is blank.
            if (string.IsNullOrWhiteSpace(message.Domain) == true)
            {
                message.Domain = parser.Domain;
            }
        }

        /// <summary>
        /// Reads a blocked row. RealType holds a numeric id that is converted to a type name.
        /// Threat info is created only when ThreatName is not blank. The engine list decides the
        /// policy type and the action through CreatePolicyInfo.
        /// </summary>
        private void ReadBlockMessage(FbDataReader reader, RequestMessage message)
        {
            message.Type = MessageType.BlockAction;
            message.ComputerIP = reader.GetString("ComputerIP");
            message.ReputationIndex = settings.Type == DataImporterType.From2011R3 ? reader.GetByte("ReputationIndex") : (byte)0;
            message.MIMEType = reader.GetString("MIMEType");
            message.URL = reader.GetString("URL");
            // A RealType that is not an integer throws out of GetRealFileTypeFromId, which ends
            // the whole table import.
            message.RealType = GetRealFileTypeFromId(reader.GetString("RealType"));
            message.Domain = reader.GetString("DomainName");
            message.Username = reader.GetString("Username");
            message.Category = reader.GetString("Category");
            message.Start = reader.GetDateTime("StartDate");
            message.End = reader.GetDateTime("EndDate");
            message.Timestamp = message.Start.GetValueOrDefault();

            UrlParser parser = new UrlParser(message.URL);

            message.Site = parser.Site;
            message.URLPath = parser.UrlPath;
            message.URLParameters = parser.UrlQuery;
            if (string.IsNullOrWhiteSpace(message.Domain) == true)
            {
                message.Domain = parser.Domain;
            }

            string threatName = reader.GetString("ThreatName");
            if (string.IsNullOrWhiteSpace(threatName) == false)
            {
                message.Threat = new ThreatInfo();
                message.Threat.Name = threatName;
                message.Threat.Description = reader.GetString("ThreatDescription");
            }

            string enginesList = reader.GetString("EngineList");
            if (string.IsNullOrWhiteSpace(enginesList) == false)
            {
                // The Engines list must exist before CreatePolicyInfo, because that method adds
                // scan-engine names to it.
                message.Engines = new List<string>();
                CreatePolicyInfo(enginesList, message);                
            }

            string policyName = reader.GetString("PolicyName");
            if (string.IsNullOrWhiteSpace(policyName) == false)
            {
                message.Policy.Name = policyName;
            }
        }

        /// <summary>
        /// Reads a soft-blocked row. This path runs only in R3 mode, so ReputationIndex is read
        /// unconditionally. Soft-blocked rows have no engine list; a policy is created only from a
        /// non-blank PolicyName and is always WebFiltering of type Filter.
        /// </summary>
        private void ReadSoftBlockMessage(FbDataReader reader, RequestMessage message)
        {
            message.Type = MessageType.BlockAction;
            message.ComputerIP = reader.GetString("ComputerIP");
            message.ReputationIndex = reader.GetByte("ReputationIndex");
            message.MIMEType = reader.GetString("MIMEType");
            message.URL = reader.GetString("URL");
            message.RealType = GetRealFileTypeFromId(reader.GetString("RealType"));
            message.Domain = reader.GetString("DomainName");
            message.Username = reader.GetString("Username");
            message.Category = reader.GetString("Category");
            message.Start = reader.GetDateTime("StartDate");
            message.End = reader.GetDateTime("EndDate");
            message.Timestamp = message.Start.GetValueOrDefault();

            UrlParser parser = new UrlParser(message.URL);

            message.Site = parser.Site;
            message.URLPath = parser.UrlPath;
            message.URLParameters = parser.UrlQuery;
            if (string.IsNullOrWhiteSpace(message.Domain) == true)
            {
                message.Domain = parser.Domain;
            }

            string policyName = reader.GetString("PolicyName");
            if (string.IsNullOrWhiteSpace(policyName) == false)
            {
                message.Policy = new PolicyInfo();
                message.Policy.Name = policyName;
                message.Policy.BasicPolicyType = BasicPolicyType.WebFiltering;
                message.Policy.Type = PolicyType.Filter;
            }

            // Action 0 leaves ActionType as the new message had it. 1 maps to Warned and 2 to
            // WarnedAndContinue. Any other nonzero value maps to Blocked; for example, 5 gives
            // Blocked.
            Int16 action = reader.GetInt16("SoftBlockAction");
            if (action != 0)
            {
                message.ActionType = action == 1 ? BlockActionType.Warned :
                                     action == 2 ? BlockActionType.WarnedAndContinue :
                                     BlockActionType.Blocked;
            }
        }

        /// <summary>
        /// Converts the stored id text to an int and lets ContentTypes.ParseRealType name it; for
        /// example, "42" is looked up as 42. Convert.ToInt32 turns a null string into 0. Text that
        /// is not a number, or that is out of range, is logged with the id and rethrown.
        /// </summary>
        private string GetRealFileTypeFromId(string id)
        {
            string realFileType = string.Empty;

            try
            {
                int idValue = Convert.ToInt32(id);
                realFileType = ContentTypes.ParseRealType(idValue);
            }
            catch (FormatException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Unable to retrieve real file type from old 2011R3 db: real type id: {0}  Error: {1}", id, ex.Message);
                throw ex;
            }
            catch (OverflowException ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Unable to retrieve real file type from old 2011R3 db: real type id: {0}  Error: {1}", id, ex.Message);
                throw ex;
            }
                       
            return realFileType;
        }

        /// <summary>
        /// Splits the comma-separated engine list and matches each name exactly and
        /// case-insensitively. Every recognised engine overwrites BasicPolicyType and Type, so the
        /// last recognised name in the list decides the policy. Scan-engine names accumulate in
        /// Engines, and unrecognised names are ignored. For example, "Kaspersky,Antiphishing" gives
        /// Engines [Kaspersky], Antiphishing with Security, and Blocked.
        /// </summary>
        private void CreatePolicyInfo(string enginesList, RequestMessage message)
        {            
            string[] engines = enginesList.Split(',');
            if (engines.Length > 0)
            {
                message.Policy = new PolicyInfo();
                // Blocked is the default action for any engine list; only a Web Browsing entry
                // changes it, to Limited. No later entry sets it back.
                message.ActionType = BlockActionType.Blocked;

                foreach (string engine in engines)
                {
                    if (string.Compare(engine, "Antiphishing", true) == 0)
                    {
                        message.Policy.BasicPolicyType = BasicPolicyType.Antiphishing;
                        message.Policy.Type = PolicyType.Security;
                    }
                    else if (string.Compare(engine, "Download Control", true) == 0)
                    {
                        message.Policy.BasicPolicyType = BasicPolicyType.DownloadControl;
                        message.Policy.Type = PolicyType.Download;
                    }
                    else if (string.Compare(engine, "WebFiltering", true) == 0)
                    {
                        message.Policy.BasicPolicyType = BasicPolicyType.WebFiltering;
                        message.Policy.Type = PolicyType.Filter;
                    }
                    else if (string.Compare(engine, "BitDefender", true) == 0)
                    {
                        // The three scan engines share one policy type and differ only in the name
                        // recorded in Engines.
                        message.Policy.BasicPolicyType = BasicPolicyType.ScanEngines;
                        message.Policy.Type = PolicyType.Security;
                        message.Engines.Add("BitDefender");
                    }
                    else if (string.Compare(engine, "Kaspersky", true) == 0)
                    {
                        message.Policy.BasicPolicyType = BasicPolicyType.ScanEngines;
                        message.Policy.Type = PolicyType.Security;
                        message.Engines.Add("Kaspersky");
                    }
                    else if (string.Compare(engine, "Norman", true) == 0)
                    {
                        message.Policy.BasicPolicyType = BasicPolicyType.ScanEngines;
                        message.Policy.Type = PolicyType.Security;
                        message.Engines.Add("Norman");
                    }
                    else if (string.Compare(engine, "Blacklist", true) == 0)
                    {
                        message.Policy.BasicPolicyType = BasicPolicyType.Blacklist;
                        message.Policy.Type = PolicyType.Filter;
                    }
                    else if (string.Compare(engine, "Web Browsing", true) == 0)
                    {
                        message.Policy.BasicPolicyType = BasicPolicyType.WebBrowsing;
                        message.Policy.Type = PolicyType.Filter;
                        // Web Browsing is the only engine that marks the request as Limited rather
                        // than Blocked.
                        message.ActionType = BlockActionType.Limited;
                    }
                    else if (string.Compare(engine, "IM Control", true) == 0)
                    {
                        message.Policy.BasicPolicyType = BasicPolicyType.InstantMessaging;
                        message.Policy.Type = PolicyType.Filter;
                    }
                    else if (string.Compare(engine, "Streaming Media Control", true) == 0)
                    {
                        message.Policy.BasicPolicyType = BasicPolicyType.StreamingMedia;
                        message.Policy.Type = PolicyType.Filter;
                    }
                    else if (string.Compare(engine, "GaldeRel Control", true) == 0)
                    {
                        // Grouped with the security policies, like Antiphishing and the scan
                        // engines, rather than with the filter policies.
                        message.Policy.BasicPolicyType = BasicPolicyType.GaldeRel;
                        message.Policy.Type = PolicyType.Security;
                    }
                }
            }
        }
    }
}
