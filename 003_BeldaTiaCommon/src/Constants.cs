namespace BeldaTia.Common
{	
	/// <summary>
	/// Const values are copied into calling assemblies at compile time, so a changed value reaches
	/// them only when they are rebuilt.
	/// </summary>
	public class Constants
	{
		public const string ServiceNamespace = "http://www.landetro.com/WebMonitor/Services/";

		public const string MainReportName = "MAINREPORT";

		/// <summary>
		/// Each alert id must stay distinct from the others.
		/// </summary>
		public const string NoProxySettingsAlertId = "1";

		public const string HttpsDisabledAlertId = "2";

		public const string SQLDatabaseNotUsedAlertId = "3";

		public const string ProxyAuthenticationDisabledAlertId = "4";

		public const string DalUpdateAlertId = "5";

		public const string DalUpdateErrorId = "6";

		public const string OutdatedAgentAlertId = "7";



		/// <summary>
		/// Registry paths carry no hive prefix; the caller picks the hive.
		/// </summary>
		public const string WebMonitorRegistryKey = @"SOFTWARE\LANDETRO\WebMonitor";

		public const string LanguageId = "1033";

		public const string WebMonitorExactVersion = "WMonVerExact";

		public const string DefaultUpdateProxyIP = "127.0.0.1";

		public const string DefaultUpdateProxyPort = "8080";

		public const string UpdatesProxySettingsRegistryKey = @"SOFTWARE\LANDETRO\WebMonitor\Updates(AdminsOnly)";

		public const string UpdateProxyIP = "UpdateProxyIP";

		public const string UpdateProxyPort = "UpdateProxyPORT";

		public const string UpdateProxyUser = "UpdateUser";

		public const string UpdateProxyPassword = "UpdatePassword";

		public const string NullAuthority = "S-1-0";

		public const string EncriptionKey = "<ENCRYPTION_KEY>";

		public const string TelemetryRequestTarget = "http://update.landetro.com/license/landetro.key";
		
		public const string UpdateUser = "<UPDATE_USER>";

		public const string UpdatePassword = @"<UPDATE_PASSWORD>";

		public const string NotAvailableMessage = "N/A";
		
		public const string Unavailable = "Unavailable";

		/// <summary>
		/// Uses the 24-hour clock, so a quarter past six in the evening prints as 18:15:00.
		/// </summary>
		public const string AgentTimeFormat = "HH:mm:ss";

		public const int MaxDalQueryGroupSize = 200;

		public const int DetailedDataRetentionDays = 100;

		public const string CentralProcessorRegistryKey = @"HARDWARE\DESCRIPTION\System\CentralProcessor\0";

		public const string CentralProcessorName = "ProcessorNameString";

		public const int WaitForWebServerProcessStopMS = 5000;

		/// <summary>
		/// How long a service in a start or stop pending state is waited for.
		/// </summary>
		public static readonly System.TimeSpan WaitIntervalToChangePendingState = System.TimeSpan.FromSeconds(30);

		/// <summary>
		/// How often the licence is checked online with the vendor's server.
		/// </summary>
		public static readonly System.TimeSpan OnlinceLicenseVerificationTimeSpan = System.TimeSpan.FromHours(12);

		/// <summary>
		/// How often the licence state is checked again for expiry notifications.
		/// </summary>
		public static readonly System.TimeSpan LicenseNotificationVerificationTimeSpan = System.TimeSpan.FromHours(12);

		/// <summary>
		/// How long a call to an engine process's pipe may wait to connect or for an answer.
		/// </summary>
		public static readonly System.TimeSpan ThriftExtensionsCommunicationTimeout = System.TimeSpan.FromSeconds(5);
	}
}
