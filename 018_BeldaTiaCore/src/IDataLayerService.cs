/*
 * Exposes over WCF the read side of the traffic data store, plus two schema operations. Web
 * queries take an EntityType and a DataFilter and return counts, paged statistics, raw requests,
 * chart series, sums, peak days, ranks and first or last hit times. A parallel family for search
 * traffic takes SearchEntityType and SearchDataFilter instead. Paged lists combine PageInfo with a
 * sort argument, and a matching count method takes the same filter, so a caller can size its pager
 * from the count and then fetch each page.
 */
namespace BeldaTia.Core
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ServiceModel;

    using BeldaTia.Common.Data;

    #endregion

    /// <summary>
    /// An explicit Namespace forms part of the WCF message contract, so a client generated against
    /// it must use the same value.
    /// </summary>
    [ServiceContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public interface IDataLayerService
    {
        [OperationContract]
        int GetCount(EntityType type, DataFilter filter);

        [OperationContract]
        int GetHitsCount(DataFilter filter);

        [OperationContract]
        IEnumerable<EntityData> GetEntitiesStatistics(
            EntityType type, StatisticInfo info, DataFilter filter, PageInfo pageInfo, SortInfo sort);

        [OperationContract]
        IEnumerable<WebRequestData> GetWebRequests(DataFilter filter, PageInfo pageInfo, SortInfo sort);

        /// <summary>
        /// The id is a long here, whereas GetSearchEntityData takes an int, so the two entity
        /// families cannot share one id type.
        /// </summary>
        [OperationContract]
        EntityInfo GetEntityData(EntityType type, long id);

        [OperationContract]
        int GetSurfTime(EntityType type, DataFilter filter);

        [OperationContract]
        IEnumerable<ChartData> GetChartData(Metric metric, DataFilter filter, TimeScaleType chartType);

        [OperationContract]
        long CalculateSum(Metric metric, DataFilter filter);

        /// <summary>
        /// Returns a DateTime identifying one day for the metric within the filter, rather than a
        /// count.
        /// </summary>
        [OperationContract]
        DateTime CalculatePeekDay(Metric metric, DataFilter filter);

        [OperationContract]
        TopEntityData GetTopEntity(EntityType type, DataFilter filter);

        [OperationContract]
        int GetRank(EntityType type, Metric metric, DataFilter filter);

        [OperationContract]
        DateTime GetFirstHitTime(DataFilter filter);

        [OperationContract]
        DateTime GetLastHitTime(DataFilter filter);

        /// <summary>
        /// Takes a collection of names and returns matching EntityInfo items, so several names
        /// resolve in one round trip.
        /// </summary>
        [OperationContract]
        IEnumerable<EntityInfo> GetEntityList(EntityType type, IEnumerable<string> names);

        /// <summary>
        /// Both schema operations receive the DatabaseSettings as an argument, so they act on the
        /// configuration passed in and not on any stored one.
        /// </summary>
        [OperationContract]
        bool CreateDatabaseSchema(DatabaseSettings configuration);

        [OperationContract]
        SchemaCheckResult CheckDatabaseVersion(DatabaseSettings configuration);

        /// <summary>
        /// Alerts are bounded by a DateRange and paged, but take neither a DataFilter nor a sort
        /// argument.
        /// </summary>
        [OperationContract]
        IEnumerable<AlertLogData> GetAlerts(DateRange range, PageInfo pageInfo);

        [OperationContract]
        IEnumerable<EntityInfo> GetSearchEntityList(SearchEntityType type, IEnumerable<string> names);

        [OperationContract]
        int GetSearchCount(SearchEntityType type, SearchDataFilter filter);

        [OperationContract]
        int GetSearchHitsCount(SearchDataFilter filter);

        /// <summary>
        /// Search statistics are sorted by SearchSort, not the SortInfo used by the web queries.
        /// </summary>
        [OperationContract]
        IEnumerable<SearchEntityData> GetSearchEntitiesStatistics(
            SearchEntityType entityType, SearchDataFilter filter, PageInfo pageInfo, SearchSort sort);

        [OperationContract]
        IEnumerable<ChartData> GetSearchChartData(SearchDataFilter filter, TimeScaleType chartType);

        [OperationContract]
        IEnumerable<SearchRequestData> GetSearchRequests(SearchDataFilter filter, PageInfo pageInfo, SearchSort sort);

        [OperationContract]
        EntityInfo GetSearchEntityData(SearchEntityType type, int id);

        /// <summary>
        /// Security charts add a BasicPolicyType, which CalculateSecurityCount also takes, so the
        /// chart and the total can be requested for the same policy type.
        /// </summary>
        [OperationContract]
        IEnumerable<ChartData> GetSecurityChartData(DataFilter filter, BasicPolicyType policyType, TimeScaleType chartType);

        [OperationContract]
        int CalculateSecurityCount(BasicPolicyType type, DataFilter filter);

        [OperationContract]
        IEnumerable<VirusData> GetVirusStatistics(DataFilter filter, PageInfo pageInfo, SortInfo sortInfo);
    }
}
