using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Dal
{
    /// <summary>
    /// Exported as a single shared MEF part, so every importer gets the same instance and the same
    /// cached adaptor and readiness state. Nothing here locks, so concurrent first calls can each
    /// build an adaptor.
    /// </summary>
    [Export(typeof(IDataLayer))]
    [Export(typeof(IDataReceiver))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class DataLayer : IDataLayer, IDataReceiver
    {
        /// <summary>
        /// Created lazily by GetDataAdaptor on the first call without settings and reused
        /// afterwards. Adaptors built for validation settings are never stored here.
        /// </summary>
        private DbAdaptor dataAdaptor = null;
        /// <summary>
        /// Holds the cached schema check result. It is created together with this object, so MEF
        /// composition of the controller runs during construction of the data layer.
        /// </summary>
        private readonly DataLayerAccessControler dalAccessControler = new DataLayerAccessControler();

        // used to group activities performed by several methods into a single one
        private static readonly Guid dataReceiverActivityId = new Guid("{C93CC3CC-7BE5-4877-BF77-3B7DFCD96BE9}");

        #region Public Methods
        /// <summary>
        /// Returns number of entities to be used in paging calculation
        /// </summary>
        /// <param name="type">Entity type to return count for</param>
        /// <param name="filter">Allows you to specify filtering parameters for the method call</param>
        /// <returns>Number of entities</returns>
        public int GetCount(EntityType type, DataFilter filter)
        {
            // Validation runs before any adaptor is created, so invalid arguments never trigger a
            // database readiness check.
            ParameterValidator.ValidateGetCount(type, filter);

            var adaptor = this.GetDataAdaptor();

            // The readiness flag is computed at every call and passed down, so the adaptor decides
            // what to return when the database is not ready. Once a check has returned OK, this
            // costs no database round trip.
            return adaptor.GetCount(type, filter, this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Returns total count of hits given request contained
        /// </summary>
        /// <param name="filter">Allows you to specify filtering parameters for the method call</param>
        /// <returns>Number of hits</returns>
        public int GetHitsCount(DataFilter filter)
        {
            ParameterValidator.ValidateGetHitsCount(filter);

            var adaptor = this.GetDataAdaptor();

            return adaptor.GetHitsCount(filter, this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Returns detailed entity list with statistical information
        /// </summary>
        /// <param name="type">Entity type to return list for</param>
        /// <param name="info">Entity info to return</param>
        /// <param name="filter">Allows you to specify filtering parameters for the method call</param>
        /// <param name="pageInfo">Paging information</param>
        /// <param name="sort">Sort information</param>
        /// <returns>Entities statistics list</returns>
        public IEnumerable<EntityData> GetEntitiesStatistics(EntityType type, StatisticInfo info, DataFilter filter,
                                                             PageInfo pageInfo, SortInfo sort)
        {
            ParameterValidator.ValidateGetEntitiesStatistics(type, info, filter, pageInfo, sort);

            var adaptor = this.GetDataAdaptor();

            return adaptor.GetEntitiesStatistics(type, info, filter, pageInfo, sort, this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Returns request list
        /// </summary>
        /// <param name="filter">Allows you to specify filtering parameters for the method call</param>
        /// <param name="pageInfo">Paging information</param>
        /// <param name="sort">Sort information</param>
        /// <returns>Web request list</returns>
        public IEnumerable<WebRequestData> GetWebRequests(DataFilter filter, PageInfo pageInfo, SortInfo sort)
        {
            ParameterValidator.ValidateGetWebRequests(filter, pageInfo, sort);

            var adaptor = this.GetDataAdaptor();

            return adaptor.GetWebRequests(filter, pageInfo, sort, this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Returns web request list.
        /// If site is both accessed and blocked within a second, only one of its occurances will be returned.
        /// </summary>
        /// <param name="filter">Allows you to specify filtering parameters for the method call</param>
        /// <param name="pageInfo">Paging information</param>
        /// <param name="sort">Sort information</param>
        /// <returns>Web request list</returns>
        public IEnumerable<WebRequestData> GetWebRequestsWithNoSitesDuplicatesPerSec(DataFilter filter, PageInfo pageInfo, SortInfo sort)
        {
            // Uses the same validation as GetWebRequests because both take identical filter,
            // paging and sort arguments.
            ParameterValidator.ValidateGetWebRequests(filter, pageInfo, sort);

            var adaptor = this.GetDataAdaptor();

            return adaptor.GetWebRequestsWithNoSitesDuplicatesPerSec(filter, pageInfo, sort, this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Returns information about specified entity
        /// </summary>
        /// <param name="type">Entity type to return information for</param>
        /// <param name="id">Entity id to return information for</param>
        /// <returns>Entity information</returns>
        public EntityInfo GetEntityData(EntityType type, long id)
        {
            ParameterValidator.ValidateGetEntityData(type, id);

            var adaptor = this.GetDataAdaptor();

            return adaptor.GetEntityData(type, id, this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Returns time of a day(in hours and minutes) spent by users while surfing the web given request
        /// </summary>
        /// <returns>Time in hours</returns>
        /// <param name="type">Selects calculation method</param>
        /// <param name="filter">Allows you to specify filtering parameters for the method call</param>
        /// <param name="forceCalculation">Force calculation flag</param>
        public int GetSurfTime(EntityType type, DataFilter filter, bool forceCalculation = false)
        {
            ParameterValidator.ValidateGetSurfTime(type, filter);

            var adaptor = this.GetDataAdaptor();

            // forceCalculation is passed through unchanged; this layer gives it no meaning of its
            // own.
            return adaptor.GetSurfTime(type, filter, this.dalAccessControler.IsDbReady(adaptor), forceCalculation);
        }

        /// <summary>
        /// Returns chart data list for a given strided time period.
        /// </summary>
        /// <param name="metric">Metric selects what to return for each time period</param>
        /// <param name="filter">Allows you to specify filtering parameters for the method call</param>
        /// <param name="chartType">Chart stride</param>
        /// <param name="forceCalculation">Force calculation flag</param>
        /// <returns>Chart data list</returns>
        public IEnumerable<ChartData> GetChartData(Metric metric, DataFilter filter, TimeScaleType chartType, bool forceCalculation = false)
        {
            ParameterValidator.ValidateGetChartData(metric, filter, chartType);

            var adaptor = this.GetDataAdaptor();

            return adaptor.GetChartData(metric, filter, chartType, this.dalAccessControler.IsDbReady(adaptor), forceCalculation);
        }

        /// <summary>
        /// Returns user surf time activity
        /// </summary>
        /// <param name="filter">Allows you to specify filtering parameters for the method call</param>
        /// <param name="pageInfo">Paging information</param>
        /// <param name="sort">Sorting parameters</param>
        /// <returns>User surf time activity list</returns>
        public IEnumerable<UserSurfTimeActivity> GetUserSurfTimeActivity(DataFilter filter, PageInfo pageInfo, SortInfo sort)
        {
            ParameterValidator.ValidateGetUserSurfTimeActivity(filter, pageInfo, sort);

            var adaptor = this.GetDataAdaptor();

            return adaptor.GetUserSurfTimeActivity(filter, pageInfo, sort, this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Calculates the sum of the number for a given metric inside the filter provided
        /// </summary>
        /// <param name="metric">Metric name</param>
        /// <param name="filter">Filter</param>
        /// <returns>Sum count</returns>
        public long CalculateSum(Metric metric, DataFilter filter)
        {
            ParameterValidator.ValidateCalculateSum(metric, filter);

            var adaptor = this.GetDataAdaptor();

            return adaptor.CalculateSum(metric, filter, this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Returns peek day of the selected metric for  a given period
        /// e.g. day with the biggest number of requests
        /// </summary>
        /// <param name="metric">Metric name</param>
        /// <param name="filter">Filter</param>
        /// <returns>Date for the day with the biggest volume for the given metric</returns>
        public DateTime CalculatePeekDay(Metric metric, DataFilter filter)
        {
            ParameterValidator.ValidateCalculatePeekDay(metric, filter);

            var adaptor = this.GetDataAdaptor();

            return adaptor.CalculatePeekDay(metric, filter, this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Selects the most popular one of a given entity type.
        /// e.g. the site with most number of requests, user with highest surf time etc.
        /// </summary>
        /// <param name="type">Entity type for which the most popular entity is returned</param>
        /// <param name="filter">Filter</param>
        /// <returns>The most popular entity</returns>
        public TopEntityData GetTopEntity(EntityType type, DataFilter filter)
        {
            ParameterValidator.ValidateGetTopEntity(type, filter);

            var adaptor = this.GetDataAdaptor();

            return adaptor.GetTopEntity(type, filter, this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Returns rank of the current entity for a given metric.
        /// e.g. position of an entity used to uonstruct its "Top 10" position
        /// </summary>
        /// <param name="type">Entity type to return rank for</param>
        /// <param name="metric">Metric to calculate the rank</param>
        /// <param name="filter">Filter</param>
        /// <returns>Entity rank</returns>
        public int GetRank(EntityType type, Metric metric, DataFilter filter)
        {
            ParameterValidator.ValidateGetRank(type, metric, filter);

            var adaptor = this.GetDataAdaptor();

            return adaptor.GetRank(type, metric, filter, this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Returns timestamp for the first web request matching the filter
        /// </summary>
        /// <param name="filter">Filters</param>
        /// <returns>Timestamp of the first request</returns>
        public DateTime GetFirstHitTime(DataFilter filter)
        {
            ParameterValidator.ValidateGetFirstHitTime(filter);
            // Unlike most queries, no readiness flag is computed or passed here, so a database
            // that is not ready does not get its status re-checked on this path.
            return this.GetDataAdaptor().GetFirstHitTime(filter);
        }

        /// <summary>
        /// Returns timestamp for the last web request matching the filter
        /// </summary>
        /// <param name="filter">Filters</param>
        /// <returns>Timestamp of the last request</returns>
        public DateTime GetLastHitTime(DataFilter filter)
        {
            ParameterValidator.ValidateGetLastHitTime(filter);
            return this.GetDataAdaptor().GetLastHitTime(filter);
        }

        /// <summary>
        /// Retrieves entity id's from a list of entity names or retrieves all entities if names parameter is null.
        /// </summary>
        /// <param name="type">Entity type</param>
        /// <param name="names">Entity names or null to retrieve all entities</param>
        /// <returns>EntityInfo list</returns>
        public IEnumerable<EntityInfo> GetEntityList(EntityType type, IEnumerable<string> names)
        {
            // Only the type is validated, because names may legitimately be null to request every
            // entity.
            ParameterValidator.ValidateGetEntityList(type);

            var adaptor = this.GetDataAdaptor();
            return adaptor.GetEntityList(type, names, this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Launches database schema creation using configured parameters
        /// </summary>
        /// <param name="configuration">Database configuration settings</param>
        public bool CreateDatabaseSchema(DatabaseSettings configuration)
        {
            // A validation adaptor is built from the given settings, and that call also resets the
            // cached readiness status. The next query therefore re-checks the schema after
            // creation. The method returns true whenever no exception is thrown.
            this.GetDataAdaptor(configuration).CreateDatabaseSchema(configuration);
            return true;
        }

        /// <summary>
        /// Validates database content
        /// </summary>
        /// <param name="configuration">Database configuration settings</param>
        /// <returns>SchemaCheckResult</returns>
        public SchemaCheckResult CheckDatabaseVersion(DatabaseSettings configuration)
        {
            // Resets the cached readiness status as a side effect of building the validation
            // adaptor, so a version check always forces the next query to check again.
            return this.GetDataAdaptor(configuration).CheckDatabaseVersion(configuration);
        }

        /// <summary>
        /// Checks whether database is ready for querying data
        /// </summary>
        /// <returns>True if database is ready</returns>
        public bool IsDatabaseReady()
        {
            var adaptor = this.GetDataAdaptor();
            // A failed check is not cached as final; every call re-queries the database until the
            // status becomes OK.
            return this.dalAccessControler.IsDbReady(adaptor);
        }

        /// <summary>
        /// Adds new alert entity to the database
        /// </summary>
        /// <param name="alert">Alert entity</param>
        public void AddAlert(AlertLogData alert)
        {
            // Writes skip the readiness check, so inserts go to the database even if the schema
            // has not been confirmed.
            this.GetDataAdaptor().AddAlert(alert);
        }

        /// <summary>
        /// Returns a list of alerts that occured withing the specified time period
        /// </summary>
        /// <param name="range">Date range</param>
        /// <param name="pageInfo">Paging information</param>
        /// <returns>Alert list</returns>
        public IEnumerable<AlertLogData> GetAlerts(DateRange range, PageInfo pageInfo)
        {
            ParameterValidator.ValidateGetAlerts(range, pageInfo);
            var adaptor = this.GetDataAdaptor();
            return adaptor.GetAlerts(range, pageInfo, this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Returns the alerts with the filter's ids, in their order; the sort info is not applied.
        /// </summary>
        public IEnumerable<AlertLogData> GetAlerts(AlertsFilter filter, PageInfo pageInfo, SortInfo sortInfo)
        {
            var adaptor = this.GetDataAdaptor();
            return adaptor.GetAlerts(filter, this.dalAccessControler.IsDbReady(adaptor)).Skip(pageInfo.StartRecord).Take(pageInfo.RecordCount);
        }

        /// <summary>
        /// Marks an alert log entry as approved
        /// </summary>
        /// <param name="alertId">Alert log id</param>
        public void ApproveAlert(long alertId)
        {
            // Like the other writes, no readiness check is made.
            this.GetDataAdaptor().ApproveAlert(alertId);
        }

        /// <summary>
        /// Removes an alert log entry from the database
        /// </summary>
        /// <param name="alertId">Alert log id</param>
        public void RemoveAlert(long alertId)
        {
            this.GetDataAdaptor().RemoveAlert(alertId);
        }

        /// <summary>
        /// Retrieves search entity names from a list of entity ids.
        /// </summary>
        /// <param name="type">Search entity type</param>
        /// <param name="names">Entity names or null to retrieve all entities</param>
        /// <returns>EntityInfo list</returns>
        public IEnumerable<EntityInfo> GetSearchEntityList(SearchEntityType type, IEnumerable<string> names)
        {
            ParameterValidator.ValidateGetSearchEntityList(type, names);
            var adaptor = this.GetDataAdaptor();
            return adaptor.GetSearchEntityList(type, names, this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Gets the number of search entities matching the provided filter
        /// </summary>
        /// <param name="type">Entity type</param>
        /// <param name="filter">Maintenance filter</param>
        /// <returns>Count of entities to be used for paging calculation</returns>
        public int GetSearchCount(SearchEntityType type, SearchDataFilter filter)
        {
            // Search count, hits and statistics queries pass their arguments straight to the
            // adaptor without parameter validation.
            var adaptor = this.GetDataAdaptor();
            return adaptor.GetSearchCount(type, filter, this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Returns total count of hits given request contained
        /// </summary>
        /// <param name="filter">Filter</param>
        /// <returns>Number of hits</returns>
        public int GetSearchHitsCount(SearchDataFilter filter)
        {
            var adaptor = this.GetDataAdaptor();
            return adaptor.GetSearchHitsCount(filter, this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Returns detailed entity list with statistical information
        /// </summary>
        /// <param name="entityType">The search entity type.</param>
        /// <param name="filter">Data filter</param>
        /// <param name="pageInfo">Paging information</param>
        /// <param name="sort">Sort options</param>
        /// <returns>Entities statistics list</returns>
        public IEnumerable<SearchEntityData> GetSearchEntitiesStatistics(SearchEntityType entityType, SearchDataFilter filter,
                                                                     PageInfo pageInfo, SearchSort sort)
        {
            var adaptor = this.GetDataAdaptor();
            return adaptor.GetSearchEntitiesStatistics(entityType, filter, pageInfo, sort,
                                                       this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Returns chart data list for a given time period.
        /// </summary>
        /// <param name="filter">Chart data filter</param>
        /// <param name="chartType">Chart type</param>
        /// <returns>Chart Data list</returns>
        public IEnumerable<ChartData> GetSearchChartData(SearchDataFilter filter, TimeScaleType chartType)
        {
            var adaptor = this.GetDataAdaptor();
            return adaptor.GetSearchChartData(filter, chartType,
                                              this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Returns request list with related data.
        /// </summary>
        /// <param name="dataFilter">Allows you to specify filtering parameters for the method call</param>
        /// <param name="pageInfo">Paging information</param>
        /// <param name="sort">Sort information</param>
        /// <returns>Search request list</returns>
        public IEnumerable<SearchRequestData> GetSearchRequests(SearchDataFilter dataFilter, PageInfo pageInfo, SearchSort sort)
        {
            ParameterValidator.ValidateGetSearchRequests(dataFilter, pageInfo, sort);
            var adaptor = this.GetDataAdaptor();
            return adaptor.GetSearchRequests(dataFilter, pageInfo, sort, this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Returns information about specified entity
        /// </summary>
        /// <param name="type">Entity type to return information for</param>
        /// <param name="id">Entity id to return information for</param>
        /// <returns>Entity information</returns>
        public EntityInfo GetSearchEntityData(SearchEntityType type, int id)
        {
            ParameterValidator.ValidateGetSearchEntityData(type, id);

            var adaptor = this.GetDataAdaptor();

            return adaptor.GetSearchEntityData(type, id, this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Returns chart data list for a given time period.
        /// </summary>
        /// <param name="filter">Filter</param>
        /// <param name="policyType">Security alert policy type</param>
        /// <param name="chartType">Chart type</param>
        /// <returns>Chart Data list</returns>
        public IEnumerable<ChartData> GetSecurityChartData(DataFilter filter, BasicPolicyType policyType, TimeScaleType chartType)
        {
            ParameterValidator.ValidateGetSecurityChartData(filter, policyType, chartType);

            var adaptor = this.GetDataAdaptor();
            return adaptor.GetSecurityChartData(filter, policyType, chartType,
                                              this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Returns faceted object containing security report data
        /// </summary>
        /// <param name="type">Security report type</param>
        /// <param name="filter">Maintenance filter</param>
        /// <returns>Count of requests to be used for report calculation</returns>
        public int CalculateSecurityCount(BasicPolicyType type, DataFilter filter)
        {
            ParameterValidator.ValidateCalculateSecurityCount(type, filter);
            var adaptor = this.GetDataAdaptor();
            return adaptor.CalculateSecurityCount(type, filter, this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Returns virus categories statistics
        /// </summary>
        /// <param name="filter">Date range</param>
        /// <param name="pageInfo">Paging information</param>
        /// <param name="sortInfo">Sorting parameters</param>
        /// <returns>Virus statistics list</returns>
        public IEnumerable<VirusData> GetVirusStatistics(DataFilter filter, PageInfo pageInfo, SortInfo sortInfo)
        {
            ParameterValidator.ValidateGetVirusStatistics(filter, pageInfo, sortInfo);

            var adaptor = this.GetDataAdaptor();
            return adaptor.GetVirusStatistics(filter, pageInfo, sortInfo, this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Stores a search term without a readiness check. The adaptor's result is returned
        /// unchanged.
        /// </summary>
        public bool AddSearchTerm(SearchTermData log)
        {
            return this.GetDataAdaptor().AddSearchTerm(log);
        }

        /// <summary>
        /// Adds request messages to the database. Intended for bulk insert of the requests.
        /// </summary>
        /// <param name="messages">Request messages</param>
        public bool AddRequestMessages(IEnumerable<RequestMessage> messages)
        {
            // All bulk inserts are traced under one fixed activity id, so their trace entries can
            // be grouped together.
            using (new ActivityTracerScope(Log.Trace, "Adding request messages", dataReceiverActivityId))
            {
                // Count() enumerates the sequence once just for logging, and the adaptor
                // enumerates it again. A lazily produced sequence is therefore evaluated twice,
                // and a null argument throws here.
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0,
                                    "Requests to add: {0}", messages.Count());
                return this.GetDataAdaptor().AddBulkRequestMessages(messages);
            }
        }

        /// <summary>
        /// Retrieves category name by category id
        /// </summary>
        /// <param name="id">Category id</param>
        /// <returns>Category name</returns>
        public string GetCategoryById(long id)
        {
            var adaptor = this.GetDataAdaptor();
            return adaptor.GetCategoryForId(id);
        }

        /// <summary>
        /// Returns the first day for which statistics were logged
        /// </summary>
        /// <returns>The day, or DateTime.MinValue when the database holds no statistics</returns>
        public DateTime GetFirstDayWithData()
        {
            var adaptor = this.GetDataAdaptor();
            return adaptor.GetFirstDayWithData(this.dalAccessControler.IsDbReady(adaptor));
        }

        /// <summary>
        /// Runs the data retention at once, with the given retention periods instead of the
        /// configured ones
        /// </summary>
        /// <param name="daysToKeep">Days of statistics to keep</param>
        /// <param name="detailedDaysToKeep">Days of detailed data to keep</param>
        public void TriggerDataRetention(int daysToKeep, int detailedDaysToKeep)
        {
            this.GetDataAdaptor().TriggerDataRetention(daysToKeep, detailedDaysToKeep);
        }

        /// <summary>
        /// Constructs an instance of DbAdaptor, initializes DbProvider and assign its values to the 
        /// dataAdaptor class member
        /// </summary>
        /// <param name="configuration">If configuration parameter is specified, new instance of DbAdaptor is constructed with the configuration values</param>
        /// <returns>DbAdaptor</returns>
        public DbAdaptor GetDataAdaptor(DatabaseSettings configuration = null)
        {
            // When settings are supplied, a new adaptor is returned on every call and is never
            // cached. It still resets the shared readiness status used by the cached adaptor.
            if (configuration != null) // validation mode
            {
                var adaptor = new DbAdaptor(new ValidationDbProvider(configuration));
                this.dalAccessControler.ForceCheckDatabase();

                return adaptor;
            }

            if (this.dataAdaptor == null)
            {
                // Creating the shared adaptor resets the readiness status, so the first query
                // after creation always checks the schema.
                this.dataAdaptor = new DbAdaptor(new DbProvider());
                this.dalAccessControler.ForceCheckDatabase();
            }
            
            return this.dataAdaptor;
        }
        #endregion
    }

    /// <summary>
    /// Caches the outcome of the schema version check. Only OK is kept; any other result is
    /// recomputed on the next call.
    /// </summary>
    public class DataLayerAccessControler
    {
        [Import(typeof(IGeneralSettings))]
        private IGeneralSettings GeneralSettings { get; set; }

        
        public DataLayerAccessControler()
        {
            try
            {
                // Fills GeneralSettings through MEF. If composition fails, the exception is logged
                // and rethrown, so the owning data layer cannot be constructed.
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception e)
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0,
                    "Failed to initialize DataLayerAccessController: {0}", e);
                throw;
            }
        }

        /// <summary>
        /// Starts as NotExist so that the first IsDbReady call always runs a real check.
        /// </summary>
        SchemaCheckResult checkResult = SchemaCheckResult.NotPresent;
        public bool IsDbReady(DbAdaptor adaptor)
        {
            if (checkResult == SchemaCheckResult.Valid) return true;
            else
            {
                // Outcomes other than NotExist and NoConnection are not logged, but they still
                // report not ready.
                checkResult = DetermineDbStatus(adaptor);
                if (checkResult == SchemaCheckResult.NotPresent)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0,
                        "IsDbReady failed: The database does not exist.");
                }
                if (checkResult == SchemaCheckResult.ConnectFailed)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0,
                        "IsDbReady failed: Could not connect to the database.");
                }
                if (checkResult != SchemaCheckResult.Valid) return false;
            }

            return true;
        }

        public void ForceCheckDatabase()
        {
            // Setting the status back to a non-OK value forces the next IsDbReady call to query
            // the database again.
            checkResult = SchemaCheckResult.NotPresent;
        }

        private SchemaCheckResult DetermineDbStatus(DbAdaptor adaptor)
        {
            // The password is read separately and placed on the settings object before the check,
            // because the version check needs full credentials.
            var cfg = this.GeneralSettings.GetDatabaseSettings();
            cfg.Password = this.GeneralSettings.GetDatabasePassword();

            var result = adaptor.CheckDatabaseVersion(cfg);
            return result;
        }
    }
}
