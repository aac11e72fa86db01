using System.Linq;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Locking mode applied to the tables when a query runs.
    /// </summary>
    public enum TableLocks
    {
        /// <summary>
        /// Wykonuje query bez żadych dodatkowych locków
        /// </summary>
        NOLOCKS,
        /// <summary>
        /// Exclusive nonshared lock that doesn't allows reading from the table
        /// </summary>
        TABLOCKX
    }
}
