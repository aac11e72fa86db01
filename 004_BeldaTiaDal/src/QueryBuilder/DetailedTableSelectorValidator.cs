/*
 * Tightens DefaultTableSelectorValidator for detailed tables: a selector passes only if the base
 * checks succeed and it also exposes the extra detailed keys.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    using BeldaTia.Common.Data;

    /// <summary>
    /// Represents a table selector validator, that validates a 
    /// detailed table selector
    /// </summary>
    internal class DetailedTableSelectorValidator : DefaultTableSelectorValidator
    {
        #region ITableSelectorValidator Members

        public override bool ValidateTableSelector(ITableSelector tableSelector)
        {
            bool result = base.ValidateTableSelector(tableSelector);
            if (result)
            {
                // Reached only when the base checks passed. Needs all four keys and exactly three
                // category id columns, so two or four columns fail.
                if (tableSelector.ContainsKey("computer_id") &&
                    tableSelector.ContainsKey("end_time") &&
                    tableSelector.ContainsKey("mime_type") &&
                    tableSelector.ContainsKey("real_type") &&
                    tableSelector.GetTableCategoriesIdColumnNames().Count == 3)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }

            return result;
        }
        #endregion
    }
}
