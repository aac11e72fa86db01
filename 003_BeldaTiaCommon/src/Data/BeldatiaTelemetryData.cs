/*
 * A plain property bag of usage figures with no logic: settings flags, counts of users, events and
 * list entries, and nested security, proxy and web-activity sections. Every member stays false,
 * zero or null until it is set.
 */
namespace BeldaTia.Common.Data
{
	public class BeldatiaTelemetryData
	{
		public bool AuthenticationEnabled { get; set; }
		public string DatabaseType { get; set; }
		public bool ReputationEnabledOnPolicies { get; set; }
		public int MinReputationBlockingValue { get; set; }
		public bool WebBrowsingQuotasEnabled { get; set; }
		public int DailyEventsNumber { get; set; }
		public int DetectedUsersNumber { get; set; }
		public int LicensedUsersNumber { get; set; }
		public string BeldatiaType { get; set; }
		public int WhiteListUsersNumber { get; set; }
		public int WhiteListSitesNumber { get; set; }
		public int BlackListUsersNumber { get; set; }
		public int BlackListSitesNumber { get; set; }
		public SecurityTelemetryData Security { get; set; }
		public ProxyTelemetryData Proxy { get; set; }
		public WebActivityTelemetryData WebActivity { get; set; }
	}
}
