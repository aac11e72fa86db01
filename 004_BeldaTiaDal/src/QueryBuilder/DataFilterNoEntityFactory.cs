/*
 * Clears the id list for one entity type from a data filter's include part. The top-level method
 * clones the whole filter first and then passes the clone's include part to the basic-filter
 * method. That method replaces the id list matching the entity type with an empty list and returns
 * the filter it was given, which is stored back as the clone's include part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Factory for removing specific entities from data filter
    /// </summary>
    class DataFilterNoEntityFactory
    {
        /// <summary>
        /// Throws ArgumentException when the filter is null. A filter whose include part is null
        /// comes back as a clone with nothing removed.
        /// </summary>
        public DataFilter RemoveEntityIdsFromIncludeDataFilter(DataFilter filter, EntityType entityType)
        {
            if (filter == null)
            {
                throw new ArgumentException("unable to remove included ids for entity type, if data filter is null");
            }

            // The clone, not the caller's filter, receives the rewritten include part.
            DataFilter newFilter = DataFilterUtils.CloneDataFilter(filter);
            if (newFilter.Include != null)
            {
                newFilter.Include = RemoveEntityIdsFromBasicDataFilter(newFilter.Include, entityType);
            }

            return newFilter;
        }

        public BasicDataFilter RemoveEntityIdsFromBasicDataFilter(BasicDataFilter filter, EntityType entityType)
        {
            BasicDataFilter newFilter = filter;

            // Any entity type without a case here leaves every id list as it was.
            switch (entityType)
            {
                case EntityType.CATEGORY:
                    // For example, CATEGORY with category ids 3 and 7 ends with an empty
                    // CategoryIds list, and the domain, policy, site and user lists keep their
                    // values.
                    newFilter.CategoryIds = new List<long>();
                    break;
                case EntityType.DOMAIN:
                    newFilter.DomainIds = new List<long>();
                    break;
                case EntityType.POLICY:
                    newFilter.PolicyIds = new List<long>();
                    break;
                case EntityType.SITE:
                    newFilter.SiteIds = new List<long>();
                    break;
                case EntityType.USER:
                    newFilter.UserIds = new List<long>();
                    break;
            }
            return newFilter;
        }
    }
}
