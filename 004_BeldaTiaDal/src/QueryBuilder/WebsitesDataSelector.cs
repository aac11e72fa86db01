/*
 * Restricts a select to rows that carry a site id, and refuses any filter that is not a websites
 * filter.
 */
using System;

namespace BeldaTia.Dal.QueryBuilder
{
    class WebsitesDataSelector : IDataTypeSelector
    {
        public void CompleteApplicationSelect(Select select, ITableSelector tableSelector, DataFilterWrapperBase filterWrapper)
        {
            if (filterWrapper.IsWebsitesDataFilter)
            {
                select.And(tableSelector.GetSiteIdColumnName()).IsNotNull();
            }
            else
            {
                // Other filter kinds get a plain Exception, so the caller must match the selector
                // to the data type.
                throw new Exception("must use other kind of selector for this data type");
            }
        }
    }
}
