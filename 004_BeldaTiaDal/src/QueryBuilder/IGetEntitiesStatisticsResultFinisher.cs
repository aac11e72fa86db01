/*
 * Adds result columns to a Select for a filter and an entity type, using a result table selector.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    interface IGetEntitiesStatisticsResultFinisher
    {
        void AddResultColumns(Select select, DataFilter filter, EntityType entityType, ITableSelector resultTableSelector);
    }
}
