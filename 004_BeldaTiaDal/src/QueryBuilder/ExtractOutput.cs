/*
 * Callback type that receives a DbCommand together with its DALParameters.
 */
using System.Data.Common;

namespace BeldaTia.Dal.QueryBuilder
{
    public delegate void ExtractOutputHandler(DbCommand command, DALParameters parameters);
}
