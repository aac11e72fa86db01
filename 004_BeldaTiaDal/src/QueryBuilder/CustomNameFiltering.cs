/*
 * Adds a name filter to a Select on one table's name column, qualified as table.column. Nothing is
 * added when the filter text is null, empty or whitespace. Otherwise the match is either exact
 * equality or a contains-string test, as the filter requests.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class CustomNameFiltering
    {
        private string tableName;

        private string nameColumn;

        public CustomNameFiltering(string tableName, string nameColumn)
        {
            this.tableName = tableName;
            this.nameColumn = nameColumn;
        }

        public void AddNameFilter(Select select, DataFilter filter)
        {
            string validatedFilterString = filter.NameFilter;
            if (!string.IsNullOrWhiteSpace(filter.NameFilter))
            {
                string completeColumnName = tableName + "." + nameColumn;

                if (filter.ShouldMatchNameFilterExactly)
                {
                    select.Where(completeColumnName).IsEqualTo(validatedFilterString);
                }
                else
                {
                    select.Where(completeColumnName).ContainsString(validatedFilterString);
                }
            }
        }
    }
}
