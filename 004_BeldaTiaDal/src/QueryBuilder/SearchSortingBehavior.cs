using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    ///     Sorting for search selection
    /// </summary>
    internal class SearchSortingBehavior : SortingBehavior
    {
        /// <summary>
        ///     Maps a selected entity type to the sort column of searchterm, users or enginenames
        /// </summary>
        private Dictionary<SearchEntityType, SearchSortColumn> sortEntityMapper;

        /// <summary>
        /// There is no table selector; sort columns are resolved by result alias names.
        /// </summary>
        public SearchSortingBehavior() : base(null)
        {
            // Default mapper for search engines, search terms and users
            sortEntityMapper = new Dictionary<SearchEntityType, SearchSortColumn>();
            sortEntityMapper.Add(SearchEntityType.SearchEngines, SearchSortColumn.EnginesName);
            sortEntityMapper.Add(SearchEntityType.SearchTerms, SearchSortColumn.SearchTerms);
            sortEntityMapper.Add(SearchEntityType.Users, SearchSortColumn.Users);
        }

        /// <summary>
        ///     Create the basic dictionary for a SearchSortColumn to DbRowSortColumn relation
        /// </summary>
        /// <param name="tableSelector"></param>
        public override void CreateSortColumnsDictionary(ITableSelector tableSelector)
        {
            /*
             * Add default sort resolutions
             */
            AddSortColumnByKey(SearchSortColumn.CountByEnginesName, DbNames.ResultColumnEngines);
            AddSortColumnByKey(SearchSortColumn.CountByHits, DbNames.ResultColumnHits);
            // CountByName sorts on the common name alias that the outer select gives each entity,
            // so it only works once the names are joined in.
            AddSortColumnByKey(SearchSortColumn.CountByName, DbNames.ColumnCommonName);
            AddSortColumnByKey(SearchSortColumn.EnginesName, DbNames.ResultColumnEngine);
            AddSortColumnByKey(SearchSortColumn.SearchTerms, DbNames.ResultColumnSearchTerm);
            AddSortColumnByKey(SearchSortColumn.CountBySearchTerms, DbNames.ResultColumnSearchTerms);
            AddSortColumnByKey(SearchSortColumn.Users, DbNames.ResultColumnUser);
            AddSortColumnByKey(SearchSortColumn.CountByUsers, DbNames.ResultColumnUsers);
            // Date maps to the raw log date column, so sorting on it only fits a select on the
            // search term log itself.
            AddSortColumnByKey(SearchSortColumn.Date, DbNames.ColumnSearchTermLogsDatastamp);
        }

        public string GetNameAliasForEntity(SearchEntityType entityType)
        {
            // Every search entity shares one name alias, whatever the type.
            return DbNames.ColumnCommonName;
        }

        public string GetIdAliasForEntity(SearchEntityType entityType)
        {
            // Based on DefaultSearchTableSelector, which has ID fixed.
            return DbNames.ColumnCommonID;
        }

        /// <summary>
        ///     Add sorting for Searches table, since searches can have names not directly related to terms, some additional
        ///     sorting rules have been implemented
        /// </summary>
        /// <param name="select">Select to add the sorting to, should be final query</param>
        /// <param name="sortInfo">A sort direction with a column matching for SearchSortColumn</param>
        public override void AddSearchSort(Select select, SearchSort sortInfo)
        {
            // When sorting by a column other than a name column, the name alias of the entity is added as a secondary sort
            base.AddSearchSort(select, sortInfo);
            // Any sort that is not already by name gets a secondary name sort in the same
            // direction, so rows with equal counts come back in a stable order across pages.
            if (sortInfo.Column != SearchSortColumn.EnginesName && sortInfo.Column != SearchSortColumn.SearchTerms && sortInfo.Column != SearchSortColumn.CountByName
                && sortInfo.Column != SearchSortColumn.Users)
            {
                SearchSort newSort = new SearchSort { Column = SearchSortColumn.CountByName, Direction = sortInfo.Direction };
                base.AddSearchSort(select, newSort);
            }
        }

        /// <summary>
        ///     Simpler add search which uses provides column alias and uses given sort column, a complex sort column like date
        ///     needs to be prepared by the caller
        /// </summary>
        public void AssSimpleSearchSort(Select select, SearchSort sortInfo)
        {
            // No secondary name sort is added here, for selects such as the request list that have
            // no common name column.
            base.AddSearchSort(select, sortInfo);
        }
    }
}
