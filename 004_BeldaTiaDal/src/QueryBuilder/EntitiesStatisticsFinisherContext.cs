/*
 * Sends each statistic kind to the finisher that builds its selected columns, constraints and
 * result columns on the non-precalculated path. One finisher object is created per statistic and
 * registered in all three dictionaries, so the three steps for a statistic run on the same
 * instance and share the constructor's table selector. CompleteResultQuery adds the columns read
 * back from the result, which can be a different set from the ones selected.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Bandwidth, Activity et Policy
    /// 1) retourne les columns a ajouter
    /// 2) retourne les constraints a ajouter
    /// 3) Retourne les colonnes dans le resultat. jeux de column differents qu'au moment de la selection (case when)
    /// </summary>
    internal class EntitiesStatisticsFinisherContext
    {
        /// <summary>
        /// Each dictionary is keyed by statistic and holds entries only for the six statistics
        /// registered in the constructor.
        /// </summary>
        Dictionary<StatisticInfo,IGetEntitiesStatisticsFinisher> finisherDictionary;
        Dictionary<StatisticInfo, IGetEntitiesStatisticsFinisherConstraints> constraintsDictionary;
        Dictionary<StatisticInfo, IGetEntitiesStatisticsResultFinisher> resultFinisherDictionary;

        public EntitiesStatisticsFinisherContext(ITableSelector tableSelector)
        {
            finisherDictionary = new Dictionary<StatisticInfo, IGetEntitiesStatisticsFinisher>();
            constraintsDictionary = new Dictionary<StatisticInfo, IGetEntitiesStatisticsFinisherConstraints>();
            resultFinisherDictionary = new Dictionary<StatisticInfo, IGetEntitiesStatisticsResultFinisher>();

            // One instance serves all three roles for Bandwidth; each finisher below is registered
            // the same way.
            BandwidthFinisher bandwidthFinisher = new BandwidthFinisher(tableSelector);
            finisherDictionary.Add(StatisticInfo.Bandwidth, bandwidthFinisher);
            constraintsDictionary.Add(StatisticInfo.Bandwidth, bandwidthFinisher);
            resultFinisherDictionary.Add(StatisticInfo.Bandwidth, bandwidthFinisher);

            // Activity and the blocked-policy, blocked-action, policy-type and security finishers
            // each also get their own new TableSelectorFactory.
            ActivityFinisher activityFinisher = new ActivityFinisher(tableSelector, new TableSelectorFactory());
            finisherDictionary.Add(StatisticInfo.Activity, activityFinisher);
            constraintsDictionary.Add(StatisticInfo.Activity, activityFinisher);
            resultFinisherDictionary.Add(StatisticInfo.Activity, activityFinisher);

            BlockedPolicyFinisher policyFinisher = new BlockedPolicyFinisher(tableSelector, new TableSelectorFactory());
            finisherDictionary.Add(StatisticInfo.PoliciesDetails, policyFinisher);
            constraintsDictionary.Add(StatisticInfo.PoliciesDetails, policyFinisher);
            resultFinisherDictionary.Add(StatisticInfo.PoliciesDetails, policyFinisher);

            BlockedActionFinisher blockedActionFinisher = new BlockedActionFinisher(tableSelector, new TableSelectorFactory());
            finisherDictionary.Add(StatisticInfo.ActionDetails, blockedActionFinisher);
            constraintsDictionary.Add(StatisticInfo.ActionDetails, blockedActionFinisher);
            resultFinisherDictionary.Add(StatisticInfo.ActionDetails, blockedActionFinisher);

            BlockedPolicyTypeFinisher blockedPolicyTypeFinisher = new BlockedPolicyTypeFinisher(tableSelector, new TableSelectorFactory());
            finisherDictionary.Add(StatisticInfo.PolicyTypes, blockedPolicyTypeFinisher);
            constraintsDictionary.Add(StatisticInfo.PolicyTypes, blockedPolicyTypeFinisher);
            resultFinisherDictionary.Add(StatisticInfo.PolicyTypes, blockedPolicyTypeFinisher);

            SecurityFinisher securityFinisher = new SecurityFinisher(tableSelector, new TableSelectorFactory());
            finisherDictionary.Add(StatisticInfo.Security, securityFinisher);
            constraintsDictionary.Add(StatisticInfo.Security, securityFinisher);
            resultFinisherDictionary.Add(StatisticInfo.Security, securityFinisher);
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for a statistic without a registered finisher;
        /// the two lookups below behave the same.
        /// </summary>
        public List<ISelectedColumnHandler> GetColumnsForStatistic(StatisticInfo statisticInfo, DataFilter filter, EntityType entityType)
        {
            return finisherDictionary[statisticInfo].GetRemainingSelectedColumns(filter, entityType);
        }

        /// <summary>
        /// The finisher may add nothing; BandwidthFinisher, for instance, adds a condition only
        /// when the included action is Allowed.
        /// </summary>
        public void AddFinisherConstraints(StatisticInfo statisticInfo, Select select, DataFilter filter, EntityType entityType)
        {
            constraintsDictionary[statisticInfo].AddConstraint(select, filter, entityType);
        }


        /// <summary>
        /// The result table selector is passed through, so result columns can come from a different
        /// table than the constructor's selector.
        /// </summary>
        public void CompleteResultQuery(StatisticInfo statisticInfo, Select select, DataFilter filter, EntityType entityType, ITableSelector resultTableSelector)
        {
           resultFinisherDictionary[statisticInfo].AddResultColumns(select, filter, entityType, resultTableSelector);
        }
    }
}
