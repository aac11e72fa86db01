/*
 * Adds constraints to a Select for a filter and an entity type.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    interface IGetEntitiesStatisticsFinisherConstraints
    {
        void AddConstraint(Select select, DataFilter filter, EntityType entityType);
    }
}
