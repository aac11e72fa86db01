/*
 * Builds a table selector for the derived table that holds the union of entity selects, so that
 * finishers and sorting can address its columns. Every column is prefixed with the table name and
 * a dot. For the table name result, ColumnCommonID becomes result, a dot, and that column's name.
 */
using System.Collections.Generic;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class UnionResultTableSelectorFactory
    {
        string resultTablename;

        public UnionResultTableSelectorFactory(string tableName)
        {
            resultTablename = tableName;
        }

        /// <summary>
        /// A new selector is built on every call. The constructor receives the standard columns by
        /// position, with an empty list in fifth place. AddColumnName then registers each extra
        /// key, such as the name column, the blocked and security counts and the application-info
        /// flag, against its qualified name.
        /// </summary>
        public ConfigurableTableSelector GetTableSelector()
        {
            // The table name must match the alias the query gives the derived table; otherwise the
            // qualified names would point at a table the query does not define.
            var resultSelector = new ConfigurableTableSelector(resultTablename,
                resultTablename + "." + DbNames.ResultColumnDate, resultTablename + "." + DbNames.ColumnDetailActivitylogsType,
                resultTablename + "." + DbNames.ColumnCommonID, new List<string>(),
                resultTablename + "." + DbNames.ColumnDetailActivitylogsSiteId, resultTablename + "." + DbNames.ColumnDetailActivitylogsPolicyId,
                resultTablename + "." + DbNames.ResultColumnDownloaded, resultTablename + "." + DbNames.ResultColumnUploaded,
                resultTablename + "." + DbNames.ResultColumnUserId, resultTablename + "." + DbNames.ResultColumnHits,
                resultTablename + "." + DbNames.ColumnDetailActivitylogsThreatid,
                resultTablename + "." + DbNames.ResultColumnApplicationId, resultTablename + "." + DbNames.ResultColumnApplicationCategoryID);

            resultSelector.AddColumnName(DbNames.ColumnCommonName, resultTablename + "." + DbNames.ColumnCommonName);
            resultSelector.AddColumnName(DbNames.ResultColumnBlockedHits, resultTablename + "." + DbNames.ResultColumnBlockedHits);
            resultSelector.AddColumnName(DbNames.ResultColumnBlocked, resultTablename + "." + DbNames.ResultColumnBlocked);
            resultSelector.AddColumnName(DbNames.ResultColumnLimited, resultTablename + "." + DbNames.ResultColumnLimited);
            resultSelector.AddColumnName(DbNames.ResultColumnWarned, resultTablename + "." + DbNames.ResultColumnWarned);
            resultSelector.AddColumnName(DbNames.ResultColumnWarnedAndContinue, resultTablename + "." + DbNames.ResultColumnWarnedAndContinue);
            resultSelector.AddColumnName(DbNames.ResultColumnSecurity, resultTablename + "." + DbNames.ResultColumnSecurity);
            resultSelector.AddColumnName(DbNames.ResultColumnFiltered, resultTablename + "." + DbNames.ResultColumnFiltered);
            resultSelector.AddColumnName(DbNames.ResultColumnDownload, resultTablename + "." + DbNames.ResultColumnDownload);
            resultSelector.AddColumnName(DbNames.ResultColumnInfected, resultTablename + "." + DbNames.ResultColumnInfected);
            resultSelector.AddColumnName(DbNames.ResultColumnMalicious, resultTablename + "." + DbNames.ResultColumnMalicious);
            resultSelector.AddColumnName(DbNames.ResultColumnPhishing, resultTablename + "." + DbNames.ResultColumnPhishing);
            resultSelector.AddColumnName(DbNames.ColumnIsApplicationInfo, resultTablename + "." + DbNames.ColumnIsApplicationInfo);
            return resultSelector;
        }
    }
}
