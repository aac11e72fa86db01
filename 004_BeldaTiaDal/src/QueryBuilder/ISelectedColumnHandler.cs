using BeldaTia.Common.Data;
using FirebirdSql.Data.FirebirdClient;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// A selected column that also takes part in sorting, grouping and naming.
    /// </summary>
    public interface ISelectedColumnHandler : ISortableColumn
    {
        /// <summary>
        /// Tworzy kolumne bedaca podstawa zapytania
        /// </summary>
        void ComputeSelectForColumn(Select select);

        /// <summary>
        /// Dodaje kolumne do grupowania
        /// </summary>
        void GroupBy(Select select);

        /// <summary>
        /// Column name, as distinct from the alias returned by the next member.
        /// </summary>
        string GetName();

        string GetAlias();
    }
}
