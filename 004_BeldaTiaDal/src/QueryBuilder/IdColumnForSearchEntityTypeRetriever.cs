namespace BeldaTia.Dal.QueryBuilder
{
    using Common.Data;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// <see cref="IdColumnForSearchEntityTypeRetriever"/> represents a column retriever for a 
    /// search table.
    /// </summary>
    internal class IdColumnForSearchEntityTypeRetriever : ColumnSelector<SearchEntityType>
    {
        /// <summary>
        /// The _table selector validator
        /// </summary>
        private ITableSelectorValidator _tableSelectorValidator;

        /// <summary>
        /// The _table selector
        /// </summary>
        private ITableSelector _tableSelector;

        /// <summary>
        /// The _should group by
        /// </summary>
        private bool _shouldGroupBy;

        /// <summary>
        /// Initializes a new instance of the <see cref="IdColumnForSearchEntityTypeRetriever"/> class.
        /// </summary>
        /// <param name="tableSelector">The table selector.</param>
        /// <param name="shouldGroupBy">if set to <c>true</c> [should group by].</param>
        public IdColumnForSearchEntityTypeRetriever(ITableSelector tableSelector, bool shouldGroupBy) 
        {
            this._shouldGroupBy = shouldGroupBy;
            this._tableSelector = tableSelector;

            this._tableSelectorValidator = new SearchTableSelectorValidator();
            // Without aliases the alias dictionary is never read, so null is accepted here.
            Initialize(false, null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IdColumnForSearchEntityTypeRetriever"/> class.
        /// </summary>
        /// <param name="tableSelector">The table selector.</param>
        /// <param name="shouldUseAlias">if set to <c>true</c> [should use alias].</param>
        /// <param name="aliasDictionary">The alias dictionary.</param>
        /// <param name="shouldGroupBy">if set to <c>true</c> [should group by].</param>
        public IdColumnForSearchEntityTypeRetriever(ITableSelector tableSelector, bool shouldUseAlias,
            Dictionary<SearchEntityType, string> aliasDictionary, bool shouldGroupBy)
        {
            this._shouldGroupBy = shouldGroupBy;
            this._tableSelector = tableSelector;

            this._tableSelectorValidator = new SearchTableSelectorValidator();
            // With shouldUseAlias true the dictionary must hold SearchEngine, SearchTerm, Id and
            // User, or KeyNotFoundException is thrown.
            Initialize(shouldUseAlias, aliasDictionary);
        }

        /// <summary>
        /// Initializes the column selector based on the parameters sent to the constructor.
        /// </summary>
        /// <param name="shouldUseAlias">if set to <c>true</c> [should use alias].</param>
        /// <param name="aliasDictionary">The alias dictionary.</param>
        /// <exception cref="System.ArgumentException">table selector is not a search table selector, sent table selector is for table: {0}</exception>
        public void Initialize(bool shouldUseAlias, Dictionary<SearchEntityType, string> aliasDictionary)
        {
            // Validation runs before any builder is added, so a rejected table leaves the selector
            // empty.
            if (!_tableSelectorValidator.ValidateTableSelector(_tableSelector))
            {
                throw new ArgumentException(string.Format("table selector is not a search table selector, sent table selector is for table: {0}", _tableSelector.GetTableName()));
            }

            if (!shouldUseAlias)
            {
                // The four entities map straight to columns of the search table; no joins are
                // needed.
                AddColumnBuilder(SearchEntityType.SearchEngine, new ColumnHandlerBuilderForEntityId(_tableSelector.GetColumnForKey("search_engine_id"), _shouldGroupBy));
                AddColumnBuilder(SearchEntityType.SearchTerm, new ColumnHandlerBuilderForEntityId(_tableSelector.GetColumnForKey("search_term_key"), _shouldGroupBy));
                AddColumnBuilder(SearchEntityType.Id, new ColumnHandlerBuilderForEntityId(_tableSelector.GetTableIdColumnName(), _shouldGroupBy));
                AddColumnBuilder(SearchEntityType.User, new ColumnHandlerBuilderForEntityId(_tableSelector.GetUserIdColumnName(), _shouldGroupBy));
            }
            else
            {
                AddColumnBuilder(SearchEntityType.SearchEngine,
                    new ColumnHandlerBuilderForEntityId(_tableSelector.GetColumnForKey("search_engine_id"), 
                    aliasDictionary[SearchEntityType.SearchEngine], _shouldGroupBy));

                AddColumnBuilder(SearchEntityType.SearchTerm, 
                    new ColumnHandlerBuilderForEntityId(_tableSelector.GetColumnForKey("search_term_key"), 
                    aliasDictionary[SearchEntityType.SearchTerm], _shouldGroupBy));
                        
                AddColumnBuilder(SearchEntityType.Id, new ColumnHandlerBuilderForEntityId(_tableSelector.GetTableIdColumnName(), 
                    aliasDictionary[SearchEntityType.Id], _shouldGroupBy));

                AddColumnBuilder(SearchEntityType.User, new ColumnHandlerBuilderForEntityId(_tableSelector.GetUserIdColumnName(), 
                    aliasDictionary[SearchEntityType.User], _shouldGroupBy));
            }
        }
    }
}
