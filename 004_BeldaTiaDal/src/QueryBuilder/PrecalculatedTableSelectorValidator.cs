/*
 * Accepts a precalculated table selector when it has the factory's blocks key, a table id column
 * and a hits column.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    using BeldaTia.Common.Data;

    /// <summary>
    /// Represents a table selector validator that validates a 
    /// precalculated table selector
    /// </summary>
    internal class PrecalculatedTableSelectorValidator : ITableSelectorValidator
    {
        #region ITableSelectorValidator Members
        public bool ValidateTableSelector(ITableSelector tableSelector)
        {
            // All three conditions must hold; an empty id or hits column name fails.
            if  (tableSelector.ContainsKey(PrecalculatedTableSelectorFactory.blocksKey) &&
                 tableSelector.GetTableIdColumnName() != string.Empty &&
                 tableSelector.GetHitsColumnName() != string.Empty)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
