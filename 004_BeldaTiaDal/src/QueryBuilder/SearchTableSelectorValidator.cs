namespace BeldaTia.Dal.QueryBuilder
{
    using BeldaTia.Common.Data;

    /// <summary>
    /// Represents a table selector validator that validates a 
    /// search table selector
    /// </summary>
    internal class SearchTableSelectorValidator : ITableSelectorValidator
    {
        #region ITableSelectorValidator Members

        /// <summary>
        /// Validates the table selector.
        /// </summary>
        /// <param name="tableSelector">The table selector.</param>
        /// <returns></returns>
        public bool ValidateTableSelector(ITableSelector tableSelector)
        {
            // All three must be present; the table id column is not checked, though
            // IdColumnForSearchEntityTypeRetriever reads it.
            if (tableSelector.ContainsKey("search_engine_id") &&
                tableSelector.ContainsKey("search_term_key") &&
                tableSelector.GetUserIdColumnName() != string.Empty)
            {
                return true;
            }

            return false;
        }

        #endregion
    }
}
