/*
 * Contract for adding surf-time computation to a Select using a table selector.
 */
using FirebirdSql.Data.FirebirdClient;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    internal interface ISurfTimeCalculator
    {
        void ComputeSelectForSurfTime(Select select, ITableSelector tableSelector);
    }
}
