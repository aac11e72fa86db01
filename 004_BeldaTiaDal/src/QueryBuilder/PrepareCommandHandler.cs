/*
 * Delegate preparing a DbCommand from DALParameters, with no chunk position or continuation flag.
 */
using System.Data.Common;

namespace BeldaTia.Dal.QueryBuilder
{
    public delegate void PrepareCommandHandler(DbCommand command, DALParameters parameters);
}
