using System.Collections.Generic;
using System.Linq;
using BeldaTia.Common.Data;
using FirebirdSql.Data.FirebirdClient;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Maps logical columns to the physical table and column names of one data source.
    /// </summary>
    public interface ITableSelector
    {
        string GetTableName();

        string GetDateColumnName();

        string GetTypeColumnName();

        string GetHitsColumnName();

        string GetTableIdColumnName();

        /// <summary>
        /// Gets names of category id columns ordered from id of the first priority category (most important) to the lowest priority category.
        /// </summary>
        List<string> GetTableCategoriesIdColumnNames();

        string GetSiteIdColumnName();

        string GetPolicyIdColumnName();

        string GetThreatIdColumnName();

        string GetDownloadColumnName();

        string GetUploadColumnName();

        string GetUserIdColumnName();

        string GetDomainIdColumnName();

        /// <summary>
        /// Looks up a column by key, and is meant for keys that pass ContainsKey.
        /// </summary>
        string GetColumnForKey(string key);

        bool ContainsKey(string key);

        /// <summary>
        /// Lists every key this selector can resolve through GetColumnForKey.
        /// </summary>
        List<string> GetAllKeys();

        /// <summary>
        /// Tells whether the source has a domain id column, so callers can check before using
        /// GetDomainIdColumnName.
        /// </summary>
        bool HasDomainId();
    }
}
