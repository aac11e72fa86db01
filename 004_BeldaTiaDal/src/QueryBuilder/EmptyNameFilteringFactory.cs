/*
 * Name filtering strategy that leaves the Select unchanged, for queries where no name filter
 * applies.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class EmptyNameFilteringFactory : INameFilteringFactory
    {
        public void AddNameFilterToSelect(Select select, EntityTypeWrapperBase entityType)
        {
            return;
        }      
    }
}
