/*
 * Contract for querying and controlling the filter. It lists connections over a time interval,
 * kills one connection, and reads counters, license and engine status, URL categories and browsing
 * threshold data. It also triggers configuration reloads and engine updates.
 */
using BeldaTia.Common.Data;
using System.Collections.Generic;
using System;

namespace BeldaTia.Common.Interfaces {
	public interface IFilterComm {
		IEnumerable<ConnectionData> GetConnections (TimeSpan interval);
		/// <summary>
		/// A connection is killed by both a pass value and an id, and the bool reports the outcome.
		/// </summary>
		bool KillActiveConnection (uint killPass, uint killID);
		uint GetFilterStatistics(FilterStatisticsType type);
		void ReloadPoliciesConfiguration ();
		void ReloadGeneralConfiguration();
		LicensingInformation GetLicensingInformation ();
		string GetLicensingStatusString(LicensingStatusType type);
		CategoryData GetCategory(string url);
		string GetEngineStatusString(EngineStatusType type);
		/// <summary>
		/// Gets the engine status
		/// </summary>
		/// <param name="type">Engine type</param>
		/// <returns>Engine status</returns>
		EngineStatus GetEngineStatus(EngineType type);
		string GetEngineUpdateStatus(EngineType type);
		void StartUpdateForEngine(EngineType type);
		/// <summary>
		/// The reset takes the same policy name and user name pair as this query, so data read here
		/// can be cleared per policy and user.
		/// </summary>
		IEnumerable<WebBrowsingTresholdData> GetWebBrowsingPoliciesTresholdData(string policyName, string username);
		void ResetWebBrowsingPoliciesTresholdData(string policyName, string username);
	}
}
