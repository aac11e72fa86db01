/*
 * Internal contract that adds a clause to a Select using an EntityTypeTableSelector.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    internal interface INameFilteringClause
    {
        void AddClauseToSelect(Select select, EntityTypeTableSelector tableSelector);
    }
}
