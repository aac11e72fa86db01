/*
 * Contract that completes a Select from a filter wrapper, using a table selector.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public interface IActionFiltering
    {
        void CompleteActionFromFilter(Select select, ITableSelector tableSelector, DataFilterWrapperBase filterWrapper);
    }
}
