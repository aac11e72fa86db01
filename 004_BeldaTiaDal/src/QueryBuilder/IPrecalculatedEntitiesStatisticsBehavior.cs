/*
 * Internal contract with two steps on a Select, one adding selected columns and one adding
 * constraints, both taking the same entity type, filter and statistic info.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    using FirebirdSql.Data.FirebirdClient;
    using BeldaTia.Common.Data;

    internal interface IPrecalculatedEntitiesStatisticsBehavior
    {
        void AddSelectedColumnsToSelect(Select select, EntityType entityType, DataFilter filter, StatisticInfo statisticInfo);

        void AddConstraintsToSelect(Select select, EntityType entityType, DataFilter filter, StatisticInfo statisticInfo);
    }
}
