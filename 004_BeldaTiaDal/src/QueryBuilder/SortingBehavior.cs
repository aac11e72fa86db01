/*
 * Base for sort strategies. It holds one map from SortColumns and one from SearchSortColumn to the
 * column or expression to order by. It turns a sort request into OrderAsc or OrderDesc on a Select
 * using those maps. Subclasses fill the maps through AddSortColumnByKey in their
 * CreateSortColumnsDictionary override. The constructor only creates empty maps and never calls
 * that override, so a subclass or caller must.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    internal abstract class SortingBehavior
    {
        public const string idKey = "id";
        public const string nameKey = "name";
        public const string timeKey = "time";
        public const string userNameKey = "username";
        public const string ipKey = "ipaddress";
        public const string bandwidthKey = "bandwidth";
        public const string downloadedKey = "downloaded";
        public const string uploadedKey = "uploaded";
        public const string surftimeKey = "surftime";
        public const string hitscountKey = "hitscount";
        public const string userscountKey = "userscount";
        public const string blockedhitsKey = "blockedhits";
        public const string sitesaccessKey = "sitesaccess";
        public const string policynameKey = "policiesname";
        public const string policiescountKey = "policiescount";
        public const string policytypeKey = "policytype";
        public const string policytypefilteredKey = "filtered";
        public const string policytypesecurityKey = "security";
        public const string policytypedownloadKey = "download";
        public const string policyactionKey = "policyaction";
        public const string policyactionblockedKey = "blocked";
        public const string policyactionlimitedKey = "limited";
        public const string policyactionwarnedKey = "warned";
        public const string policyactionwarnedandcontinueKey = "warnedandcontinued";
        public const string reputationKey = "reputation";
        public const string urlKey = "url";
        public const string datastampKey = "datetime";
        public const string virusnameKey = "virusname";
        public const string starttimeKey = "starttime";
        private Dictionary<SortColumns, string> sortColumnDictionary;
        private Dictionary<SearchSortColumn, string> searchSortColumnDictionary;

        public abstract void CreateSortColumnsDictionary(ITableSelector tableSelector);

        public SortingBehavior(ITableSelector tableSelector)
        {
            sortColumnDictionary = new Dictionary<SortColumns, string>();
            searchSortColumnDictionary = new Dictionary<SearchSortColumn, string>();
        }

        /// <summary>
        /// Any direction other than Desc sorts ascending. The indexer throws KeyNotFoundException
        /// when the column has no mapping, so every SortColumns value a caller may request must be
        /// added first.
        /// </summary>
        public virtual void AddSort(Select select, SortInfo sortInfo)
        {
            if (sortInfo.SortDirection == SortOrder.Desc)
            {
                select.OrderDesc(sortColumnDictionary[sortInfo.SortColumn]);
            }
            else
            {
                select.OrderAsc(sortColumnDictionary[sortInfo.SortColumn]);
            }
        }

        /// <summary>
        /// The same rule applies to search sorts, using the separate SearchSortColumn map.
        /// </summary>
        public virtual void AddSearchSort(Select select, SearchSort sortInfo)
        {
            if (sortInfo.Direction == SortOrder.Desc)
            {
                select.OrderDesc(searchSortColumnDictionary[sortInfo.Column]);
            }
            else
            {
                select.OrderAsc(searchSortColumnDictionary[sortInfo.Column]);
            }
        }

        /// <summary>
        /// The indexer setter is used, so adding a key twice keeps the last column instead of
        /// throwing as Dictionary.Add would.
        /// </summary>
        protected void AddSortColumnByKey(SortColumns sortColumn, string column)
        {
            sortColumnDictionary[sortColumn] = column;
        }

        protected void AddSortColumnByKey(SearchSortColumn sortColumn, string column)
        {
            searchSortColumnDictionary[sortColumn] = column;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unmapped column instead of returning null.
        /// </summary>
        public string GetSortColumnByKey(SearchSortColumn sortColumn)
        {
            return searchSortColumnDictionary[sortColumn];
        }        
    }
}
