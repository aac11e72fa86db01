/*
 * Creates the generator that adds id include and exclude conditions to a Select for one provider,
 * command, filter, entity type and table selector.
 */
using System.Data.Common;

namespace BeldaTia.Dal.QueryBuilder
{
    public interface IIdsHandlerFactory
    {
        IIdsListIncludeGenerator GetIncludeGenerator(DbProviderBase provider, DbCommand command, DataFilterWrapperBase filterWrapper, EntityTypeWrapperBase entityTypeWrapper, ITableSelector tableSelector);
    }
}
