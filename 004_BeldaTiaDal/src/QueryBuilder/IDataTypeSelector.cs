/*
 * Contract for completing a Select from a table selector and filter wrapper.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    public interface IDataTypeSelector
    {
        void CompleteApplicationSelect(Select select, ITableSelector tableSelector, DataFilterWrapperBase filterWrapper);
    }
}
