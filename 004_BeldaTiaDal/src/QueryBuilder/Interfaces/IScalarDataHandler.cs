/*
 * Contract with one member that prepares a DbCommand, returning no value.
 */
using System.Data.Common;

namespace BeldaTia.Dal.QueryBuilder.Interfaces
{
    public interface IScalarDataHandler
    {
        void PrepareCommand(DbCommand command);
    }
}
