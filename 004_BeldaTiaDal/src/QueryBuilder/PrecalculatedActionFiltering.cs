/*
 * Adds action conditions for precalculated tables. Only an Include action of exactly Hit or
 * exactly AllBlocked adds a greater-than-zero test, on the hits column or on the column found
 * under blocksKey. Exclude and every other Include action add nothing. The selector and filter are
 * checked first; a selector the precalculated validator rejects, or a search filter, throws.
 */
using System;
using System.Data.Common;


using BeldaTia.Common;
using BeldaTia.Common.Data;


namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// This class provides the functionality for handling filter with precalculated tables
    /// </summary>
    public class PrecalculatedActionFiltering : IActionFiltering
    {
        private void ValidatePrecalculatedActionFiltering(ITableSelector tableSelector, DataFilterWrapperBase filterWrapper)
        {
            PrecalculatedTableSelectorValidator psvalidator = new PrecalculatedTableSelectorValidator();
            if (!psvalidator.ValidateTableSelector(tableSelector)
                || filterWrapper.IsSearchFilter)
            {
                throw new ArgumentException("unable to compute action for other table selectors, than the precalculated ones, or for search data filter");
            }
        }

        public void CompleteActionFromFilter(Select select, ITableSelector tableSelector, DataFilterWrapperBase filterWrapper)
        {
            ValidatePrecalculatedActionFiltering(tableSelector, filterWrapper);

            DataFilter filter = filterWrapper.GetDataFilter();

            // Include.Action is compared as is, without ConvertActionType, so a combined value
            // that merely contains Hit does not meet this test.
            if (filter.Include != null && filter.Include.Action == ActionType.Hit)
            {
                select.And(tableSelector.GetHitsColumnName()).IsGreaterThan(0);
            }

            if (filter.Include != null && filter.Include.Action == ActionType.AllBlocked)
            {
                select.And(tableSelector.GetColumnForKey(PrecalculatedTableSelectorFactory.blocksKey)).IsGreaterThan(0);
            }
        }
    }   

}
