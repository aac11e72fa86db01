/*
 * Registers one finisher object for each of six statistics (Bandwidth, Activity, BlockedPolicy,
 * BlockedAction, BlockedPolicyTypes, Security) and uses them to finish the outer query that runs
 * over a union of per-entity selects. Each finisher is stored under the same StatisticInfo key in
 * three dictionaries, one for each interface it is reached through. All six finishers are built
 * against the table selector given to the constructor. CompleteResultQuery adds the statistic's
 * composed result columns to a Select. AddSorting orders that Select through a sorting behavior
 * built on the fly from the caller's table selector.
 */
using BeldaTia.Common.Data;
using System.Collections.Generic;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class CombinedEntitiesStatisticsFinisherContext
    {
        /// <summary>
        /// Keyed by StatisticInfo; the constructor adds each of the six keys once, and
        /// Dictionary.Add throws on a key that is already present.
        /// </summary>
        Dictionary<StatisticInfo, IGetEntitiesStatisticsFinisher> finisherDictionary;
        Dictionary<StatisticInfo, IGetEntitiesStatisticsFinisherConstraints> constraintsDictionary;
        Dictionary<StatisticInfo, IGetComposedStatisticsResultsColumnFinisher> resultFinisherDictionary;

        public CombinedEntitiesStatisticsFinisherContext(ITableSelector tableSelector)
        {
            finisherDictionary = new Dictionary<StatisticInfo, IGetEntitiesStatisticsFinisher>();
            constraintsDictionary = new Dictionary<StatisticInfo, IGetEntitiesStatisticsFinisherConstraints>();
            resultFinisherDictionary = new Dictionary<StatisticInfo, IGetComposedStatisticsResultsColumnFinisher>();

            // One instance per statistic fills all three roles, so any state a finisher derives
            // from its table selector is shared by those roles.
            BandwidthFinisher bandwidthFinisher = new BandwidthFinisher(tableSelector);
            finisherDictionary.Add(StatisticInfo.Bandwidth, bandwidthFinisher);
            constraintsDictionary.Add(StatisticInfo.Bandwidth, bandwidthFinisher);
            resultFinisherDictionary.Add(StatisticInfo.Bandwidth, bandwidthFinisher);

            ActivityFinisher activityFinisher = new ActivityFinisher(tableSelector);
            finisherDictionary.Add(StatisticInfo.Activity, activityFinisher);
            constraintsDictionary.Add(StatisticInfo.Activity, activityFinisher);
            resultFinisherDictionary.Add(StatisticInfo.Activity, activityFinisher);

            BlockedPolicyFinisher blockedPolicyFinisher = new BlockedPolicyFinisher(tableSelector);
            finisherDictionary.Add(StatisticInfo.BlockedPolicy, blockedPolicyFinisher);
            constraintsDictionary.Add(StatisticInfo.BlockedPolicy, blockedPolicyFinisher);
            resultFinisherDictionary.Add(StatisticInfo.BlockedPolicy, blockedPolicyFinisher);

            BlockedActionFinisher blockedActionFinisher = new BlockedActionFinisher(tableSelector);
            finisherDictionary.Add(StatisticInfo.BlockedAction, blockedActionFinisher);
            constraintsDictionary.Add(StatisticInfo.BlockedAction, blockedActionFinisher);
            resultFinisherDictionary.Add(StatisticInfo.BlockedAction, blockedActionFinisher);

            BlockedPolicyTypeFinisher blockedPolicyTypeFinisher = new BlockedPolicyTypeFinisher(tableSelector);
            finisherDictionary.Add(StatisticInfo.BlockedPolicyTypes, blockedPolicyTypeFinisher);
            constraintsDictionary.Add(StatisticInfo.BlockedPolicyTypes, blockedPolicyTypeFinisher);
            resultFinisherDictionary.Add(StatisticInfo.BlockedPolicyTypes, blockedPolicyTypeFinisher);

            SecurityFinisher securityFinisher = new SecurityFinisher(tableSelector);
            finisherDictionary.Add(StatisticInfo.Security, securityFinisher);
            constraintsDictionary.Add(StatisticInfo.Security, securityFinisher);
            resultFinisherDictionary.Add(StatisticInfo.Security, securityFinisher);
        }

        /// <summary>
        /// A new sorting behavior is built on every call, so no sort-column mapping is kept between
        /// queries.
        /// </summary>
        public void AddSorting(Select select, SortInfo sortInfo, ITableSelector tableSelector)
        {
            SortingBehavior sorting = CreateDefaultSortingBehavior(tableSelector);
            sorting.AddSort(select, sortInfo);
        }

        /// <summary>
        /// The new selector carries only the id and hits column names copied from the incoming
        /// selector. The name column is resolved once from the incoming selector and handed to the
        /// sorting behavior directly.
        /// </summary>
        private SortingBehavior CreateDefaultSortingBehavior(ITableSelector tableSelector)
        {
            SortingBehavior sorting = null;
            string nameColumn = tableSelector.GetColumnForKey(DbNames.ColumnCommonName);
            ConfigurableTableSelector newSelector = new ConfigurableTableSelector();
            newSelector.SetTableIdColumnName(tableSelector.GetTableIdColumnName());
            newSelector.SetHitsColumnName(tableSelector.GetHitsColumnName());
            sorting = new CombinedEntitiesStatisticsSorting(newSelector, nameColumn, DbNames.ColumnPoliciesPolicytype);
            // The mapping must be filled before AddSort runs. It receives the reduced selector, so
            // SortColumns.ID resolves to the copied id column name.
            sorting.CreateSortColumnsDictionary(newSelector);
            return sorting;
        }

        public void CompleteResultQuery(StatisticInfo statisticInfo, Select select, ITableSelector resultTableSelector)
        {
            // The indexer throws KeyNotFoundException for any statistic other than the six
            // registered in the constructor.
            resultFinisherDictionary[statisticInfo].AddComposedResultColumns(select, resultTableSelector);
        }
    }
}
