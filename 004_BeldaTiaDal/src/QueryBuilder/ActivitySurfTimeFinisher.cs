/*
 * Decides whether a user-level statistics query gets a surf-time column, and which entity's
 * surf-time table feeds it, based on the filter. The table is chosen by a fixed priority: domain,
 * then category, then site. The column itself comes from the InnerSurfTimeColumnSelector built
 * from the constructor's filter. AddInnerSurfToSelect calls IsSurfTimePresent first, so the
 * nullable entity type has a value before its Value is read.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class ActivitySurfTimeFinisher
    {
        InnerSurfTimeColumnSelector surfTimeColumnSelector;
        DataFilter filter;

        public ActivitySurfTimeFinisher(DataFilter filter)
        {
            this.filter = filter;
            surfTimeColumnSelector = new InnerSurfTimeColumnSelector(filter);
        }

        /// <summary>
        /// Returns true when any of the three surf-time checks holds on the passed filter; it looks
        /// at neither the stored filter nor an entity type.
        /// </summary>
        public bool CanAddSurfTimeToSelect(DataFilter filter)
        {
            bool result = false;
            //calcul du surftime
            if ((QueryHelper.ShouldUseUserDomainsSurfTime(filter)) || (QueryHelper.ShouldUseUserCategoriesSurfTime(filter)) || (QueryHelper.ShouldUseUserSitesSurfTime(filter)))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Returns null when none of the checks apply. When several apply, domain wins over
        /// category and category over site: a filter matching both the domain and site checks
        /// yields Domain.
        /// </summary>
        public EntityType? GetEntityTypeForSurfTimeTable(DataFilter filter)
        {
            EntityType? entity = null;
            if (QueryHelper.ShouldUseUserDomainsSurfTime(filter))
            {
                entity = EntityType.Domain;
            }
            else if (QueryHelper.ShouldUseUserCategoriesSurfTime(filter))
            {
                entity = EntityType.Category;
            }
            else if (QueryHelper.ShouldUseUserSitesSurfTime(filter))
            {
                entity = EntityType.Site;
            }
            return entity;
        }

        /// <summary>
        /// Uses the filter given to the constructor, not a parameter. Returns whether a surf-time
        /// column was added.
        /// </summary>
        public bool AddInnerSurfToSelect(Select select, ITableSelector tableSelector, EntityType entityType)
        {
            if (IsSurfTimePresent(entityType, filter))
            {
                EntityType? entity = GetEntityTypeForSurfTimeTable(filter);
                surfTimeColumnSelector.GetSurfTimeColumnSelector(entity.Value).ComputeSelectForSurfTime(select, tableSelector);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only User entities qualify. For them, a surf-time table has to be chosen and the
        /// selector has to return a non-null handler for it.
        /// </summary>
        public bool IsSurfTimePresent(EntityType entityType, DataFilter filter)
        {
            bool result = false;
            if (entityType == EntityType.User)
            {
                //test existence probe
                EntityType? entity = GetEntityTypeForSurfTimeTable(filter);
                if (entity.HasValue && surfTimeColumnSelector.GetSurfTimeColumnSelector(entity.Value) != null)
                {
                    result = true;
                }
            }
            return result;
        }
    }
}
