/*
 * Describes one daily detail table whose name is built from a date, with each column qualified by
 * that table name as "table.column". The constructor fills a dictionary of fifteen keys for
 * GetColumnForKey, including six extra keys exposed as public constants. The typed getters format
 * the same qualified names again on each call. The static CategoryColumns gives the category
 * column names bare, for use outside this selector, whereas GetTableCategoriesIdColumnNames gives
 * them qualified. There are no hits or domain id columns here: their getters throw, and
 * HasDomainId is false so callers can avoid the domain one. Two selectors are equal when they
 * point at the same day's table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Implementation of the ITableSelector representing a activitylogs
    /// daily table. (ACTIVITYLOGS_xxx)
    /// Every daily table has a unique name because of the date in the name,
    /// so this class must be instantiated with the correct date of the required table.
    ///
    /// <see cref="BeldaTia.Dal.QueryBuilder.ITableSelector"/>
    /// </summary>
    public class DetailedTableSelector : ITableSelector
    {
        /// <summary>
        /// Builds a new list on each get, so callers may change it. The names carry no table
        /// prefix, unlike those from GetTableCategoriesIdColumnNames; ResultTableSelector stores
        /// them this way.
        /// </summary>
        public static List<string> CategoryColumns
        {
            get
            {
                return new List<string>()
                {
                    DbNames.ColumnDetailActivityLogsCategoriesId1,
                    DbNames.ColumnDetailActivityLogsCategoriesId2, 
                    DbNames.ColumnDetailActivityLogsCategoriesId3
                };
            }
        }

        /// <summary>
        /// Keys for columns that have no typed getter; they are read only through GetColumnForKey.
        /// </summary>
        public const string RealTypeKey = "real_type";
        public const string MimeTypeKey = "mime_type";
        public const string EndTimeKey = "end_time";
        public const string ComputerIdKey = "computer_id";
        public const string ReputationKey = "reputation";
        public const string FullUrlKey = "fullurl";

        private string tableName;

        private Dictionary<string, string> columnsDictionary;

        /// <summary>
        /// Only the calendar day of the date is used, so any time on the same day gives the same
        /// table name.
        /// </summary>
        public DetailedTableSelector(DateTime date)
        {
            // The date is formatted with the invariant culture, which gives the
            // digits of, e.g., 2013-05-07, so the daily table is "ACTIVITYLOGS_2013-05-07".
            string dateString = date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

            // The double quotes stay in the name so that SQL reads it as a quoted identifier,
            // which may contain the hyphens of the date.
            tableName = string.Format("\"ACTIVITYLOGS_{0}\"", dateString);

            // The values added here must match what the typed getters below return, because both
            // build the same qualified strings separately. No "hits", "domainid" or "threatid" key
            // is added, so those keys read as empty through GetColumnForKey.
            columnsDictionary = new Dictionary<string, string>();

            columnsDictionary.Add("table", tableName);
            columnsDictionary.Add("date",
                string.Format("{0}.{1}",
                    tableName, DbNames.ColumnDetailActivitylogsStartTime));
            columnsDictionary.Add("type",
                string.Format("{0}.{1}",
                    tableName, DbNames.ColumnDetailActivitylogsType));
            columnsDictionary.Add("id",
                string.Format("{0}.{1}",
                    tableName, DbNames.ColumnDetailActivitylogsId));
            columnsDictionary.Add("siteid",
                string.Format("{0}.{1}",
                    tableName, DbNames.ColumnDetailActivitylogsSiteId));
            columnsDictionary.Add("policyid",
                string.Format("{0}.{1}",
                    tableName, DbNames.ColumnDetailActivitylogsPolicyId));

            columnsDictionary.Add("download",
                string.Format("{0}.{1}",
                    tableName, DbNames.ColumnDetailActivitylogsDownload));
            columnsDictionary.Add("upload",
                string.Format("{0}.{1}",
                    tableName, DbNames.ColumnDetailActivitylogsUpload));
            columnsDictionary.Add("userid",
                string.Format("{0}.{1}",
                    tableName, DbNames.ColumnDetailActivitylogsUserId));

            columnsDictionary.Add(RealTypeKey,
                string.Format("{0}.{1}",
                    tableName, DbNames.ColumnDetailActivitylogsRealtypeid));
            columnsDictionary.Add(MimeTypeKey,
                string.Format("{0}.{1}",
                    tableName, DbNames.ColumnDetailActivitylogsMimetypeid));
            columnsDictionary.Add(EndTimeKey,
                string.Format("{0}.{1}",
                    tableName, DbNames.ColumnDetailActivitylogsEndTime));
            columnsDictionary.Add(ComputerIdKey,
                string.Format("{0}.{1}",
                    tableName, DbNames.ColumnDetailActivitylogsComputerId));
            columnsDictionary.Add(ReputationKey,
                string.Format("{0}.{1}",
                    tableName, DbNames.ColumnDetailActivitylogsReputationindex));
            columnsDictionary.Add(FullUrlKey,
                string.Format("{0}.{1}",
                    tableName, DbNames.ColumnDetailActivitylogsFullUrl));
        }

        public string GetTableName()
        {
            return tableName;
        }

        public string GetDateColumnName()
        {
            return string.Format("{0}.{1}",
                tableName, DbNames.ColumnDetailActivitylogsStartTime);
        }

        public string GetTypeColumnName()
        {
            return string.Format("{0}.{1}",
                tableName, DbNames.ColumnDetailActivitylogsType);
        }

        public string GetTableIdColumnName()
        {
            return string.Format("{0}.{1}",
                tableName, DbNames.ColumnDetailActivitylogsId);
        }

        public List<string> GetTableCategoriesIdColumnNames()
        {
            return new List<string>()
            {
                string.Format("{0}.{1}",
                  tableName, DbNames.ColumnDetailActivityLogsCategoriesId1),
                string.Format("{0}.{1}",
                  tableName, DbNames.ColumnDetailActivityLogsCategoriesId2),
                string.Format("{0}.{1}",
                  tableName, DbNames.ColumnDetailActivityLogsCategoriesId3)
            };
        }

        public string GetSiteIdColumnName()
        {
            return string.Format("{0}.{1}",
                tableName, DbNames.ColumnDetailActivitylogsSiteId);
        }

        public string GetPolicyIdColumnName()
        {
            return string.Format("{0}.{1}",
                tableName, DbNames.ColumnDetailActivitylogsPolicyId);
        }

        public string GetDownloadColumnName()
        {
            return string.Format("{0}.{1}",
                tableName, DbNames.ColumnDetailActivitylogsDownload);
        }

        public string GetUploadColumnName()
        {
            return string.Format("{0}.{1}",
                tableName, DbNames.ColumnDetailActivitylogsUpload);
        }

        public string GetUserIdColumnName()
        {
            return string.Format("{0}.{1}",
                tableName, DbNames.ColumnDetailActivitylogsUserId);
        }

        public string GetHitsColumnName()
        {
            // Throws instead of returning an empty name, whereas GetColumnForKey("hits") returns
            // an empty string.
            throw new ArgumentException(
                "Detail activity tables do not support a hits column");
        }

        public string GetDomainIdColumnName()
        {
            // Throws whenever it is called. HasDomainId is always false here, so callers that
            // check it first never reach this.
            throw new ArgumentException(
                "Domain id not supported on detailed activity logs table");
        }

        public string GetColumnForKey(string key)
        {
            string column = string.Empty;
            if (columnsDictionary.ContainsKey(key))
            {
                column = columnsDictionary[key];
            }

            return column;
        }

        public bool HasDomainId()
        {
            return false;
        }

        public bool ContainsKey(string key)
        {
            return columnsDictionary.ContainsKey(key);
        }

        public List<string> GetAllKeys()
        {
            return columnsDictionary.Keys.ToList();
        }

        /// <summary>
        /// Qualified like the other columns but not stored in the dictionary, so
        /// GetColumnForKey("threatid") returns an empty string.
        /// </summary>
        public string GetThreatIdColumnName()
        {
            return string.Format("{0}.{1}",
                tableName, DbNames.ColumnDetailActivitylogsThreatid);
        }

        public override bool Equals(object obj)
        {
            if (obj is DetailedTableSelector)
            {
                DetailedTableSelector otherDetailedSelector = obj as DetailedTableSelector;
                // The table name embeds the day, so selectors built for 07:00 and 22:00 of the
                // same date are equal, while different dates are not. Null and other types give
                // false.
                return otherDetailedSelector.GetTableName().Equals(this.GetTableName());
            }

            return false;
        }
    }
}
