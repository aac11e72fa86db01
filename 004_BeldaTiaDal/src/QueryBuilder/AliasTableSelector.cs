/*
 * Wraps another ITableSelector so that the column names it reports use an alias instead of the
 * table name, letting the same table be referenced under a second name in a query. Each column
 * getter asks the wrapped selector for its name and then applies the same text substitution. Key
 * checks and the domain-id check go straight to the wrapped selector without any change.
 */
using System.Collections.Generic;
using System.Linq;

namespace BeldaTia.Dal.QueryBuilder
{
    class AliasTableSelector : ITableSelector
    {
        ITableSelector baseTable;
        string alias;

        /// <summary>
        /// Base table name captured once in the constructor. It is the text searched for in every
        /// returned column name.
        /// </summary>
        string tableName;

        public AliasTableSelector(ITableSelector tableSelector, string alias)
        {
            baseTable = tableSelector;
            this.alias = alias;
            // String.Replace throws if the text it searches for is null or empty, so every column
            // getter depends on the base selector returning a non-empty name here.
            this.tableName = tableSelector.GetTableName();
        }

        public string GetAlias()
        {
            return alias;
        }

        /// <summary>
        /// Returns the unaliased base name, not the alias. Callers that need the alias use
        /// GetAlias.
        /// </summary>
        public string GetTableName()
        {
            return tableName;
        }

        public string GetDateColumnName()
        {
            // Replace swaps each occurrence of the table name anywhere in the string. For example,
            // with table name T and alias A, a base result of T.Hits becomes A.Hits.
            return baseTable.GetDateColumnName().Replace(tableName, alias);
        }

        public string GetEndTimeColumnName()
        {
            return baseTable.GetEndTimeColumnName().Replace(tableName, alias);
        }

        public string GetTypeColumnName()
        {
            return baseTable.GetTypeColumnName().Replace(tableName, alias);
        }

        public string GetHitsColumnName()
        {
            return baseTable.GetHitsColumnName().Replace(tableName, alias);
        }

        public string GetTableIdColumnName()
        {
            return baseTable.GetTableIdColumnName().Replace(tableName, alias);
        }

        public List<string> GetTableCategoriesIdColumnNames()
        {
            // Projects into a new list, so the list returned by the base selector is left as it
            // was.
            return baseTable.GetTableCategoriesIdColumnNames().Select(col => col.Replace(tableName, alias)).ToList();
        }

        public string GetSiteIdColumnName()
        {
            return baseTable.GetSiteIdColumnName().Replace(tableName, alias);
        }

        public string GetPolicyIdColumnName()
        {
            return baseTable.GetPolicyIdColumnName().Replace(tableName, alias);
        }

        public string GetThreatIdColumnName()
        {
            return baseTable.GetThreatIdColumnName().Replace(tableName, alias);
        }

        public string GetDownloadColumnName()
        {
            return baseTable.GetDownloadColumnName().Replace(tableName, alias);
        }

        public string GetUploadColumnName()
        {
            return baseTable.GetUploadColumnName().Replace(tableName, alias);
        }

        public string GetUserIdColumnName()
        {
            return baseTable.GetUserIdColumnName().Replace(tableName, alias);
        }

        public string GetDomainIdColumnName()
        {
            return baseTable.GetDomainIdColumnName().Replace(tableName, alias);
        }

        public string GetApplicationIdColumnName()
        {
            return baseTable.GetApplicationIdColumnName().Replace(tableName, alias);
        }

        public string GetAppCategoryIdColumnName()
        {
            return baseTable.GetAppCategoryIdColumnName().Replace(tableName, alias);
        }

        public string GetComputerIdColumnName()
        {
            return baseTable.GetComputerIdColumnName().Replace(tableName, alias);
        }

        public string GetColumnForKey(string key)
        {
            return baseTable.GetColumnForKey(key).Replace(tableName, alias);
        }

        /// <summary>
        /// The key is passed through unchanged, so lookups use the base form even though GetAllKeys
        /// returns strings with the alias substituted.
        /// </summary>
        public bool ContainsKey(string key)
        {
            return baseTable.ContainsKey(key);
        }

        public List<string> GetAllKeys()
        {
            // Keys are rewritten in the same way as column names, into a fresh list.
            return baseTable.GetAllKeys().Select(col => col.Replace(tableName, alias)).ToList();
        }


        public bool HasDomainId()
        {
            return baseTable.HasDomainId();
        }

    }
}
