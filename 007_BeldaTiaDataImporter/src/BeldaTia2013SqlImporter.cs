/*
 * Supplies the SQL Server form of the 2013 importer: the connection string built from server,
 * database and credentials, the T-SQL text for each query the base importer asks for, and the
 * binding of the optional date filter. Each query property override returns one private constant.
 * FormattedConnectionString picks SQL or integrated authentication from the configured type.
 * PrepareCommand decides per command whether the interval WHERE clause and its two parameters are
 * added, reading the inherited settings in the same way as the Firebird importer.
 */
using System;
using System.Data.Common;
using BeldaTia.Common.Data;
using System.Data.SqlClient;

namespace BeldaTia.DataImporter
{
    internal class BeldaTia2013SqlImporter : BeldaTia2013DbImporter
    {
        #region Database strings

        /// <summary>
        /// The placeholders are, in order, server address, database name, user name and password,
        /// as filled in by FormattedConnectionString.
        /// </summary>
        private const string SqlAuthConnectionString = "Data Source={0};Initial Catalog={1};User ID={2};Password={3}";
        /// <summary>
        /// This form has no credential placeholders; the connection uses the Windows identity of
        /// the running process.
        /// </summary>
        private const string SqlIntegratedConnectionString = "Data Source={0};Initial Catalog={1};Integrated Security=true";


        protected override String FindVersionTableSql
        {
            get
            {
                return findVersionTableSql;
            }
        }

        protected override String SelectDbVersion
        {
            get
            {
                return selectDbVersion;
            }
        }

        protected override String SelectActivityLogsTableNamesQuery
        {
            get
            {
                return selectActivityLogsTableNamesQuery;
            }
        }

        protected override String SelectActivityLogsTableNamesQueryDateRangeCondition
        {
            get
            {
                return selectActivityLogsTableNamesQueryDateRangeCondition;
            }
        }

        protected override String SelectAlertLogsCountQuery
        {
            get
            {
                return selectAlertLogsCountQuery;
            }
        }

        protected override String SelectCountWhereClause
        {
            get 
            {
                return selectCountWhereClause;
            }
        }


        protected override String SelectActivityLogsCountQuery
        {
            get
            {
                return selectActivityLogsCountQuery;
            }
        }

        protected override String SelectSearchTermLogsCountQuery
        {
            get
            {
                return selectSearchTermLogsCountQuery;
            }
        }

        protected override String SelectAlertLogsQuery
        {
            get
            {
                return selectAlertLogsQuery;
            }
        }

        protected override String SelectAlertLogsIntervalWhereClause
        {
            get
            {
                return selectAlertLogsIntervalWhereClause;
            }
        }

        protected override String SelectSearchesQuery
        {
            get
            {
                return selectSearchesQuery;
            }
        }

        protected override String SelectSearchTermLogsIntervalWhereClause
        {
            get
            {
                return selectSearchTermLogsIntervalWhereClause;
            }
        }

        protected override String SelectRequestMessagesQuery
        {
            get
            {
                return selectRequestMessagesQuery;
            }
        }

        #region sql database strings
        /// <summary>
        /// Only base tables are checked, so a view named DBVERSION does not count. An empty result
        /// means the version table is absent.
        /// </summary>
        private const string findVersionTableSql = @"SELECT TABLE_NAME 
                                                     FROM INFORMATION_SCHEMA.TABLES 
                                                     WHERE TABLE_TYPE = 'BASE TABLE' and TABLE_NAME = 'DBVERSION'";
        private const string selectDbVersion = @"SELECT a.SCHEMAVERSION FROM dbo.DBVERSION as a";
        /// <summary>
        /// The date-range condition below is appended to this text, so it must end without a
        /// trailing clause such as ORDER BY.
        /// </summary>
        private const string selectActivityLogsTableNamesQuery = @"SELECT TABLE_NAME 
                                                                  FROM INFORMATION_SCHEMA.TABLES 
                                                                  WHERE TABLE_TYPE = 'BASE TABLE' and 
                                                                  TABLE_NAME like 'ActivityLogs_%'";

        private const string selectActivityLogsTableNamesQueryDateRangeCondition = @" AND TABLE_NAME >= 'ACTIVITYLOGS_{0}' AND TABLE_NAME <= @LastTable"; //add activity logs date condition

        /// <summary>
        /// {0} takes a table name unquoted, so the name is inserted into the SQL as given.
        /// </summary>
        private const string selectActivityLogsCountQuery = "SELECT COUNT(0) FROM {0} as a";
        private const string selectAlertLogsCountQuery = "SELECT COUNT(0) FROM AlertLogs as a";
        /// <summary>
        /// The shared count filter depends on every count query aliasing its table as "a". Both
        /// bounds are inclusive.
        /// </summary>
        private const string selectCountWhereClause = "WHERE a.DATASTAMP >= @StartDate AND a.DATASTAMP <= @EndDate";
        private const string selectSearchTermLogsCountQuery = "SELECT COUNT(0) FROM dbo.SearchTermLogs as a";
        /// <summary>
        /// The inner join drops alert logs whose alert row is missing. The left join keeps logs
        /// without a user, with the user column returned as null.
        /// </summary>
        private const string selectAlertLogsQuery = @"SELECT dbo.Alerts.NAME AS ALERT, dbo.AlertLogs.DATASTAMP, dbo.Alerts.ALERTTYPE, dbo.Users.NAME AS USERS, dbo.AlertLogs.NOTIFICATIONMESSAGE
                                                    FROM dbo.AlertLogs
	                                                INNER JOIN dbo.Alerts ON dbo.Alerts.ID = dbo.AlertLogs.ALERTID
	                                                LEFT OUTER JOIN dbo.Users ON USERS.ID = dbo.AlertLogs.USERID";
        /// <summary>
        /// This filter names dbo.AlertLogs, not an alias, so it fits only the alert query above.
        /// </summary>
        private const string selectAlertLogsIntervalWhereClause = "WHERE dbo.AlertLogs.DATASTAMP >= @StartDate AND dbo.AlertLogs.DATASTAMP <= @EndDate";
        /// <summary>
        /// All three joins are inner, so a search log is left out when its user, term or engine row
        /// is missing.
        /// </summary>
        private const string selectSearchesQuery = @"SELECT
                                                    dbo.SearchTermLogs.DATASTAMP, dbo.Users.NAME AS USERNAME, dbo.SearchTerms.NAME AS SEARCHTERM, dbo.SearchEngines.NAME AS ENGINE
                                                    FROM dbo.SearchTermLogs
	                                                INNER JOIN dbo.Users ON USERS.ID = dbo.SearchTermLogs.USERID
	                                                INNER JOIN dbo.SearchTerms ON dbo.SearchTermLogs.SEARCHTERMID = dbo.SearchTerms.ID
	                                                INNER JOIN dbo.SearchEngines ON dbo.SearchEngines.ID = dbo.SearchTermLogs.SEARCHENGINEID";
        private const string selectSearchTermLogsIntervalWhereClause = "WHERE dbo.SearchTermLogs.DATASTAMP >= @StartDate AND dbo.SearchTermLogs.DATASTAMP <= @EndDate";
        /// <summary>
        /// {DATABASENAME} is not a composite-format index, so string.Format would throw on it; it
        /// has to be replaced as plain text. The brackets keep a table name with hyphens valid.
        /// Because this is a verbatim string, its line breaks separate the tokens. Rows come back
        /// ordered by start time.
        /// </summary>
        private const string selectRequestMessagesQuery = @"SELECT dbo.[{DATABASENAME}].STARTTIME, dbo.[{DATABASENAME}].ENDTIME, dbo.[{DATABASENAME}].DOWNLOAD, dbo.[{DATABASENAME}].UPLOAD,  
                                                    dbo.[{DATABASENAME}].TYPE AS ACTION, dbo.[{DATABASENAME}].REPUTATIONINDEX, CAT1.NAME AS CATEGORY1NAME, CAT2.NAME AS CATEGORY2NAME,  
                                                    CAT3.NAME AS CATEGORY3NAME, REALTYPES.NAME AS REALTYPE, COMPUTERS.IPADDRESS AS COMPUTER, POLICIES.ID AS POLICYID,  
                                                    POLICIES.NAME AS POLICIES, POLICIES.POLICYTYPE AS TYPE, POLICIES.BASICPOLICYTYPE AS BASICPOLICYTYPE,  
                                                    POLICIES.DESCRIPTION AS POLICYDESCRIPTION, SITES.NAME AS SITENAME, DOMAINS.NAME AS DOMAINNAME,dbo.[{DATABASENAME}].FULLURL, Users.NAME AS USR, MIMETYPES.NAME AS MIMETYPE, 
                                                     THREATS.ID AS THREATID, THREATS.NAME AS THREATNAME, THREATS.ALTERNATENAME1 AS THREATALTERNATENAME1, THREATS.ALTERNATENAME2 AS THREATALTERNATENAME2 
                                                    FROM dbo.[{DATABASENAME}] 
                                                    LEFT OUTER JOIN REALTYPES ON dbo.[{DATABASENAME}].REALTYPEID = REALTYPES.ID 
                                                    INNER JOIN COMPUTERS ON dbo.[{DATABASENAME}].COMPUTERID = COMPUTERS.ID 
                                                    LEFT OUTER JOIN POLICIES ON dbo.[{DATABASENAME}].POLICYID = POLICIES.ID 
                                                    LEFT OUTER JOIN CATEGORIES AS CAT1 ON dbo.[{DATABASENAME}].CATEGORY1 = CAT1.ID 
                                                    LEFT OUTER JOIN CATEGORIES AS CAT2 ON dbo.[{DATABASENAME}].CATEGORY2 = CAT2.ID 
                                                    LEFT OUTER JOIN CATEGORIES AS CAT3 ON dbo.[{DATABASENAME}].CATEGORY3 = CAT3.ID 
                                                    INNER JOIN SITES ON dbo.[{DATABASENAME}].SITEID = SITES.ID 
                                                    INNER JOIN DOMAINS ON SITES.DOMAINID = DOMAINS.ID 
                                                    INNER JOIN USERS ON dbo.[{DATABASENAME}].USERID = USERS.ID 
                                                    LEFT OUTER JOIN MIMETYPES ON dbo.[{DATABASENAME}].MIMETYPEID = MIMETYPES.ID 
                                                    LEFT OUTER JOIN THREATS ON dbo.[{DATABASENAME}].THREATID = THREATS.ID 
                                                    ORDER BY dbo.[{DATABASENAME}].STARTTIME ASC";
        #endregion

        #endregion

        /// <summary>
        /// This is a fixed value returned through ActivityId, distinct from the Firebird importer's
        /// value.
        /// </summary>
        private static readonly Guid activityId = new Guid("{EABE1C45-FC4C-4044-A2EB-ADCDFC06DF77}");
        protected override Guid ActivityId
        {
            get
            {
                return activityId;
            }
        }

        protected override string FormattedConnectionString
        {
            get
            {
                // Only the SQL Server authentication value uses the credentials. Any other value
                // falls through to integrated security.
                if (settings.DatabaseSettings.AuthentificationType == BeldaTia.Common.Data.AuthentificationType.SQLServerAuthentification)
                {
                    return string.Format(SqlAuthConnectionString, settings.DatabaseSettings.SQLServerAddress, settings.DatabaseSettings.DatabaseName, settings.DatabaseSettings.UserName, settings.DatabaseSettings.Password);
                }
                return string.Format(SqlIntegratedConnectionString, settings.DatabaseSettings.SQLServerAddress, settings.DatabaseSettings.DatabaseName);
            }
        }

        protected override DbConnection GetConnection(string connectionString)
        {
            // The connection is created but not opened.
            return new SqlConnection(connectionString);
        }

        protected override void PrepareCommand(DbCommand command, string select, string selectWhere)
        {
            // The cast throws InvalidCastException unless the command is a SqlCommand, such as one
            // created from the connection GetConnection returns.
            var dbCommand = (SqlCommand)command;
            // Both dates must be set for the filter to apply. With only one date set, the whole
            // table is read.
            if (settings.StartDate.HasValue && settings.EndDate.HasValue)
            {
                dbCommand.CommandText = string.Format("{0} {1}", select, selectWhere);
                // Clearing first keeps parameters from an earlier use of the same command from
                // being added twice.
                dbCommand.Parameters.Clear();
                // The start is cut to midnight, so its whole day is included. The end keeps its
                // time of day as the inclusive upper bound.
                dbCommand.Parameters.AddWithValue("@StartDate", settings.StartDate.Value.Date);
                dbCommand.Parameters.AddWithValue("@EndDate", settings.EndDate.Value);
            }
            else
            {
                // Without a full range the bare query is used, and the parameter collection is not
                // touched.
                dbCommand.CommandText = select;
            }
        }
    }
}
