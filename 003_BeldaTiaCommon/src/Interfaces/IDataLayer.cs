using System;
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    /// <summary>
    /// Data access layer interface
    /// </summary>
    public interface IDataLayer
    {
	#region Entities Queries
	#region Stats
	/// <summary>
	/// Gets the number of entities with the specified filter
	/// </summary>
	/// <param name="type">Type of entity</param>
	/// <param name="filter">Data filtering options</param>
	/// <returns>Total number of entities</returns>
	int GetCount (EntityType type, DataFilter filter);
	/// <summary>
	/// Gets the number of hits corresponding at the specified filter
	/// </summary>
	/// <param name="filter">Data filtering options</param>
	/// <returns>Hits count</returns>
	int GetHitsCount (DataFilter filter);
	/// <summary>
	/// Gets the entities from the database
	/// </summary>
	/// <param name="type">Type of entities</param>
	/// <param name="info">Statistical information to return</param>
	/// <param name="filter">Data filtering options</param>
	/// <param name="pageInfo">Pagination options</param>
	/// <param name="sort">Sorting options</param>
	/// <returns>List of entites</returns>
	IEnumerable<EntityData> GetEntitiesStatistics (EntityType type, StatisticInfo info, DataFilter filter, PageInfo pageInfo, SortInfo sort);
	/// <summary>
	/// Gets the list of Web requests matching the filtering options specified
	/// </summary>
	/// <param name="filter">Data filtering options</param>
	/// <param name="pageInfo">Pagination options</param>
	/// <param name="sort">Sorting options</param>
	/// <returns>WebRequestData list</returns>
	IEnumerable<WebRequestData> GetWebRequests (DataFilter filter, PageInfo pageInfo, SortInfo sort);
	/// <summary>
	/// Gets the web request without any duplicates for the same second for the same website
	/// </summary>
	/// <param name="filter">Data filtering options</param>
	/// <param name="pageInfo">Pagination options</param>
	/// <param name="sort">Sorting options</param>
	/// <returns>WebRequestData list</returns>
	IEnumerable<WebRequestData> GetWebRequestsWithNoSitesDuplicatesPerSec (DataFilter filter, PageInfo pageInfo, SortInfo sort);
	/// <summary>
	/// Gets the data corresponding to the specified entity
	/// </summary>
	/// <param name="type">Entity type</param>
	/// <param name="id">Entity ID</param>
	/// <returns>Entity information</returns>
	EntityInfo GetEntityData (EntityType type, long id);

	#region Surf Time
	/// <summary>
	/// Gets the surf time for an entity. It can also be calculated for a group by.
	/// </summary>
	/// <param name="type">Type of the entity</param>
	/// <param name="filter">Data filtering options</param>
	/// <param name="forceExactSurfTimeCalculation">if set to <c>true</c> will always calculate exact surf time (<see cref="Metrics.CalculateSurfTime"/>) even if <see cref="Metrics.SurfTimeEnabled"/> is false</param>
	/// <returns>User surf time in seconds</returns>
	int GetSurfTime (EntityType type, DataFilter filter, bool forceExactSurfTimeCalculation = false);
	
	/// <summary>
	/// Gets the user surf time activity based on filter
	/// </summary>
	/// <param name="filter">Filtering options</param>
	/// <param name="pageInfo">Pagination options</param>
	/// <param name="sort">Sorting option</param>
	/// <returns>List of UserSurfTimeActivity</returns>
	IEnumerable<UserSurfTimeActivity> GetUserSurfTimeActivity (DataFilter filter, PageInfo pageInfo, SortInfo sort);
	#endregion

	#region Charts
	/// <summary>
	/// Gets the chart data (axis X and axis Y) based on the specified time scale
	/// </summary>
	/// <param name="metric">Metric to count</param>
	/// <param name="filter">Data filtering options</param>
	/// <param name="chartType">Time scale</param>
	/// <param name="forceExactSurfTimeCalculation">if set to <c>true</c> will always calculate exact surf time (<see cref="Metrics.CalculateSurfTime"/>) even if <see cref="Metrics.SurfTimeEnabled"/> is false</param>
	/// <returns>List of ChartData</returns>
	IEnumerable<ChartData> GetChartData (Metric metric, DataFilter filter, TimeScaleType chartType, bool forceExactSurfTimeCalculation = false);
	#endregion

	#region Calculations
	/// <summary>
	/// Calculates the sum for the specified metric
	/// </summary>
	/// <param name="metric">The metric</param>
	/// <param name="filter">The filter.</param>
	long CalculateSum(Metric metric, DataFilter filter);
	/// <summary>
	/// Calculates the peek day for the specified metric
	/// </summary>
	/// <param name="metric">The metric.</param>
	/// <param name="filter">The filter.</param>
	/// <returns>DateTime representing the peek day</returns>
	DateTime CalculatePeekDay(Metric metric, DataFilter filter);
	#endregion

	#region Top Entity
	/// <summary>
	/// Gets the top entity (user, site) based on the specified filter
	/// </summary>
	/// <param name="type">Type of entity (user/site)</param>
	/// <param name="filter">Data filtering options</param>
	/// <returns>TopEntityData</returns>
	TopEntityData GetTopEntity (EntityType type, DataFilter filter);
	/// <summary>
	/// Gets the rank for a particular metric and entity considering the specified data filtering options
	/// </summary>
	/// <param name="type">Type of entity</param>
	/// <param name="metric">Metric to consider</param>
	/// <param name="filter">Data filtering options</param>
	/// <returns>Rank</returns>
	int GetRank (EntityType type, Metric metric, DataFilter filter);
	#endregion
	#endregion

	#region Time Span
	/// <summary>
	/// Gets the lower time limit from the two provided in the filter
	/// </summary>
	/// <param name="filter">The filter.</param>
	/// <returns>DateTime representing the timestamp</returns>
	DateTime GetFirstHitTime (DataFilter filter);
	/// <summary>
	/// Gets the upper time limit from the two provided in the filter
	/// </summary>
	/// <param name="filter">The filter.</param>
	/// <returns>DateTime representing the timestamp</returns>
	DateTime GetLastHitTime (DataFilter filter);
	#endregion

	#region Miscellaneous
	/// <summary>
	/// Gets the information for a list of entities by name
	/// </summary>
	/// <param name="type">Type of the entity.</param>
	/// <param name="names">List of the entities names.</param>
	IEnumerable<EntityInfo> GetEntityList (EntityType type, IEnumerable<string> names);
	#endregion
	#endregion

	#region Management Queries
	#region Schema Checks
	/// <summary>
	/// Creates the database schema using the specified configuration command
	/// </summary>
	/// <param name="configuration">Database connection information</param>
	/// <returns>True if success</returns>
	bool CreateDatabaseSchema (DatabaseSettings configuration);
	/// <summary>
	/// Checks database version
	/// </summary>
	/// <param name="configuration">Database connection information</param>
	/// <returns>Schema check result</returns>
	SchemaCheckResult CheckDatabaseVersion(DatabaseSettings configuration);
	/// <summary>
	/// Checks database connection status.
	/// </summary>
	/// <returns>True if success</returns>
	bool IsDatabaseReady();
	#endregion

	#region Alerts
	/// <summary>
	/// Logs an alert to the database
	/// </summary>
	/// <param name="alert">The alert data.</param>
	void AddAlert (AlertLogData alert);
	/// <summary>
	/// Gets the alert information for the specified period of time
	/// </summary>
	/// <param name="range">The range.</param>
	/// <param name="pageInfo">The page info.</param>
	/// <returns>AlertLogData list</returns>
	IEnumerable<AlertLogData> GetAlerts (DateRange range, PageInfo pageInfo);
	/// <summary>
	/// Gets the alerts with the ids (and in the date range) of the filter.
	/// </summary>
	IEnumerable<AlertLogData> GetAlerts (AlertsFilter filter, PageInfo pageInfo, SortInfo sortInfo);
	/// <summary>
	/// Marks the alert log entry as approved.
	/// </summary>
	/// <param name="alertId">The alert log id.</param>
	void ApproveAlert (long alertId);
	/// <summary>
	/// Removes the alert log entry from the database.
	/// </summary>
	/// <param name="alertId">The alert log id.</param>
	void RemoveAlert (long alertId);
	#endregion
	#endregion

	// Search Engine Keyword Monitoring

	#region Entities

	bool AddSearchTerm(SearchTermData log);
	/// <summary>
	/// Search counterpart of GetEntityList, keyed by SearchEntityType instead of EntityType.
	/// </summary>
	IEnumerable<EntityInfo> GetSearchEntityList(SearchEntityType type, IEnumerable<string> names);
    #endregion

	#region Stats
	/// <summary>
	/// Gets the number of entities with the specified filter
	/// </summary>
	/// <param name="type">Type of entity</param>
	/// <param name="filter">Data filtering options</param>
	/// <returns>Total number of entities</returns>
	int GetSearchCount(SearchEntityType type, SearchDataFilter filter);
	/// <summary>
	/// Search counterpart of GetHitsCount, using SearchDataFilter.
	/// </summary>
	int GetSearchHitsCount(SearchDataFilter filter);
	/// <summary>
	/// Sorting uses SearchSort, not SortInfo as the web request queries do.
	/// </summary>
	IEnumerable<SearchEntityData> GetSearchEntitiesStatistics(SearchEntityType entityType, SearchDataFilter filter, PageInfo pageInfo, SearchSort sort);
	/// <summary>
	/// Chart points over the given time scale for search data.
	/// </summary>
	IEnumerable<ChartData> GetSearchChartData(SearchDataFilter filter, TimeScaleType chartType);
	/// <summary>
	/// Returns individual search requests, paged and sorted.
	/// </summary>
	IEnumerable<SearchRequestData> GetSearchRequests(SearchDataFilter dataFilter, PageInfo pageInfo, SearchSort sort);
	/// <summary>
	/// The id is an int here, while GetEntityData takes a long.
	/// </summary>
	EntityInfo GetSearchEntityData(SearchEntityType type, int id);
    #endregion

	#region Reporting


    #region Security

    /// <summary>
    /// Gets the security chart data.
    /// </summary>
    /// <param name="filter">The filter.</param>
    /// <param name="policyType">Type of the policy.</param>
    /// <param name="chartType">Type of the chart.</param>
    /// <returns>IEnumerable{ChartData}.</returns>
    IEnumerable<ChartData> GetSecurityChartData(DataFilter filter, BasicPolicyType policyType, TimeScaleType chartType);

    /// <summary>
    /// Calculates the security count.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="filter">The filter.</param>
    /// <returns>System.Int32.</returns>
    int CalculateSecurityCount(BasicPolicyType type, DataFilter filter);

    /// <summary>
    /// Gets the virus statistics.
    /// </summary>
    /// <param name="filter">The filter.</param>
    /// <param name="pageInfo">The page info.</param>
    /// <param name="sortInfo">The sort info.</param>
    /// <returns>IEnumerable{VirusData}.</returns>
    IEnumerable<VirusData> GetVirusStatistics(DataFilter filter, PageInfo pageInfo, SortInfo sortInfo);

    #endregion
    #endregion

    #region Data Processing
		/// <summary>
		/// Same signature as IDataReceiver.AddRequestMessages; it returns a bool for success.
		/// </summary>
		bool AddRequestMessages(IEnumerable<RequestMessage> messages);
	#endregion

	#region Category DB
	/// <summary>
	/// Looks up a category name from its numeric id.
	/// </summary>
	string GetCategoryById (long id);
	#endregion

	#region Maintenance
	/// <summary>
	/// Returns the first day that has statistics, or DateTime.MinValue when there is none.
	/// </summary>
	DateTime GetFirstDayWithData ();
	/// <summary>
	/// Runs the data retention now, keeping the given number of days of statistics and of
	/// detailed data.
	/// </summary>
	void TriggerDataRetention (int daysToKeep, int detailedDaysToKeep);
	#endregion
    }
}
