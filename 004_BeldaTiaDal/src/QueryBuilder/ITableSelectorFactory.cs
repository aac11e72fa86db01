/*
 * Contract returning an ITableSelector from a base selector and a filter; one overload adds a flag
 * and a nullable EntityType, the other takes search filter and entity types.
 */
using System;
using BeldaTia.Common.Data;
using FirebirdSql.Data.FirebirdClient;

namespace BeldaTia.Dal.QueryBuilder
{
    public interface ITableSelectorFactory
    {
        ITableSelector GetTableSelectorForFilter(ITableSelector tableSelector, Boolean shouldUserPrecalculated, DataFilter filter, EntityType? entityType);

        ITableSelector GetTableSelectorForFilter(ITableSelector tableSelector, SearchDataFilter filter, SearchEntityType entityType);
    }
}
