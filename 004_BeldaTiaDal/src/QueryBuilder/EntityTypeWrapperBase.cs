/*
 * Holds either a plain EntityType or a SearchEntityType, plus a flag telling which one was given,
 * so query code can accept both through one parameter.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Wrapper for EntityType/SearchEntityType
    /// </summary>
    public class EntityTypeWrapperBase
    {
        /// <summary>
        /// Only the field set by the constructor is meaningful; the other keeps its default enum
        /// value.
        /// </summary>
        protected EntityType entityType;
        protected SearchEntityType searchEntityType;
        
        private bool isSearchEntity;
        public bool IsSearchEntity { get { return isSearchEntity; } }

        public EntityTypeWrapperBase(EntityType entityType)
        {
            this.entityType = entityType;
            isSearchEntity = false;
        }

        public EntityTypeWrapperBase(SearchEntityType searchEntityType)
        {
            this.searchEntityType = searchEntityType;
            isSearchEntity = true;
        }

        /// <summary>
        /// A wrapper built from SearchEntityType.ALL returns null here and ALL from
        /// GetSearchEntityType.
        /// </summary>
        public EntityType? GetEntityType()
        {
            if (!isSearchEntity)
                return entityType;

            return null;
        }

        public SearchEntityType? GetSearchEntityType()
        {
            if (isSearchEntity)
                return searchEntityType;

            return null;
        }
    }
}
