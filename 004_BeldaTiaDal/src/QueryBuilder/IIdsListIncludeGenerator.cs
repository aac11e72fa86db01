/*
 * Completes a Select with include and exclude id conditions taken from a filter.
 */
using System.Data.Common;

namespace BeldaTia.Dal.QueryBuilder
{
    public interface IIdsListIncludeGenerator
    {
        void CompleteIncludeExcludeIdsFromFilter(Select select, ITableSelector tableSelector, DbCommand command);
    }
}
