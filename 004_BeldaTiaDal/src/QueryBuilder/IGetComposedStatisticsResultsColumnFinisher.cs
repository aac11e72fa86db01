/*
 * Contract that adds composed result columns to a Select using a table selector.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    public interface IGetComposedStatisticsResultsColumnFinisher
    {
        void AddComposedResultColumns(Select select, ITableSelector resultTableSelector);
    }
}
