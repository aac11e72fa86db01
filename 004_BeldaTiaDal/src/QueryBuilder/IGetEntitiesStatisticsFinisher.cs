/*
 * Supplies the remaining selected-column handlers for a filter and an entity type.
 */
using System.Collections.Generic;

using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    interface IGetEntitiesStatisticsFinisher
    {
        List<ISelectedColumnHandler> GetRemainingSelectedColumns(DataFilter filter, EntityType entityType);
    }
}
