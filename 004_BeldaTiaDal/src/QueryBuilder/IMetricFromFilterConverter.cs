/*
 * Internal contract that derives a Metric from a DataFilter.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    using FirebirdSql.Data.FirebirdClient;
    using BeldaTia.Common.Data;

    internal interface IMetricFromFilterConverter
    {
        Metric GetMetricFromFilter(DataFilter filter);
    }
}
