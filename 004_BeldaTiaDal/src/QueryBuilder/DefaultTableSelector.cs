/*
 * Describes the fixed summary table. Every typed getter returns a DbNames constant directly, and a
 * dictionary holds the same names for key-based access through GetColumnForKey, ContainsKey and
 * GetAllKeys. Column names here are bare, with no table-name prefix.
 */
using System.Collections.Generic;
using System.Linq;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Implementation of the ITableSelector representing the summary table (beldatia_activitylogs).
    /// 
    /// <see cref="BeldaTia.Dal.QueryBuilder.ITableSelector"/>
    /// </summary>
    public class DefaultTableSelector : ITableSelector
    {
        private Dictionary<string, string> columnsDictionary;

        public DefaultTableSelector()
        {
            // The dictionary gets ten keys but no "threatid" or "domainid". Those keys therefore
            // read as empty through GetColumnForKey, even though GetThreatIdColumnName returns a
            // name.
            columnsDictionary = new Dictionary<string, string>();
            columnsDictionary.Add("table", DbNames.TableActivitylogs);
            columnsDictionary.Add("date", DbNames.ColumnActivitylogsDatastamp);
            columnsDictionary.Add("type", DbNames.ColumnActivitylogsActivitytype);
            columnsDictionary.Add("id", DbNames.ColumnActivitylogsId);
            columnsDictionary.Add("siteid", DbNames.ColumnActivitylogsSiteid);
            columnsDictionary.Add("policyid", DbNames.ColumnActivitylogsPolicyid);
            columnsDictionary.Add("download", DbNames.ColumnActivitylogsDownload);
            columnsDictionary.Add("upload", DbNames.ColumnActivitylogsUpload);
            columnsDictionary.Add("userid", DbNames.ColumnActivitylogsUserid);
            columnsDictionary.Add("hits", DbNames.ColumnActivitylogsHitsCount);
        }

        public string GetTableName()
        {
            return DbNames.TableActivitylogs;
        }

        public string GetDateColumnName()
        {
            return DbNames.ColumnActivitylogsDatastamp;
        }

        public string GetTypeColumnName()
        {
            return DbNames.ColumnActivitylogsActivitytype;
        }

        public string GetTableIdColumnName()
        {
            return DbNames.ColumnActivitylogsId;
        }

        public List<string> GetTableCategoriesIdColumnNames()
        {
            // The category ids are reached through the row id column; the categories join in
            // DefaultEntityTypeTableSelector uses GetTableIdColumnName. The list therefore holds
            // that single column, and a new list is built on each call.
            return new List<string>() { DbNames.ColumnActivitylogsId };
        }

        public string GetSiteIdColumnName()
        {
            return DbNames.ColumnActivitylogsSiteid;
        }

        public string GetPolicyIdColumnName()
        {
            return DbNames.ColumnActivitylogsPolicyid;
        }

        public string GetDownloadColumnName()
        {
            return DbNames.ColumnActivitylogsDownload;
        }

        public string GetUploadColumnName()
        {
            return DbNames.ColumnActivitylogsUpload;
        }

        public string GetUserIdColumnName()
        {
            return DbNames.ColumnActivitylogsUserid;
        }

        public string GetHitsColumnName()
        {
            return DbNames.ColumnActivitylogsHitsCount;
        }

        /// <summary>
        /// The summary table has no domain column. The name is empty and HasDomainId is false, so
        /// callers that check HasDomainId first skip it.
        /// </summary>
        public string GetDomainIdColumnName()
        {
            return string.Empty;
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

        public string GetThreatIdColumnName()
        {
            return DbNames.ColumnActivitylogsThreatid;
        }

        public override bool Equals(object obj)
        {
            // Every instance holds the same constant names, so any two DefaultTableSelector
            // objects are equal. Null and other types are not.
            return obj is DefaultTableSelector;
        }
    }
}
