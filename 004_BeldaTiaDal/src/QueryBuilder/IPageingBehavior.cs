/*
 * Contract that completes the paging part of a Select.
 */
using FirebirdSql.Data.FirebirdClient;

namespace BeldaTia.Dal.QueryBuilder
{
    public interface IPageingBehavior
    {
        void CompletePageing(Select select);
    }
}
