/*
 * Contract that prepares a DbCommand and, as a separate member, builds an object from an
 * IDataReader.
 */
using System.Data;
using System.Data.Common;

namespace BeldaTia.Dal.QueryBuilder.Interfaces
{
    public interface IDataHandler
    {
        object GetData(IDataReader reader);
        void PrepareCommand(DbCommand command);
    }
}
