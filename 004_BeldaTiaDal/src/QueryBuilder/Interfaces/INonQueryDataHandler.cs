/*
 * Contract whose single member prepares a DbCommand and returns nothing.
 */
using System.Data.Common;

namespace BeldaTia.Dal.QueryBuilder.Interfaces
{
    public interface INonQueryDataHandler
    {
        void PrepareCommand(DbCommand command);
    }
}
