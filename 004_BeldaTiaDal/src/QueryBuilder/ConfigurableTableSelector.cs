/*
 * Maps fixed keys such as "table", "date" or "siteid" to column names in a dictionary that callers
 * can change after construction, and keeps category id columns in a separate list. A selector
 * starts empty, is copied from another ITableSelector through its GetAllKeys and GetColumnForKey,
 * or is filled with one value per typed column. After that, the Set methods and SetColumnForKey
 * overwrite entries, while AddColumnName only adds new ones. Every typed getter reads through
 * GetColumnForKey, so a key that was never set reads as an empty string instead of throwing.
 * Equals treats two instances as equal when their keys, values and category columns match.
 */
using System.Collections.Generic;
using System.Linq;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Implementation of the ITableSelector that returns
    /// the name of the columns based on a Dictionary with keys and columns.
    /// This class is configurable and will give away the column names
    /// that have been given in the contructor or that have been added
    /// later on.
    /// This class can be used to create its own domain specific queries by
    /// swapping the ITableSelector from a DetailedTableSelector or a DefaultTableSelector
    /// to a ConfigurableTableSelector.
    /// </summary>
    internal class ConfigurableTableSelector : ITableSelector
    {
        /// <summary>
        /// Key to column name. The keys are the lower-case literals used by the typed getters and
        /// setters, plus any key added through AddColumnName or SetColumnForKey.
        /// </summary>
        private Dictionary<string, string> columnsDictionary;
        /// <summary>
        /// Held outside the dictionary because a table can have several category id columns.
        /// </summary>
        private List<string> categoriesColumnNameList;

        public ConfigurableTableSelector()
        {
            columnsDictionary = new Dictionary<string, string>();
            // Starts with one empty entry, so GetTableCategoriesIdColumnNames returns a list with
            // a count of 1 rather than an empty list.
            categoriesColumnNameList = new List<string>() { string.Empty };
        }

        /// <summary>
        /// Constructor copying the values from ITableSelector to a
        /// ConfigurableTableSelector which has a Dictionary which can be configured.
        /// </summary>
        /// <param name="tableSelector">The tableSelector to copy from</param>
        public ConfigurableTableSelector(ITableSelector tableSelector)
        {
            columnsDictionary = new Dictionary<string, string>();
            // A new list is made here, so later changes to the source's list don't reach this
            // selector.
            categoriesColumnNameList = new List<string>(tableSelector.GetTableCategoriesIdColumnNames());

            //Copy each key and value to the columns dictionary
            //so that the tableSelector is configurable
            foreach (string key in tableSelector.GetAllKeys())
            {
                // Only keys reported by GetAllKeys are copied. A value that the source gives only
                // through a typed getter, such as the threat id column of DefaultTableSelector, is
                // not among its keys and reads back here as an empty string.
                columnsDictionary[key] = tableSelector.GetColumnForKey(key);
            }
        }

        /// <summary>
        /// Fills all twelve keys at once, with the table id column stored under the key "id".
        /// Because "domainid" is always added, HasDomainId is true for a selector built here even
        /// when the given name is null or empty.
        /// </summary>
        public ConfigurableTableSelector(
            string tableName, 
            string dateColumnName, 
            string typeColumnName, 
            string tableIdColumnName,
            List<string> categoriesColumnNameList, 
            string siteIdColumnName,
            string policyIdColumnName, 
            string downloadColumnName, 
            string uploadColumnName,
            string userIdColumnName, 
            string hitsColumnName, 
            string domainIdColumnName,
            string threatIdColumnName)
        {
            // Copies the caller's list so that later changes to it can't alter this selector. A
            // null list makes the List constructor throw.
            this.categoriesColumnNameList = 
                new List<string>(categoriesColumnNameList);
            columnsDictionary = new Dictionary<string, string>();

            columnsDictionary.Add("table", tableName);
            columnsDictionary.Add("date", dateColumnName);
            columnsDictionary.Add("type", typeColumnName);
            columnsDictionary.Add("siteid", siteIdColumnName);
            columnsDictionary.Add("policyid", policyIdColumnName);
            columnsDictionary.Add("download", downloadColumnName);
            columnsDictionary.Add("upload", uploadColumnName);
            columnsDictionary.Add("userid", userIdColumnName);
            columnsDictionary.Add("hits", hitsColumnName);
            columnsDictionary.Add("domainid", domainIdColumnName);
            columnsDictionary.Add("id", tableIdColumnName);
            columnsDictionary.Add("threatid", threatIdColumnName);
        }

        /// <summary>
        /// Uses Dictionary.Add, so a key that already exists throws an ArgumentException. To
        /// replace a value, use SetColumnForKey or a typed setter.
        /// </summary>
        public void AddColumnName(string key, string columnName)
        {
            columnsDictionary.Add(key, columnName);
        }

        #region getters and setters

        public string GetTableName()
        {
            return GetColumnForKey("table");
        }

        /// <summary>
        /// This and the other setters use the dictionary indexer, so they create the key if it is
        /// missing and overwrite it otherwise, without throwing.
        /// </summary>
        public void SetTableName(string name)
        {
            columnsDictionary["table"] = name;
        }

        public string GetDateColumnName()
        {
            return GetColumnForKey("date");
        }

        public void SetDateColumnName(string name)
        {
            columnsDictionary["date"] = name;
        }

        public string GetTypeColumnName()
        {
            return GetColumnForKey("type");
        }

        public void SetTypeColumnName(string name)
        {
            columnsDictionary["type"] = name;
        }

        public string GetHitsColumnName()
        {
            return GetColumnForKey("hits");
        }

        public void SetHitsColumnName(string name)
        {
            columnsDictionary["hits"] = name;
        }

        public string GetTableIdColumnName()
        {
            return GetColumnForKey("id");
        }

        public void SetTableIdColumnName(string name)
        {
            columnsDictionary["id"] = name;
        }

        /// <summary>
        /// Returns the stored list itself, so a caller that changes it changes this selector and
        /// what Equals compares.
        /// </summary>
        public List<string> GetTableCategoriesIdColumnNames()
        {
            return categoriesColumnNameList;
        }

        public void SetTableCategoriesIdColumnName(List<string> names)
        {
            // Copies the list, unlike the getter, so the caller keeps no reference into this
            // selector.
            categoriesColumnNameList = new List<string>(names);
        }

        public string GetSiteIdColumnName()
        {
            return GetColumnForKey("siteid");
        }

        public void SetSiteIdColumnName(string name)
        {
            columnsDictionary["siteid"] = name;
        }

        public string GetPolicyIdColumnName()
        {
            return GetColumnForKey("policyid");
        }

        public void SetPolicyIdColumnName(string name)
        {
            columnsDictionary["policyid"] = name;
        }

        public string GetDownloadColumnName()
        {
            return GetColumnForKey("download");
        }

        public void SetDownloadColumnName(string name)
        {
            columnsDictionary["download"] = name;
        }

        public string GetUploadColumnName()
        {
            return GetColumnForKey("upload");
        }

        public void SetUploadColumnName(string name)
        {
            columnsDictionary["upload"] = name;
        }

        public string GetUserIdColumnName()
        {
            return GetColumnForKey("userid");
        }

        public void SetUserIdColumnName(string name)
        {
            columnsDictionary["userid"] = name;
        }

        public string GetDomainIdColumnName()
        {
            return GetColumnForKey("domainid");
        }

        public void SetDomainIdColumnName(string name)
        {
            columnsDictionary["domainid"] = name;
        }

        /// <summary>
        /// A missing key gives an empty string, while a key stored with a null value gives null.
        /// </summary>
        public string GetColumnForKey(string key)
        {
            string column = string.Empty;
            if (columnsDictionary.ContainsKey(key))
            {
                column = columnsDictionary[key];
            }

            return column;
        }

        public void SetColumnForKey(string key, string name)
        {
            // Accepts any key, including ones no typed getter reads, and replaces an existing
            // value.
            columnsDictionary[key] = name;
        }

        public bool HasDomainId()
        {
            // Tests only whether the key exists, so a "domainid" set to an empty string or to null
            // still counts as present.
            return columnsDictionary.ContainsKey("domainid");
        }

        public bool ContainsKey(string key)
        {
            return columnsDictionary.ContainsKey(key);
        }

        public List<string> GetAllKeys()
        {
            // Returns a new list on each call, so callers can change it without touching the
            // dictionary.
            return columnsDictionary.Keys.ToList();
        }

        public string GetThreatIdColumnName()
        {
            return GetColumnForKey("threatid");
        }

        public void SetThreatIdColumnName(string threatIdColumnName)
        {
            columnsDictionary["threatid"] = threatIdColumnName;
        }
        #endregion

        /// <summary>
        /// Compares the keys, column names and category columns of both
        /// selectors and returns true if they all match.
        ///
        /// <see cref="System.Object.Equals(System.Object)"/>
        /// </summary>
        /// <param name="obj">Object to compare to</param>
        /// <returns>true if both selectors hold the same columns</returns>
        public override bool Equals(object obj)
        {
            // Only another ConfigurableTableSelector can be equal. A DefaultTableSelector, or
            // null, falls through to false even when it holds the same columns.
            if (obj is ConfigurableTableSelector)
            {
                ConfigurableTableSelector otherTableSelector = obj as ConfigurableTableSelector;
                // Equal key counts, together with every key of this selector being found in the
                // other, mean both hold the same set of keys.
                if (GetAllKeys().Count != otherTableSelector.GetAllKeys().Count)
                {
                    return false;
                }

                foreach (var key in GetAllKeys())
                {
                    if (!otherTableSelector.ContainsKey(key))
                    {
                        return false;
                    }

                    // A value of null is compared like any other value here; only
                    // the constructor taking every column can store null values.
                    if (!string.Equals(GetColumnForKey(key), otherTableSelector.GetColumnForKey(key)))
                    {
                        return false;
                    }
                }

                if (!string.Equals(GetThreatIdColumnName(), otherTableSelector.GetThreatIdColumnName()))
                {
                    return false;
                }

                // XOR is true when exactly one side has a "domainid" key, e.g. true ^ false gives
                // true. The domain column itself is compared in the next check, and only when both
                // sides have it.
                if (HasDomainId() ^ otherTableSelector.HasDomainId())
                {
                    return false;
                }
                if (HasDomainId() &&
                    !string.Equals(GetDomainIdColumnName(), otherTableSelector.GetDomainIdColumnName()))
                {
                    return false;
                }

                if (!string.Equals(GetUserIdColumnName(), otherTableSelector.GetUserIdColumnName()))
                {
                    return false;
                }

                if (!string.Equals(GetUploadColumnName(), otherTableSelector.GetUploadColumnName()))
                {
                    return false;
                }

                if (!string.Equals(GetDownloadColumnName(), otherTableSelector.GetDownloadColumnName()))
                {
                    return false;
                }

                if (!string.Equals(GetPolicyIdColumnName(), otherTableSelector.GetPolicyIdColumnName()))
                {
                    return false;
                }

                if (!string.Equals(GetSiteIdColumnName(), otherTableSelector.GetSiteIdColumnName()))
                {
                    return false;
                }

                // The category lists are compared by count and then by membership, so order does
                // not matter: {a, b} matches {b, a}.
                if (GetTableCategoriesIdColumnNames().Count !=
                    otherTableSelector.GetTableCategoriesIdColumnNames().Count)
                {
                    return false;
                }

                foreach (var column in GetTableCategoriesIdColumnNames())
                {
                    if (!otherTableSelector.GetTableCategoriesIdColumnNames().Contains(column))
                    {
                        return false;
                    }
                }

                if (!string.Equals(GetTableIdColumnName(), otherTableSelector.GetTableIdColumnName()))
                {
                    return false;
                }

                if (!string.Equals(GetHitsColumnName(), otherTableSelector.GetHitsColumnName()))
                {
                    return false;
                }

                if (!string.Equals(GetTypeColumnName(), otherTableSelector.GetTypeColumnName()))
                {
                    return false;
                }

                if (!string.Equals(GetDateColumnName(), otherTableSelector.GetDateColumnName()))
                {
                    return false;
                }

                if (!string.Equals(GetTableName(), otherTableSelector.GetTableName()))
                {
                    return false;
                }

                return true;
            }

            return false;
        }
    }
}
