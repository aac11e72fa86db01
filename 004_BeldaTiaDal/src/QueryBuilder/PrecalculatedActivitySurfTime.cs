/*
 * Adds the user surf-time column and its sort order to activity queries on precalculated tables.
 * Unlike ActivitySurfTimeFinisher, it does not pick a domain, category or site table; it asks the
 * selector directly for the User entity type.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class PrecalculatedActivitySurfTime
    {
        InnerSurfTimeColumnSelector surfTimeColumnSelector;
        DataFilter filter;

        public PrecalculatedActivitySurfTime(DataFilter filter)
        {
            this.filter = filter;
            surfTimeColumnSelector = new InnerSurfTimeColumnSelector(filter);
        }

        private bool ShouldAddSurfTime(EntityType entityType)
        {
            return entityType == EntityType.User;
        }

        public void AddInnerSurfToSelect(Select select, ITableSelector tableSelector, EntityType entityType)
        {
            // For any entity type other than User, nothing is added.
            if (entityType == EntityType.User)
            {
                surfTimeColumnSelector.GetSurfTimeColumnSelector(entityType).ComputeSelectForSurfTime(select, tableSelector);
            }
        }

        /// <summary>
        /// Sorts by the surf-time result column only when all three conditions hold: the statistic
        /// is Activity, the sort column is SurfTime and the entity is User. Any direction other
        /// than Desc sorts ascending.
        /// </summary>
        public void AddSortSurfTime(Select select, EntityType entityType, StatisticInfo info, SortInfo sortInfo)
        {
            if ((info == StatisticInfo.Activity) && (sortInfo.SortColumn == SortColumns.SurfTime) && (ShouldAddSurfTime(entityType)))
            {
                if (sortInfo.SortDirection == SortOrder.Desc)
                {
                    select.OrderDesc(InnerSurfTimeColumnSelector.ResultSurfTimeColumn);
                }
                else
                {
                    select.OrderAsc(InnerSurfTimeColumnSelector.ResultSurfTimeColumn);
                }
            }
        }
    }
}
