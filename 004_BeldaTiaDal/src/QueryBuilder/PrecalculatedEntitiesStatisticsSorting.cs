/*
 * Sorts entity statistics read from precalculated tables. Hit and bandwidth sorts become SUM
 * expressions over the selector's columns instead of finisher result columns. The constructor
 * fills the inherited sort map and creates the precalculated surf-time helper. AddSort first lets
 * that helper add its surf-time ordering and remaps a user surf-time sort to hits. It then handles
 * HitsCount and TotalBandwidth itself and passes every other column to the base class.
 */
using BeldaTia.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class PrecalculatedEntitiesStatisticsSorting : EntitiesStatisticsSorting
    {
        private PrecalculatedActivitySurfTime activitySurfTimeBehavior;

        public PrecalculatedEntitiesStatisticsSorting(ITableSelector tableSelector, 
            string nameColumn, 
            string policyTypeColumnName, 
            EntityType entityType,
            StatisticInfo statisticInfo,
            DataFilter filter) 
            : base(tableSelector, nameColumn, policyTypeColumnName, entityType, statisticInfo, filter)
        {
            CreateSortColumnsDictionary(tableSelector);
            activitySurfTimeBehavior = new PrecalculatedActivitySurfTime(filter);
        }

        /// <summary>
        /// Picks which count to sum from the filter's Include action. Pass sorts by hits, Blocked
        /// by the precalculated blocks-count column, and a missing Include or any other action by
        /// blocks plus hits. The choice is wrapped in SUM: blocks column b and hits column h give
        /// "SUM(b + h)".
        /// </summary>
        private string GetHitsSortColumn()
        {
            string column = tableSelector.GetHitsColumnName();
            if (filter.Include != null && filter.Include.Action == ActionType.Pass)
            {
                column = tableSelector.GetHitsColumnName();
            }
            else if (filter.Include != null && filter.Include.Action == ActionType.Blocked)
            {
                column = PrecalculatedActivityBehavior.GetResultBlocksCountColumnName;
            }
            else
            {
                column = string.Format("{0} + {1}", 
                    tableSelector.GetColumnForKey(PrecalculatedTableSelectorFactory.blocksKey), 
                    tableSelector.GetHitsColumnName());
            }
            column = string.Format("SUM({0})", column);
            return column;
        }

        public override void AddSort(Select select , SortInfo sortInfo)
        {
            activitySurfTimeBehavior.AddSortSurfTime(select, EntityType, statisticInfo, sortInfo);
            // Sorting on a copy means that remapping SurftimeCount to HitsCount below leaves the
            // caller's sortInfo unchanged.
            SortInfo info = new SortInfo()
            {
                SortColumn = sortInfo.SortColumn,
                SortDirection = sortInfo.SortDirection
            };

            if (info.SortColumn == SortColumns.SurftimeCount && EntityType == EntityType.User)
            {
                info.SortColumn = SortColumns.HitsCount;
            }

            // HitsCount and TotalBandwidth return early, so they skip the base class's surf-time
            // check and its id tie-breaker.
            if (info.SortColumn == SortColumns.HitsCount)
            {
                string column = GetHitsSortColumn();
                if (info.SortDirection == SortOrder.Desc)
                {
                    select.OrderDesc(column);
                }
                else
                {
                    select.OrderAsc(column);
                }
                return;
            }

            if (info.SortColumn == SortColumns.TotalBandwidth)
            {
                // The sum is taken inside SUM, e.g. download d and upload u give "SUM(d + u)".
                string bandwidthColumn = string.Format("SUM({0} + {1})", 
                    tableSelector.GetDownloadColumnName(),
                    tableSelector.GetUploadColumnName());
                if (info.SortDirection == SortOrder.Desc)
                {
                    select.OrderDesc(bandwidthColumn);
                }
                else
                {
                    select.OrderAsc(bandwidthColumn);
                }
                return;
            }
            base.AddSort(select, info);
        }
    }
}
