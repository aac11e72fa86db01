namespace BeldaTia.Dal.QueryBuilder
{
    using BeldaTia.Common.Data;

    /// <summary>
    /// represents a table selector validator, that validates a default table
    /// selector, such as the defined table selector by the factory
    /// </summary>
    internal class DefaultTableSelectorValidator : ITableSelectorValidator
    {
        #region ITableSelectorValidator Members

        public virtual bool ValidateTableSelector(ITableSelector tableSelector)
        {
            // All six must be present; an empty string means the table lacks that column.
            if (tableSelector.GetTableCategoriesIdColumnNames().Count > 0 &&
                tableSelector.GetDownloadColumnName() != string.Empty &&
                tableSelector.GetUserIdColumnName() != string.Empty &&
                tableSelector.GetPolicyIdColumnName() != string.Empty &&
                tableSelector.GetSiteIdColumnName() != string.Empty &&
                tableSelector.GetUploadColumnName() != string.Empty)
            {
                return true;
            }

            return false;
        }
        #endregion
    }
}
