/*
 * Extends the entity type wrapper with two things the entity list query needs. It reports whether
 * the held type is a user, and it forwards to the name selector overload that matches the held
 * kind.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// EntityTypeWrapper which computes other useful information for the entity list handler
    /// </summary>
    class EntityTypeWrapperForEntityList : EntityTypeWrapperBase
    {
        public EntityTypeWrapperForEntityList(EntityType entityType) : base(entityType) { }
        public EntityTypeWrapperForEntityList(SearchEntityType entityType) : base(entityType) { }

        /// <summary>
        /// Compares only the field the constructor set, so a plain-type wrapper never reports a
        /// search USER, and the reverse.
        /// </summary>
        public bool IsEntityTypeUser()
        {
            if (IsSearchEntity)
                return searchEntityType == SearchEntityType.USER;
            return entityType == EntityType.USER;
        }

        /// <summary>
        /// Adds the entity's table with its id and name columns but no constraint.
        /// </summary>
        public void AddEntityInfoColumnToSelect(Select select, EntityNameSelector nameSelector)
        {
            if (IsSearchEntity)
            {
                nameSelector.AddEntityInfoColumnsToSelect(select, searchEntityType);
            }
            else
            {
                nameSelector.AddEntityInfoColumnsToSelect(select, entityType);
            }
        }
    }
}
