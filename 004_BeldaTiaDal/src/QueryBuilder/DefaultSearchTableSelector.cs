/*
 * Describes the search term log table for query building: a fixed table with date, id and user
 * columns, plus two keyed columns for search engine and search term ids. Every column this table
 * lacks is reported as an empty string and HasDomainId is always false, so callers can treat it
 * like any other ITableSelector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class DefaultSearchTableSelector : ITableSelector
    {
        static public string SearchEngineIdsColumnName
        {
            get
            {
                return DbNames.ColumnSearchTermLogsSeachEngineId;   
            }
        }
        static public string SearchTermIdsColumnName
        {
            get
            {
                return DbNames.ColumnSearchTermLogsSearchTermId;
            }
        }

        /// <summary>
        /// These are the only keys accepted by GetColumnForKey and ContainsKey; they map to the two
        /// static column properties above.
        /// </summary>
        public const string SearchEngineColumnKey = "search_engine_id";
        public const string SearchTermColumnKey = "search_term_key";
        
        Dictionary<string, string> columnsDictionary;
        

        public DefaultSearchTableSelector()
        {
            columnsDictionary = new Dictionary<string, string>();
            columnsDictionary.Add(SearchEngineColumnKey, SearchEngineIdsColumnName);
            columnsDictionary.Add(SearchTermColumnKey, SearchTermIdsColumnName);
        }

        public string GetTableName()
        {
            return DbNames.TableSearchTermLogs;
        }

        public string GetDateColumnName()
        {
            return DbNames.ColumnSearchTermLogsDatastamp;
        }

        public string GetTypeColumnName()
        {
            return String.Empty;
        }

        public string GetHitsColumnName()
        {
            return String.Empty;
        }

        public string GetTableIdColumnName()
        {
            return DbNames.ColumnSearchTermLogsId;
        }

        /// <summary>
        /// Returns a list holding one empty string, not an empty list.
        /// </summary>
        public List<string> GetTableCategoriesIdColumnNames()
        {
            return new List<string>() { String.Empty };
        }

        public string GetSiteIdColumnName()
        {
            return String.Empty;
        }

        public string GetPolicyIdColumnName()
        {
            return String.Empty;
        }

        public string GetDownloadColumnName()
        {
            return String.Empty;
        }

        public string GetUploadColumnName()
        {
            return String.Empty;
        }

        public string GetUserIdColumnName()
        {
            return DbNames.ColumnSearchTermLogsUserId;
        }

        public string GetDomainIdColumnName()
        {
            return String.Empty;
        }


        /// <summary>
        /// Throws KeyNotFoundException for any key other than the two constants; ContainsKey can be
        /// used to check first.
        /// </summary>
        public string GetColumnForKey(string key)
        {
            return columnsDictionary[key];
        }


        public bool HasDomainId()
        {
            return false;
        }


        public bool ContainsKey(string key)
        {
            return columnsDictionary.ContainsKey(key);
        }


        /// <summary>
        /// Returns a new list copy of the two keys on each call.
        /// </summary>
        public List<string> GetAllKeys()
        {
            return columnsDictionary.Keys.ToList();
        }

        public string GetThreatIdColumnName()
        {
            return String.Empty;
        }
    }
}
