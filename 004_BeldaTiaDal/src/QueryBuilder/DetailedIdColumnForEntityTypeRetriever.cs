namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// This class represents an <see cref="IdColumnForEntityTypeRetriever"/> for a detailed table
    /// </summary>
    internal class DetailedIdColumnForEntityTypeRetriever : IdColumnForEntityTypeRetriever
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DetailedIdColumnForEntityTypeRetriever"/> class.
        /// </summary>
        /// <param name="tableSelector">The table selector.</param>
        /// <param name="shouldGroupBy">if set to <c>true</c> [should group by].</param>
        public DetailedIdColumnForEntityTypeRetriever(ITableSelector tableSelector, bool shouldGroupBy)
            : base(tableSelector, shouldGroupBy)
        {
        }

        /// <summary>
        /// Creates the builder for domains id column.
        /// </summary>
        /// <param name="tableSelector">The table selector.</param>
        /// <param name="shouldGroupBy">if set to <c>true</c> [should group by].</param>
        /// <returns></returns>
        protected override ISeletedColumnHandlerBuilder CreateBuilderForDomainsIdColumn(ITableSelector tableSelector, bool shouldGroupBy)
        {
            // A detailed table has no domain id column of its own, so the domain id comes from
            // sites, joined on the table's site id.
            return new ColumnHandlerBuilderForEntityIdWithInnerJoin(DbNames.ColumnSitesDomainid, tableSelector.GetSiteIdColumnName(), DbNames.TableSites, DbNames.ColumnSitesId, shouldGroupBy);
        }
    }
}
