using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ServiceModel;

using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
    /// <summary>
    /// Services implementation
    /// </summary>
    [ErrorBehavior(typeof(ErrorHandler))]
    public class DataLayerService : IDataLayerService
    {
        #region Imports
        /// <summary>
        /// Get or set the instance of data layer
        /// </summary>
        [Import]
        public IDataLayer DataLayer { get; set; }

        /// <summary>
        /// Get or set the instance of data anonymizer
        /// </summary>
        [Import]
        public IDataAnonymizer DataAnonymizer { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public DataLayerService()
        {
            // Initialize the catalog manager
            try
            {
                // Fills the imported DataLayer and DataAnonymizer properties. Every service method
                // dereferences both, so a composition failure aborts construction of the service
                // instance.
                CatalogManager.Instance.ComposeParts(this);
            }
            catch (Exception e)
            {
                // Log any exceptions and re-throw
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to initialize DataLayerService {0}", e);
                // A bare throw keeps the original stack trace, so the composition failure is what
                // gets reported.
                throw;
            }
        }
        #endregion

        #region IDataLayerService Members
        /// <summary>
        /// Calculate the count in the database for entities of given type
        /// </summary>
        /// <param name="type">the type of the entity</param>
        /// <param name="filter">a filter to that will limit the scope of the calculation</param>
        /// <returns>the count</returns>
        public int GetCount(EntityType type, DataFilter filter)
        {
            // The tracing scope is disposed when the call returns and also when the catch below
            // rethrows, so failed calls are closed out too.
            using (new ActivityTracerScope(Log.Trace, String.Format("Get count of {0}", type)))
            {
                try
                {
                    // De-anonymize the name filter (if any)
                    if (!String.IsNullOrWhiteSpace(filter.NameFilter))
                    {
                        // Names shown in the user interface may be anonymized, so a name typed
                        // into the filter can be an alias. It is translated back before the query
                        // so the data layer compares against stored names. The filter must not be
                        // null: a null filter throws on the check above and is logged and rethrown
                        // like any other failure.
                        string deAnonymizedFilter = DataAnonymizer.DeAnonymizeEntity(type, filter.NameFilter, false);
                        // This must run before NameFilter is overwritten on the next line, because
                        // it compares the typed text with its translation. If the two differ
                        // (ignoring case), the text was recognised as an alias and the flag is set
                        // to true. If the anonymizer returned the text unchanged, the flag is
                        // false. The flag is always assigned here, so any value the caller set is
                        // replaced.
                        filter.ShouldMatchNameFilterExactly = (String.Compare(filter.NameFilter, deAnonymizedFilter, true) != 0);
                        // The caller's filter object is changed in place. From here on it carries
                        // the translated name, not what the user typed.
                        filter.NameFilter = deAnonymizedFilter;
                    }
                    // With an empty or whitespace-only name filter, the filter is passed on
                    // untouched, including any ShouldMatchNameFilterExactly value the caller set.
                    return DataLayer.GetCount(type, filter);
                }
                catch (Exception e)
                {
                    // Log any exceptions and re-throw
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to get the count {0}", e);
                    // Logged here at Warning with the operation name, then rethrown unchanged. The
                    // ErrorHandler attached through the ErrorBehavior attribute then logs it again
                    // and maps database and filter errors to faults.
                    throw;
                }
            }
        }

        /// <summary>
        /// Calculate the overall hits count in the database
        /// </summary>
        /// <param name="filter">a filter to that will limit the scope of the calculation</param>
        /// <returns>the hits count</returns>
        public int GetHitsCount(DataFilter filter)
        {
            using (new ActivityTracerScope(Log.Trace, "Get hits count"))
            {
                try
                {
                    return DataLayer.GetHitsCount(filter);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to get the count {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the list of entities with their statistics
        /// </summary>
        /// <param name="type">the type of the entity</param>
        /// <param name="info">info about which metrics to be returned</param>
        /// <param name="filter">a filter to that will limit the scope of the calculation</param>
        /// <param name="pageInfo">the paging data</param>
        /// <param name="sort">data for the sorting</param>
        /// <returns>the list of entities with the calculated/summarized statistics per entity</returns>
        public IEnumerable<EntityData> GetEntitiesStatistics(EntityType type, StatisticInfo info, DataFilter filter, PageInfo pageInfo, SortInfo sort)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Get statistics of {0}", type)))
            {
                try
                {
                    // De-anonymize the name filter (if any)
                    if (!String.IsNullOrWhiteSpace(filter.NameFilter))
                    {
                        // Same alias translation as in GetCount. It happens before the query, and
                        // the results are anonymized after it. The query works with stored names,
                        // while the caller receives anonymized ones.
                        string deAnonymizedFilter = DataAnonymizer.DeAnonymizeEntity(type, filter.NameFilter, false);
                        filter.ShouldMatchNameFilterExactly = (String.Compare(filter.NameFilter, deAnonymizedFilter, true) != 0);
                        filter.NameFilter = deAnonymizedFilter;
                    }

                    // A null result is returned as null; the anonymizing loop only runs on a
                    // non-null list.
                    IEnumerable<EntityData> result = DataLayer.GetEntitiesStatistics(type, info, filter, pageInfo, sort);
                    // Anonymize the names of the entities if need to (users, IPs)
                    if (result != null)
                    {
                        // The loop changes each item in place and then returns the same sequence.
                        // The sequence must therefore yield the same objects when the caller
                        // enumerates it again.
                        foreach (var entity in result)
                        {
                            // Every item is anonymized under the requested entity type, so one
                            // list always follows one rule.
                            DataAnonymizer.AnonymizeEntity(type, entity.Data);
                        }
                    }
                    return result;
                }
                catch (Exception e)
                {
                    // Log any exceptions and re-throw
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to get statistics {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the list of web requests
        /// </summary>
        /// <param name="filter">a filter to that will limit the scope of the calculation</param>
        /// <param name="pageInfo">the paging data</param>
        /// <param name="sort">data for the sorting</param>
        /// <returns>the list web requests</returns>
        public IEnumerable<WebRequestData> GetWebRequests(DataFilter filter, PageInfo pageInfo, SortInfo sort)
        {
            using (new ActivityTracerScope(Log.Trace, "Get web requests list"))
            {
                try
                {
                    IEnumerable<WebRequestData> result = DataLayer.GetWebRequests(filter, pageInfo, sort);

                    // Anonymize the names of the entities if need to (users, IPs)
                    if (result != null)
                    {
                        foreach (var entity in result)
                        {
                            // Each request row holds both a user name and an address, and each is
                            // anonymized under its own entity type. As above, the items are
                            // changed in place.
                            DataAnonymizer.AnonymizeEntity(EntityType.User, entity.User);
                            DataAnonymizer.AnonymizeEntity(EntityType.IP, entity.IP);
                        }
                    }
                    return result;
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to get web requests list {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the info about an entity by given id
        /// </summary>
        /// <param name="type">the type of the entity</param>
        /// <param name="id">the id of the entity</param>
        /// <returns>the data of the entity</returns>
        public EntityInfo GetEntityData(EntityType type, long id)
        {
            // The id is part of the trace text, so a failing lookup can be matched to the entity
            // requested.
            using (new ActivityTracerScope(Log.Trace, String.Format("Get data for {0} with id {1}", type, id)))
            {
                try
                {
                    // An entity that is not found comes back as null and is returned without
                    // anonymizing.
                    EntityInfo result = DataLayer.GetEntityData(type, id);
                    // Anonymize the entity if need to (users, IPs)
                    if (result != null)
                    {
                        DataAnonymizer.AnonymizeEntity(type, result);
                    }
                    return result;
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to get entity data {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the time the user has been surfing
        /// </summary>
        /// <param name="type">the type of the entity</param>
        /// <param name="filter">a filter to that will limit the scope of the calculation</param>
        /// <returns>the surf time in seconds</returns>
        public int GetSurfTime(EntityType type, DataFilter filter)
        {
            using (new ActivityTracerScope(Log.Trace, "Get surf time"))
            {
                try
                {
                    return DataLayer.GetSurfTime(type, filter, false);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to get surf time {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the chart data for the given criteria
        /// </summary>
        /// <param name="metric">the metric to use</param>
        /// <param name="filter">a filter that will limit the scope of the calculation</param>
        /// <param name="chartType">a type of chart to calculate data for</param>
        /// <returns>the list of chart points</returns>
        public IEnumerable<ChartData> GetChartData(Metric metric, DataFilter filter, TimeScaleType chartType)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Get chart data {0}", metric)))
            {
                try
                {
                    return DataLayer.GetChartData(metric, filter, chartType, false);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to get chart data {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Calculate the sum of a given metric
        /// </summary>
        /// <param name="metric">the metric to use</param>
        /// <param name="filter">a filter that will limit the scope of the calculation</param>
        /// <returns>the calculated value</returns>
        public long CalculateSum(Metric metric, DataFilter filter)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Calculate sum of {0}", metric)))
            {
                try
                {
                    return DataLayer.CalculateSum(metric, filter);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to calculate sum {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Calculate the day in the given period that have the maximum hits of a given metric
        /// </summary>
        /// <param name="metric">the metric to use</param>
        /// <param name="filter">a filter that will limit the scope of the calculation</param>
        /// <returns>the calculated value</returns>
        public DateTime CalculatePeekDay(Metric metric, DataFilter filter)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Calculate peek day based on {0}", metric)))
            {
                try
                {
                    return DataLayer.CalculatePeekDay(metric, filter);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to calculate peek day {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Calculate the top entity of a given type
        /// </summary>
        /// <param name="type">the type of the entity</param>
        /// <param name="filter">a filter that will limit the scope of the calculation</param>
        /// <returns>data about the top entity</returns>
        public TopEntityData GetTopEntity(EntityType type, DataFilter filter)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Calculate top entity of type {0}", type)))
            {
                try
                {
                    TopEntityData result = DataLayer.GetTopEntity(type, filter);
                    // Anonymize the entity if need to (users, IPs)
                    if(result != null)
                    {
                        // Only the Entity part of the top entity result is anonymized; its other
                        // fields are returned as read.
                        DataAnonymizer.AnonymizeEntity(type, result.Entity);
                    }
                    return result;
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to calculate top entity {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Calculate the rank of entity of a given type based on a metric
        /// </summary>
        /// <param name="type">the type of the entity</param>
        /// <param name="metric">the metric to use</param>
        /// <param name="filter">a filter that will limit the scope of the calculation</param>
        /// <returns>data about the top entity</returns>
        public int GetRank(EntityType type, Metric metric, DataFilter filter)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Calculate rank for entity {0} based on {1}", type, metric)))
            {
                try
                {
                    return DataLayer.GetRank(type, metric, filter);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to calculate rank {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the time of the first hit that is not filtered out
        /// </summary>
        /// <param name="filter">a filter that will limit the scope of the calculation</param>
        /// <returns>the time of the first hit</returns>
        public DateTime GetFirstHitTime(DataFilter filter)
        {
            using (new ActivityTracerScope(Log.Trace, "Get the time of the first hit"))
            {
                try
                {
                    return DataLayer.GetFirstHitTime(filter);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to get the time of the first hit {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the time of the last hit
        /// </summary>
        /// <param name="filter">a filter that will limit the scope of the calculation</param>
        /// <returns>the time of the last hit</returns>
        public DateTime GetLastHitTime(DataFilter filter)
        {
            using (new ActivityTracerScope(Log.Trace, "Get the time of the last hit"))
            {
                try
                {
                    return DataLayer.GetLastHitTime(filter);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to get the time of the last hit {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the info about entities based on a given list of names
        /// </summary>
        /// <param name="type">the type of the entity</param>
        /// <param name="names">the lit of entity names</param>
        /// <returns>the list of found entities</returns>
        public IEnumerable<EntityInfo> GetEntityList(EntityType type, IEnumerable<string> names)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Reading the list of entities of type {0}", type)))
            {
                try
                {
                    // We are not de-anonymizing here because that list is used to store the good set of definitions
                    return DataLayer.GetEntityList(type, names);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to read the entity list {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Creates Web Monitor schema in the target database
        /// </summary>
        /// <param name="configuration">the configuration of the target database</param>
        /// <returns>true - the operation succeeded and an applique DB was created, false otherwise</returns>
        public bool CreateDatabaseSchema(DatabaseSettings configuration)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Creating database", configuration)))
            {
                try
                {
                    return DataLayer.CreateDatabaseSchema(configuration);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to create database {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Checks the schema version in the target database
        /// </summary>
        /// <param name="configuration">the configuration of the target database</param>
        /// <returns>info about the outcome of the operation and the degree of compatibility</returns>
        public SchemaCheckResult CheckDatabaseVersion(DatabaseSettings configuration)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Check database structure {0}", configuration)))
            {
                try
                {
                    // The specific database catches must stay ahead of the general one. C# rejects
                    // a catch for a derived type placed after catch (Exception).
                    return DataLayer.CheckDatabaseVersion(configuration);
                }
                catch (FirebirdSql.Data.FirebirdClient.FbException e)
                {
                    // Log the exception and return the status incompatible (we don't know what is the version)
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to check Firebird database {0}", e);
                    // A Firebird or SQL Server error means the version could not be read, so the
                    // check answers Different instead of faulting. The caller gets a status it
                    // can act on.
                    return SchemaCheckResult.Different;
                }
                catch (System.Data.SqlClient.SqlException e)
                {
                    // Log the exception and return the status incompatible (we don't know what is the version)
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to check SQL server database {0}", e);
                    return SchemaCheckResult.Different;
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to check database structure {0}", e);
                    // Only errors that are neither Firebird nor SQL Server exceptions get here,
                    // SQLite ones included. They are rethrown to the error handler and become
                    // faults.
                    throw;
                }
            }
        }

        /// <summary>
        /// Get the list of the triggered alerts
        /// </summary>
        /// <param name="range">the range of the period to include the alerts for</param>
        /// <param name="pageInfo">paging data</param>
        /// <returns>the list of the alerts</returns>
        public IEnumerable<AlertLogData> GetAlerts(DateRange range, PageInfo pageInfo)
        {
            using (new ActivityTracerScope(Log.Trace, "Read alerts list"))
            {
                try
                {
                    return DataLayer.GetAlerts(range, pageInfo);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to read alerts list {0}", e);
                    throw;
                }
            }
        }
        #endregion

        #region Search Data Access
        /// <summary>
        /// Gets search entities based on a given list of names
        /// </summary>
        /// <param name="type">the type of the entity</param>
        /// <param name="names">the list of entity names</param>
        /// <returns>the list of found entities</returns>
        public IEnumerable<EntityInfo> GetSearchEntityList(SearchEntityType type, IEnumerable<string> names)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Read searches of type {0}", type)))
            {
                try
                {
                    // Search names are returned as read, with no translation in either direction.
                    return DataLayer.GetSearchEntityList(type, names);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to read searches {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Calculate the count in the database for entities of given type
        /// </summary>
        /// <param name="type">the type of the entity</param>
        /// <param name="filter">a filter to that will limit the scope of the calculation</param>
        /// <returns>the count</returns>
        public int GetSearchCount(SearchEntityType type, SearchDataFilter filter)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Calculate count for searches of type {0}", type)))
            {
                try
                {
                    // De-anonymize the name filter (if any)
                    if (!String.IsNullOrWhiteSpace(filter.NameFilter) && (type == SearchEntityType.User))
                    {
                        string deAnonymizedFilter = DataAnonymizer.DeAnonymizeEntity(EntityType.User, filter.NameFilter, false);
                        // Same ordering rule as in GetCount: compare before overwriting
                        // NameFilter, or the two strings would always match.
                        filter.ShouldMatchNameFilterExactly = (String.Compare(filter.NameFilter, deAnonymizedFilter, true) != 0);
                        filter.NameFilter = deAnonymizedFilter;
                    }
                    return DataLayer.GetSearchCount(type, filter);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to calculate searches count {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Calculate the overall hits count in the database
        /// </summary>
        /// <param name="filter">a filter to that will limit the scope of the calculation</param>
        /// <returns>the hits count</returns>
        public int GetSearchHitsCount(SearchDataFilter filter)
        {
            using (new ActivityTracerScope(Log.Trace, "Calculate searches hits count"))
            {
                try
                {
                    return DataLayer.GetSearchHitsCount(filter);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to calculate search hits count {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the list of search entities with their statistics
        /// </summary>
        /// <param name="entityType">the type of the entity</param>
        /// <param name="filter">a filter to that will limit the scope of the calculation</param>
        /// <param name="pageInfo">the paging data</param>
        /// <param name="sort">data for the sorting</param>
        /// <returns>the list of entities with the calculated/summarized statistics per entity</returns>
        public IEnumerable<SearchEntityData> GetSearchEntitiesStatistics(SearchEntityType entityType, SearchDataFilter filter, PageInfo pageInfo, SearchSort sort)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Read search data of type {0}", entityType)))
            {
                try
                {
                    // De-anonymize the name filter (if any)
                    if (!String.IsNullOrWhiteSpace(filter.NameFilter) && (entityType == SearchEntityType.User))
                    {
                        // As in GetSearchCount, the filter is translated only for user searches,
                        // and before the query below.
                        string deAnonymizedFilter = DataAnonymizer.DeAnonymizeEntity(EntityType.User, filter.NameFilter, false);
                        filter.ShouldMatchNameFilterExactly = (String.Compare(filter.NameFilter, deAnonymizedFilter, true) != 0);
                        filter.NameFilter = deAnonymizedFilter;
                    }

                    IEnumerable<SearchEntityData> result = DataLayer.GetSearchEntitiesStatistics(entityType, filter, pageInfo, sort);
                    // Anonymize the names of the entities if need to (users)
                    if (result != null && (entityType == SearchEntityType.User))
                    {
                        foreach (var entity in result)
                        {
                            DataAnonymizer.AnonymizeEntity(EntityType.User, entity.Entity);
                        }
                    }
                    return result;
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to read search data {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the chart data for the given criteria
        /// </summary>
        /// <param name="filter">a filter that will limit the scope of the calculation</param>
        /// <param name="chartType">a type of chart to calculate data for</param>
        /// <returns>the list of chart points</returns>
        public IEnumerable<ChartData> GetSearchChartData(SearchDataFilter filter, TimeScaleType chartType)
        {
            using (new ActivityTracerScope(Log.Trace, "Read search chart data"))
            {
                try
                {
                    return DataLayer.GetSearchChartData(filter, chartType);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to read search chart data {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the list of search requests
        /// </summary>
        /// <param name="filter">a filter to that will limit the scope of the calculation</param>
        /// <param name="pageInfo">the paging data</param>
        /// <param name="sort">data for the sorting</param>
        /// <returns>the list of search requests</returns>
        public IEnumerable<SearchRequestData> GetSearchRequests(SearchDataFilter filter, PageInfo pageInfo, SearchSort sort)
        {
            using (new ActivityTracerScope(Log.Trace, "Read search requests"))
            {
                try
                {
                    IEnumerable<SearchRequestData> result = DataLayer.GetSearchRequests(filter, pageInfo, sort);
                    // Anonymize the names of the entities if need to (users)
                    foreach (var entity in result)
                    {
                        DataAnonymizer.AnonymizeEntity(EntityType.User, entity.User);
                    }
                    return result;
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to read search requests {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the info about a search entity by given id
        /// </summary>
        /// <param name="type">the type of the entity</param>
        /// <param name="id">the id of the entity</param>
        /// <returns>the data of the entity</returns>
        public EntityInfo GetSearchEntityData(SearchEntityType type, int id)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Read search entity of type {0} with id {1}", type, id)))
            {
                try
                {
                    EntityInfo result = DataLayer.GetSearchEntityData(type, id);
                    // Anonymize the entity if need to (users)
                    if (result != null && (type == SearchEntityType.User))
                    {
                        DataAnonymizer.AnonymizeEntity(EntityType.User, result);
                    }
                    return result;
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to read search entity data {0}", e);
                    throw;
                }
            }
        }
        #endregion

        #region Security Data Access
        /// <summary>
        /// Gets the chart data for security events for the given criteria
        /// </summary>
        /// <param name="filter">a filter that will limit the scope of the calculation</param>
        /// <param name="policyType">the type of the security info</param>
        /// <param name="chartType">a type of chart to calculate data for</param>
        /// <returns>the list of chart points</returns>
        public IEnumerable<ChartData> GetSecurityChartData(DataFilter filter, BasicPolicyType policyType, TimeScaleType chartType)
        {
            using (new ActivityTracerScope(Log.Trace, "Read security chart data"))
            {
                try
                {
                    return DataLayer.GetSecurityChartData(filter, policyType, chartType);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to read security chart data {0}", e);
                    throw;
                }
            }
        }


        /// <summary>
        /// Calculate the count in the database for security entities of given type
        /// </summary>
        /// <param name="type">the type of the security entity</param>
        /// <param name="filter">a filter to that will limit the scope of the calculation</param>
        /// <returns>the count</returns>
        public int CalculateSecurityCount(BasicPolicyType type, DataFilter filter)
        {
            using (new ActivityTracerScope(Log.Trace, String.Format("Calculate security entities count of {0}", type)))
            {
                try
                {
                    return DataLayer.CalculateSecurityCount(type, filter);
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to calculate security entities count {0}", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the list of viruses with their statistics
        /// </summary>
        /// <param name="filter">a filter to that will limit the scope of the calculation</param>
        /// <param name="pageInfo">the paging data</param>
        /// <param name="sortInfo">soring options</param>
        /// <returns>the list of viruses with the calculated/summarized statistics per entity</returns>
        public IEnumerable<VirusData> GetVirusStatistics(DataFilter filter, PageInfo pageInfo, SortInfo sortInfo)
        {
            using (new ActivityTracerScope(Log.Trace, "Read viruses statistics"))
            {
                try
                {
                    // Virus statistics are returned as read; no anonymization is applied to them.
                    IEnumerable<VirusData> result = DataLayer.GetVirusStatistics(filter,pageInfo,sortInfo);
                    return result;
                }
                catch (Exception e)
                {
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Failed to read viruses statistics {0}", e);
                    throw;
                }
            }
        }
        #endregion
    }
}
