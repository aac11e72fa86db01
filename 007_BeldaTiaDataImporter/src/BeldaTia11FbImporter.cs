/*
 * Supplies the Firebird dialect for the BeldaTia11DbImporter base: the SQL text, the connection
 * string and the way date filters are bound. Every abstract member of the base is overridden here,
 * and most overrides just return a constant, so the base decides when each query runs. Table names
 * come from Firebird's RDB$RELATIONS catalog, and the per-day activity tables share the
 * ACTIVITYLOGS_ prefix. The inherited settings object is the only shared state. Its embedded
 * database path picks the file to open, and its optional start and end dates decide whether
 * PrepareCommand adds a WHERE clause.
 */
using System;
using System.Data.Common;

using BeldaTia.Common.Data;

using FirebirdSql.Data.Common;
using FirebirdSql.Data.FirebirdClient;
using BeldaTia.Dal;

namespace BeldaTia.DataImporter
{
    /// <summary>
    /// Reads an embedded Firebird database. BeldaTia11SqlImporter keeps the same member set with
    /// SQL Server text.
    /// </summary>
    class BeldaTia11FbImporter : BeldaTia11DbImporter
    {
        //Guid scope dedicated for this class
        static readonly Guid activityId =
            new Guid("{FE192B75-C4F1-46EE-8454-11D256D6EE1C}");

        #region Constants
        /// <summary>
        /// {0} takes the embedded database path. ServerType=1 asks the Firebird client for the
        /// embedded server rather than a network server, and Charset=UTF8 sets the session's text
        /// encoding.
        /// </summary>
        private const string firebirdConnectionString = "User=SYSDBA; Password=masterkey; Database={0}; ServerType=1; Charset=UTF8;";
        #endregion

        
        #region Queries

        /// <summary>
        /// Returns a row only when a user table named DBVERSION exists. Rows with RDB$VIEW_BLR set
        /// are views and a non-zero RDB$SYSTEM_FLAG marks system tables, so both are excluded. The
        /// name is written in upper case because Firebird stores unquoted identifiers that way.
        /// </summary>
        private const string findVersionTableSql = @"select rdb$relation_name from rdb$relations where rdb$view_blr is null and (rdb$system_flag is null or rdb$system_flag = 0) and rdb$relation_name = 'DBVERSION'";
        /// <summary>
        /// Fails if DBVERSION is missing, which is what the query above checks first.
        /// </summary>
        private const string selectDbVersion = @"SELECT a.SCHEMAVERSION FROM DBVERSION a";
        /// <summary>
        /// Lists every user table whose name starts with ACTIVITYLOGS. In LIKE the underscore
        /// matches any single character, so it is not a literal separator here. RDB$RELATION_NAME
        /// is fixed-width in Firebird, so returned names can carry trailing spaces.
        /// </summary>
        private const string selectActivityLogsTableNamesQuery = @"SELECT RDB$RELATION_NAME AS TABLE_NAME FROM RDB$RELATIONS
                                                                    WHERE RDB$SYSTEM_FLAG = 0 AND RDB$VIEW_BLR IS NULL
                                                                    AND RDB$RELATION_NAME LIKE 'ACTIVITYLOGS_%'";
        /// <summary>
        /// Appended to the table-name query. The comparison is on text, so the value put into {0}
        /// must sort the same way as the table name suffix. @LastTable, the end day's table, is the upper bound.
        /// </summary>
        private const string selectActivityLogsTableNamesQueryDateRangeCondition = @" AND RDB$RELATION_NAME >= 'ACTIVITYLOGS_{0}' AND RDB$RELATION_NAME <= @LastTable";
        /// <summary>
        /// {0} is filled with one activity table name. The double quotes make Firebird match it
        /// exactly, including case. COUNT(0) counts every row.
        /// </summary>
        private const string selectActivityLogsCountQuery = @"SELECT COUNT(0) FROM ""{0}"" a";
        /// <summary>
        /// The alias a lets the count WHERE clause below be appended unchanged.
        /// </summary>
        private const string selectAlertLogsCountQuery = @"SELECT COUNT(0) FROM ""ALERTLOGS"" a";

        private const string selectCountWhereClauseAlertLogs = @"WHERE a.DATESTAMP >= @StartDate AND a.DATESTAMP <= @EndDate";
        /// <summary>
        /// Same range for search term logs, whose time column is DATASTAMP rather than DATESTAMP.
        /// </summary>
        private const string selectCountWhereClauseSearchTermLogs = @"WHERE a.DATASTAMP >= @StartDate AND a.DATASTAMP <= @EndDate";

        /// <summary>
        /// Carries alias a so the DATASTAMP count clause above fits it.
        /// </summary>
        private const string selectSearchTermLogsCountQuery = @"SELECT COUNT(0) FROM ""SEARCHTERMLOGS"" a";

        /// <summary>
        /// Has no alias, so its interval clause qualifies columns with the full ALERTLOGS table
        /// name.
        /// </summary>
        private const string selectAlertLogsQuery = @"SELECT DATESTAMP, ALERTTYPE, ALERTMESSAGE, ALERTDETAILS, ISAPPROVED, EMAILADDRESS FROM ALERTLOGS";
        private const string selectAlertLogsIntervalWhereClause = @"WHERE ALERTLOGS.DATESTAMP >= @StartDate AND ALERTLOGS.DATESTAMP <= @EndDate";

        /// <summary>
        /// The inner joins keep only search rows whose user, term and engine ids all resolve. A row
        /// with an unmatched id is dropped.
        /// </summary>
        private const string selectSearchesQuery = @"SELECT
                                                    SEARCHTERMLOGS.DATASTAMP, USERS.NAME AS USERNAME, SEARCHTERMS.NAME AS SEARCHTERM, SEARCHENGINES.NAME AS ENGINE
                                                    FROM SEARCHTERMLOGS
	                                                INNER JOIN USERS ON USERS.ID = SEARCHTERMLOGS.USERID
	                                                INNER JOIN SEARCHTERMS ON SEARCHTERMLOGS.SEARCHTERMID = SEARCHTERMS.ID
	                                                INNER JOIN SEARCHENGINES ON SEARCHENGINES.ID = SEARCHTERMLOGS.SEARCHENGINEID";

        /// <summary>
        /// Filter for the searches query. It is qualified with SEARCHTERMLOGS because the joined
        /// tables share ID and NAME columns.
        /// </summary>
        private const string selectSearchTermLogsIntervalWhereClause = @"WHERE SEARCHTERMLOGS.DATASTAMP >= @StartDate AND SEARCHTERMLOGS.DATASTAMP <= @EndDate";

        /// <summary>
        /// {DATABASENAME} is a literal token, not a String.Format slot, so the caller must replace
        /// it with an activity table name before running. SITES, DOMAINS and USERS are inner joins,
        /// so a request row lacking any of them is dropped. Every other lookup is a left join and
        /// yields nulls. Rows come back ordered by STARTTIME ascending. The USER and MACHINE
        /// aliases differ from the SQL Server query's USR and COMPUTER.
        /// </summary>
        private const string selectRequestMessagesQuery = @"SELECT ""{DATABASENAME}"".""STARTTIME"", ""{DATABASENAME}"".""ENDTIME"", ""{DATABASENAME}"".""DOWNLOAD"", ""{DATABASENAME}"".""UPLOAD"", ""{DATABASENAME}"".""TYPE"" AS ""ACTION"", ""{DATABASENAME}"".""REPUTATIONINDEX"", ""CAT1"".""NAME"" AS ""CATEGORY1NAME"", ""CAT2"".""NAME"" AS ""CATEGORY2NAME"", ""CAT3"".""NAME"" AS ""CATEGORY3NAME"", ""MACHINES"".""NAME"" AS ""MACHINE"", ClientComp.""IPADDRESS"" AS CLIENTIP, DestComp.""IPADDRESS"" AS DESTIONATIONIP, ""POLICIES"".""ID"" AS ""POLICYID"", ""POLICIES"".""NAME"" AS ""POLICIES"", ""SITES"".""NAME"" AS ""SITENAME"", ""DOMAINS"".""NAME"" AS ""DOMAINNAME"", ""{DATABASENAME}"".""FULLURL"", ""USERS"".""NAME"" AS ""USER"", ""MIMETYPES"".""NAME"" AS ""MIMETYPE"", ""THREATS"".""ID"" AS ""THREATID"", ""THREATS"".""NAME"" AS ""THREATNAME"", ""THREATS"".""ALTERNATENAME1"" AS ""THREATALTERNATENAME1"", ""THREATS"".""ALTERNATENAME2"" AS ""THREATALTERNATENAME2"", ""APPLICATIONS"".""NAME"" AS ""APPLICATIONNAME"", ""APPCAT"".""NAME"" AS ""APPLICATIONCATEGORY"", ISMALICIOUS FROM ""{DATABASENAME}""LEFT OUTER JOIN ""MACHINES"" ON ""{DATABASENAME}"".""MACHINEID"" = ""MACHINES"".""ID"" LEFT OUTER JOIN ""COMPUTERS"" AS ClientComp ON ""{DATABASENAME}"".""COMPUTERID"" = ClientComp.""ID"" LEFT OUTER JOIN ""COMPUTERS"" AS DestComp ON ""{DATABASENAME}"".""DESTCOMPUTERID"" = DestComp.""ID"" LEFT OUTER JOIN ""POLICIES"" ON ""{DATABASENAME}"".""POLICYID"" = ""POLICIES"".""ID"" LEFT OUTER JOIN ""CATEGORIES"" AS CAT1 ON ""{DATABASENAME}"".""CATEGORY1"" = ""CAT1"".""ID"" LEFT OUTER JOIN ""CATEGORIES"" AS CAT2 ON ""{DATABASENAME}"".""CATEGORY2"" = ""CAT2"".""ID"" LEFT OUTER JOIN ""CATEGORIES"" AS CAT3 ON ""{DATABASENAME}"".""CATEGORY3"" = ""CAT3"".""ID"" LEFT OUTER JOIN ""APPCATEGORIES"" AS APPCAT ON ""{DATABASENAME}"".""APPCATEGORYID"" = ""APPCAT"".""ID"" INNER JOIN ""SITES"" ON ""{DATABASENAME}"".""SITEID"" = ""SITES"".""ID"" LEFT OUTER JOIN ""APPLICATIONS"" ON ""{DATABASENAME}"".""APPLICATIONID"" = ""APPLICATIONS"".""ID"" INNER JOIN ""DOMAINS"" ON ""SITES"".""DOMAINID"" = ""DOMAINS"".""ID"" INNER JOIN ""USERS"" ON ""{DATABASENAME}"".""USERID"" = ""USERS"".""ID"" LEFT OUTER JOIN ""MIMETYPES"" ON ""{DATABASENAME}"".""MIMETYPEID"" = ""MIMETYPES"".""ID"" LEFT OUTER JOIN ""THREATS"" ON ""{DATABASENAME}"".""THREATID"" = ""THREATS"".""ID"" ORDER BY ""{DATABASENAME}"".""STARTTIME"" ASC";

        #endregion
        
        #region Implementation of abstract members

        /// <summary>
        /// Each query override in this region returns its constant unchanged.
        /// </summary>
        protected override string FindVersionTableSql
        {
            get { return findVersionTableSql; }
        }
        protected override string SelectDbVersion
        {
            get { return selectDbVersion; }
        }

        protected override string SelectActivityLogsTableNamesQuery
        {
            get { return selectActivityLogsTableNamesQuery; }
        }

        protected override string SelectActivityLogsTableNamesQueryDateRangeCondition
        {
            get { return selectActivityLogsTableNamesQueryDateRangeCondition; }
        }

        protected override string SelectAlertLogsCountQuery
        {
            get { return selectAlertLogsCountQuery; }
        }

        protected override string SelectCountWhereClauseAlertLogs
        {
            get { return selectCountWhereClauseAlertLogs; }
        }

        protected override string SelectCountWhereClauseSearchTermLogs
        {
            get { return selectCountWhereClauseSearchTermLogs; }
        }

        protected override string SelectActivityLogsCountQuery
        {
            get { return selectActivityLogsCountQuery; }
        }

        protected override string SelectSearchTermLogsCountQuery
        {
            get { return selectSearchTermLogsCountQuery; }
        }
        
        protected override string SelectAlertLogsQuery
        {
            get { return selectAlertLogsQuery; }
        }

        protected override string SelectAlertLogsIntervalWhereClause
        {
            get { return selectAlertLogsIntervalWhereClause; }
        }

        protected override string SelectSearchesQuery
        {
            get { return selectSearchesQuery; }
        }
        protected override string SelectSearchTermLogsIntervalWhereClause
        {
            get { return selectSearchTermLogsIntervalWhereClause; }
        }
        protected override string SelectRequestMessagesQuery
        {
            get { return selectRequestMessagesQuery; }
        }
        
        /// <summary>
        /// Inserts the embedded database path into the template above. The path is read on every
        /// call, so later changes to settings take effect.
        /// </summary>
        protected override string FormattedConnectionString
        {
            get { return String.Format(firebirdConnectionString, settings.DatabaseSettings.EmbededDatabasePath); }
        }
        
        /// <summary>
        /// Identifies this importer's trace activity and differs from the Guids of the other
        /// importers here.
        /// </summary>
        protected override Guid ActivityId
        {
            get { return activityId; }
        }

        /// <summary>
        /// Returns a new FbConnection that is not yet open. Opening and disposing it are left to
        /// the caller.
        /// </summary>
        protected override DbConnection GetConnection(string connectionString)
        {
            return new FbConnection(connectionString);
        }

        #region Prepare command
        /// <summary>
        /// The date filter applies only when both StartDate and EndDate are set. If either is
        /// missing, selectWhere is ignored and the unfiltered select runs. The start is cut to
        /// midnight while the end keeps its time, so a start of 14:30 still includes that whole
        /// day. Casting to FbCommand throws InvalidCastException for any other command type.
        /// </summary>
        protected override void PrepareCommand(DbCommand dbCommand, string select, string selectWhere)
        {
            var command = (FbCommand)dbCommand;
            if (settings.StartDate != null && settings.EndDate != null)
            {
                // A single space joins the select and its WHERE clause, which is why the clause
                // constants carry no leading space.
                command.CommandText = String.Format("{0} {1}", select, selectWhere);
                command.Parameters.AddWithValue("@StartDate", settings.StartDate.Value.Date);
                command.Parameters.AddWithValue("@EndDate", settings.EndDate.Value);
            }
            else
            {
                command.CommandText = select;
            }         
        }
        #endregion

        #endregion

    }
}
