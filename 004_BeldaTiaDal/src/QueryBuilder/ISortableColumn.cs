/*
 * Column contract exposing a sort priority and adding sorting to a Select; one overload takes an
 * explicit SortOrder.
 */
using FirebirdSql.Data.FirebirdClient;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public interface ISortableColumn
    {
        int GetSortPriority();

        void AddSort(Select select);

        void AddSort(Select select, SortOrder sortOrder);
    }
}
