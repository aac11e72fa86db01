/*
 * For an entity type, returns its table selector or joins its table into a Select.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public interface IEntityTypeBasedTableSelector
    {
        EntityTypeTableSelector GetEntityTypeTableSelector(EntityType entityType);
        void JoinTableForEntityType(Select select, EntityType entityType);
    }
}
