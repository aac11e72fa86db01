/*
 * Internal contract adding a name filter to a Select for an entity type wrapper.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    using FirebirdSql.Data.FirebirdClient;
    using BeldaTia.Common.Data;

    internal interface INameFilteringFactory
    {
        void AddNameFilterToSelect(Select select, EntityTypeWrapperBase entityType);
    }
}
