/*
 * Adds a WHERE clause that matches rows whose name column equals any name in a list, with the
 * tests joined by OR. For users it also adds a LIKE test with a leading wildcard after each exact
 * match. The name list is held by reference, so its contents are read when AddConstraintsToSelect
 * runs.
 */
using System.Collections.Generic;
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Adds constraints to find entities in a list (plus similar name entities)
    /// </summary>
    class EntityListConstraintFinisher
    {
        /// <summary>
        /// The format puts a % wildcard and a backslash before the name, so "jdoe" gives %\jdoe.
        /// </summary>
        private const string matchSimilarPattern = "%\\{0}";

        private EntityTypeWrapperForEntityList entityTypeWrapper;
        private List<string> entityNamesList;
        private EntityTypeTableSelector tableSelector;

        public EntityListConstraintFinisher(EntityTypeWrapperForEntityList entityTypeWrapper, List<string> entityNamesList,
            EntityTypeTableSelector tableSelector)
        {
            this.entityTypeWrapper = entityTypeWrapper;
            this.entityNamesList = entityNamesList;
            this.tableSelector = tableSelector;
        }

        /// <summary>
        /// Virtual so a subclass can change when the similar-name search applies. Here only user
        /// entities, whether plain or search, get it.
        /// </summary>
        protected virtual bool ShouldLookForSimilarNames()
        {
            return entityTypeWrapper.IsEntityTypeUser();
        }

        public void AddConstraintsToSelect(Select select)
        {
            bool shouldLookForSimilarNames = ShouldLookForSimilarNames();
            string matchSimilarNameString = string.Empty;

            // An empty list adds no constraint at all, which leaves the select unfiltered by name.
            if (entityNamesList.Count > 0)
            {
                // The first name opens the clause with Where and every later test is chained with
                // Or. For user names a and b the result is: name = a OR name LIKE %\a OR name = b
                // OR name LIKE %\b.
                select.Where(tableSelector.NameColumnName).IsEqualTo(entityNamesList[0]);
                if (shouldLookForSimilarNames)
                {
                    matchSimilarNameString = string.Format(matchSimilarPattern, entityNamesList[0]);
                    select.Or(tableSelector.NameColumnName).Like(matchSimilarNameString);
                }
                for (int i = 1; i < entityNamesList.Count; i++)
                {
                    select.Or(tableSelector.NameColumnName).IsEqualTo(entityNamesList[i]);
                    if (shouldLookForSimilarNames)
                    {
                        matchSimilarNameString = string.Format(matchSimilarPattern, entityNamesList[i]);
                        select.Or(tableSelector.NameColumnName).Like(matchSimilarNameString);
                    }
                }
            }
        }
    }
}
