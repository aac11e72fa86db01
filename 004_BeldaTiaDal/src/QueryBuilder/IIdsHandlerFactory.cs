using FirebirdSql.Data.FirebirdClient;
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Factory for creating an IIdsListIncludeGenerator, which generates a command for including/excluding data
    /// specified in the corresponding datafilter
    /// </summary>
    public interface IIdsHandlerFactory
    {
        /// <summary>
        /// Implementations may throw ArgumentException when the filter, entity or table selector
        /// cannot be handled by them.
        /// </summary>
        IIdsListIncludeGenerator GetIncludeGenerator(
            DbProviderBase provider,
            DbCommand command,
            DataFilterWrapperBase filterWrapper,
            EntityTypeWrapperBase entityTypeWrapper, 
            ITableSelector tableSelector);
    }
}
