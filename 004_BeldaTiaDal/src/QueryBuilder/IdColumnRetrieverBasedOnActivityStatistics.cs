namespace BeldaTia.Dal.QueryBuilder
{
    using BeldaTia.Common.Interfaces;
    using BeldaTia.Common.Data;

    /// <summary>
    /// This class represents an <see cref="IdColumnForEntityTypeRetriever"/> for activity statistics,
    /// it will add those columns in cases of sites and categories
    /// </summary>
    internal class IdColumnRetrieverBasedOnActivityStatistics : IdColumnForEntityTypeRetriever
    {
        #region properties
        /// <summary>
        /// Gets the name of the activity categories table.
        /// </summary>
        /// <value>
        /// The name of the activity categories table.
        /// </value>
        public static string activityCategoriesTableName { get { return DbNames.TableActivityCategories; } }

        /// <summary>
        /// Gets the name of the sites table.
        /// </summary>
        /// <value>
        /// The name of the sites table.
        /// </value>
        public static string sitesTableName { get { return DbNames.TableSites; } }


        /// <summary>
        /// Gets the name of the activity categories joining column.
        /// </summary>
        /// <value>
        /// The name of the activity categories joining column.
        /// </value>
        public static string activityCategoriesJoiningColumnName { get { return DbNames.ColumnActivityCategoriesActivityStatisticsID; } }

        /// <summary>
        /// Gets the name of the sites joining column.
        /// </summary>
        /// <value>
        /// The name of the sites joining column.
        /// </value>
        public static string sitesJoiningColumnName { get { return DbNames.ColumnSitesId; } }
        /// <summary>
        /// Gets the name of the categories id column.
        /// </summary>
        /// <value>
        /// The name of the categories id column.
        /// </value>
        public static string categoriesIdColumnName { get { return DbNames.ColumnActivityCategoriesCategoriesId; } }

        /// <summary>
        /// Gets the name of the domain id column.
        /// </summary>
        /// <value>
        /// The name of the domain id column.
        /// </value>
        public static string domainIdColumnName { get { return DbNames.ColumnSitesDomainid; } }

        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="IdColumnRetrieverBasedOnActivityStatistics"/> class.
        /// </summary>
        /// <param name="tableSelector">The table selector.</param>
        /// <param name="shouldGroupBy">if set to <c>true</c> [should group by].</param>
        public IdColumnRetrieverBasedOnActivityStatistics(ITableSelector tableSelector, bool shouldGroupBy)
            : base(tableSelector, shouldGroupBy)
        {
        }

        /// <summary>
        /// Creates the builder for categories id column.
        /// </summary>
        /// <param name="tableSelector">The table selector.</param>
        /// <param name="shouldGroupBy">if set to <c>true</c> [should group by].</param>
        /// <returns></returns>
        protected override ISeletedColumnHandlerBuilder CreateBuilderForCategoriesIdColumn(ITableSelector tableSelector, bool shouldGroupBy)
        {
            // Categories are not stored on the activity statistics table; they are joined from the
            // activity categories table on the statistics row id.
            return new ColumnHandlerBuilderForEntityIdWithInnerJoin(categoriesIdColumnName, tableSelector.GetTableIdColumnName(),
                        activityCategoriesTableName, activityCategoriesJoiningColumnName, shouldGroupBy);
        }

        /// <summary>
        /// Creates the builder for domains id column.
        /// </summary>
        /// <param name="tableSelector">The table selector.</param>
        /// <param name="shouldGroupBy">if set to <c>true</c> [should group by].</param>
        /// <returns></returns>
        protected override ISeletedColumnHandlerBuilder CreateBuilderForDomainsIdColumn(ITableSelector tableSelector, bool shouldGroupBy)
        {
            // The domain id is read from the sites table, joined on the table's site id column.
            return new ColumnHandlerBuilderForEntityIdWithInnerJoin(domainIdColumnName, tableSelector.GetSiteIdColumnName(), 
                sitesTableName, sitesJoiningColumnName, shouldGroupBy);
        }
    }
}
