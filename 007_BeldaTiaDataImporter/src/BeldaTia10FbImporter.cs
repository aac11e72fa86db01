/*
 * Supplies the Firebird form of the importer. The base BeldaTia10DbImporter runs the import and
 * asks this class, through overridden members, for SQL text, a connection string, an activity
 * identifier, a connection and a prepared command. The SQL text lives in private constants that
 * the properties return unchanged. PrepareCommand reads settings.StartDate and settings.EndDate on
 * each call, so one pair of settings dates filters every query prepared through it.
 */
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Data.Common;

namespace BeldaTia.DataImporter
{
    /// <summary>
    /// Keeps no instance state of its own; the settings field it reads comes from the base class.
    /// </summary>
    internal class BeldaTia10FbImporter : BeldaTia10DbImporter
    {
        /// <summary>
        /// ServerType=1 selects FirebirdClient's embedded server, so {0} is a database file path
        /// rather than a server address; FormattedConnectionString fills it.
        /// </summary>
        private const string firebirdConnectionString = "User=SYSDBA; Password=masterkey; Database={0}; ServerType=1; Charset=UTF8;";

        // beldatia 10.0
        private static readonly Guid activityId = new Guid("{FE192B75-C4F1-46EE-8454-11D256D6EE1C}");
        
        #region Firebird specfic queries

        // beldatia 10.0
        private const string findVersionTableSql = "select rdb$relation_name from rdb$relations where rdb$view_blr is null and (rdb$system_flag is null or rdb$system_flag = 0) " +
                                    "and rdb$relation_name = \'DBVERSION\'";
        
        // beldatia 10.0
        private const string selectDbVersion = "SELECT a.SCHEMAVERSION FROM DBVERSION a";

        // beldatia 10.0
        private const string selectActivityLogsTableNamesQuery = @"SELECT RDB$RELATION_NAME AS TABLE_NAME FROM RDB$RELATIONS
                                                                    WHERE RDB$SYSTEM_FLAG = 0 AND RDB$VIEW_BLR IS NULL
                                                                    AND RDB$RELATION_NAME LIKE 'ACTIVITYLOGS_%'";
        
        // beldatia 10.0
        private const string selectActivityLogsTableNamesQueryDateRangeCondition = @" AND RDB$RELATION_NAME >= 'ACTIVITYLOGS_{0}' AND RDB$RELATION_NAME <= @LastTable";
        
        // beldatia 10.0
        private const string selectActivityLogsCountQuery = @"SELECT COUNT(0) FROM ""{0}"" a";
        
        // beldatia 10.0
        private const string selectAlertLogsCountQuery = @"SELECT COUNT(0) FROM ""ALERTLOGS"" a";
        
        // beldatia 10.0
        private const string selectCountWhereClauseAlertLogs = @"WHERE a.DATESTAMP >= @StartDate AND a.DATESTAMP <= @EndDate";
        
        // beldatia 10.0
        private const string selectCountWhereClauseSearchTermLogs = @"WHERE a.DATASTAMP >= @StartDate AND a.DATASTAMP <= @EndDate";
        
        // beldatia 10.0
        private const string selectSearchTermLogsCountQuery = @"SELECT COUNT(0) FROM ""SEARCHTERMLOGS"" a";

        // beldatia 10.0
        private const string selectAlertLogsQuery = @"SELECT DATESTAMP, ALERTTYPE, ALERTMESSAGE, ALERTDETAILS, ISAPPROVED, EMAILADDRESS FROM ALERTLOGS";
        
        // beldatia 10.0
        private const string selectAlertLogsIntervalWhereClause = @"WHERE ALERTLOGS.DATESTAMP >= @StartDate AND ALERTLOGS.DATESTAMP <= @EndDate";
        
        // beldatia 10.0
        private const string selectSearchesQuery = @"SELECT
                                                    SEARCHTERMLOGS.DATASTAMP, USERS.NAME AS USERNAME, SEARCHTERMS.NAME AS SEARCHTERM, SEARCHENGINES.NAME AS ENGINE
                                                    FROM SEARCHTERMLOGS
	                                                INNER JOIN USERS ON USERS.ID = SEARCHTERMLOGS.USERID
	                                                INNER JOIN SEARCHTERMS ON SEARCHTERMLOGS.SEARCHTERMID = SEARCHTERMS.ID
	                                                INNER JOIN SEARCHENGINES ON SEARCHENGINES.ID = SEARCHTERMLOGS.SEARCHENGINEID";
        
        // beldatia 10.0
        private const string selectSearchTermLogsIntervalWhereClause = @"WHERE SEARCHTERMLOGS.DATASTAMP >= @StartDate AND SEARCHTERMLOGS.DATASTAMP <= @EndDate";

        // beldatia 10.0
        private const string selectRequestMessagesQuery = @"SELECT ""{DATABASENAME}"".""STARTTIME"", ""{DATABASENAME}"".""ENDTIME"", ""{DATABASENAME}"".""DOWNLOAD"", ""{DATABASENAME}"".""UPLOAD"", ""{DATABASENAME}"".""TYPE"" AS ""ACTION"", ""{DATABASENAME}"".""REPUTATIONINDEX"", ""CAT1"".""NAME"" AS ""CATEGORY1NAME"", ""CAT2"".""NAME"" AS ""CATEGORY2NAME"", ""CAT3"".""NAME"" AS ""CATEGORY3NAME"", ""MACHINES"".""NAME"" AS ""MACHINE"", ClientComp.""IPADDRESS"" AS CLIENTIP, DestComp.""IPADDRESS"" AS DESTIONATIONIP, ""POLICIES"".""ID"" AS ""POLICYID"", ""POLICIES"".""NAME"" AS ""POLICIES"", ""SITES"".""NAME"" AS ""SITENAME"", ""DOMAINS"".""NAME"" AS ""DOMAINNAME"", ""{DATABASENAME}"".""FULLURL"", ""USERS"".""NAME"" AS ""USER"", ""MIMETYPES"".""NAME"" AS ""MIMETYPE"", ""THREATS"".""ID"" AS ""THREATID"", ""THREATS"".""NAME"" AS ""THREATNAME"", ""THREATS"".""ALTERNATENAME1"" AS ""THREATALTERNATENAME1"", ""THREATS"".""ALTERNATENAME2"" AS ""THREATALTERNATENAME2"", ""APPLICATIONS"".""NAME"" AS ""APPLICATIONNAME"", ""APPCAT"".""NAME"" AS ""APPLICATIONCATEGORY"", ISMALICIOUS FROM ""{DATABASENAME}""LEFT OUTER JOIN ""MACHINES"" ON ""{DATABASENAME}"".""MACHINEID"" = ""MACHINES"".""ID"" LEFT OUTER JOIN ""COMPUTERS"" AS ClientComp ON ""{DATABASENAME}"".""COMPUTERID"" = ClientComp.""ID"" LEFT OUTER JOIN ""COMPUTERS"" AS DestComp ON ""{DATABASENAME}"".""DESTCOMPUTERID"" = DestComp.""ID"" LEFT OUTER JOIN ""POLICIES"" ON ""{DATABASENAME}"".""POLICYID"" = ""POLICIES"".""ID"" LEFT OUTER JOIN ""CATEGORIES"" AS CAT1 ON ""{DATABASENAME}"".""CATEGORY1"" = ""CAT1"".""ID"" LEFT OUTER JOIN ""CATEGORIES"" AS CAT2 ON ""{DATABASENAME}"".""CATEGORY2"" = ""CAT2"".""ID"" LEFT OUTER JOIN ""CATEGORIES"" AS CAT3 ON ""{DATABASENAME}"".""CATEGORY3"" = ""CAT3"".""ID"" LEFT OUTER JOIN ""APPCATEGORIES"" AS APPCAT ON ""{DATABASENAME}"".""APPCATEGORYID"" = ""APPCAT"".""ID"" INNER JOIN ""SITES"" ON ""{DATABASENAME}"".""SITEID"" = ""SITES"".""ID"" LEFT OUTER JOIN ""APPLICATIONS"" ON ""{DATABASENAME}"".""APPLICATIONID"" = ""APPLICATIONS"".""ID"" INNER JOIN ""DOMAINS"" ON ""SITES"".""DOMAINID"" = ""DOMAINS"".""ID"" INNER JOIN ""USERS"" ON ""{DATABASENAME}"".""USERID"" = ""USERS"".""ID"" LEFT OUTER JOIN ""MIMETYPES"" ON ""{DATABASENAME}"".""MIMETYPEID"" = ""MIMETYPES"".""ID"" LEFT OUTER JOIN ""THREATS"" ON ""{DATABASENAME}"".""THREATID"" = ""THREATS"".""ID"" ORDER BY ""{DATABASENAME}"".""STARTTIME"" ASC";
        
        #endregion

        #region Overridden properties for specific sql queries

        /// <summary>
        /// The version-table query reads the system catalog. Rows with a view BLR (views) and rows
        /// whose system flag is set (system relations) are left out, so a row comes back only when
        /// a user table named DBVERSION exists.
        /// </summary>
        protected override string FindVersionTableSql => findVersionTableSql;
        protected override string SelectDbVersion => selectDbVersion;
        /// <summary>
        /// In LIKE the underscore matches any single character, so the pattern accepts any relation
        /// name that starts with ACTIVITYLOGS and has at least one more character.
        /// </summary>
        protected override string SelectActivityLogsTableNamesQuery => selectActivityLogsTableNamesQuery;
        protected override string SelectActivityLogsTableNamesQueryDateRangeCondition => selectActivityLogsTableNamesQueryDateRangeCondition;
        protected override string SelectAlertLogsCountQuery => selectAlertLogsCountQuery;
        /// <summary>
        /// The count where clauses rely on the alias a that each count query gives its table. Alert
        /// logs filter on DATESTAMP and search-term logs on DATASTAMP, each matching its own
        /// table's column, so the two clauses cannot be swapped.
        /// </summary>
        protected override string SelectCountWhereClauseAlertLogs => selectCountWhereClauseAlertLogs;
        protected override string SelectCountWhereClauseSearchTermLogs => selectCountWhereClauseSearchTermLogs;
        /// <summary>
        /// {0} takes an activity-log table name. The name is wrapped in double quotes, and Firebird
        /// matches quoted names exactly as written, case included.
        /// </summary>
        protected override string SelectActivityLogsCountQuery => selectActivityLogsCountQuery;
        protected override string SelectSearchTermLogsCountQuery => selectSearchTermLogsCountQuery;
        protected override string SelectAlertLogsQuery => selectAlertLogsQuery;
        /// <summary>
        /// Columns are qualified with ALERTLOGS because the alert select gives its table no alias.
        /// </summary>
        protected override string SelectAlertLogsIntervalWhereClause => selectAlertLogsIntervalWhereClause;
        /// <summary>
        /// The inner joins drop any search-log row whose user, search term or engine row is
        /// missing.
        /// </summary>
        protected override string SelectSearchesQuery => selectSearchesQuery;
        protected override string SelectSearchTermLogsIntervalWhereClause => selectSearchTermLogsIntervalWhereClause;
        /// <summary>
        /// {DATABASENAME} is a named placeholder, not a numeric String.Format index like {0}. The
        /// left outer joins keep request rows that have no machine, computer, policy, category,
        /// application, MIME type or threat, and those columns come back null. The inner joins to
        /// sites, domains and users drop rows without a match. Rows are returned in ascending start
        /// time.
        /// </summary>
        protected override string SelectRequestMessagesQuery => selectRequestMessagesQuery;

        #endregion

        /// <summary>
        /// Only the embedded database path varies; it is placed into the {0} slot of the template.
        /// </summary>
        protected override string FormattedConnectionString => 
            String.Format(firebirdConnectionString, settings.DatabaseSettings.EmbededDatabasePath);

        /// <summary>
        /// A fixed identifier for this importer, different from the one the SQL Server importer
        /// returns.
        /// </summary>
        protected override Guid ActivityId => activityId;

        protected override DbConnection GetConnection(string connectionString)
        {
            // Returns a new connection that has not been opened yet.
            return new FbConnection(connectionString);
        }

        protected override void PrepareCommand(DbCommand dbCommand, string select, string selectWhere)
        {
            // The cast throws InvalidCastException when the command is not an FbCommand, so the
            // command must come from a Firebird connection.
            FbCommand command = (FbCommand)dbCommand;

            // The date filter needs both bounds. If either is missing, the where clause is dropped
            // and the whole table is selected or counted.
            if (settings.StartDate.HasValue && settings.EndDate.HasValue)
            {
                command.CommandText = String.Format("{0} {1}", select, selectWhere);

                // StartDate is cut to midnight but EndDate is kept as given. With both set to
                // 14:30 on one day, rows from 00:00 to 14:30 of that day match, because the
                // clauses use >= and <=.
                command.Parameters.AddWithValue("@StartDate", settings.StartDate.Value.Date);
                command.Parameters.AddWithValue("@EndDate", settings.EndDate.Value);
            }
            else
            {
                command.CommandText = select;
            }
        }
    }
}
