/*
 * Applies a stored PageInfo to a query by passing its StartRecord and RecordCount to Select.Paged
 * when CompletePageing is called.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public class DefaultPageingBehavior : IPageingBehavior
    {
        private PageInfo pageInfo;

        public DefaultPageingBehavior(PageInfo pageInfo)
        {
            this.pageInfo = pageInfo;
        }

        public void CompletePageing(Select select)
        {
            select.Paged(pageInfo.StartRecord, pageInfo.RecordCount);
        }
    }
}
