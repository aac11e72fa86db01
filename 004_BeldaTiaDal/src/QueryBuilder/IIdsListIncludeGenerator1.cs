/*
 * Contract that completes a Select with include/exclude ids drawn from a filter wrapper, table
 * selector and command.
 */
using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public interface IIdsListIncludeGenerator1
    {
        void CompleteIncludeExcludeIdsFromFilter(Select select, ITableSelector tableSelector, DataFilterWrapperBase filterWrapper, DbCommand command);
    }
}
