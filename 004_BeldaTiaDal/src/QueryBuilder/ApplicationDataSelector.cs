/*
 * Restricts a select to rows that carry an application id, and refuses any filter that is not an
 * applications filter.
 */
using System;

namespace BeldaTia.Dal.QueryBuilder
{
    class ApplicationDataSelector : IDataTypeSelector
    {
        public void CompleteApplicationSelect(Select select, ITableSelector tableSelector, DataFilterWrapperBase filterWrapper)
        {
            if (filterWrapper.IsApplicationsDataFilter)
            {
                select.And(tableSelector.GetApplicationIdColumnName()).IsNotNull();
            }
            else
            {
                // For any other filter a plain Exception is thrown, so the caller must pick the
                // selector that matches the filter's data type.
                throw new Exception("must use other kind of selector for this data type");
            }
        }
    }
}
