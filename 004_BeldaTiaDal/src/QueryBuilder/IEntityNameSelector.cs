/*
 * Adds parameters for an entity id to a Select, with overloads for three entity type forms.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    interface IEntityNameSelector
    {
        void AddParametersToSelect(Select select, EntityType entityType, long id);
        void AddParametersToSelect(Select select, SearchEntityType entityType, long id);
        void AddParametersToSelect(Select select, EntityTypeWrapperBase entityType, long id);
    }
}
