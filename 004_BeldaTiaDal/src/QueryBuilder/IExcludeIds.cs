/*
 * Adds id exclusion to a Select; the command argument is optional.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public interface IExcludeIds
    {
        void ExcludeIds(Select select, System.Data.Common.DbCommand command = null);
    }
}
