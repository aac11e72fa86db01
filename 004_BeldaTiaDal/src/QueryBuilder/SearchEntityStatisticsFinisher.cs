using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    ///     Select the hits/unique searchterms/engines and users
    /// </summary>
    /// <remarks>This function can be used in all cases after the stash no matter the entity type(the result does not change after the stash phase)</remarks>
    internal class SearchEntityStatisticsFinisher
    {
        /// <summary>
        ///     Column names to use
        /// </summary>
        private List<ISelectedColumnHandler> statisticsColumnList;

        private SearchesValidator validator;

        public SearchEntityStatisticsFinisher(ITableSelector tableSelector)
        {
            validator = new SearchesValidator();
            // Column names come from the result table selector after the stash, so these sums add
            // up per-row counts that were already aggregated.
            validator.ValidateTableSelector(tableSelector, string.Format("unable to create aggregators for statistics for provided table selector {0}", tableSelector.GetTableName()));

            // sums of hits, search terms, engines and users
            statisticsColumnList = new List<ISelectedColumnHandler>
            {
                new SumAggregatorHandler(tableSelector.GetHitsColumnName(), DbNames.ResultColumnHits),
                new SumAggregatorHandler(tableSelector.GetColumnForKey("search_term_key"), DbNames.ResultColumnSearchTerms),
                new SumAggregatorHandler(tableSelector.GetColumnForKey("search_engine_id"), DbNames.ResultColumnEngines),
                new SumAggregatorHandler(tableSelector.GetUserIdColumnName(), DbNames.ResultColumnUsers)
            };
        }

        /// <summary>
        ///     Add aggregates to current select
        /// </summary>
        public void ComputeSelect(Select select)
        {
            // Call all aggregates
            foreach (ISelectedColumnHandler statistics in statisticsColumnList)
            {
                statistics.ComputeSelectForColumn(select);
            }
        }
    }
}
