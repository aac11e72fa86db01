/*
 * Id column retriever for a precalculated table. Its Initialize registers only category, domain,
 * site and user, each read directly from the selector's columns.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    using BeldaTia.Common.Data;
    using BeldaTia.Common.Interfaces;

    /// <summary>
    /// Represnts an <see cref="IdColumnForEntityTypeRetriever"/> for a precalculated table 
    /// </summary>
    internal class PrecalculatedIdColumnSelector : IdColumnForEntityTypeRetriever
    {
        private bool shouldGroupBy;

        /// <summary>
        /// Passes false to the base and stores the caller's flag here instead, so only this class's
        /// own builders use it.
        /// </summary>
        public PrecalculatedIdColumnSelector(ITableSelector tableSelector, bool shouldGroupBy)
            : base(tableSelector, false)
        {
            this.shouldGroupBy = shouldGroupBy;
        }

        public override void  Initialize()
        {
            base.SetIsInitialized();

            // Uses the first category id column, so at least one must exist.
            AddColumnBuilder(EntityType.Category, new ColumnHandlerBuilderForEntityId(tableSelector.GetTableCategoriesIdColumnNames()[0], shouldGroupBy));
            AddColumnBuilder(EntityType.Domain, new ColumnHandlerBuilderForEntityId(tableSelector.GetDomainIdColumnName(), shouldGroupBy));
            AddColumnBuilder(EntityType.Site, new ColumnHandlerBuilderForEntityId(tableSelector.GetSiteIdColumnName(), shouldGroupBy));
            AddColumnBuilder(EntityType.User, new ColumnHandlerBuilderForEntityId(tableSelector.GetUserIdColumnName(), shouldGroupBy));
        }
    }
}
