/*
 * Supplies the Firebird form of the 2013 importer: the embedded database connection, the Firebird
 * SQL text for each query the base importer asks for, and the binding of the optional date filter.
 * Each property override returns one private constant, except FormattedConnectionString, which
 * fills in the configured embedded path. PrepareCommand decides per command whether the interval
 * WHERE clause and its two parameters are added. A public helper class parses the date from an
 * activity log table name and joins category names into one comma-separated string.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using BeldaTia.Common.Data;
using FirebirdSql.Data.FirebirdClient;

namespace BeldaTia.DataImporter
{
    /// <summary>
    /// Both the overrides and PrepareCommand read the inherited settings object, so its
    /// DatabaseSettings and date range must be filled in before any of them is used.
    /// </summary>
    internal class BeldaTia2013FbImporter : BeldaTia2013DbImporter
    {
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

        protected override string FormattedConnectionString
        {
            get 
            {
                // The embedded database path fills the only placeholder, {0}. A null path
                // therefore formats as an empty Database value rather than throwing.
                return string.Format(firebirdConnectionString, settings.DatabaseSettings.EmbededDatabasePath);
            }
        }

        protected override Guid ActivityId
        {
            get
            {
                return activityId;
            }
        }

        #region firebird database strings

        /// <summary>
        /// ServerType=1 selects the Firebird provider's embedded server, which is why the
        /// connection needs a file path rather than a host. The {0} placeholder is filled by
        /// FormattedConnectionString.
        /// </summary>
        private const String firebirdConnectionString = "User=SYSDBA; Password=masterkey; Database={0}; ServerType=1; Charset=UTF8;";
        /// <summary>
        /// Checks the system catalogue for a user table named DBVERSION: a null view BLR excludes
        /// views, and the system flag test excludes system tables. An empty result means the
        /// version table is absent.
        /// </summary>
        private const string findVersionTableSql = "select rdb$relation_name from rdb$relations where rdb$view_blr is null and (rdb$system_flag is null or rdb$system_flag = 0) and rdb$relation_name = 'DBVERSION'";
        private const string selectDbVersion = "SELECT a.SCHEMAVERSION FROM DBVERSION a";
        /// <summary>
        /// The name pattern keeps only user tables, not views, whose names begin with the activity
        /// log prefix. The date-range condition below is appended to this text.
        /// </summary>
        private const string selectActivityLogsTableNamesQuery = @"SELECT RDB$RELATION_NAME AS TABLE_NAME FROM RDB$RELATIONS
                                                                    WHERE RDB$SYSTEM_FLAG = 0 AND RDB$VIEW_BLR IS NULL
                                                                    AND RDB$RELATION_NAME LIKE 'ACTIVITYLOGS_%'";
        /// <summary>
        /// Table names compare as text, so this works only because the date is written as
        /// year-month-day with fixed-width parts; appended to the table-name query, it keeps tables
        /// from the start day to the end day's table, @LastTable.
        /// </summary>
        private const string selectActivityLogsTableNamesQueryDateRangeCondition = @" AND RDB$RELATION_NAME >= 'ACTIVITYLOGS_{0}' AND RDB$RELATION_NAME <= @LastTable"; //add activity logs date condition
        /// <summary>
        /// {0} takes an activity log table name. The double quotes make Firebird match that name
        /// exactly, so it must be passed with the same case as in RDB$RELATIONS.
        /// </summary>
        private const string selectActivityLogsCountQuery = "SELECT COUNT(0) FROM \"{0}\" a";
        private const string selectAlertLogsCountQuery = "SELECT COUNT(0) FROM \"ALERTLOGS\" a";
        /// <summary>
        /// The shared count filter depends on every count query aliasing its table as "a". Both
        /// bounds are inclusive, and PrepareCommand supplies the parameters.
        /// </summary>
        private const string selectCountWhereClause = "WHERE a.DATASTAMP >= @StartDate AND a.DATASTAMP <= @EndDate";
        private const string selectSearchTermLogsCountQuery = "SELECT COUNT(0) FROM \"SEARCHTERMLOGS\" a";
        /// <summary>
        /// The inner join drops alert logs whose alert row is missing. The left join keeps logs
        /// that have no user, with USERS returned as null.
        /// </summary>
        private const string selectAlertLogsQuery = @"SELECT ALERTS.NAME AS ALERT, ALERTLOGS.DATASTAMP, ALERTS.ALERTTYPE, USERS.NAME AS USERS, ALERTLOGS.NOTIFICATIONMESSAGE
                                                    FROM ALERTLOGS
	                                                INNER JOIN ALERTS ON ALERTS.ID = ALERTLOGS.ALERTID
	                                                LEFT OUTER JOIN USERS ON USERS.ID = ALERTLOGS.USERID";
        /// <summary>
        /// This filter names the ALERTLOGS table, not an alias, so it fits only the alert query
        /// above.
        /// </summary>
        private const string selectAlertLogsIntervalWhereClause = "WHERE ALERTLOGS.DATASTAMP >= @StartDate AND ALERTLOGS.DATASTAMP <= @EndDate";
        /// <summary>
        /// All three joins are inner, so a search log is left out when its user, term or engine row
        /// is missing.
        /// </summary>
        private const string selectSearchesQuery = @"SELECT
                                                    SEARCHTERMLOGS.DATASTAMP, USERS.NAME AS USERNAME, SEARCHTERMS.NAME AS SEARCHTERM, SEARCHENGINES.NAME AS ENGINE
                                                    FROM SEARCHTERMLOGS
	                                                INNER JOIN USERS ON USERS.ID = SEARCHTERMLOGS.USERID
	                                                INNER JOIN SEARCHTERMS ON SEARCHTERMLOGS.SEARCHTERMID = SEARCHTERMS.ID
	                                                INNER JOIN SEARCHENGINES ON SEARCHENGINES.ID = SEARCHTERMLOGS.SEARCHENGINEID";
        private const string selectSearchTermLogsIntervalWhereClause = "WHERE SEARCHTERMLOGS.DATASTAMP >= @StartDate AND SEARCHTERMLOGS.DATASTAMP <= @EndDate";
        /// <summary>
        /// {DATABASENAME} is not a composite-format index, so string.Format would throw on it; it
        /// has to be replaced as plain text. The pieces are joined without spaces, and each ends in
        /// a quoted identifier that keeps tokens apart. An edit that ends a piece with an unquoted
        /// word must add a space. Rows come back ordered by start time.
        /// </summary>
        private const string selectRequestMessagesQuery = 
            "SELECT \"{DATABASENAME}\".\"STARTTIME\", \"{DATABASENAME}\".\"ENDTIME\", \"{DATABASENAME}\".\"DOWNLOAD\", \"{DATABASENAME}\".\"UPLOAD\", \"{DATABASENAME}\".\"TYPE\" AS \"ACTION\", \"{DATABASENAME}\".\"REPUTATIONINDEX\", \"CAT1\".\"NAME\" AS \"CATEGORY1NAME\", \"CAT2\".\"NAME\" AS \"CATEGORY2NAME\", \"CAT3\".\"NAME\" AS \"CATEGORY3NAME\", \"REALTYPES\".\"NAME\" AS \"REALTYPE\", \"COMPUTERS\".\"IPADDRESS\" AS \"COMPUTER\", \"POLICIES\".\"ID\" AS \"POLICYID\", \"POLICIES\".\"NAME\" AS \"POLICIES\", \"POLICIES\".\"POLICYTYPE\" AS \"TYPE\", \"POLICIES\".\"BASICPOLICYTYPE\" AS \"BASICPOLICYTYPE\", \"POLICIES\".\"DESCRIPTION\" AS \"POLICYDESCRIPTION\", \"SITES\".\"NAME\" AS \"SITENAME\", \"DOMAINS\".\"NAME\" AS \"DOMAINNAME\", \"{DATABASENAME}\".\"FULLURL\", \"USERS\".\"NAME\" AS \"USER\", \"MIMETYPES\".\"NAME\" AS \"MIMETYPE\"," +
            "\"THREATS\".\"ID\" AS \"THREATID\", \"THREATS\".\"NAME\" AS \"THREATNAME\", \"THREATS\".\"ALTERNATENAME1\" AS \"THREATALTERNATENAME1\", \"THREATS\".\"ALTERNATENAME2\" AS \"THREATALTERNATENAME2\"" +
            "FROM \"{DATABASENAME}\"" +
            "LEFT OUTER JOIN \"REALTYPES\" ON \"{DATABASENAME}\".\"REALTYPEID\" = \"REALTYPES\".\"ID\"" +
            "INNER JOIN \"COMPUTERS\" ON \"{DATABASENAME}\".\"COMPUTERID\" = \"COMPUTERS\".\"ID\"" +
            "LEFT OUTER JOIN \"POLICIES\" ON \"{DATABASENAME}\".\"POLICYID\" = \"POLICIES\".\"ID\"" +
            "LEFT OUTER JOIN \"CATEGORIES\" AS CAT1 ON \"{DATABASENAME}\".\"CATEGORY1\" = \"CAT1\".\"ID\"" +
            "LEFT OUTER JOIN \"CATEGORIES\" AS CAT2 ON \"{DATABASENAME}\".\"CATEGORY2\" = \"CAT2\".\"ID\"" +
            "LEFT OUTER JOIN \"CATEGORIES\" AS CAT3 ON \"{DATABASENAME}\".\"CATEGORY3\" = \"CAT3\".\"ID\"" +
            "INNER JOIN \"SITES\" ON \"{DATABASENAME}\".\"SITEID\" = \"SITES\".\"ID\"" +
            "INNER JOIN \"DOMAINS\" ON \"SITES\".\"DOMAINID\" = \"DOMAINS\".\"ID\"" +
            "INNER JOIN \"USERS\" ON \"{DATABASENAME}\".\"USERID\" = \"USERS\".\"ID\"" +
            "LEFT OUTER JOIN \"MIMETYPES\" ON \"{DATABASENAME}\".\"MIMETYPEID\" = \"MIMETYPES\".\"ID\"" +
            "LEFT OUTER JOIN \"THREATS\" ON \"{DATABASENAME}\".\"THREATID\" = \"THREATS\".\"ID\"" +
            "ORDER BY \"{DATABASENAME}\".\"STARTTIME\" ASC";

        /// <summary>
        /// This is a fixed value returned through ActivityId, distinct from the one in the SQL
        /// Server importer.
        /// </summary>
        private static readonly Guid activityId = new Guid("{FE192B75-C4F1-46EE-8454-11D256D6EE1C}");
        #endregion

        protected override DbConnection GetConnection(string connectionString)
        {
            // The connection is created but not opened.
            return new FbConnection(connectionString);
        }

        protected override void PrepareCommand(DbCommand dbCommand, string select, string selectWhere)
        {
            // The cast throws InvalidCastException unless the command is an FbCommand, such as one
            // created from the connection GetConnection returns.
            var command = (FbCommand)dbCommand;
            // The filter applies only when both dates are set. With only one date set, the whole
            // table is read.
            if (settings.StartDate.HasValue && settings.EndDate.HasValue)
            {
                // A single space joins the query and its WHERE clause, so neither constant needs
                // leading or trailing whitespace.
                command.CommandText = string.Format("{0} {1}", select, selectWhere);
                // Clearing first keeps parameters from an earlier use of the same command from
                // being added twice.
                command.Parameters.Clear();
                // Only the start is cut to midnight. A start of 14:30 on some day therefore
                // becomes 00:00 and includes that whole day. The end keeps its time, so rows after
                // an 09:00 end are excluded.
                command.Parameters.AddWithValue("@StartDate", settings.StartDate.Value.Date);
                command.Parameters.AddWithValue("@EndDate", settings.EndDate.Value);
            }
            else
            {
                // Without a full range the bare query is used, and the parameter collection is not
                // touched.
                command.CommandText = select;
            }
        }
    }

    /// <summary>
    /// Helper class that contain methods to support import from legacy versions.
    /// </summary>
    public class BeldaTia2013FbImporterHelper
    {
        /// <summary>
        /// Get activity log table date from table name
        /// </summary>
        /// <param name="tableName">Table name containing date</param>
        /// <returns>DateTime object initialized with date contained in table name or DateTime.MinValue.</returns>
        public static DateTime GetDateFromTableName(string tableName)
        {
            // MinValue is the result for every failure case, so callers must test for it.
            DateTime tableDate = DateTime.MinValue;
            // The prefix test ignores case, so a lower-case table name is also accepted.
            if (tableName.StartsWith("ACTIVITYLOGS_", StringComparison.InvariantCultureIgnoreCase) == false)
                return tableDate;

            //strip ACTIVITYLOGS_
            tableName = tableName.Substring(13);
            // For example, "ACTIVITYLOGS_12-3-4" leaves "12-3-4", which splits into year 12, month
            // 3 and day 4. A name with two or four parts returns MinValue.
            string[] ymdStrArr = tableName.Split('-');
            if (ymdStrArr.Length != 3)
                return tableDate;

            try
            {
                // int.Parse accepts leading zeros such as "05". A non-number, or a month or day
                // out of range, throws here and ends in the catch.
                tableDate = new DateTime(
                    int.Parse(ymdStrArr[0]),//year
                    int.Parse(ymdStrArr[1]),//month
                    int.Parse(ymdStrArr[2]));//day
            }
            catch (Exception err)
            {
                // The failure is logged and swallowed, and the method still returns MinValue.
                Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unable to get date from table name: {0}", err);
            }
            return tableDate;
        }

        /// <summary>
        /// Compose category string, categories are seperated with comma(,)
        /// </summary>
        /// <param name="categories">Not null categories</param>
        /// <returns>Composed category</returns>
        public static string ComposeCategory(List<string> categories)
        {
            // An empty list, or one whose entries are all blank, returns an empty string. A null
            // list throws when the foreach starts.
            string result = string.Empty;
            foreach (string category in categories)
            {
                // Null, empty and whitespace-only entries are skipped. For example, ["A", null, "
                // ", "B"] gives "A,B".
                if (!string.IsNullOrWhiteSpace(category))
                {
                    // A comma goes in only once something is already written, so the result never
                    // starts or ends with one.
                    if (!string.IsNullOrEmpty(result))
                        result += ",";
                    result += category;
                }
            }
            return result;
        }
    }
}
