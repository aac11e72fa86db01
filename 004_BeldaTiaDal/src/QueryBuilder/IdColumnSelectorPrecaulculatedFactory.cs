namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Represents a factory for retrieving the id column retriever for 
    /// a precalculated or a non-precalculated id columns
    /// </summary>
    internal class IdColumnSelectorPrecaulculatedFactory
    {
        /// <summary>
        /// Gets the column builder for data filter entity retriever.
        /// </summary>
        /// <param name="shouldUserPrecalculated">if set to <c>true</c> [should user precalculated].</param>
        /// <param name="tableSelector">The table selector.</param>
        /// <param name="shouldGroupBy">if set to <c>true</c> [should group by].</param>
        /// <returns></returns>
        public IdColumnForEntityTypeRetriever GetColumnForDataFilterEntityRetriever(bool shouldUserPrecalculated, ITableSelector tableSelector, bool shouldGroupBy)
        {
            // The returned retriever is not yet initialized; the caller must call Initialize
            // before use.
            IdColumnForEntityTypeRetriever retriever = null;
            
            if (shouldUserPrecalculated == true)
            {
                retriever = new PrecalculatedIdColumnSelector(tableSelector, shouldGroupBy);
            }
            else
            {
                retriever = new IdColumnRetrieverBasedOnActivityStatistics(tableSelector, shouldGroupBy);
            }

            return retriever;
        }
    }
}
