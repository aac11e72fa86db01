/*
 * Supplies the SQL Server form of the importer and fills the same BeldaTia10DbImporter hooks as
 * the Firebird importer. Each query property returns a private constant, and
 * FormattedConnectionString builds the connection text from the database settings. GetConnection
 * and PrepareCommand supply SqlClient objects. PrepareCommand appends the date where clause and
 * binds @StartDate and @EndDate only when both settings dates are set. Unlike the Firebird
 * queries, these name tables through the dbo schema and put the per-table placeholder in brackets.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;

using BeldaTia.Common.Data;

namespace BeldaTia.DataImporter
{
    /// <summary>
    /// Holds only static constants; the settings it reads come from the base class.
    /// </summary>
    internal class BeldaTia10SqlImporter : BeldaTia10DbImporter
    {
        /// <summary>
        /// Fixed identifier returned by ActivityId, different from the Firebird importer's.
        /// </summary>
        private static readonly Guid activityId = new Guid("{EABE1C45-FC4C-4044-A2EB-ADCDFC06DF77}");

        #region SQL specfic queries

        // Sql version 8 or later 
        private const string findVersionTableSql = @"SELECT TABLE_NAME 
                                                     FROM INFORMATION_SCHEMA.TABLES 
                                                     WHERE TABLE_TYPE = 'BASE TABLE' and TABLE_NAME = 'DBVERSION'";

        /// <summary>
        /// findVersionTableSql above matches a base table named DBVERSION in any schema, while this
        /// query reads the one in dbo.
        /// </summary>
        private const string selectDbVersion = "SELECT a.SCHEMAVERSION FROM dbo.DBVERSION as a";

        /// <summary>
        /// The underscore in LIKE is a single-character wildcard, so any name that starts with
        /// ActivityLogs and has at least one more character matches. Whether letter case matters
        /// depends on the database collation.
        /// </summary>
        private const string selectActivityLogsTableNamesQuery = @"SELECT TABLE_NAME 
                                                                  FROM INFORMATION_SCHEMA.TABLES 
                                                                  WHERE TABLE_TYPE = 'BASE TABLE' and 
                                                                  TABLE_NAME like 'ActivityLogs_%'";

        /// <summary>
        /// This is appended to the table-names query. It compares names as text, so the {0} suffix
        /// must sort in time order; earlier tables, and those after @LastTable, are excluded.
        /// </summary>
        private const string selectActivityLogsTableNamesQueryDateRangeCondition = " AND TABLE_NAME >= 'ACTIVITYLOGS_{0}' AND TABLE_NAME <= @LastTable";
        
        /// <summary>
        /// {0} receives an activity-log table name with no brackets around it, so the name is used
        /// as a plain identifier.
        /// </summary>
        private const string selectActivityLogsCountQuery = @"SELECT COUNT(0) FROM {0} as a";
        
        private const string selectAlertLogsCountQuery = @"SELECT COUNT(0) FROM AlertLogs as a";

        /// <summary>
        /// The count where clauses use the alias a that the count queries give their tables, so
        /// they fit only after those count queries.
        /// </summary>
        private const string selectCountWhereClauseAlertLogs = @"WHERE a.DATESTAMP >= @StartDate AND a.DATESTAMP <= @EndDate";

        /// <summary>
        /// DATASTAMP is the search-term log column, while alert logs use DATESTAMP; each clause
        /// names its own table's column.
        /// </summary>
        private const string selectCountWhereClauseSearchTermLogs = @"WHERE a.DATASTAMP >= @StartDate AND a.DATASTAMP <= @EndDate";
        
        private const string selectSearchTermLogsCountQuery = @"SELECT COUNT(0) FROM dbo.SearchTermLogs as a";

        /// <summary>
        /// This select has no alias, so its columns and the interval where clause below are
        /// qualified as dbo.AlertLogs.
        /// </summary>
        private const string selectAlertLogsQuery = @"SELECT dbo.AlertLogs.DATESTAMP, dbo.AlertLogs.ALERTTYPE, dbo.AlertLogs.ALERTMESSAGE, dbo.AlertLogs.ALERTDETAILS, dbo.AlertLogs.ISAPPROVED, dbo.AlertLogs.EMAILADDRESS FROM ALERTLOGS ";

        private const string selectAlertLogsIntervalWhereClause = @"WHERE dbo.AlertLogs.DATESTAMP >= @StartDate AND dbo.AlertLogs.DATESTAMP <= @EndDate";
        
        /// <summary>
        /// The inner joins drop search-log rows whose user, search term or engine row is missing.
        /// </summary>
        private const string selectSearchesQuery = @"SELECT
                                                    dbo.SearchTermLogs.DATASTAMP, dbo.Users.NAME AS USERNAME, dbo.SearchTerms.NAME AS SEARCHTERM, dbo.SearchEngines.NAME AS ENGINE
                                                    FROM dbo.SearchTermLogs
	                                                INNER JOIN dbo.Users ON USERS.ID = dbo.SearchTermLogs.USERID
	                                                INNER JOIN dbo.SearchTerms ON dbo.SearchTermLogs.SEARCHTERMID = dbo.SearchTerms.ID
	                                                INNER JOIN dbo.SearchEngines ON dbo.SearchEngines.ID = dbo.SearchTermLogs.SEARCHENGINEID";
        private const string selectSearchTermLogsIntervalWhereClause = @"WHERE dbo.SearchTermLogs.DATASTAMP >= @StartDate AND dbo.SearchTermLogs.DATASTAMP <= @EndDate";

        /// <summary>
        /// {DATABASENAME} sits inside brackets and is a named placeholder, not a numeric format
        /// index. The left joins keep rows with missing lookups as nulls, while the inner joins to
        /// sites, domains and users drop them. Aliases differ from the Firebird query in two
        /// places, COMPUTER instead of MACHINE and USR instead of USER, so results read by column
        /// name see different names for each database.
        /// </summary>
        private const string selectRequestMessagesQuery = @"SELECT dbo.[{DATABASENAME}].STARTTIME, dbo.[{DATABASENAME}].ENDTIME, dbo.[{DATABASENAME}].DOWNLOAD, dbo.[{DATABASENAME}].UPLOAD,  
                                                    dbo.[{DATABASENAME}].TYPE AS ACTION, dbo.[{DATABASENAME}].REPUTATIONINDEX, CAT1.NAME AS CATEGORY1NAME, CAT2.NAME AS CATEGORY2NAME,  
                                                    CAT3.NAME AS CATEGORY3NAME, MACHINES.NAME AS COMPUTER, ClientComp.IPADDRESS AS CLIENTIP, DestComp.IPADDRESS AS DESTIONATIONIP, POLICIES.ID AS POLICYID, POLICIES.NAME AS POLICIES, 
                                                    SITES.NAME AS SITENAME, DOMAINS.NAME AS DOMAINNAME,dbo.[{DATABASENAME}].FULLURL, Users.NAME AS USR, MIMETYPES.NAME AS MIMETYPE, 
                                                    THREATS.ID AS THREATID, THREATS.NAME AS THREATNAME, THREATS.ALTERNATENAME1 AS THREATALTERNATENAME1, THREATS.ALTERNATENAME2 AS THREATALTERNATENAME2, 
                                                    APPLICATIONS.NAME AS APPLICATIONNAME, APPCAT.NAME AS APPLICATIONCATEGORY, ISMALICIOUS
                                                    FROM dbo.[{DATABASENAME}] 
                                                    LEFT OUTER JOIN MACHINES ON dbo.[{DATABASENAME}].MACHINEID = MACHINES.ID
                                                    LEFT OUTER JOIN COMPUTERS AS ClientComp ON dbo.[{DATABASENAME}].COMPUTERID = ClientComp.ID 
                                                    LEFT OUTER JOIN COMPUTERS AS DestComp ON dbo.[{DATABASENAME}].DESTCOMPUTERID = DestComp.ID
                                                    LEFT OUTER JOIN POLICIES ON dbo.[{DATABASENAME}].POLICYID = POLICIES.ID 
                                                    LEFT OUTER JOIN CATEGORIES AS CAT1 ON dbo.[{DATABASENAME}].CATEGORY1 = CAT1.ID 
                                                    LEFT OUTER JOIN CATEGORIES AS CAT2 ON dbo.[{DATABASENAME}].CATEGORY2 = CAT2.ID 
                                                    LEFT OUTER JOIN CATEGORIES AS CAT3 ON dbo.[{DATABASENAME}].CATEGORY3 = CAT3.ID 
                                                    LEFT OUTER JOIN APPCATEGORIES AS APPCAT ON dbo.[{DATABASENAME}].APPCATEGORYID = APPCAT.ID 
                                                    INNER JOIN SITES ON dbo.[{DATABASENAME}].SITEID = SITES.ID 
                                                    LEFT OUTER JOIN APPLICATIONS ON dbo.[{DATABASENAME}].APPLICATIONID = APPLICATIONS.ID 
                                                    INNER JOIN DOMAINS ON SITES.DOMAINID = DOMAINS.ID 
                                                    INNER JOIN USERS ON dbo.[{DATABASENAME}].USERID = USERS.ID 
                                                    LEFT OUTER JOIN MIMETYPES ON dbo.[{DATABASENAME}].MIMETYPEID = MIMETYPES.ID 
                                                    LEFT OUTER JOIN THREATS ON dbo.[{DATABASENAME}].THREATID = THREATS.ID 
                                                    ORDER BY dbo.[{DATABASENAME}].STARTTIME ASC";

        #endregion

        /// <summary>
        /// Settings values are inserted as given. This form carries the user name and password.
        /// </summary>
        private const string SqlAuthConnectionString = "Data Source={0};Initial Catalog={1};User ID={2};Password={3}";
        /// <summary>
        /// This form authenticates with the Windows identity of the running process, so no
        /// credentials appear in it.
        /// </summary>
        private const string SqlIntegratedConnectionString = "Data Source={0};Initial Catalog={1};Integrated Security=true";

        #region Overridden properties for specific sql queries
        /// <summary>
        /// Each override hands the base class the matching constant above, with no change.
        /// </summary>
        protected override string FindVersionTableSql => findVersionTableSql;
        protected override string SelectDbVersion => selectDbVersion;
        protected override string SelectActivityLogsTableNamesQuery => selectActivityLogsTableNamesQuery;
        protected override string SelectActivityLogsTableNamesQueryDateRangeCondition => selectActivityLogsTableNamesQueryDateRangeCondition;
        protected override string SelectAlertLogsCountQuery => selectAlertLogsCountQuery;
        protected override string SelectCountWhereClauseAlertLogs => selectCountWhereClauseAlertLogs;
        protected override string SelectCountWhereClauseSearchTermLogs => selectCountWhereClauseSearchTermLogs;
        protected override string SelectActivityLogsCountQuery => selectActivityLogsCountQuery;
        protected override string SelectSearchTermLogsCountQuery => selectSearchTermLogsCountQuery;
        protected override string SelectAlertLogsQuery => selectAlertLogsQuery;
        protected override string SelectAlertLogsIntervalWhereClause => selectAlertLogsIntervalWhereClause;
        protected override string SelectSearchesQuery => selectSearchesQuery;
        protected override string SelectSearchTermLogsIntervalWhereClause => selectSearchTermLogsIntervalWhereClause;
        protected override string SelectRequestMessagesQuery => selectRequestMessagesQuery;
        #endregion

        #region Overridden methods

        protected override Guid ActivityId => activityId;

        protected override string FormattedConnectionString
        {
            get
            {
                // Any AuthentificationType other than SqlServerAuthentication uses the integrated
                // string, and UserName and Password are then ignored. For example, server S and
                // database D with integrated security give Data Source=S;Initial
                // Catalog=D;Integrated Security=true.
                return (settings.DatabaseSettings.AuthentificationType == AuthentificationType.SqlServerAuthentication) ?
                    String.Format(SqlAuthConnectionString,
                            settings.DatabaseSettings.SQLServerAddress,
                            settings.DatabaseSettings.DatabaseName,
                            settings.DatabaseSettings.UserName,
                            settings.DatabaseSettings.Password)
                    :
                    String.Format(SqlIntegratedConnectionString,
                            settings.DatabaseSettings.SQLServerAddress,
                            settings.DatabaseSettings.DatabaseName);
            }
        }

        protected override DbConnection GetConnection(string connectionString)
        {
            // Returns a new connection that has not been opened yet.
            return new SqlConnection(connectionString);
        }

        protected override void PrepareCommand(DbCommand command, string select, string selectWhere)
        {
            // The cast throws InvalidCastException unless the command is a SqlCommand, so the
            // command must come from a SqlClient connection.
            SqlCommand sqlCommand = (SqlCommand)command;

            // Both dates must be present; if only one is set, no date filter is applied at all.
            if (settings.StartDate.HasValue && settings.EndDate.HasValue)
            {
                sqlCommand.CommandText = String.Format("{0} {1}", select, selectWhere);
                // Clearing first keeps a reused command from holding @StartDate and @EndDate from
                // an earlier call next to the new values.
                sqlCommand.Parameters.Clear();
                // The start is cut to midnight while the end keeps its time. With both set to
                // 09:15 on one day, rows from 00:00 to 09:15 inclusive match.
                sqlCommand.Parameters.AddWithValue("@StartDate", settings.StartDate.Value.Date);
                sqlCommand.Parameters.AddWithValue("@EndDate", settings.EndDate.Value);
            }
            else
            {
                // With no complete date range, the bare select runs and the table is read or
                // counted in full.
                sqlCommand.CommandText = select;
            }
        }
        #endregion
    }
}
