/*
 * Internal contract that checks a table selector and returns true or false.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    internal interface ITableSelectorValidator
    {
        bool ValidateTableSelector(ITableSelector tableSelector);
    }
}
