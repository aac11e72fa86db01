using System.Data.Common;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Prepare a command in such a way that any further calling of prepare command return another part of bulk command.
    /// </summary>
    public delegate void PrepareBulkCommandHandler(DbCommand command, DALParameters parameters, int chunckPosition, ref bool hasNext);
}
