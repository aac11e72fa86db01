/*
 * Internal contract that adds constraints and selected columns to a Select, each through a table
 * selector.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    internal interface ISecurityChartFinisher
    {
        void AddConstraintsToSelect(Select select, ITableSelector tableSelector);

        void AddSelectedColumnToSelect(Select select, ITableSelector tableSelector);
    }
}
