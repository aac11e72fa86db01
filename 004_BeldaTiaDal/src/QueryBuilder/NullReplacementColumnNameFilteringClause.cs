/*
 * Filters by name on a column whose NULLs are replaced by a fallback value, and adds the joins
 * that column needs. AddClauseToSelect rewrites the column's Name into an ISNULL(name,
 * replacement) expression and adds an equality or contains-string constraint on it. The Firebird
 * helper later turns ISNULL into COALESCE and names parameters after the column's alias.
 * CompleteDependencies adds left outer joins for categories or requests, and nothing for other
 * entity types.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class NullReplacementColumnNameFilteringClause : INameFilteringClause
    {
        private NullReplacementColumn column;

        private string nameFilter;

        private bool isExactMatch;

        public NullReplacementColumnNameFilteringClause(NullReplacementColumn nullReplacementColumn, string nameFilter, bool isExactMatch)
        {
            this.column = nullReplacementColumn;
            this.nameFilter = nameFilter;
            this.isExactMatch = isExactMatch;
        }

        public void AddClauseToSelect(Select select, EntityTypeTableSelector tableSelector)
        {
            // Changes the shared column object in place, so a second call wraps the already
            // wrapped name again. Example: name N with replacement value 0 becomes ISNULL(N, 0).
            column.Name = string.Format("ISNULL({0}, {1})", column.Name, column.ReplacementValue);
            if (isExactMatch)
            {
                select.Where(column).IsEqualTo(nameFilter);
            }
            else
            {
                select.Where(column).ContainsString(nameFilter);
            }
        }

        public void CompleteDependencies(DalEntityType entityType, Select select, ITableSelector selector)
        {
            if (entityType == DalEntityType.Categories)
            {
                CompleteDependeciesForAllCategories(select);
            }
            else if (entityType == DalEntityType.Requests)
            {
                CompleteDependenciesForAllRequests(select, selector);
            }
        }

        private void CompleteDependenciesForAllRequests(Select select, ITableSelector selector)
        {
            // Left outer joins keep request rows that have no matching application or site. Those
            // columns come back NULL, and the replacement value then covers them.
            var providerParts = new Join(DbNames.TableApplications, selector.GetApplicationIdColumnName(), DbNames.ColumnApplicationsId);
            var siteParts = new Join(DbNames.TableSites, selector.GetSiteIdColumnName(), DbNames.ColumnSitesId);

            select.LeftOuterJoin(providerParts.FromTable, providerParts.FromColumn, providerParts.ToColumn);
            select.LeftOuterJoin(siteParts.FromTable, siteParts.FromColumn, siteParts.ToColumn);
        }

        private void CompleteDependeciesForAllCategories(Select select)
        {
            // The same left outer join pattern, applied to the application category and category
            // tables.
            var appCategories = new Join(DbNames.TableApplicationCategories, DbNames.ColumnActivitylogsAppCategoryId, DbNames.ColumnApplicationCategoryId);
            var categories = new Join(DbNames.TableCategories, DbNames.ColumnActivityCategoriesCategoriesId, DbNames.ColumnCategoriesId);

            select.LeftOuterJoin(appCategories.FromTable, appCategories.FromColumn, appCategories.ToColumn);
            select.LeftOuterJoin(categories.FromTable, categories.FromColumn, categories.ToColumn);
        }
    }
}
