/*
 * Supplies the SQL Server dialect for the BeldaTia11DbImporter base: the query text, the
 * connection string and the binding of date filters. Every abstract member is overridden, the
 * query ones by returning constants. Tables are found through INFORMATION_SCHEMA.TABLES, and the
 * per-day activity tables are matched by their ActivityLogs_ prefix. The inherited settings object
 * drives two things. It sets the connection string, whose form depends on the authentication type,
 * and PrepareCommand, which adds the WHERE clause only when both start and end dates are set.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;

using BeldaTia.Common.Data;

using BeldaTia.Dal.CSV;

namespace BeldaTia.DataImporter
{
    /// <summary>
    /// Reads a SQL Server database through System.Data.SqlClient and mirrors BeldaTia11FbImporter
    /// member for member.
    /// </summary>
    class BeldaTia11SqlImporter : BeldaTia11DbImporter
    {  
        //Guid scope dedicated for this class
        static readonly Guid activityId =
            new Guid("{EABE1C45-FC4C-4044-A2EB-ADCDFC06DF77}");

        #region Constants
        /// <summary>
        /// SQL Server login form. FormattedConnectionString fills {0} server address, {1} database
        /// name, {2} user and {3} password in that order.
        /// </summary>
        private const string SqlAuthConnectionString = "Data Source={0};Initial Catalog={1};User ID={2};Password={3}";
        /// <summary>
        /// Windows authentication form. Only the server address and database name are filled, and
        /// no credentials go into the string.
        /// </summary>
        private const string SqlIntegratedConnectionString = "Data Source={0};Initial Catalog={1};Integrated Security=true";
        #endregion
        
        #region Queries

        /// <summary>
        /// Returns a row only when a base table, not a view, named DBVERSION exists in the current
        /// catalog.
        /// </summary>
        private const string findVersionTableSql = @"SELECT TABLE_NAME 
                                                     FROM INFORMATION_SCHEMA.TABLES 
                                                     WHERE TABLE_TYPE = 'BASE TABLE' and TABLE_NAME = 'DBVERSION'";
        /// <summary>
        /// Reads the schema version from the dbo schema and fails when the table checked above is
        /// absent.
        /// </summary>
        private const string selectDbVersion = @"SELECT a.SCHEMAVERSION FROM dbo.DBVERSION as a";
        /// <summary>
        /// In LIKE the underscore is a single-character wildcard, so this matches any name made of
        /// ActivityLogs followed by at least one character. Whether case matters depends on the
        /// database collation.
        /// </summary>
        private const string selectActivityLogsTableNamesQuery = @"SELECT TABLE_NAME 
                                                                  FROM INFORMATION_SCHEMA.TABLES 
                                                                  WHERE TABLE_TYPE = 'BASE TABLE' and 
                                                                  TABLE_NAME like 'ActivityLogs_%'";
        /// <summary>
        /// The comparison is on text, so the value put into {0} must sort like the table name
        /// suffix. It gives the lower bound, and @LastTable the upper one.
        /// </summary>
        private const string selectActivityLogsTableNamesQueryDateRangeCondition = @" AND TABLE_NAME >= 'ACTIVITYLOGS_{0}' AND TABLE_NAME <= @LastTable";

        /// <summary>
        /// {0} takes one activity table name. The alias a is what the count WHERE clauses refer to.
        /// </summary>
        private const string selectActivityLogsCountQuery = @"SELECT COUNT(0) FROM {0} as a";
        /// <summary>
        /// The alias a lets selectCountWhereClauseAlertLogs be appended as is.
        /// </summary>
        private const string selectAlertLogsCountQuery = @"SELECT COUNT(0) FROM AlertLogs as a";
        /// <summary>
        /// PrepareCommand appends this inclusive date range and binds both parameters.
        /// </summary>
        private const string selectCountWhereClauseAlertLogs = @"WHERE a.DATESTAMP >= @StartDate AND a.DATESTAMP <= @EndDate";
        /// <summary>
        /// Search term logs keep their time in DATASTAMP, not DATESTAMP.
        /// </summary>
        private const string selectCountWhereClauseSearchTermLogs = @"WHERE a.DATASTAMP >= @StartDate AND a.DATASTAMP <= @EndDate";

        /// <summary>
        /// The DATASTAMP clause above refers to this alias a.
        /// </summary>
        private const string selectSearchTermLogsCountQuery = @"SELECT COUNT(0) FROM dbo.SearchTermLogs as a";
        
        /// <summary>
        /// Columns are qualified as dbo.AlertLogs, which is why the interval clause below uses the
        /// same prefix.
        /// </summary>
        private const string selectAlertLogsQuery = "SELECT dbo.AlertLogs.DATESTAMP, dbo.AlertLogs.ALERTTYPE, dbo.AlertLogs.ALERTMESSAGE, dbo.AlertLogs.ALERTDETAILS, dbo.AlertLogs.ISAPPROVED, dbo.AlertLogs.EMAILADDRESS FROM ALERTLOGS ";
        /// <summary>
        /// PrepareCommand adds this after the alert select. Both bounds are inclusive.
        /// </summary>
        private const string selectAlertLogsIntervalWhereClause = @"WHERE dbo.AlertLogs.DATESTAMP >= @StartDate AND dbo.AlertLogs.DATESTAMP <= @EndDate";

        /// <summary>
        /// The inner joins drop any search whose user, term or engine id has no match.
        /// </summary>
        private const string selectSearchesQuery = @"SELECT
                                                    dbo.SearchTermLogs.DATASTAMP, dbo.Users.NAME AS USERNAME, dbo.SearchTerms.NAME AS SEARCHTERM, dbo.SearchEngines.NAME AS ENGINE
                                                    FROM dbo.SearchTermLogs
	                                                INNER JOIN dbo.Users ON USERS.ID = dbo.SearchTermLogs.USERID
	                                                INNER JOIN dbo.SearchTerms ON dbo.SearchTermLogs.SEARCHTERMID = dbo.SearchTerms.ID
	                                                INNER JOIN dbo.SearchEngines ON dbo.SearchEngines.ID = dbo.SearchTermLogs.SEARCHENGINEID";
        
        /// <summary>
        /// Qualified with dbo.SearchTermLogs because the joined tables share ID and NAME columns.
        /// </summary>
        private const string selectSearchTermLogsIntervalWhereClause = @"WHERE dbo.SearchTermLogs.DATASTAMP >= @StartDate AND dbo.SearchTermLogs.DATASTAMP <= @EndDate";
        
        /// <summary>
        /// {DATABASENAME} is a literal token, not a String.Format slot. The caller must swap in the
        /// activity table name, which the square brackets then quote. SITES, DOMAINS and USERS are
        /// inner joins, so rows without them are dropped, while all other lookups are left joins
        /// that yield nulls. Results are ordered by STARTTIME ascending. Two aliases differ from
        /// the Firebird query: the machine name comes back as COMPUTER and the user as USR. Code
        /// that reads columns by name therefore sees different names for the two databases.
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

        #region Implementation of abstract members        

        /// <summary>
        /// Like every query override in this region, this returns its constant unchanged.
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
        /// Trace activity Guid for this importer, distinct from the Firebird importer's.
        /// </summary>
        protected override Guid ActivityId
        {
            get { return activityId; }
        }
        #region Connection

        /// <summary>
        /// Only AuthentificationType.SqlServer puts user and password into the string. Any other
        /// value falls into the integrated branch. Settings are read on every call, so edits to
        /// DatabaseSettings apply to the next connection built.
        /// </summary>
        protected override string FormattedConnectionString
        {
            get
            {
                if (settings.DatabaseSettings.AuthentificationType == AuthentificationType.SqlServer) 
                {
                    return String.Format(SqlAuthConnectionString, settings.DatabaseSettings.SQLServerAddress, settings.DatabaseSettings.DatabaseName,
                                                        settings.DatabaseSettings.UserName, settings.DatabaseSettings.Password);
                }
                else
                {
                    return String.Format(SqlIntegratedConnectionString, settings.DatabaseSettings.SQLServerAddress, settings.DatabaseSettings.DatabaseName);
                }
            }
        }

        /// <summary>
        /// Returns a new SqlConnection that is not yet open. The caller opens and disposes it.
        /// </summary>
        protected override DbConnection GetConnection(string connectionString)
        {
            return new SqlConnection(connectionString);
        }
        #endregion        
        
        #region Command

        /// <summary>
        /// The filter is added only when both dates are set; otherwise selectWhere goes unused.
        /// Casting to SqlCommand throws InvalidCastException for any other command type.
        /// </summary>
        protected override void PrepareCommand(DbCommand command, string select, string selectWhere)
        {
            var sqlCommand = (SqlCommand)command;

            if (settings.StartDate != null && settings.EndDate != null)
            {
                sqlCommand.CommandText = String.Format("{0} {1}", select, selectWhere);
                // Clearing first means a command prepared more than once does not send @StartDate
                // and @EndDate twice.
                sqlCommand.Parameters.Clear();
                // The start is cut to midnight and the end keeps its time, so a start at 14:30
                // still covers that whole day.
                sqlCommand.Parameters.AddWithValue("@StartDate", settings.StartDate.Value.Date);
                sqlCommand.Parameters.AddWithValue("@EndDate", settings.EndDate.Value);
            }
            else
            {
                // Without both dates the plain select runs and returns every row.
                sqlCommand.CommandText = select;
            }            
        }

        #endregion

        #endregion
    }
}
