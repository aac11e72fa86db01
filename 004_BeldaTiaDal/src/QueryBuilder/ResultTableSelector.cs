/*
 * Describes the result table. Its typed getters return fixed DbNames constants, alongside a
 * dictionary and a category list that can be filled from another selector. Names copied in through
 * AddColumnNameByKey or SetCategoriesIdsList get this table's name prepended unless they already
 * contain a dot, so a column qualified by its source table keeps that prefix. Unlike the other
 * selectors, GetColumnForKey uses the dictionary indexer and throws for a missing key, and
 * HasDomainId is always true.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Implementation of the ITableSelector representing the result table for the
    /// summary query tables. (beldatia_result)
    /// 
    /// <see cref="BeldaTia.Dal.QueryBuilder.ITableSelector"/>
    /// </summary>
    public class ResultTableSelector : ITableSelector
    {
        private Dictionary<string, string> dictionary;
        private List<string> categoriesColumnList;

        public ResultTableSelector()
        {
            dictionary = new Dictionary<string, string>();
            dictionary.Add("blockedhits", DbNames.ResultColumnBlockedHits);
            // Only "blockedhits" is stored, so GetColumnForKey for any other key, even "table",
            // throws a KeyNotFoundException.
            categoriesColumnList = new List<string>() { DbNames.ColumnResultCategoryID };
        }

        /// <summary>
        /// C# picks this overload when the argument's static type is DetailedTableSelector. One
        /// passed as an ITableSelector goes to the next constructor, where the category names come
        /// from the source and are prefixed.
        /// </summary>
        public ResultTableSelector(DetailedTableSelector tableSelector)
        {
            dictionary = new Dictionary<string, string>();
            // The bare detail category names are stored without the result table prefix, because
            // this constructor does not go through SetCategoriesIdsList.
            categoriesColumnList =
                new List<string>(DetailedTableSelector.CategoryColumns);

            foreach (string key in tableSelector.GetAllKeys())
            {
                AddColumnNameByKey(key, tableSelector.GetColumnForKey(key));
            }
        }

        public ResultTableSelector(ITableSelector tableSelector)
        {
            dictionary = new Dictionary<string, string>();

            foreach (string key in tableSelector.GetAllKeys())
            {
                AddColumnNameByKey(key, tableSelector.GetColumnForKey(key));
            }

            SetCategoriesIdsList(tableSelector.GetTableCategoriesIdColumnNames());
        }

        private string AddTableNameToColumn(string columnName)
        {
            string columnTranslation = columnName;
            // A null name throws here because Contains is called on it. For example, "x.y" stays
            // as it is, while "y" becomes the result table name, a dot and "y".
            bool containsTableName = columnName.Contains('.');

            if (!containsTableName)
            {
                columnTranslation = string.Format("{0}.{1}", GetTableName(), columnName);
            }

            return columnTranslation;
        }

        public void SetCategoriesIdsList(List<string> categories)
        {
            categoriesColumnList = new List<string>();
            foreach (string category in categories)
            {
                categoriesColumnList.Add(AddTableNameToColumn(category));
            }
        }

        public void AddColumnNameByKey(string key, string name)
        {
            string columnTranslation = name;
            bool containsTableName = name.Contains('.');

            if (!containsTableName)
            {
                columnTranslation = string.Format("{0}.{1}", GetTableName(), name);
            }

            // The indexer replaces an existing key instead of throwing.
            dictionary[key] = columnTranslation;
        }

        public string GetTableName()
        {
            return DbNames.ResultTabel;
        }

        public string GetDateColumnName()
        {
            return DbNames.ColumnResultDate;
        }

        public string GetTypeColumnName()
        {
            return DbNames.ResultColumnAction;
        }

        public string GetHitsColumnName()
        {
            return DbNames.ResultColumnHits;
        }

        public string GetTableIdColumnName()
        {
            // The result table has no id column, so the name is empty.
            return string.Empty;
        }

        public List<string> GetTableCategoriesIdColumnNames()
        {
            return categoriesColumnList;
        }

        public string GetSiteIdColumnName()
        {
            return DbNames.ColumnResultSiteID;
        }

        public string GetPolicyIdColumnName()
        {
            return DbNames.ColumnPoliciesId;
        }

        public string GetDownloadColumnName()
        {
            return DbNames.ResultColumnDownloaded;
        }

        public string GetUploadColumnName()
        {
            return DbNames.ResultColumnUploaded;
        }

        public string GetUserIdColumnName()
        {
            return DbNames.ColumnResultUserID;
        }

        public string GetDomainIdColumnName()
        {
            return DbNames.ColumnResultDomainID;
        }

        public string GetColumnForKey(string key)
        {
            // Throws a KeyNotFoundException for a missing key; test ContainsKey first.
            return dictionary[key];
        }

        public bool HasDomainId()
        {
            return true;
        }

        public bool ContainsKey(string key)
        {
            return dictionary.ContainsKey(key);
        }

        public List<string> GetAllKeys()
        {
            return dictionary.Keys.ToList();
        }

        public string GetThreatIdColumnName()
        {
            return DbNames.ColumnResultThreatId;
        }
    }
}
