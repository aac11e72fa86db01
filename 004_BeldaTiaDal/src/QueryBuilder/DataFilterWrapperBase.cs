/*
 * Wraps either a DataFilter or a SearchDataFilter so that query-building code can branch on one
 * flag. The constructor that was called decides IsSearchFilter, and only the matching field is
 * set. The accessors return null for the other kind, so callers check IsSearchFilter or expect
 * null. Table selector validation also follows the flag.
 */
using System.Diagnostics.Contracts;
using BeldaTia.Common.Data;
using BeldaTia.Dal.QueryBuilder;

namespace BeldaTia.Dal.QueryBuilder
{
    public class DataFilterWrapperBase
    {
        protected SearchDataFilter searchFilter;

        protected DataFilter filter;

        private bool isSearchFilter;
        public bool IsSearchFilter
        {
            get { return isSearchFilter; }
        }

        public DataFilterWrapperBase(SearchDataFilter searchFilter)
        {
            isSearchFilter = true;
            this.searchFilter = searchFilter;
        }

        public DataFilterWrapperBase(DataFilter filter)
        {
            isSearchFilter = false;
            this.filter = filter;
        }


        public DateRange GetDateRange()
        {
            if (isSearchFilter)
            {
                return searchFilter.DateRange;
            }

            return filter.DateRange;
        }

        public DataFilter GetDataFilter()
        {
            if (!isSearchFilter)
            {
                return filter;
            }

            return null;
        }

        public SearchDataFilter GetSearchDataFilter()
        {
            if (isSearchFilter)
            {
                return searchFilter;
            }

            return null;
        }

        /// <summary>
        /// A search filter needs a selector that the search validator accepts. Any other filter
        /// passes if the default validator or the precalculated validator accepts the selector; the
        /// precalculated one is tried only when the default one fails.
        /// </summary>
        public bool ValidateTableSelectorForFilter(ITableSelector tableSelector)
        {
            if (isSearchFilter)
            {
                SearchTableSelectorValidator searchValidator = new SearchTableSelectorValidator();
                return searchValidator.ValidateTableSelector(tableSelector);
            }
            else
            {
                DefaultTableSelectorValidator defaultValidator = new DefaultTableSelectorValidator();
                PrecalculatedTableSelectorValidator precalculatedValidator = new PrecalculatedTableSelectorValidator();

                return defaultValidator.ValidateTableSelector(tableSelector) || precalculatedValidator.ValidateTableSelector(tableSelector);
            }
        }
        
    }
}
