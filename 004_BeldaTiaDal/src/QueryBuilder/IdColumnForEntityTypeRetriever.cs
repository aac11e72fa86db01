/*
 * Selects entity id columns straight from a table's own columns, with no lookup joins by default.
 * Initialize registers builders for domain, category, policy, site, user and threat. Domain and
 * category go through virtual factory methods, so subclasses can swap in joined variants.
 * Initialize must run before GetColumnDataForKey, which otherwise throws.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    using Common.Data;
    using System;

    /// <summary>
    /// Represents a column retriever for id columns of entity types.
    /// Unlike <see cref="EntityTableColumnSelector"/>, there is no need for joins
    /// this <see cref="IdColumnForEntityTypeRetriever"/> is based on the related columns of the id in the original
    /// table, and unlike EntityTableColumnSelector there is no need for joins for the metrics table.
    /// </summary>
    internal class IdColumnForEntityTypeRetriever : ColumnSelector<EntityType>
    {
        #region memebers
        /// <summary>
        /// Protected so subclasses that override Initialize can read the selector's column names.
        /// </summary>
        protected ITableSelector tableSelector;

        /// <summary>
        /// Set only by SetIsInitialized; GetColumnDataForKey checks it.
        /// </summary>
        private bool isInitialized;
        private bool shouldGroupBy;
        #endregion
        public IdColumnForEntityTypeRetriever(ITableSelector tableSelector, bool shouldGroupBy = false)
        {
            this.tableSelector = tableSelector;
            this.shouldGroupBy = shouldGroupBy;
        }

        #region public virtual methods

        /// <summary>
        /// Marks the retriever initialized first and then registers each builder. The calls for
        /// domain and category dispatch to overrides in subclasses.
        /// </summary>
        public virtual void Initialize()
        {
            SetIsInitialized();

            AddColumnBuilder(EntityType.Domain, CreateBuilderForDomainsIdColumn(tableSelector, shouldGroupBy));
            AddColumnBuilder(EntityType.Category, CreateBuilderForCategoriesIdColumn(tableSelector, shouldGroupBy));
            AddColumnBuilder(EntityType.Policy, new ColumnHandlerBuilderForEntityId(tableSelector.GetPolicyIdColumnName(), shouldGroupBy));
            AddColumnBuilder(EntityType.Site, new ColumnHandlerBuilderForEntityId(tableSelector.GetSiteIdColumnName(), shouldGroupBy));
            AddColumnBuilder(EntityType.User, new ColumnHandlerBuilderForEntityId(tableSelector.GetUserIdColumnName(), shouldGroupBy));
            AddColumnBuilder(EntityType.Threat, new ColumnHandlerBuilderForEntityId(tableSelector.GetThreatIdColumnName(), shouldGroupBy));
        }
        #endregion

        #region protected methods

        protected void SetIsInitialized()
        {
            this.isInitialized = true;
        }

        protected virtual ISeletedColumnHandlerBuilder CreateBuilderForCategoriesIdColumn(ITableSelector tableSelector, bool shouldGroupBy)
        {
            // Uses the first category id column, so the selector must expose at least one.
            return new ColumnHandlerBuilderForEntityId(tableSelector.GetTableCategoriesIdColumnNames()[0], shouldGroupBy);
        }

        protected virtual ISeletedColumnHandlerBuilder CreateBuilderForDomainsIdColumn(ITableSelector tableSelector, bool shouldGroupBy)
        {
            return new ColumnHandlerBuilderForEntityId(tableSelector.GetDomainIdColumnName(), shouldGroupBy);
        }

        protected virtual ISeletedColumnHandlerBuilder CreateBuilderForSitesIdColumn(ITableSelector tableSelector, bool shouldGroupBy)
        {
            return new ColumnHandlerBuilderForEntityId(tableSelector.GetSiteIdColumnName(), shouldGroupBy);
        }

        protected virtual ISeletedColumnHandlerBuilder CreateBuilderForUsersIdColumn(ITableSelector tableSelector, bool shouldGroupBy)
        {
            return new ColumnHandlerBuilderForEntityId(tableSelector.GetUserIdColumnName(), shouldGroupBy);
        }

        #endregion

        public override ISelectedColumnHandler GetColumnDataForKey(EntityType key)
        {
            // Guards against reads made before Initialize has registered any builders.
            if (!this.isInitialized)
            {
                throw new ArgumentException("column retriever is not initialized");
            }
            return base.GetColumnDataForKey(key);
        }
    }
}
