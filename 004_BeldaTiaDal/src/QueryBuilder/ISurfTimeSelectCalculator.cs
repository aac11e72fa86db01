/*
 * Internal contract that builds and returns a Select for surf time from a command.
 */
using BeldaTia.Common.Data;
using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;

namespace BeldaTia.Dal.QueryBuilder
{
    internal interface ISurfTimeSelectCalculator
    {
        Select ComputeSelectForSurfTime(DbCommand command);
    }
}
