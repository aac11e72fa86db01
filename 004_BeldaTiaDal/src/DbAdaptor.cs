namespace BeldaTia.Dal
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Linq;
    using System.Text;

    using BeldaTia.Common.Data;
    using BeldaTia.Common.Utils;
    using BeldaTia.Dal.QueryBuilder;

    /// <summary>
    /// The Database adaptor main concern will be generating the selects
    /// and hiding the db data accessor from the outer logic in order to 
    /// be truly db independant
    /// </summary>
    public class DbAdaptor
    {
        /// <summary>
        /// the provider instance used to create the selects classes
        /// </summary>
        protected DbProviderBase providerInstance;

        /// <summary>
        /// contains the logic for the category id mapper, which translates the category
        /// names from the info db to the local category ids
        /// </summary>
        private CategoryIdMapper categoryMapper;

        /// <summary>
        /// Initializes a new instance of the <see cref="DbAdaptor"/> class.
        /// </summary>
        /// <param name="provider">The provider.</param>
        public DbAdaptor(DbProviderBase provider)
        {
            this.providerInstance = provider;
            this.categoryMapper = new CategoryIdMapper(this);
        }

        /// <summary>
        /// Gets the count of unique entities between the given dates
        /// depending on the provided entity type, 
        /// </summary>
        /// <param name="type">Type of the entity.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>the number of unique entities</returns>
        public int GetCount(EntityType type, DataFilter filter, bool isDbReady)
        {
            int count = 0;
            if (!isDbReady)
            {
                return count;
            }

            if (DataFilterUtils.AppliesToRealFileTypes(filter))
            {
                if (DataFilterUtils.IsMeasuringOneDay(filter.DateRange) 
                    && this.DoesDetailedDataTableExists(filter))
                {
                    // Real-file-type filters are only answered from one day's detailed table, so a
                    // multi-day range or a missing table returns -1 rather than 0.
                    count = DataUtils.SafeConvertInt32(this.providerInstance.GetPoolDataAccessor().GetScalarData(this.PrepareGetCountForSingleDay, type, filter));
                }
                else
                {
                    // -1 means the count cannot be computed for this filter, as distinct from 0
                    // when the database is not ready.
                    return -1;
                }
            }
            else
            {
                count = DataUtils.SafeConvertInt32(this.providerInstance.GetPoolDataAccessor().GetScalarData(this.PrepareGetCount, type, filter));
            }

            return count;
        }

        /// <summary>
        /// Gets the count of detailed hits for the given data filter
        /// </summary>
        /// <param name="filter">The filter to apply for the count</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>the number of hits</returns>
        public int GetHitsCount(DataFilter filter, bool isDbReady)
        {
            int count = 0;
            if (!isDbReady)
            {
                return count;
            }

            if (DataFilterUtils.AppliesToRealFileTypes(filter))
            {
                // The range is inclusive of both ends, so a Start equal to End still runs once. A
                // range of 1st to 3rd queries three daily tables and sums only the days whose
                // table exists.
                for (DateTime date = filter.DateRange.Start; date <= filter.DateRange.End; date = date.AddDays(1))
                {
                    // A copy is needed per day because the single-day query picks its table from
                    // DateRange.Start; Include, Exclude and NameFilter are shared by reference,
                    // not cloned.
                    DataFilter dailyFilter = new DataFilter
                    {
                        DateRange = new DateRange
                        {
                            Start = date,
                            End = date
                        },
                        Include = filter.Include,
                        Exclude = filter.Exclude,
                        ShouldMatchNameFilterExactly = filter.ShouldMatchNameFilterExactly,
                        NameFilter = filter.NameFilter
                    };

                    if (this.DoesDetailedDataTableExists(dailyFilter))
                    {
                        // The database returns a 64-bit value that is cast to int, so a sum past
                        // int.MaxValue wraps instead of throwing.
                        count += (int)DataUtils.SafeConvertInt64(this.providerInstance.GetPoolDataAccessor().GetScalarData(this.PrepareGetHitsCountForSingleDay, dailyFilter));
                    }
                }
            }
            else
            {
                count = (int)DataUtils.SafeConvertInt64(this.providerInstance.GetPoolDataAccessor().GetScalarData(this.PrepareGetHitsCount, filter));
            }

            return count;
        }

        /// <summary>
        /// Gets the entities statistics between the given dates
        /// depending on the provided entity type, 
        /// </summary>
        /// <param name="type">Type of the entity.</param>
        /// <param name="info">The info.</param>
        /// <param name="filter">The filter to apply for the given statistics</param>
        /// <param name="pageInfo">The page info.</param>
        /// <param name="sort">The sort.</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>
        /// an array of entity data containing the data for the given data
        /// </returns>
        public IEnumerable<EntityData> GetEntitiesStatistics(EntityType type, StatisticInfo info, DataFilter filter, PageInfo pageInfo, SortInfo sort, bool isDbReady)
        {
            var result = new List<EntityData>();
            if (!isDbReady)
            {
                return result;
            }

            try
            {
                this.providerInstance.GetPoolDataAccessor().GetData(this.PrepareGetEntitiesStatistics, this.ReadGetEntitiesStatistics, result, type, info, filter, pageInfo, sort);
                return result;
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "GetEntitiesStatistics failed.");
                throw ex;
            }
        }

        /// <summary>
        /// Gets the web requests activities from the database base on the given data filters
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="pageInfo">The page info.</param>
        /// <param name="sort">The sort.</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>the list of web request data</returns>
        public IEnumerable<WebRequestData> GetWebRequests(DataFilter filter, PageInfo pageInfo, SortInfo sort, bool isDbReady)
        {
            var result = new List<WebRequestData>();
            if (!isDbReady)
            {
                return result;
            }
            
            try
            {
                if (!this.DoesDetailedDataTableExists(filter))
                {
                    return result;
                }

                this.providerInstance.GetPoolDataAccessor().GetData(this.PrepareGetWebRequests, this.ReadGetWebRequests, result, filter, pageInfo, sort, false);
                
                foreach (var requestData in result)
                {
                    string temp = this.categoryMapper.GetCategoryListFromIdsString(requestData.CategoryList);
                    requestData.CategoryList = temp;

                    // merge url and full url
                    requestData.URL = string.Format("{0}{1}", requestData.URL, requestData.FullUrl);
                }
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "GetWebRequests failed.");
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// Gets the web requests activities with no sites duplicates per second from the database base on the given data filters
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="pageInfo">The page info.</param>
        /// <param name="sort">The sort.</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>the list of web request data</returns>
        public IEnumerable<WebRequestData> GetWebRequestsWithNoSitesDuplicatesPerSec(DataFilter filter, PageInfo pageInfo, SortInfo sort, bool isDbReady)
        {
            var result = new List<WebRequestData>();
            if (!isDbReady)
            {
                return result;
            }

            try
            {
                if (!this.DoesDetailedDataTableExists(filter))
                {
                    return result;
                }

                this.providerInstance.GetPoolDataAccessor().GetData(this.PrepareGetWebRequests, this.ReadGetWebRequests, result, filter, pageInfo, sort, true);
                
                foreach (var requestData in result)
                {
                    string temp = this.categoryMapper.GetCategoryListFromIdsString(requestData.CategoryList);
                    requestData.CategoryList = temp;

                    // merge url and full url
                    requestData.URL = string.Format("{0}{1}", requestData.URL, requestData.FullUrl);
                }
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "GetWebRequests failed.");
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// Gets the entity information based on the given entity type and id
        /// </summary>
        /// <param name="type">The mand type.</param>
        /// <param name="id">The entity id.</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>the entity information</returns>
        public EntityInfo GetEntityData(EntityType type, long id, bool isDbReady)
        {
            EntityInfo entity = new EntityInfo();
            entity.Id = id;
            if (!isDbReady)
            {
                entity.Name = string.Empty;
                return entity;
            }

            entity.Name = DataUtils.SafeConvertString(this.providerInstance.GetPoolDataAccessor().GetScalarData(this.PrepareGetEntityName, type, id));
            return entity;
        }

        /// <summary>
        /// Gets the surf time in seconds based on the given filter
        /// </summary>
        /// <param name="type">The entity type</param>
        /// <param name="filter">The data filter</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>the surf time in seconds</returns>
        public int GetSurfTime(EntityType type, DataFilter filter, bool isDbReady, bool forceCalculation)
        {
            if (!isDbReady)
            {
                // -1 means surf time cannot be computed, which differs from a real total of 0
                // seconds.
                return -1;
            }

            if (!this.IsSurfTimeDataAvailable(filter))
            {
                return -1;
            }

            if (!QueryHelper.ShouldComputeUserSurfTime(filter, forceCalculation))
            {
                return -1;
            }

            // This mutates the caller's filter in place, so later use of the same filter by the
            // caller sees the completed version.
            DataFilterUtils.CompleteFilterWithAllowed(filter);

            int surfTime = 0;

            // Days counts whole days only, so a range of 6 days and 23 hours still counts as under
            // a week.
            TimeSpan dateDifference = filter.DateRange.End - filter.DateRange.Start;
            if (dateDifference.Days < 7)
            {
                // For short ranges, exact surf time is summed day by day from the detailed tables.
                // Longer ranges, or ranges where daily logs are not chosen, fall through to the
                // single aggregated query below.
                if (QueryHelper.ShouldUseDailyLogsForSurfTime(filter) || forceCalculation)
                {
                    surfTime = this.GetExactSurfTime(filter, forceCalculation);
                    return surfTime;
                }
            }

            object data = this.providerInstance.GetPoolDataAccessor().GetScalarData(this.PrepareGetSurfTime, type, filter, forceCalculation);
            // data.ToString() throws if the scalar comes back as a null reference. A database null
            // becomes an empty string and leaves surfTime at 0.
            string dataString = data.ToString();
            if (!string.IsNullOrEmpty(dataString))
            {
                surfTime = int.Parse(dataString);
            }

            return surfTime;
        }

        /// <summary>
        /// Gets the chart data based on the given data filters
        /// </summary>
        /// <param name="metric">The report metric used</param>
        /// <param name="filter">The data filter</param>
        /// <param name="chartType">The timescale data</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>the chart data based on the given inputs</returns>
        public IEnumerable<ChartData> GetChartData(Metric metric, DataFilter filter, TimeScaleType chartType, bool isDbReady, bool forceCalculation)
        {
            var result = new List<ChartData>();
            if (!isDbReady)
            {
                return result;
            }
            
            try
            {
                // Time-online charts take their own paths: the Hour scale sums exact surf time per
                // day, and the Day scale buckets one day's detailed table by hour.
                if (metric == Metric.TimeOnline && chartType == TimeScaleType.Hour)
                {
                    result = new List<ChartData>(this.GetSurfTimeChartData(filter, forceCalculation));
                }
                else if (metric == Metric.TimeOnline && chartType == TimeScaleType.Day)
                {
                    // When more than one day is requested, or the day's table is missing, the Day
                    // scale returns an empty list instead of failing.
                    if (DataFilterUtils.IsMeasuringOneDay(filter.DateRange)
                        && this.DoesDetailedDataTableExists(filter))
                    {
                        // will get the surf time for every minute, then the distinct users for that minute will be joined with the surf time
                        this.providerInstance.GetPoolDataAccessor().GetData(this.PrepareGetSurfChartByHour, this.ReadGetSurfChartByHour, result, filter);
                    }
                }
                else
                {
                    // Day-scale charts read a single detailed table keyed by the start date, so a
                    // missing table yields an empty chart.
                    if (chartType == TimeScaleType.Day && !this.DoesDetailedDataTableExists(filter))
                    {
                        return result;
                    }

                    // normalize filter for bandwidth logs and metric for bandwidth metrics
                    if (metric == Metric.Bandwidth && filter != null && filter.Include != null
                        && filter.Include.BandwidthConstraints != BandwidthConstraints.NoConstraints)
                    {
                        if (filter.Include.BandwidthConstraints == BandwidthConstraints.DownloadOnly)
                        {
                            metric = Metric.DownloadBytes;
                        }
                        else
                        {
                            metric = Metric.UploadBytes;
                        }
                    }

                    this.providerInstance.GetPoolDataAccessor().GetData(this.PrepareGetChartData, this.ReadGetChartData, result, metric, filter, chartType);
                }
                
                return result;
            }
            catch (Exception)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "GetChartData failed.");
                throw;
            }
        }

        /// <summary>
        /// Calculates the sum of metric for the given dara filter
        /// </summary>
        /// <param name="metric">The report metric used</param>
        /// <param name="filter">The data filter</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>the sum of metric based on the given inputs</returns>
        public long CalculateSum(Metric metric, DataFilter filter, bool isDbReady)
        {
            long result = 0;
            if (!isDbReady)
            {
                return result;
            }

            // A download sum under an upload-only constraint, or the reverse, is 0 by definition,
            // so no query is run.
            if (metric == Metric.DownloadBytes && filter.Include != null 
                && filter.Include.BandwidthConstraints == BandwidthConstraints.UploadOnly)
            {
                return 0;
            }

            if (metric == Metric.UploadBytes && filter.Include != null 
                && filter.Include.BandwidthConstraints == BandwidthConstraints.DownloadOnly)
            {
                return 0;
            }

            object sum = this.providerInstance.GetPoolDataAccessor().GetScalarData(this.PrepareCalculateSum, metric, filter);
            result = DataUtils.SafeConvertInt64(sum);
            return result;
        }

        /// <summary>
        /// Calculates the peek day based on the given metric and filters
        /// </summary>
        /// <param name="metric">The report metric used</param>
        /// <param name="filter">The data filter</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>the peek day based on the given input info</returns>
        public DateTime CalculatePeekDay(Metric metric, DataFilter filter, bool isDbReady)
        {
            if (!isDbReady)
            {
                // This is the same value as DateTime.MinValue, which serves as the "no peak day"
                // sentinel.
                return new DateTime(1, 1, 1);
            }

            DateTime peekDay = DataUtils.SafeConvertDate(this.providerInstance.GetPoolDataAccessor().GetScalarData(this.PrepareCalculatePeekDay, metric, filter));
            return peekDay;
        }

        /// <summary>
        /// Gets the Top Entity Data based on the given data filter
        /// </summary>
        /// <param name="type">The entity type</param>
        /// <param name="filter">The data filter</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>the top entity data based on the given inputs</returns>
        public TopEntityData GetTopEntity(EntityType type, DataFilter filter, bool isDbReady)
        {
            TopEntityData result = new TopEntityData();

            if (!isDbReady)
            {
                result.Entity = new EntityInfo { Name = string.Empty };
                return result;
            }
            
            try
            {
                this.providerInstance.GetPoolDataAccessor().GetData(this.PrepareGetTopEntity, this.ReadGetTopEntity, result, type, filter);
                return result;
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "GetTopEntity failed.");
                throw ex;
            }
        }

        /// <summary>
        /// Gets the rank based on the given type metric and filter
        /// </summary>
        /// <param name="type">the entity type</param>
        /// <param name="metric">the report metric info</param>
        /// <param name="filter">the data filter</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>the rank for the given inputs data</returns>
        public int GetRank(EntityType type, Metric metric, DataFilter filter, bool isDbReady)
        {
            if (!isDbReady)
            {
                return 0;
            }

            int rank = (int)DataUtils.SafeConvertInt64(this.providerInstance.GetPoolDataAccessor().GetScalarData(this.PrepareGetRank, type, metric, filter));
            // The query returns a zero-based position, so it is shifted to a one-based rank. A
            // query result of 0 means first place.
            return rank + 1;
        }

        /// <summary>
        /// Gets the first hit time for the given dara filter.
        /// </summary>
        /// <param name="filter">The data filter to use.</param>
        /// <returns>the time of the first hit</returns>
        public DateTime GetFirstHitTime(DataFilter filter)
        {
            // not supported in detailed
            return DateTime.MinValue;
        }

        /// <summary>
        /// Gets the last hit time for the given data filters
        /// </summary>
        /// <param name="filter">The data filter to use.</param>
        /// <returns>the time of the last hit</returns>
        public DateTime GetLastHitTime(DataFilter filter)
        {
            // not supported in detailed
            return DateTime.MinValue;
        }

        /// <summary>
        /// Gets the entity list from the database based on the provided logical attributes
        /// </summary>
        /// <param name="type">The entity type</param>
        /// <param name="names">The entity</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>the matching entity based on the given inputs</returns>
        public IEnumerable<EntityInfo> GetEntityList(EntityType type, IEnumerable<string> names, bool isDbReady)
        {
            List<EntityInfo> result = new List<EntityInfo>();
            if (!isDbReady)
            {
                return result;
            }

            try
            {
                this.providerInstance.GetPoolDataAccessor().GetData(this.PrepareGetEntityList, this.ReadGetEntityList, result, type, names.ToArray());
                return result;
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "GetEntityList failed.");
                throw ex;
            }
        }

        /// <summary>
        /// Creates the database schema based on the configuration settings.
        /// </summary>
        /// <param name="configuration">
        /// The configuration.
        /// </param>
        public void CreateDatabaseSchema(DatabaseSettings configuration)
        {
            this.providerInstance.GetPoolDataAccessor().CreateDatabaseSchema(configuration);
        }

        /// <summary>
        /// Checks the database version based on the configuration settings.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <returns>the scheme check result based on the given inputs</returns>
        public SchemaCheckResult CheckDatabaseVersion(DatabaseSettings configuration)
        {
            return this.providerInstance.GetPoolDataAccessor().CheckDatabaseVersion(configuration);
        }

        /// <summary>
        /// Adds the alert.
        /// </summary>
        /// <param name="alert">The alert.</param>
        public void AddAlert(AlertLogData alert)
        {
            if (alert == null)
            {
                return;
            }

            // Writes are serialized on this instance; AddSearchTerm and AddAlert share the same
            // lock object.
            lock (this)
            {
                this.providerInstance.GetPoolDataAccessor().ExecuteNonQuery(this.PrepareAddAlert, alert);
            }
        }

        /// <summary>
        /// Gets the alerts.
        /// </summary>
        /// <param name="range">The range.</param>
        /// <param name="pageInfo">The page info.</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>the alerts data based on the given inputs</returns>
        public IEnumerable<AlertLogData> GetAlerts(DateRange range, PageInfo pageInfo, bool isDbReady)
        {
            List<AlertLogData> list = new List<AlertLogData>();
            if (!isDbReady)
            {
                return list;
            }
            
            try
            {
                this.providerInstance.GetPoolDataAccessor().GetData(this.PrepareGetAlerts, this.ReadGetAlerts, list, range, pageInfo);
                return list;
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "GetAlerts failed.");
                throw ex;
            }
        }

        /// <summary>
        /// Gets the alerts of the filter.
        /// </summary>
        public IEnumerable<AlertLogData> GetAlerts(AlertsFilter filter, bool isDbReady)
        {
            List<AlertLogData> list = new List<AlertLogData>();
            if (isDbReady)
            {
                this.providerInstance.GetPoolDataAccessor().GetData(this.PrepareGetAlertsOfFilter, this.ReadGetAlerts, list, filter);
            }
            return list;
        }

        /// <summary>
        /// Marks the alert log entry as approved.
        /// </summary>
        /// <param name="alertId">The alert log id.</param>
        public void ApproveAlert(long alertId)
        {
            lock (this)
            {
                this.providerInstance.GetPoolDataAccessor().ExecuteNonQuery(this.PrepareApproveAlert, alertId);
            }
        }

        /// <summary>
        /// Removes the alert log entry.
        /// </summary>
        /// <param name="alertId">The alert log id.</param>
        public void RemoveAlert(long alertId)
        {
            lock (this)
            {
                this.providerInstance.GetPoolDataAccessor().ExecuteNonQuery(this.PrepareRemoveAlert, alertId);
            }
        }

        /// <summary>
        /// Gets the first day with statistics.
        /// </summary>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>The first day, or DateTime.MinValue when there is no data</returns>
        public DateTime GetFirstDayWithData(bool isDbReady)
        {
            if (!isDbReady)
            {
                return DateTime.MinValue;
            }

            object firstDay = this.providerInstance.GetPoolDataAccessor().GetScalarData(this.PrepareGetFirstDayWithData);
            return DataUtils.SafeConvertDate(firstDay);
        }

        /// <summary>
        /// Runs the data retention with the given periods.
        /// </summary>
        /// <param name="daysToKeep">Days of statistics to keep.</param>
        /// <param name="detailedDaysToKeep">Days of detailed data to keep.</param>
        public void TriggerDataRetention(int daysToKeep, int detailedDaysToKeep)
        {
            DateTime now = DateTime.Now;
            lock (this)
            {
                this.providerInstance.GetPoolDataAccessor().ExecuteNonQuery(this.PrepareDataRetention,
                    new DateTime[] { now.AddDays(-daysToKeep), now.AddDays(-detailedDaysToKeep) });
            }
        }

        /// <summary>
        /// Adds the search term.
        /// </summary>
        /// <param name="log">The log.</param>
        /// <returns>true if the search term was added to the database</returns>
        public bool AddSearchTerm(SearchTermData log)
        {
            if (log == null)
            {
                return false;
            }

            lock (this)
            {
                this.providerInstance.GetPoolDataAccessor().ExecuteNonQuery(this.PrepareAddSearchTerm, log);
            }

            return true;
        }

        /// <summary>
        /// Gets the search entity list.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="names">The names.</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>The list of search entities</returns>
        public IEnumerable<EntityInfo> GetSearchEntityList(SearchEntityType type, IEnumerable<string> names, bool isDbReady)
        {
            List<EntityInfo> result = new List<EntityInfo>();
            if (!isDbReady)
            {
                return result;
            }

            try
            {
                this.providerInstance.GetPoolDataAccessor().GetData(this.PrepareGetSeachEntitiesList, this.ReadGetEntityList, result, type, names.ToArray());
                return result;
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "GetSeachEntityList failed.");
                throw ex;
            }
        }

        /// <summary>
        /// Gets the search count.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>the search count filtered by the input</returns>
        public int GetSearchCount(SearchEntityType type, SearchDataFilter filter, bool isDbReady)
        {
            if (!isDbReady)
            {
                return 0;
            }

            int count = DataUtils.SafeConvertInt32(this.providerInstance.GetPoolDataAccessor().GetScalarData(this.PrepareGetSearchCount, type, filter));
            return count;
        }

        /// <summary>
        /// Gets the search hits count.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>the search hits count matching the input filter</returns>
        public int GetSearchHitsCount(SearchDataFilter filter, bool isDbReady)
        {
            if (!isDbReady)
            {
                return 0;
            }

            int count = DataUtils.SafeConvertInt32(this.providerInstance.GetPoolDataAccessor().GetScalarData(this.PrepareGetSearchHitsCount, filter));
            return count;
        }

        /// <summary>
        /// Gets the search entities statistics.
        /// </summary>
        /// <param name="entityType">Type of the entity.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="pageInfo">The page info.</param>
        /// <param name="sort">The sort.</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>search entities statistics</returns>
        public IEnumerable<SearchEntityData> GetSearchEntitiesStatistics(SearchEntityType entityType, SearchDataFilter filter, PageInfo pageInfo, SearchSort sort, bool isDbReady)
        {
            var result = new List<SearchEntityData>();
            if (!isDbReady)
            {
                return result;
            }

            try
            {
                this.providerInstance.GetPoolDataAccessor().GetData(this.PrepareGetSearchEntitiesStatistics, this.ReadGetSearchEntitiesStatistics, result, entityType, filter, pageInfo, sort);
                return result;
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "GetWebRequests failed.");
                throw ex;
            }
        }

        /// <summary>
        /// Gets the search chart data.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="chartType">Type of the chart.</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>the chart data for the requested filter</returns>
        public IEnumerable<ChartData> GetSearchChartData(SearchDataFilter filter, TimeScaleType chartType, bool isDbReady)
        {
            var result = new List<ChartData>();
            if (!isDbReady)
            {
                return result;
            }
            
            try
            {
                this.providerInstance.GetPoolDataAccessor().GetData(this.PrepareGetSearchChartData, this.ReadGetChartData, result, filter, chartType);
                return result;
            }
            catch (Exception)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "GetSearchChartData failed");
                throw;
            }
        }

        /// <summary>
        /// Gets the search requests.
        /// </summary>
        /// <param name="dataFilter">The data filter.</param>
        /// <param name="pageInfo">The page info.</param>
        /// <param name="sort">The sort.</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>the search requests data for the given data filter</returns>
        public IEnumerable<SearchRequestData> GetSearchRequests(SearchDataFilter dataFilter, PageInfo pageInfo, SearchSort sort, bool isDbReady)
        {
            List<SearchRequestData> result = new List<SearchRequestData>();
            if (!isDbReady)
            {
                return result;
            }

            try
            {
                this.providerInstance.GetPoolDataAccessor().GetData(this.PrepareGetSearchRequests, this.ReadGetSearchRequests, result, dataFilter, pageInfo, sort);
                return result;
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "GetSearchRequests failed");
                throw ex;
            }
        }

        /// <summary>
        /// Gets the search entity data.
        /// </summary>
        /// <param name="type">Type of the entity.</param>
        /// <param name="id">The id.</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>the search entities data</returns>
        public EntityInfo GetSearchEntityData(SearchEntityType type, int id, bool isDbReady)
        {
            EntityInfo entity = new EntityInfo();
            entity.Id = id;
            if (!isDbReady)
            {
                entity.Name = string.Empty;
                return entity;
            }

            entity.Name = DataUtils.SafeConvertString(this.providerInstance.GetPoolDataAccessor().GetScalarData(this.PrepareGetSearchEntityName, type, id));
            return entity;
        }

        /// <summary>
        /// Gets the security chart data.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="policyType">Type of the policy.</param>
        /// <param name="chartType">Type of the chart data.</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>the security chart data</returns>
        public IEnumerable<ChartData> GetSecurityChartData(DataFilter filter, BasicPolicyType policyType, TimeScaleType chartType, bool isDbReady)
        {
            List<ChartData> result = new List<ChartData>();
            if (!isDbReady)
            {
                return result;
            }

            try
            {
                if (chartType == TimeScaleType.Day && !this.DoesDetailedDataTableExists(filter))
                {
                    return result;
                }

                this.providerInstance.GetPoolDataAccessor().GetData(this.PrepareGetSecurityChartData, this.ReadGetChartData, result, filter, policyType, chartType);
                return result;
            }
            catch (Exception)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "GetSecurityChartData failed.");
                throw;
            }
        }

        /// <summary>
        /// Calculates the security count for the given filter.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>the security policy count for the given inputs</returns>
        public int CalculateSecurityCount(BasicPolicyType type, DataFilter filter, bool isDbReady)
        {
            if (!isDbReady)
            {
                return 0;
            }

            int count = (int)DataUtils.SafeConvertInt64(this.providerInstance.GetPoolDataAccessor().GetScalarData(this.PrepareCalculateSecurityCount, type, filter));
            return count;
        }

        /// <summary>
        /// Gets the virus statistics.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="pageInfo">The page info.</param>
        /// <param name="sortInfo">The sort info.</param>
        /// <param name="isDbReady">true if the database satifies all requirements, false otherwise</param>
        /// <returns>the virus data</returns>
        public IEnumerable<VirusData> GetVirusStatistics(DataFilter filter, PageInfo pageInfo, SortInfo sortInfo, bool isDbReady)
        {
            var result = new List<VirusData>();
            if (!isDbReady)
            {
                return result;
            }
            
            try
            {
                this.providerInstance.GetPoolDataAccessor().GetData(this.PrepareGetVirusStatistics, this.ReadGetVirusStatistics, result, filter, pageInfo, sortInfo);
                return result;
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "GetVirusStatistics failed");
                throw ex;
            }
        }

        /// <summary>
        /// Gets the user surf time activity based on the filter given
        /// </summary>
        /// <param name="filter">The data filter</param>
        /// <param name="pageInfo">The page info filter</param>
        /// <param name="sortInfo">The sort info filter</param>
        /// <param name="isDbReady">The is database ready filter</param>
        /// <returns>a list of user surf time activity objects for the given inputs</returns>
        public IEnumerable<UserSurfTimeActivity> GetUserSurfTimeActivity(DataFilter filter, PageInfo pageInfo, SortInfo sortInfo, bool isDbReady)
        {
            if (!isDbReady)
            {
                return new List<UserSurfTimeActivity>();
            }

            try
            {
                DataFilterUtils.CompleteFilterWithAllowed(filter);
                return this.GetDetailedUserSurfTimeActivity(filter, pageInfo, sortInfo);
            }
            catch (Exception ex)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "GetUserSurfTimeActivity failed");
                throw ex;
            }
        }

        /// <summary>
        /// Determines whether [is surf time data available] [the specified data filter].
        /// </summary>
        /// <param name="filter">The data filter.</param>
        /// <returns>
        ///   <c>true</c> if [is surf time data available] [the specified data filter]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsSurfTimeDataAvailable(DataFilter filter)
        {
            bool result = true;

            if (filter.Include != null && (filter.Include.Action != ActionType.All && filter.Include.Action != ActionType.Allowed))
            {
                result = false;
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "Surf time data is not available. unable to compute surf time for other action type than action type all or allowed");
            }
            else if (filter.Exclude != null && filter.Exclude.Action == ActionType.Allowed)
            {
                result = false;
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "Surf time data is not available. unable to compute surf time for other action type than action type all");
            }

            if (DataFilterUtils.AppliesToPoliciesType(filter))
            {
                result = false;
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "Surf time data is not available. unable to compute surf time a specific policy type");
            }

            if (DataFilterUtils.AppliesToConstraintBandwidth(filter))
            {
                result = false;
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "Surf time data is not available. unable to compute surf time for any kind of Bandwidth Constraints");
            }

            if (DataFilterUtils.AppliesToPolicies(filter))
            {
                result = false;
                Log.Trace.TraceEvent(TraceEventType.Information, 0, "Surf time data is not available. unable to compute surf time while filtering for policies");
            }

            return result;
        }

        /// <summary>
        /// Gets the surf time chart data.
        /// This will compute the chart data for every day in the database.
        /// </summary>
        /// <param name="filter">The filter to apply for the chart data</param>
        /// <param name="forceCalculation">if force calculation</param>
        /// <returns>a collection of chart data</returns>
        protected IEnumerable<ChartData> GetSurfTimeChartData(DataFilter filter, bool forceCalculation)
        {
            List<ChartData> result = new List<ChartData>();
            if (!this.IsSurfTimeDataAvailable(filter))
            {
                return result;
            }

            DataFilterUtils.CompleteFilterWithAllowed(filter);
            List<DataFilter> singleDayFilters = new List<DataFilter>(this.GetFiltersForSingleDays(filter));

            foreach (DataFilter singleDayFilter in singleDayFilters)
            {
                var chartData = new ChartData();
                chartData.Key = singleDayFilter.DateRange.Start;

                int surfTimeMinutes = this.GetExactSurfTime(singleDayFilter, forceCalculation);
                chartData.Value = surfTimeMinutes;
                result.Add(chartData);
            }

            return result;
        }

        /// <summary>
        /// Gets the "exact" surf time value, by scanning every activity log for every day in the given date range.
        /// </summary>
        /// <param name="filter">The filter to apply for surf time.</param>
        /// <param name="forceCalculation">if force calculation.</param>
        /// <returns>the exact surf time for the given data</returns>
        protected int GetExactSurfTime(DataFilter filter, bool forceCalculation)
        {
            int surfTime = 0;

            List<DataFilter> singleDayFilters = new List<DataFilter>(this.GetFiltersForSingleDays(filter));

            foreach (DataFilter singleDayFilter in singleDayFilters)
            {
                object data = this.providerInstance.GetPoolDataAccessor().GetScalarData(this.PrepareGetSurfTime, EntityType.User, singleDayFilter, forceCalculation);
                string dataString = data.ToString();
                if (!string.IsNullOrEmpty(dataString))
                {
                    surfTime += int.Parse(dataString);
                }
            }

            return surfTime;
        }

        /// <summary>
        /// Gets the detailed user surf time activity.
        /// </summary>
        /// <param name="filter">the filter to alpply</param>
        /// <param name="pageInfo">The paging information to use for this data</param>
        /// <param name="sortInfo">The sort info.</param>
        /// <returns>the surf time activity over the given day range</returns>
        protected virtual IEnumerable<UserSurfTimeActivity> GetDetailedUserSurfTimeActivity(DataFilter filter, PageInfo pageInfo, SortInfo sortInfo)
        {
            List<UserSurfTimeActivity> result = new List<UserSurfTimeActivity>();

            Log.Trace.TraceEvent(TraceEventType.Information, 0, "Requesting detailed user surf time activity: start date: {0}, end date: {1}, page size {2}, page start record {3}", filter.DateRange.Start, filter.DateRange.End, pageInfo.RecordCount, pageInfo.StartRecord);

            // db specific type to know how to change the type of time columns
            WorkingDBType dbType = this.providerInstance.GetPoolDataAccessor().GetDBType();

            // create filter for single days
            List<DataFilter> filterList = this.GetFiltersForSingleDays(filter);

            // make sure we do not read more records than requested
            int recordCount = pageInfo.RecordCount;

            int totalCount = 0;

            int tableIndex = 0;

            int startRecord = pageInfo.StartRecord;

            // first find the table from which to start reading
            bool shouldExitLoop = filterList.Count == 0;
            bool shouldExit = shouldExitLoop;
            while (!shouldExit)
            {
                // Domain counts per day serve as row counts for skipping whole days before the
                // page start. For example, with daily counts 10 and 15 and StartRecord 20, day 0
                // is skipped with totalCount 10, and reading starts in day 1.
                int count = this.GetCount(EntityType.Domain, filterList[tableIndex], true);
                // Entering a day happens once its cumulative count reaches StartRecord, so a start
                // exactly on a boundary begins in the later-scanned day rather than past it.
                if (count + totalCount >= pageInfo.StartRecord)
                {
                    shouldExit = true;
                }
                else
                {
                    tableIndex++;
                    totalCount = totalCount + count;

                    if (tableIndex >= filterList.Count())
                    {
                        // we have reached a position out of the paging window 
                        // do nothing
                        shouldExitLoop = true;
                        shouldExit = true;
                        Log.Trace.TraceEvent(TraceEventType.Information, 0, "Get detailed user surf time activity was called for an empty paging frame");
                    }
                }
            }

            Log.Trace.TraceEvent(TraceEventType.Information, 0, "GetDetailedUserSurfTimeActivity beginning of the paging window reached at table: {0}", tableIndex);

            while (!shouldExitLoop)
            {
                var sdata = new List<UserSurfTimeActivity>();
                try
                {
                    // just to see if the table exists
                    int count = this.GetCount(EntityType.Domain, filterList[tableIndex], true);

                    // The offset inside the current day equals the global start minus rows already
                    // passed. In the example, 20 - 10 gives offset 10 in day 1. It is clamped at 0
                    // because totalCount can overtake startRecord once earlier days have been
                    // read.
                    var localPageInfo = new PageInfo { StartRecord = startRecord - totalCount, RecordCount = recordCount };
                    if (localPageInfo.StartRecord < 0)
                    {
                        localPageInfo.StartRecord = 0;
                    }

                    this.providerInstance.GetPoolDataAccessor().GetData(this.PrepareGetSurfTimeActivity, this.ReadGetUserSurfTimeActivity, sdata, filterList[tableIndex], localPageInfo, sortInfo, dbType);
                    // recordCount holds the rows still owed to the page; once it reaches 0 the
                    // loop stops even if more days remain.
                    recordCount -= sdata.Count;

                    if (recordCount <= 0)
                    {
                        shouldExitLoop = true;
                    }

                    tableIndex++;

                    if (tableIndex >= filterList.Count())
                    {
                        shouldExitLoop = true;
                    }

                    // the current total count is equal to the already read data 
                    // plus the second set of data which can be accessed without paging
                    totalCount = totalCount + sdata.Count;

                    // make sure we read from the first record from the remaining sets
                    if (sdata.Count < localPageInfo.RecordCount)
                    {
                        startRecord = 0;
                    }

                    foreach(var item in sdata)
                    {
                        item.CategoryNameList = this.categoryMapper.GetCategoryListFromIdsString(item.CategoryNameList);
                    }

                    result.AddRange(sdata);
                }
                catch (Exception ex)
                {
                    // should not happen
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Unable to retrieve surf time activity logs for day: {0}", filterList[tableIndex].DateRange.Start);
                    throw ex;
                }
            }

            return result; 
        }

        /// <summary>
        /// Gets the filters for single days.
        /// This will convert a date range filter to an enumerable of single day filters.
        /// The selection is based on tables which exists.
        /// </summary>
        /// <param name="filter">The filter to apply for surf time.</param>
        /// <returns>an enumerable of single day filters</returns>
        private List<DataFilter> GetFiltersForSingleDays(DataFilter filter)
        {
            List<DataFilter> result = new List<DataFilter>();

            // Only days whose detailed table exists are kept, so the result may have gaps and may
            // be empty.
            for (DateTime date = filter.DateRange.Start; date <= filter.DateRange.End; date = date.AddDays(1))
            {
                DataFilter dailyFilter = new DataFilter
                {
                    DateRange = new DateRange
                    {
                        Start = date,
                        End = date
                    },
                    Include = filter.Include,
                    Exclude = filter.Exclude,
                    ShouldMatchNameFilterExactly = filter.ShouldMatchNameFilterExactly,
                    NameFilter = filter.NameFilter
                };

                if (this.DoesDetailedDataTableExists(dailyFilter))
                {
                    result.Add(dailyFilter);
                }
            }

            return result;
        }

        /// <summary>
        /// Declares whether [the detailed data table exists].
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <returns>
        ///    true if the detailed data for the given date exists
        /// </returns>
        protected bool DoesDetailedDataTableExists(DataFilter filter)
        {
            // Only the start date is checked, so a multi-day filter is judged by its first day's
            // table alone.
            string activityTableName = GetDetailedActivityLogTableName(filter.DateRange.Start);
            return this.providerInstance.GetPoolDataAccessor().TableExists(activityTableName);
        }

        /// <summary>
        /// Prepares the count.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        protected virtual void PrepareGetCount(DbCommand command, DALParameters parameters)
        {
            EntityType type = parameters.GetEnumData<EntityType>(typeof(EntityType));
            DataFilter filter = parameters.GetData<DataFilter>(typeof(DataFilter));

            // after this call the select will contain activitylogs_all, other than that the select is empty
            string mainColumn = QueryHelper.GetMainColumnByEntity(type);
            QueryHelper.CalculateActivitySelect(this.providerInstance, command, type, filter, mainColumn);

            var handler = new GetCountHandler(type, filter, this.providerInstance);
            handler.PrepareGetCount(command);
        }

        /// <summary>
        /// Prepares the count for single day.
        /// it will calculate the count for a single day
        /// for the given filters
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        protected virtual void PrepareGetCountForSingleDay(DbCommand command, DALParameters parameters)
        {
            EntityType type = parameters.GetEnumData<EntityType>(typeof(EntityType));
            DataFilter filter = parameters.GetData<DataFilter>(typeof(DataFilter));

            string tableName = GetDetailedActivityLogTableName(filter.DateRange.Start);

            // first get the actually user count from the detailed log
            Select activitySelect = this.providerInstance.GetEmptySelect();
            activitySelect.From(tableName);

            switch (type)
            {
                case EntityType.Category:
                    // A log row holds up to three category columns, so the join matches any of
                    // them against the category id.
                    activitySelect.AddAggregator(DbNames.ColumnCategoriesId).Distinct();

                    List<string> categoryIds = new List<string>
                    {
                        GetFullColumnName(tableName, DbNames.ColumnDetailActivityLogsCategoriesId1),
                        GetFullColumnName(tableName, DbNames.ColumnDetailActivityLogsCategoriesId2),
                        GetFullColumnName(tableName, DbNames.ColumnDetailActivityLogsCategoriesId3)
                    };

                    activitySelect.InnerJoin(
                        DbNames.TableCategories,
                        categoryIds,
                        DbNames.ColumnCategoriesId);
                    break;

                case EntityType.Domain:
                    activitySelect.AddAggregator(DbNames.ColumnSitesDomainid).Distinct();

                    activitySelect.InnerJoin(
                        DbNames.TableSites,
                        GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsSiteId),
                        DbNames.ColumnSitesId);
                    break;

                case EntityType.Policy:
                    activitySelect.AddAggregator(GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsPolicyId)).Distinct();
                    break;

                case EntityType.Site:
                    activitySelect.AddAggregator(GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsSiteId)).Distinct();
                    break;

                case EntityType.User:
                    activitySelect.AddAggregator(GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsUserId)).Distinct();
                    break;

                default:
                    throw new ArgumentException("Invalid Entity type used for get count {0}", type.ToString());
            }

            AddDetailedActivityFiltersToSelect(tableName, activitySelect, filter);

            // The distinct select is rendered into the command first, and its text is then wrapped
            // as an inner table of a COUNT(*) select. The order matters because FromInner reads
            // command.CommandText.
            activitySelect.PrepareCommand(command);
            {
                // retrieving the distinct and final count
                Select countSelect = this.providerInstance.GetEmptySelect();
                countSelect.AddAggregator("*").Count();

                countSelect.FromInner(command.CommandText, DbNames.ResultTabel);

                countSelect.PrepareCommand(command);
            }
        }

        /// <summary>
        /// Prepares the hits count.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        protected virtual void PrepareGetHitsCount(DbCommand command, DALParameters parameters)
        {
            DataFilter filter = parameters.GetData<DataFilter>(typeof(DataFilter));
            
            var handler = new GetHitsCountHandler(filter, this.providerInstance, false);
            handler.PrepareGetHitsCount(command);
        }

        /// <summary>
        /// Prepares the hits count for single day.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        protected virtual void PrepareGetHitsCountForSingleDay(DbCommand command, DALParameters parameters)
        {
            DataFilter filter = parameters.GetData<DataFilter>(typeof(DataFilter));

            var handler = new GetHitsCountHandler(filter, this.providerInstance, true);
            handler.PrepareGetHitsCount(command);
        }

        /// <summary>
        /// Prepares the get entities statistics.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        protected virtual void PrepareGetEntitiesStatistics(DbCommand command, DALParameters parameters)
        {
            EntityType type = parameters.GetEnumData<EntityType>(typeof(EntityType));
            StatisticInfo info = parameters.GetEnumData<StatisticInfo>(typeof(StatisticInfo));
            DataFilter filter = parameters.GetData<DataFilter>(typeof(DataFilter));
            PageInfo pageInfo = parameters.GetData<PageInfo>(typeof(PageInfo));
            SortInfo sort = parameters.GetData<SortInfo>(typeof(SortInfo));

            var handler = new GetEntitiesStatisticsHandler(type, info, filter, pageInfo, sort, this.providerInstance);
            handler.PrepareGetEntitiesStatistics(command);
        }

        /// <summary>
        /// Reads the get entities statistics.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="result">The result.</param>
        /// <param name="parameters">The parameters.</param>
        private void ReadGetEntitiesStatistics(IDataReader reader, object result, DALParameters parameters)
        {
            if (reader == null || !(result is List<EntityData>))
            {
                return;
            }
            
            List<EntityData> data = result as List<EntityData>;
            EntityType type = parameters.GetEnumData<EntityType>(typeof(EntityType));
            StatisticInfo info = parameters.GetEnumData<StatisticInfo>(typeof(StatisticInfo));

            // index counts rows one-based and is passed to the action and policy-type readers. It
            // still advances for rows skipped by continue.
            int index = 0;
            while (reader.Read())
            {
                index++;
                EntityData entityData = new EntityData();

                // readerIndex is passed by ref so each helper advances past the columns it
                // consumed. The metric columns must follow the entity columns in the select.
                int readerIndex = 0;
                try
                {
                    entityData.Data = null;
                    if (info == StatisticInfo.BlockedActions && type == EntityType.Policy)
                    {
                        entityData.Data = QueryReaderHelper.ReadActionEntity(reader, index, ref readerIndex);
                    }
                    else if (info == StatisticInfo.BlockedPolicyTypes && type == EntityType.Policy)
                    {
                        entityData.Data = QueryReaderHelper.ReadPolicyTypeEntity(reader, index, ref readerIndex);
                    }
                    else
                    {
                        entityData.Data = QueryReaderHelper.ReadEntityInfo(reader, ref readerIndex);
                    }
                    
                    // entity not retrieved, try next entry
                    if (entityData.Data == null)
                    {
                        // A row whose entity cannot be read is dropped instead of added with empty
                        // data.
                        continue;
                    }

                    switch (info)
                    {
                        case StatisticInfo.Bandwidth:
                            entityData.Bandwidth = QueryReaderHelper.ReadBandwidthData(reader, ref readerIndex);
                            break;
                        case StatisticInfo.Activity:
                            entityData.Activity = QueryReaderHelper.ReadActivityData(reader, type, ref readerIndex);
                            break;
                        case StatisticInfo.Blocked:
                            entityData.Blocked = QueryReaderHelper.ReadBlockedPolicyData(reader, type, ref readerIndex);
                            break;
                        case StatisticInfo.BlockedActions:
                            entityData.Blocked = QueryReaderHelper.ReadBlockedActionData(reader, type, ref readerIndex);
                            break;
                        case StatisticInfo.BlockedPolicyTypes:
                            entityData.Blocked = QueryReaderHelper.ReadBlockedPolicyTypeData(reader, type, ref readerIndex);
                            break;
                        case StatisticInfo.Security:
                            entityData.Security = QueryReaderHelper.ReadSecurityData(reader, type, ref readerIndex);
                            break;
                    }

                    data.Add(entityData);
                }
                catch (InvalidCastException ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to parse sql result on GetEntitiesStatistics call. {0}", ex);
                }
            }
        }

        /// <summary>
        /// Gets the full column name.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="column">The column.</param>
        /// <returns>the full string column</returns>
        internal static string GetFullColumnName(string table, string column)
        {
            return string.Format("{0}.{1}", table, column);
        }

        /// <summary>
        /// Adds the detailed activity filters to select.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="activitySelect">The activity select.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="isAllowedOnly">if it should only select allowed activity</param>
        public static void AddDetailedActivityFiltersToSelect(string tableName, Select activitySelect, DataFilter filter, bool isAllowedOnly = false)
        {
            // The policies join is added only when policy-type filtering applies, because
            // AddPolicyTypeFilterToSelect filters on policies columns.
            if (DataFilterUtils.AppliesToPoliciesType(filter))
            {
                // join only if required
                activitySelect.LeftOuterJoin(
                    DbNames.TablePolicies,
                    GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsPolicyId),
                    DbNames.ColumnPoliciesId);
            }

            // Sites are joined so that domain ids from the sites table can be filtered;
            // AddDetailedIncludeExcludeFilterToSelect relies on this join for its domain filters.
            if (DataFilterUtils.AppliesToDomains(filter))
            {
                // join only if required
                activitySelect.InnerJoin(
                    DbNames.TableSites,
                    GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsSiteId),
                    DbNames.ColumnSitesId);
            }

            // include exculde actions
            QueryHelper.CompleteActionFromFilter(activitySelect, GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsType), filter, isAllowedOnly);
            AddDetailedIncludeExcludeFilterToSelect(tableName, filter, activitySelect);

            // add filter for policy types
            AddPolicyTypeFilterToSelect(filter, activitySelect);

            // add filter fore bandwidth
            AddBandwidthFilterToSelect(filter, activitySelect, DbNames.ColumnDetailActivitylogsDownload, DbNames.ColumnDetailActivitylogsUpload);
        }

        /// <summary>
        /// Adds the bandwidth filter to select.
        /// </summary>
        /// <param name="callDataFilter">The call data filter.</param>
        /// <param name="select">The select object.</param>
        /// <param name="downloadColumn">The download column.</param>
        /// <param name="uploadColumn">The upload column.</param>
        protected static void AddBandwidthFilterToSelect(DataFilter callDataFilter, Select select, string downloadColumn, string uploadColumn)
        {
            // Include keeps only rows with traffic in the given direction, while Exclude drops
            // them by requiring 0 bytes. Include and Exclude can apply together.
            if (callDataFilter.Include != null && callDataFilter.Include.BandwidthConstraints == BandwidthConstraints.DownloadOnly)
            {
                select.And(downloadColumn).IsGreaterThan(0);
            }
            else if (callDataFilter.Include != null && callDataFilter.Include.BandwidthConstraints == BandwidthConstraints.UploadOnly)
            {
                select.And(uploadColumn).IsGreaterThan(0);
            }
            
            if (callDataFilter.Exclude != null && callDataFilter.Exclude.BandwidthConstraints == BandwidthConstraints.DownloadOnly)
            {
                select.And(downloadColumn).IsEqualTo(0);
            }
            else if (callDataFilter.Exclude != null && callDataFilter.Exclude.BandwidthConstraints == BandwidthConstraints.UploadOnly)
            {
                select.And(uploadColumn).IsEqualTo(0);
            }
        }

        /// <summary>
        /// Adds the policy type filter to select.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="activitySelect">The activity select.</param>
        private static void AddPolicyTypeFilterToSelect(DataFilter filter, Select activitySelect)
        {
            if (filter.Include != null && filter.Include.PolicyType.HasValue)
            {
                // Where is used here, not And, so this include clause is the first condition for
                // the policy type.
                activitySelect.Where(DbNames.ColumnPoliciesPolicytype).IsEqualTo(QueryHelper.GetDbValueFromPolicyType(filter.Include.PolicyType.Value));
            }

            if (filter.Exclude != null && filter.Exclude.PolicyType.HasValue)
            {
                // Rows without a policy, which come back as null after the left outer join, are
                // kept when a policy type is excluded.
                activitySelect.AndExpression(DbNames.ColumnPoliciesPolicytype).IsNull();
                activitySelect.Or(DbNames.ColumnPoliciesPolicytype).IsNotEqualTo(QueryHelper.GetDbValueFromPolicyType(filter.Exclude.PolicyType.Value));
                activitySelect.CloseExpression();
            }
        }

        /// <summary>
        /// Adds the detailed include exclude filter to select.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="activitySelect">The activity select.</param>
        private static void AddDetailedIncludeExcludeFilterToSelect(string tableName, DataFilter filter, Select activitySelect)
        {
            if (DataFilterUtils.AppliesToCategories(filter))
            {
                // The category column names here are not table-qualified, unlike the site, user
                // and policy columns below.
                List<string> categoryIds = new List<string>
                {
                    DbNames.ColumnDetailActivityLogsCategoriesId1, DbNames.ColumnDetailActivityLogsCategoriesId2, DbNames.ColumnDetailActivityLogsCategoriesId3
                };

                QueryHelper.AddIdsFilterForMultipleColumns(
                    categoryIds,
                    filter.Include != null ? filter.Include.CategoryIds : null,
                    activitySelect,
                    false,
                    true);

                QueryHelper.AddIdsFilterForMultipleColumns(
                    categoryIds,
                    filter.Exclude != null ? filter.Exclude.CategoryIds : null,
                    activitySelect,
                    true,
                    false);
            }

            if (DataFilterUtils.AppliesToDomains(filter))
            {
                QueryHelper.AddIdsFilterToSelect(
                    DbNames.ColumnSitesDomainid,
                    filter.Include != null ? filter.Include.DomainIds : null,
                    activitySelect,
                    false,
                    true);

                QueryHelper.AddIdsFilterToSelect(
                    DbNames.ColumnSitesDomainid,
                    filter.Exclude != null ? filter.Exclude.DomainIds : null,
                    activitySelect,
                    false,
                    false);
            }

            // always filter sites id
            if (DataFilterUtils.AppliesToSites(filter))
            {
                QueryHelper.AddIdsFilterToSelect(
                    GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsSiteId),
                    filter.Include != null ? filter.Include.SiteIds : null,
                    activitySelect,
                    false,
                    true);

                QueryHelper.AddIdsFilterToSelect(
                    GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsSiteId),
                    filter.Exclude != null ? filter.Exclude.SiteIds : null,
                    activitySelect,
                    false,
                    false);
            }

            // always filter users id
            if (DataFilterUtils.AppliesToUsers(filter))
            {
                QueryHelper.AddIdsFilterToSelect(
                    GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsUserId),
                    filter.Include != null ? filter.Include.UserIds : null,
                    activitySelect,
                    false,
                    true);

                QueryHelper.AddIdsFilterToSelect(
                    GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsUserId),
                    filter.Exclude != null ? filter.Exclude.UserIds : null,
                    activitySelect,
                    false,
                    false);
            }

            // always filter policy id
            if (DataFilterUtils.AppliesToPolicies(filter))
            {
                QueryHelper.AddIdsFilterToSelect(
                    GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsPolicyId),
                    filter.Include != null ? filter.Include.PolicyIds : null,
                    activitySelect,
                    false,
                    true);

                QueryHelper.AddIdsFilterToSelect(
                    GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsPolicyId),
                    filter.Exclude != null ? filter.Exclude.PolicyIds : null,
                    activitySelect,
                    false,
                    false);
            }

            // always filter real file type id
            if (DataFilterUtils.AppliesToRealFileTypes(filter))
            {
                QueryHelper.AddIdsFilterToSelect(
                    GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsRealtypeid),
                    filter.Include != null ? filter.Include.FileTypeIds : null,
                    activitySelect,
                    true,
                    true);

                QueryHelper.AddIdsFilterToSelect(
                    GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsRealtypeid),
                    filter.Exclude != null ? filter.Exclude.FileTypeIds : null,
                    activitySelect,
                    true,
                    false);
            }

            // always filter threat id
            if (DataFilterUtils.AppliesToViruses(filter))
            {
                QueryHelper.AddIdsFilterToSelect(
                    GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsThreatid),
                    filter.Include != null ? filter.Include.VirusIds : null,
                    activitySelect,
                    false,
                    true);

                QueryHelper.AddIdsFilterToSelect(
                    GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsThreatid),
                    filter.Exclude != null ? filter.Exclude.VirusIds : null,
                    activitySelect,
                    false,
                    false);
            }
        }

        /// <summary>
        /// Prepares requests surfing activity.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        private void PrepareGetWebRequests(DbCommand command, DALParameters parameters)
        {
            DataFilter filter = parameters.GetData<DataFilter>(typeof(DataFilter));
            PageInfo pageInfo = parameters.GetData<PageInfo>(typeof(PageInfo));
            SortInfo sortInfo = parameters.GetData<SortInfo>(typeof(SortInfo));

            var tableName = GetDetailedActivityLogTableName(filter.DateRange.Start);

            var handler = new GetWebRequestsHandler(this.providerInstance, filter, pageInfo, sortInfo, tableName);
            // The bool parameter carries the "no site duplicates per second" switch from the
            // public callers.
            handler.PrepareGetWebRequests(command, parameters.GetValueData<bool>(typeof(bool)));
        }

        /// <summary>
        /// Reads the requests surfing activity from the result reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="result">The result.</param>
        /// <param name="parameters">The parameters.</param>
        private void ReadGetWebRequests(IDataReader reader, object result, DALParameters parameters)
        {
            if (reader == null || !(result is List<WebRequestData>))
            {
                return;
            }

            DataFilter filter = parameters.GetData<DataFilter>(typeof(DataFilter));

            List<WebRequestData> data = result as List<WebRequestData>;
            while (reader.Read())
            {
                WebRequestData surfingData = new WebRequestData();
                int index = 0;
                try
                {
                    // The first column is read only to move past it.
                    DataUtils.ReadInt64(reader, index++);
                    // Timestamps in the detailed table are combined with the filter's start date,
                    // because each table holds a single day.
                    surfingData.Timestamp = DataUtils.ReadTime(filter.DateRange.Start, reader, index++);

                    surfingData.Bandwidth = new BandwidthData();
                    surfingData.Bandwidth.BytesDownloaded = DataUtils.ReadInt64(reader, index++);
                    surfingData.Bandwidth.BytesUploaded = DataUtils.ReadInt64(reader, index++);
                    surfingData.Action = DataUtils.ParseActionTypeFromDbValue(DataUtils.ReadInt16(reader, index++));

                    // reputation index
                    surfingData.ReputationIndex = DataUtils.ReadInt16(reader, index++);

                    surfingData.FullUrl = DataUtils.ReadString(reader, index++);

                    // read the category names
                    int temp = reader.GetInt16(index++);
                    surfingData.CategoryList = string.Format("{0}", temp);

                    
                    // Each category column that is present is appended to a comma list, for
                    // example "5,12". The null branches advance the index so that RealType always
                    // lands at the same column.
                    int tempCat1, tempCat2, tempCat3;
                    if (!reader.IsDBNull(index))
                    {
                        tempCat1 = reader.GetInt16(index++);
                        surfingData.CategoryList = surfingData.CategoryList + string.Format(",{0}", tempCat1);
                    
                        if (!reader.IsDBNull(index))
                        {
                            tempCat2 = reader.GetInt16(index++);
                            surfingData.CategoryList = surfingData.CategoryList + string.Format(",{0}", tempCat2);
                        }
                        else
                        {
                            index++;
                        }
                    }
                    else
                    {
                        // When the second category is null, the third is still checked, so "5,12"
                        // can come from columns one and three.
                        index++;
                        if (!reader.IsDBNull(index))
                        {
                            tempCat3 = reader.GetInt16(index++);
                            surfingData.CategoryList = surfingData.CategoryList + string.Format(",{0}", tempCat3);
                        }
                        else
                        {
                            index++;
                        }
                    }

                    surfingData.RealType = reader.GetString(index++);

                    // read the IP of the request
                    surfingData.IP = new EntityInfo();
                    surfingData.IP.Id = DataUtils.ReadInt32(reader, index++);
                    surfingData.IP.Name = reader.GetString(index++);

                    long policyId = DataUtils.ReadInt16(reader, index++);
                    // A policy id of 0 means no policy. The name, type and basic-type columns are
                    // skipped to keep the column positions aligned.
                    if (policyId == 0)
                    {
                        surfingData.Policy = null;
                        index = index + 3;
                    }
                    else
                    {
                        // populate privacy settings and read the policy name
                        surfingData.Policy = new EntityInfo();
                        surfingData.Policy.Id = policyId;
                        surfingData.Policy.Name = reader.GetString(index++);

                        surfingData.PolicyType = DataUtils.ParsePolicyTypeFromDbValue(DataUtils.ReadInt16(reader, index++));
                        surfingData.BasicPolicyType = DataUtils.ParseBasicPolicyTypeFromDbValue(DataUtils.ReadInt16(reader, index++));
                    }

                    surfingData.URL = DataUtils.ReadString(reader, index++);

                    // read the user information
                    surfingData.User = new EntityInfo();
                    surfingData.User.Id = DataUtils.ReadInt32(reader, index++);
                    surfingData.User.Name = reader.GetString(index++);

                    surfingData.MimeType = reader.GetString(index++);

                    data.Add(surfingData);
                }
                catch (InvalidCastException ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to parse sql result on GetWebRequests call. {0}", ex);
                }
            }
        }

        /// <summary>
        /// Prepares the entity name.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        private void PrepareGetEntityName(DbCommand command, DALParameters parameters)
        {
            EntityType type = parameters.GetEnumData<EntityType>(typeof(EntityType));
            long id = parameters.GetValueData<long>(typeof(long));

            var handler = new GetEntityNameHandler(this.providerInstance, type, id);
            handler.PrepareGetEntityName(command);
        }

        /// <summary>
        /// Prepares the surf time.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        private void PrepareGetSurfTime(DbCommand command, DALParameters parameters)
        {
            DataFilter filter = parameters.GetData<DataFilter>(typeof(DataFilter));
            // The entity type is read but unused; surf time is computed the same way for every
            // type.
            parameters.GetEnumData<EntityType>(typeof(EntityType));

            // read force calculation
            bool forceCalculation = parameters.GetValueData<bool>(typeof(bool));

            var handler = new GetSurfTimeCommandHandler(this.providerInstance, forceCalculation, filter);
            handler.PrepareGetSurfTimeCommandHandler(command);
        }

        /// <summary>
        /// Reads the user surf time activity.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="result">The result.</param>
        /// <param name="parameters">The parameters.</param>
        private void ReadGetUserSurfTimeActivity(IDataReader reader, object result, DALParameters parameters)
        {
            if (reader == null || !(result is List<UserSurfTimeActivity>))
            {
                return;
            }

            DataFilter filter = parameters.GetData<DataFilter>(typeof(DataFilter));
            WorkingDBType type = parameters.GetEnumData<WorkingDBType>(typeof(WorkingDBType));

            List<UserSurfTimeActivity> data = result as List<UserSurfTimeActivity>;

            // index is counted per row but is not used in the loop.
            int index = 0;
            while (reader.Read())
            {
                index++;
                UserSurfTimeActivity surfingData = new UserSurfTimeActivity();

                int readerIndex = 0;
                try
                {
                    surfingData.UserName = reader.GetString(readerIndex++);
                    surfingData.Domain = reader.GetString(readerIndex++);
                    surfingData.SurfTimeMinutes = reader.GetInt32(readerIndex++);
                    
                    // On SQL Server 2008 the first-hit column is a time value and needs
                    // SqlDataReader.GetTimeSpan. Other databases return a DateTime whose date part
                    // is replaced by the filter's day.
                    if (type == WorkingDBType.SQL2008)
                    {
                        // get the timespan column type
                        TimeSpan timespan = (reader as SqlDataReader).GetTimeSpan(readerIndex++);

                        // create a datetime from the timespan column
                        // the timestamp is relative to the timstamp, not the current day 
                        surfingData.FirstHit = new DateTime(filter.DateRange.Start.Year, filter.DateRange.Start.Month, filter.DateRange.Start.Day, timespan.Hours, timespan.Minutes, timespan.Seconds, timespan.Milliseconds);
                    }
                    else
                    {
                        // Firebird's client returns the time of day as a TimeSpan; ReadTime takes
                        // either type.
                        surfingData.FirstHit = DataUtils.ReadTime(filter.DateRange.Start, reader, readerIndex++);
                    }

                    int categoryId1 = reader.GetInt16(readerIndex++);
                    StringBuilder categoryNameList = new StringBuilder();
                    categoryNameList.AppendFormat("{0}", categoryId1);

                    // This uses the same category-list building as ReadGetWebRequests, so the
                    // column offsets stay fixed whether or not a category is null.
                    int categoryId2, categoryId3;
                    if (!reader.IsDBNull(readerIndex))
                    {
                        categoryId2 = reader.GetInt16(readerIndex++);
                        categoryNameList.AppendFormat(",{0}", categoryId2);
                    
                        if (!reader.IsDBNull(readerIndex))
                        {
                            categoryId3 = reader.GetInt16(readerIndex++);
                            categoryNameList.AppendFormat(",{0}", categoryId3);
                        }
                        else
                        {
                            readerIndex++;
                        }
                    }
                    else
                    {
                        readerIndex++;
                        if (!reader.IsDBNull(readerIndex))
                        {
                            categoryId3 = reader.GetInt16(readerIndex++);
                            categoryNameList.AppendFormat(",{0}", categoryId3);
                        }
                        else
                        {
                            readerIndex++;
                        }
                    }

                    surfingData.CategoryNameList = categoryNameList.ToString();

                    data.Add(surfingData);
                }
                catch (InvalidCastException ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to parse sql result on GetUserSurfTimeActivity call, {0}", ex);
                }
            }
        }

        /// <summary>
        /// Prepares the chart data.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        protected virtual void PrepareGetChartData(DbCommand command, DALParameters parameters)
        {
            TimeScaleType type = parameters.GetEnumData<TimeScaleType>(typeof(TimeScaleType));
            Metric metric = parameters.GetEnumData<Metric>(typeof(Metric));
            DataFilter filter = parameters.GetData<DataFilter>(typeof(DataFilter));

            var handler = new GetChartDataHandler(this.providerInstance, filter, metric, type);
            handler.PrepareGetChartData(command);
        }

        /// <summary>
        /// Gets the name of the detailed activity log table.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns>
        /// a string containing the activity logs table name
        /// </returns>
        internal static string GetDetailedActivityLogTableName(DateTime date)
        {
            string currentDate = date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            // Daily tables are named by date and quoted so the dashes are legal. For example, 2
            // March 2024 gives "ACTIVITYLOGS_2024-03-02".
            return string.Format("\"ACTIVITYLOGS_{0}\"", currentDate);
        }

        /// <summary>
        /// Reads the surfing activity result.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="result">The result.</param>
        /// <param name="parameters">The parameters.</param>
        private void ReadGetChartData(IDataReader reader, object result, DALParameters parameters)
        {
            if (reader == null || !(result is List<ChartData>))
            {
                return;
            }

            List<ChartData> data = result as List<ChartData>;
            TimeScaleType type = parameters.GetEnumData<TimeScaleType>(typeof(TimeScaleType));
            parameters.GetEnumData<Metric>(typeof(Metric));
            DataFilter filter = parameters.GetData<DataFilter>(typeof(DataFilter));
            // Chart reads are shared by activity and search charts; whichever filter is present
            // supplies the date range. It assumes at least one of the two is set.
            SearchDataFilter searchFilter = parameters.GetData<SearchDataFilter>(typeof(SearchDataFilter));

            while (reader.Read())
            {
                int index = 0;
                ChartData chartData = new ChartData();

                try
                {
                    // The two leading integers are date parts, whose meaning depends on the time
                    // scale, and CalculateDateValue turns them into the chart key.
                    int key1 = DataUtils.ReadInt32(reader, index++);
                    int key2 = DataUtils.ReadInt32(reader, index++);
                    long value = 0;

                    //// will read alongside reader
                    Type valueType = reader[index].GetType();
                    if (valueType == typeof(short))
                    {
                        value = reader.GetInt16(index++);
                    }
                    else if (valueType == typeof(int))
                    {
                        value = reader.GetInt32(index++);
                    }
                    else
                    {
                        value = reader.GetInt64(index++);
                    }

                    chartData.Key = DataUtils.CalculateDateValue(key1, key2, type, filter != null ? filter.DateRange : searchFilter.DateRange);
                    chartData.Value = value;
                    data.Add(chartData);
                }
                catch (InvalidCastException ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to parse sql result on GetChartData call. {0}", ex);
                }
            }
        }

        /// <summary>
        /// Prepares the chart data.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        protected void PrepareGetSurfChartByHour(DbCommand command, DALParameters parameters)
        {
            DataFilter filter = parameters.GetData<DataFilter>(typeof(DataFilter));
            string tableName = GetDetailedActivityLogTableName(filter.DateRange.Start);

            // get the minutes online by using the join based on the minute column of the table
            Select firstSubSelect = this.providerInstance.GetEmptySelect();
            // The inner query yields one row per minute and user with activity, and the outer
            // query counts those rows per hour. For example, 3 users active in 20 minutes of hour
            // 9 gives 60 for that hour.
            firstSubSelect.AddColumn(DbNames.ColumnMinutesMinute, DbNames.ResultColumnMinute).AddColumn(GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsUserId));
            firstSubSelect.From(DbNames.TableMinutes);

            // the bio join for detailed
            firstSubSelect.AddJoin(QueryHelper.GetMinuteActivityJoin(tableName));

            // apply the filters related to filtering in / out
            AddDetailedActivityFiltersToSelect(tableName, firstSubSelect, filter, true);
            firstSubSelect.GroupBy(DbNames.ColumnMinutesMinute, GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsUserId));
            // The inner select must be rendered before the outer one, because FromInner reads the
            // command text.
            firstSubSelect.PrepareCommand(command);

            // count the online users per minute
            Select select = this.providerInstance.GetEmptySelect();
            select.AddAggregator(DbNames.ResultColumnMinute, DbNames.ResultColumnHour).ExtractHour();
            select.AddAggregator("0", DbNames.ResultColumnSurfTime).Count();
            select.FromInner(command.CommandText, DbNames.ResultTabel);
            select.GroupBy(DbNames.ResultColumnHour);
            select.PrepareCommand(command);
        }

        /// <summary>
        /// Reads the user online chart result.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="result">The result.</param>
        /// <param name="parameters">The parameters.</param>
        protected void ReadGetSurfChartByHour(IDataReader reader, object result, DALParameters parameters)
        {
            if (reader == null || !(result is List<ChartData>))
            {
                return;
            }

            List<ChartData> data = result as List<ChartData>;
            DataFilter filter = parameters.GetData<DataFilter>(typeof(DataFilter));

            while (reader.Read())
            {
                int index = 0;
                ChartData chartData = new ChartData();

                try
                {
                    int hour = DataUtils.ReadInt32(reader, index++);
                    long value = 0;

                    //// will read alongside reader
                    Type valueType = reader[index].GetType();
                    if (valueType == typeof(short))
                    {
                        value = reader.GetInt16(index++);
                    }
                    else if (valueType == typeof(int))
                    {
                        value = reader.GetInt32(index++);
                    }
                    else
                    {
                        value = reader.GetInt64(index++);
                    }

                    chartData.Key = new DateTime(filter.DateRange.Start.Year, filter.DateRange.Start.Month, filter.DateRange.Start.Day);
                    // The key is midnight of the filtered day plus the returned hour, for example
                    // 14 giving 14:00 that day.
                    chartData.Key = chartData.Key.AddHours(hour);

                    chartData.Value = value;
                    data.Add(chartData);
                }
                catch (InvalidCastException ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to parse sql result on GetSurfChartByHour call. {0}", ex);
                }
            }
        }

        /// <summary>
        /// Prepares the calculate sum.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        protected virtual void PrepareCalculateSum(DbCommand command, DALParameters parameters)
        {
            Metric metric = parameters.GetEnumData<Metric>(typeof(Metric));
            DataFilter filter = parameters.GetData<DataFilter>(typeof(DataFilter));

            var handler = new CalculateSumHandler(this.providerInstance, metric, filter);
            handler.PrepareCalculateSum(command);
        }

        /// <summary>
        /// Prepares the calculate peek day.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        protected virtual void PrepareCalculatePeekDay(DbCommand command, DALParameters parameters)
        {
            Metric metric = parameters.GetEnumData<Metric>(typeof(Metric));
            DataFilter filter = parameters.GetData<DataFilter>(typeof(DataFilter));

            var handler = new CalculatePeekDayHandler(this.providerInstance, filter, metric);
            handler.PrepareCalculatePeekDay(command);
        }

        /// <summary>
        /// Prepares the top entity.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        private void PrepareGetTopEntity(DbCommand command, DALParameters parameters)
        {
            EntityType type = parameters.GetEnumData<EntityType>(typeof(EntityType));
            DataFilter filter = parameters.GetData<DataFilter>(typeof(DataFilter));
            var handler = new GetTopEntityHandler(this.providerInstance, filter, type);
            handler.PrepareGetTopEntity(command);
        }

        /// <summary>
        /// Reads the top entity result.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="result">The result.</param>
        /// <param name="parameters">The parameters.</param>
        private void ReadGetTopEntity(IDataReader reader, object result, DALParameters parameters)
        {
            if (reader == null || !(result is TopEntityData))
            {
                return;
            }
            
            TopEntityData data = result as TopEntityData;

            // read the results
            if (reader.Read())
            {
                try
                {
                    int index = 0;

                    data.Entity = new EntityInfo();
                    // The id column type varies by entity, so it is read by its runtime type.
                    // Wider types are read as Int64.
                    Type idType = reader[index].GetType();
                    if (idType == typeof(short))
                    {
                        data.Entity.Id = DataUtils.ReadInt16(reader, index++);
                    }
                    else if (idType == typeof(int))
                    {
                        data.Entity.Id = DataUtils.ReadInt32(reader, index++);
                    }
                    else
                    {
                        data.Entity.Id = DataUtils.ReadInt64(reader, index++);
                    }

                    data.Entity.Name = reader.GetString(index++);
                    // The hit count is read as 64-bit and cast to int, so very large counts wrap.
                    data.HitsCount = (int)DataUtils.ReadInt64(reader, index++);
                    data.UsersCount = DataUtils.ReadInt32(reader, index++);
                }
                catch (InvalidCastException ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to parse TopEntity. {0}", ex);
                }
            }
            else
            {
                // An empty result is marked with Id -1 so callers can tell there is no top entity.
                data.Entity = new EntityInfo { Id = -1 };
            }
        }

        /// <summary>
        /// Prepares the rank.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        protected virtual void PrepareGetRank(DbCommand command, DALParameters parameters)
        {
            Metric metric = parameters.GetEnumData<Metric>(typeof(Metric));
            DataFilter filter = parameters.GetData<DataFilter>(typeof(DataFilter));
            EntityType type = parameters.GetEnumData<EntityType>(typeof(EntityType));

            // search for the rank for the current entity, 
            // get the current value first
            long value = this.CalculateSum(metric, filter, true);

            var handler = new GetRankHandler(this.providerInstance, value, metric, filter, type);
            handler.PrepareGetRank(command);
        }

        /// <summary>
        /// Prepares the entity list.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        private void PrepareGetEntityList(DbCommand command, DALParameters parameters)
        {
            EntityType type = parameters.GetEnumData<EntityType>(typeof(EntityType));
            string[] names = parameters.GetData<string[]>(typeof(string[]));

            // temporary hack for never changing the values
            List<string> newNames = names.ToList();
            // The single display name "uncategorized sites" stands for three stored categories, so
            // it is expanded to all three names. Only the first match is replaced.
            if (type == EntityType.Category)
            {
                int index = newNames.FindIndex(item => item.Equals("uncategorized sites", StringComparison.InvariantCultureIgnoreCase));
                if (index >= 0)
                {
                    newNames.RemoveAt(index);
                    newNames.Add("Uncategorized");
                    newNames.Add("Unknown");
                    newNames.Add("Unavailable");
                }
            }

            var handler = new GetEntitiesListHandler(this.providerInstance, type, newNames);
            handler.PrepareGetEntityList(command);
        }

        /// <summary>
        /// Reads the entity list.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="result">The result.</param>
        /// <param name="parameters">The parameters.</param>
        private void ReadGetEntityList(IDataReader reader, object result, DALParameters parameters)
        {
            if (reader == null || !(result is List<EntityInfo>))
            {
                return;
            }

            List<EntityInfo> data = result as List<EntityInfo>;

            while (reader.Read())
            {
                int index = 0;
                try
                {
                    var entryData = new EntityInfo();
                    Type idType = reader[index].GetType();
                    if (idType == typeof(short))
                    {
                        entryData.Id = DataUtils.ReadInt16(reader, index++);
                    }
                    else
                    {
                        entryData.Id = DataUtils.ReadInt32(reader, index++);
                    }

                    entryData.Name = reader.GetString(index++);
                    data.Add(entryData);
                }
                catch (InvalidCastException ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to parse sql result on GetEntityList. {0}", ex);
                }
            }
        }

        /// <summary>
        /// Prepares the surf time activity.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        private void PrepareGetSurfTimeActivity(DbCommand command, DALParameters parameters)
        {
            DataFilter filter = parameters.GetData<DataFilter>(typeof(DataFilter));
            PageInfo pageInfo = parameters.GetData<PageInfo>(typeof(PageInfo));
            SortInfo sortInfo = parameters.GetData<SortInfo>(typeof(SortInfo));

            var handler = new GetSurfTimeActivityHandler(this.providerInstance, filter, sortInfo, pageInfo);
            handler.PrepareGetSurfTimeActivityHandler(command);
        }

        /// <summary>
        /// Prepares the add alert.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        private void PrepareAddAlert(DbCommand command, DALParameters parameters)
        {
            AlertLogData alertData = parameters.GetData<AlertLogData>(typeof(AlertLogData));
            if (alertData == null)
            {
                return;
            }

            QueryHelper.CompleteAddAlertCommand(command, alertData);
        }

        /// <summary>
        /// Prepares the alert approval.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        private void PrepareApproveAlert(DbCommand command, DALParameters parameters)
        {
            QueryHelper.CompleteApproveAlertCommand(command, parameters.GetValueData<long>(typeof(long)),
                this.providerInstance.GetPoolDataAccessor().GetDBType());
        }

        /// <summary>
        /// Prepares the alert removal.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        private void PrepareRemoveAlert(DbCommand command, DALParameters parameters)
        {
            QueryHelper.CompleteRemoveAlertCommand(command, parameters.GetValueData<long>(typeof(long)));
        }

        /// <summary>
        /// Prepares the first day with data query.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        private void PrepareGetFirstDayWithData(DbCommand command, DALParameters parameters)
        {
            var handler = new GetFirstDayWithDataHandler(this.providerInstance);
            handler.PrepareCommand(command);
        }

        /// <summary>
        /// Prepares the data retention.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The retention date and the detailed retention date.</param>
        private void PrepareDataRetention(DbCommand command, DALParameters parameters)
        {
            DateTime[] dates = parameters.GetData<DateTime[]>(typeof(DateTime[]));
            QueryHelper.CompleteDataRetentionCommand(command, dates[0], dates[1]);
        }

        /// <summary>
        /// Prepares the alerts.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        private void PrepareGetAlerts(DbCommand command, DALParameters parameters)
        {
            DateRange range = parameters.GetData<DateRange>(typeof(DateRange));
            PageInfo pageInfo = parameters.GetData<PageInfo>(typeof(PageInfo));

            var handler = new GetAlertsHandler(this.providerInstance, range, pageInfo);
            handler.PrepareGetAlerts(command);
        }

        private void PrepareGetAlertsOfFilter(DbCommand command, DALParameters parameters)
        {
            QueryHelper.CompleteGetAlertsCommand(command, parameters.GetData<AlertsFilter>(typeof(AlertsFilter)));
        }

        /// <summary>
        /// Reads the alerts.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="result">The result.</param>
        /// <param name="parameters">The parameters.</param>
        private void ReadGetAlerts(IDataReader reader, object result, DALParameters parameters)
        {
            if (reader == null || !(result is List<AlertLogData>))
            {
                return;
            }

            List<AlertLogData> data = result as List<AlertLogData>;
            while (reader.Read())
            {
                int index = 0;
                try
                {
                    AlertLogData entry = new AlertLogData
                    {
                        Name = DataUtils.ReadString(reader, index++),
                        TriggerDate = DataUtils.ReadDateTime(reader, index++), 
                        AlertType = DataUtils.ParseAlertTypeFromDbValue(DataUtils.ReadInt16(reader, index++)), 
                        User = DataUtils.ReadString(reader, index++), 
                        NotificationMessage = DataUtils.ReadString(reader, index++)
                    };
                    // The alerts of a filter also carry their approval, details and e-mail address.
                    if (reader.FieldCount > index)
                    {
                        entry.IsApproved = new[] { "T", "1", "True" }.Contains(reader.GetValue(index++).ToString());
                        entry.Details = DataUtils.ReadString(reader, index++);
                        entry.EmailAddress = DataUtils.ReadString(reader, index++);
                    }

                    data.Add(entry);
                }
                catch (InvalidCastException ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to parse sql result on GetAlerts call. {0}", ex.Message);
                }
            }
        }

        /// <summary>
        /// Prepares the add search term.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        private void PrepareAddSearchTerm(DbCommand command, DALParameters parameters)
        {
            SearchTermData search = parameters.GetData<SearchTermData>(typeof(SearchTermData));
            if (search == null)
            {
                return;
            }

            QueryHelper.CompleteAddSearchTermCommand(command, search);
        }

        /// <summary>
        /// Prepares the read seach entities list.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        private void PrepareGetSeachEntitiesList(DbCommand command, DALParameters parameters)
        {
            SearchEntityType type = parameters.GetEnumData<SearchEntityType>(typeof(SearchEntityType));
            string[] names = parameters.GetData<string[]>(typeof(string[]));

            var handler = new GetEntitiesListHandler(this.providerInstance, type, names.ToList());
            handler.PrepareGetEntityList(command);
        }

        /// <summary>
        /// Prepares the get search count.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        private void PrepareGetSearchCount(DbCommand command, DALParameters parameters)
        {
            SearchEntityType type = parameters.GetEnumData<SearchEntityType>(typeof(SearchEntityType));
            SearchDataFilter filter = parameters.GetData<SearchDataFilter>(typeof(SearchDataFilter));

            var handler = new GetCountHandler(type, filter, this.providerInstance);
            handler.PrepareGetCount(command);
        }

        /// <summary>
        /// Prepares the search hits count.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        private void PrepareGetSearchHitsCount(DbCommand command, DALParameters parameters)
        {
            SearchDataFilter filter = parameters.GetData<SearchDataFilter>(typeof(SearchDataFilter));

            var handler = new GetHitsCountHandler(filter, this.providerInstance);
            handler.PrepareGetHitsCount(command);
        }

        /// <summary>
        /// Prepares the get search entities statistics.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        private void PrepareGetSearchEntitiesStatistics(DbCommand command, DALParameters parameters)
        {
            SearchEntityType entityType = parameters.GetEnumData<SearchEntityType>(typeof(SearchEntityType));
            SearchDataFilter filter = parameters.GetData<SearchDataFilter>(typeof(SearchDataFilter));
            PageInfo pageInfo = parameters.GetData<PageInfo>(typeof(PageInfo));
            SearchSort sort = parameters.GetData<SearchSort>(typeof(SearchSort));

            var handler = new GetSearchEntitiesStatisticsHandler(this.providerInstance, entityType, filter, pageInfo, sort);
            handler.PrepareGetSearchEntitiesStatistics(command);
        }

        /// <summary>
        /// Reads the get search entities statistics.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="result">The result.</param>
        /// <param name="parameters">The parameters.</param>
        private void ReadGetSearchEntitiesStatistics(IDataReader reader, object result, DALParameters parameters)
        {
            if (reader == null || !(result is List<SearchEntityData>))
            {
                return;
            }

            List<SearchEntityData> data = result as List<SearchEntityData>;

            int index = 0;
            while (reader.Read())
            {
                index++;
                SearchEntityData searchData = new SearchEntityData();

                int readerIndex = 0;
                try
                {
                    searchData.Entity = QueryReaderHelper.ReadEntityInfo(reader, ref readerIndex);
                    if (searchData.Entity == null)
                    {
                        // could not read, try with next entry
                        continue;
                    }

                    // get the search info
                    searchData.Data = new SearchData
                    {
                        HitsCount = DataUtils.ReadInt32(reader, readerIndex++), 
                        TermsCount = DataUtils.ReadInt32(reader, readerIndex++), 
                        EnginesCount = DataUtils.ReadInt32(reader, readerIndex++),
                        UsersCount = DataUtils.ReadInt32(reader, readerIndex++)
                    };

                    data.Add(searchData);
                }
                catch (InvalidCastException ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to parse sql result on GetSearchEntitiesStatistics call. {0}", ex);
                }
            }
        }

        /// <summary>
        /// Prepares the get search chart data.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        private void PrepareGetSearchChartData(DbCommand command, DALParameters parameters)
        {
            SearchEntityType entityType = parameters.GetEnumData<SearchEntityType>(typeof(SearchEntityType));
            SearchDataFilter filter = parameters.GetData<SearchDataFilter>(typeof(SearchDataFilter));
            TimeScaleType timeScale = parameters.GetEnumData<TimeScaleType>(typeof(TimeScaleType));

            var handler = new GetSearchChartDataHandler(this.providerInstance, filter, entityType, timeScale);
            handler.PrepareGetSearchChartData(command);
        }

        /// <summary>
        /// Prepares the get search requests.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        private void PrepareGetSearchRequests(DbCommand command, DALParameters parameters)
        {
            SearchDataFilter filter = parameters.GetData<SearchDataFilter>(typeof(SearchDataFilter));
            PageInfo pageInfo = parameters.GetData<PageInfo>(typeof(PageInfo));
            SearchSort sort = parameters.GetData<SearchSort>(typeof(SearchSort));

            var handler = new GetSearchRequestsHandler(this.providerInstance, filter, pageInfo, sort);
            handler.PrepareGetSearchRequests(command);
        }

        /// <summary>
        /// Prepares the search entity name.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        private void PrepareGetSearchEntityName(DbCommand command, DALParameters parameters)
        {
            SearchEntityType type = parameters.GetEnumData<SearchEntityType>(typeof(SearchEntityType));
            int id = parameters.GetValueData<int>(typeof(int));

            var handler = new GetEntityNameHandler(this.providerInstance, type, id);
            handler.PrepareGetEntityName(command);
        }

        /// <summary>
        /// Reads the requests searching activity.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="result">The result.</param>
        /// <param name="parameters">The parameters.</param>
        private void ReadGetSearchRequests(IDataReader reader, object result, DALParameters parameters)
        {
            if (reader == null || !(result is List<SearchRequestData>))
            {
                return;
            }

            List<SearchRequestData> data = result as List<SearchRequestData>;

            while (reader.Read())
            {
                int index = 0;
                try
                {
                    // The first column is read only to move past it.
                    reader.GetInt32(index++);
                    var entity = new SearchRequestData
                    {
                        Timestamp = DataUtils.ReadDateTime(reader, index++), 
                        User = new EntityInfo
                        {
                            Id = DataUtils.ReadInt32(reader, index++), 
                            Name = DataUtils.ReadString(reader, index++)
                        }, 
                        SearchTerm = DataUtils.ReadString(reader, index++), 
                        Engine = new EntityInfo
                        {
                            Id = DataUtils.ReadInt16(reader, index++), 
                            Name = DataUtils.ReadString(reader, index)
                        }
                    };

                    data.Add(entity);
                }
                catch (InvalidCastException ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to parse sql result on GetSearchRequests call. {0}", ex);
                }
            }
        }

        /// <summary>
        /// Prepares the security chart data.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        private void PrepareGetSecurityChartData(DbCommand command, DALParameters parameters)
        {
            TimeScaleType type = parameters.GetEnumData<TimeScaleType>(typeof(TimeScaleType));
            BasicPolicyType policyType = parameters.GetEnumData<BasicPolicyType>(typeof(BasicPolicyType));
            DataFilter filter = parameters.GetData<DataFilter>(typeof(DataFilter));

            var handler = new GetSecurityChartDataHandler(this.providerInstance, filter, type, policyType);
            handler.PrepareGetChartData(command);
        }

        /// <summary>
        /// Prepares the calculate security count.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        private void PrepareCalculateSecurityCount(DbCommand command, DALParameters parameters)
        {
            BasicPolicyType type = parameters.GetEnumData<BasicPolicyType>(typeof(BasicPolicyType));
            DataFilter filter = parameters.GetData<DataFilter>(typeof(DataFilter));

            var handler = new CalculateSecurityCountHandler(this.providerInstance, filter, type);
            handler.PrepareCalculateSecurityCount(command);
        }

        /// <summary>
        /// Prepares the virus statistics.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        private void PrepareGetVirusStatistics(DbCommand command, DALParameters parameters)
        {
            DataFilter filter = parameters.GetData<DataFilter>(typeof(DataFilter));
            PageInfo pageInfo = parameters.GetData<PageInfo>(typeof(PageInfo));
            SortInfo sortInfo = parameters.GetData<SortInfo>(typeof(SortInfo));

            var handler = new GetVirusStatisticsHandler(this.providerInstance, filter, pageInfo, sortInfo);
            handler.PrepareGetVirusStatisticsHandler(command);
        }

        /// <summary>
        /// Reads of the virus statistics.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="result">The result.</param>
        /// <param name="parameters">The parameters.</param>
        private void ReadGetVirusStatistics(IDataReader reader, object result, DALParameters parameters)
        {
            if (reader == null || !(result is List<VirusData>))
            {
                return;
            }

            List<VirusData> data = result as List<VirusData>;

            while (reader.Read())
            {
                int index = 0;
                try
                {
                    var entity = new VirusData
                    {
                        ID = DataUtils.ReadInt32(reader, index++),
                        Name = DataUtils.SafeConvertString(reader.GetString(index++)),
                        HitsCount = DataUtils.ReadInt64(reader, index++),
                        UserCount = DataUtils.ReadInt32(reader, index++)
                    };

                    data.Add(entity);
                }
                catch (InvalidCastException ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to parse sql result on GetVirusStatistics call. {0}", ex);
                }
            }
        }

        /// <summary>
        /// Gets the category for the given id.
        /// </summary>
        /// <param name="id">The category id.</param>
        /// <returns>the matching category name</returns>
        public string GetCategoryForId(long id)
        {
            return this.categoryMapper.GetCategoryForId(id);
        }

        #region Service API
        
        /// <summary>
        /// Adds the bulk request messages.
        /// </summary>
        /// <param name="messages">The messages.</param>
        /// <returns>True / false based on success</returns>
        public bool AddBulkRequestMessages(IEnumerable<RequestMessage> messages)
        {
            if (messages.IsNullOrEmpty())
            {
                return false;
            }

            lock (this)
            {
                // The array is passed as one argument (not as the params array itself), so the
                // accessors find it as a RequestMessage[].
                this.providerInstance.GetPoolDataAccessor().ExecuteBulkNonQuery(this.PrepareAddBulkMessageRequests, (object)messages.ToArray());
            }

            return true;
        }

        /// <summary>
        /// Prepares the add and update bulk wrs request.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="position">The position.</param>
        /// <param name="hasNext">if it has next</param>
        private void PrepareAddBulkMessageRequests(DbCommand command, DALParameters parameters, int position, ref bool hasNext)
        {
            RequestMessage[] messages = parameters.GetData<RequestMessage[]>(typeof(RequestMessage[]));
            if (messages.IsNullOrEmpty())
            {
                hasNext = false;
                return;
            }

            // The bulk executor calls this once per position; hasNext stays true until the last
            // element is prepared. For 3 messages, positions 0 and 1 report more to come, and
            // position 2 reports none.
            hasNext = position < messages.Count() - 1;
            QueryHelper.CompleteAddMessageRequestLogCommand(command, messages.ElementAt(position));
        }
        #endregion
    }
}
