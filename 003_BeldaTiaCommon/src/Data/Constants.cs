/*
 * Declares the enums shared by the services, the data layer and the reporting code. Most carry
 * DataContractAttribute and mark their primary members with EnumMemberAttribute, so
 * DataContractSerializer writes those members by name. Alias members share a primary member's
 * value and lack that attribute, so code can parse or print the same value under other names.
 * ReputationOperator and StringOperator instead map members to lower-camel XML text through
 * XmlEnumAttribute. Values follow declaration position unless given, and the two [Flags] enums use
 * single bits plus composite masks built from them.
 */
using System;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
	/// <summary>
	/// Allow is 0, Block 1 and Warn 2, which is not the numbering of WebFilteringPolicyAction,
	/// where Warn is 1 and Block 3, so values of the two types match by name but not by cast.
	/// </summary>
	[DataContractAttribute (Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public enum RemoteFilteringPolicyAction {
		[EnumMemberAttribute ()]Allow,
		[EnumMemberAttribute ()]Block,
		[EnumMemberAttribute ()]Warn,
	}

	/// <summary>
	/// XmlSerializer reads and writes these members as the text in each XmlEnumAttribute, so the C#
	/// names can change without changing the XML, but the attribute strings cannot.
	/// </summary>
	public enum ReputationOperator {
		[System.Xml.Serialization.XmlEnumAttribute("biggerThan")]BiggerThan,
		[System.Xml.Serialization.XmlEnumAttribute("smallerThan")]SmallerThan,
	}

	/// <summary>
	/// WebFiltering has the implicit value 0 and so is also the default of any unset field of this
	/// type. The names are written as the type of agent rules, so they must not change.
	/// </summary>
	public enum RuleType {
		WebFiltering,
		Destination,
		Url,
	}

	/// <summary>
	/// Valid is 0, so default(SchemaCheckResult) reads as Valid and only the other four members
	/// report a problem.
	/// </summary>
	[DataContractAttribute (Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public enum SchemaCheckResult {
		[EnumMemberAttribute ()]Valid,
		[EnumMemberAttribute ()]NotPresent,
		[EnumMemberAttribute ()]Different,
		[EnumMemberAttribute ()]ConnectFailed,
		[EnumMemberAttribute ()]InvalidDatabase,
	}

	/// <summary>
	/// Members take 0 to 7 by position (SearchTerm 0, Engine 1, User 2, SearchTermLog 3,
	/// SharedFolderPath 4, SearchDomain 5, ALL 6, TermAlias 7), so ALL is an ordinary value and not
	/// a combination of the others.
	/// </summary>
	public enum SearchEntityType {
		[EnumMemberAttribute ()]SearchTerm,
		[EnumMemberAttribute ()]Engine,
		[EnumMemberAttribute ()]User,
		[EnumMemberAttribute ()]SearchTermLog,
		[EnumMemberAttribute ()]SharedFolderPath,
		[EnumMemberAttribute ()]SearchDomain,
		[EnumMemberAttribute ()]ALL,
		[EnumMemberAttribute ()]TermAlias,
		// Names read by the DAL; not on the wire.
		SearchEngine = Engine,
		/// <summary>
		/// Each alias holds the value of the member it names, so Enum.Parse of "SearchEngines"
		/// yields Engine (1), while ToString on 1 may return any name that shares it; compare
		/// values, not names. Id and Search both parse to SearchTermLog (3).
		/// </summary>
		SearchEngines = Engine,
		SearchTerms = SearchTerm,
		Term = SearchTerm,
		SearchUser = User,
		Users = User,
		USER = User,
		SearchRequests = SearchTermLog,
		SearchTermLogs = SearchTermLog,
		Search = SearchTermLog,
		Id = SearchTermLog,
		// Name read by the Reporter.
		Engines = Engine,
	}

	/// <summary>
	/// Positions run from Name 0 to TimeOfDay 9. Inserting a primary member before the end
	/// renumbers every later member, but the aliases below follow their targets by name.
	/// </summary>
	[DataContractAttribute (Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public enum SearchSortColumn {
		[EnumMemberAttribute ()]Name,
		[EnumMemberAttribute ()]HitsCount,
		[EnumMemberAttribute ()]TermCount,
		[EnumMemberAttribute ()]EngineCount,
		[EnumMemberAttribute ()]UserCount,
		[EnumMemberAttribute ()]SearchTerm,
		[EnumMemberAttribute ()]Datastamp,
		[EnumMemberAttribute ()]User,
		[EnumMemberAttribute ()]SearchEngine,
		[EnumMemberAttribute ()]TimeOfDay,
		// Names read by the DAL; not on the wire.
		CountByName = Name,
		/// <summary>
		/// Several aliases can share one target: Date, DateTime and Time all parse to Datastamp
		/// (6).
		/// </summary>
		Hits = HitsCount,
		CountByHits = HitsCount,
		SearchTerms = TermCount,
		CountBySearchTerms = TermCount,
		Engines = EngineCount,
		CountByEnginesName = EngineCount,
		Users = UserCount,
		CountByUsers = UserCount,
		SearchTermTerm = SearchTerm,
		Date = Datastamp,
		DateTime = Datastamp,
		Time = Datastamp,
		UsersRealName = User,
		EnginesName = SearchEngine,
		SearchEnginesName = SearchEngine,
		SearchURLEngineUUID = SearchEngine,
	}

	/// <summary>
	/// Each primary member is one bit (1, 2, 4), so alert types combine with |; for example,
	/// GaldeRel | Antivirus is 5. There is no zero member, so a value of 0 prints as "0" and names
	/// no alert type.
	/// </summary>
	[Flags()]
	[DataContractAttribute (Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public enum SecurityAlertType {
		[EnumMemberAttribute ()]GaldeRel = 1,
		[EnumMemberAttribute ()]Antiphishing = 2,
		[EnumMemberAttribute ()]Antivirus = 4,
		// Names read by the alerting service's security rule.
		BlockThreatsGreaterThan = GaldeRel,
		/// <summary>
		/// These aliases are single bits, so HasFlag(BlockVirusesGreaterThan) tests the same bit as
		/// HasFlag(Antivirus).
		/// </summary>
		BlockSecurityBreachesGreaterThan = Antiphishing,
		BlockVirusesGreaterThan = Antivirus,
	}

	public enum ServerStatusCodes {
		Success,
		GeneralError,
	}

	/// <summary>
	/// Single bits run from 1 to 4194304, and the All* members are unions of them:
	/// AllGeneralSettings 254 covers bits 2 to 128, AllPolicySettings 524032 covers bits 256 to
	/// 262144, and AllProxySettings 7340032 covers bits 1048576 to 4194304.
	/// </summary>
	[Flags()]
	[DataContractAttribute (Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public enum SettingsImporterOptions {
		[EnumMemberAttribute ()]None = 0,
		[EnumMemberAttribute ()]AllReportSettings = 1,
		[EnumMemberAttribute ()]AuthenticationSettings = 2,
		[EnumMemberAttribute ()]AutoUpdateSettings = 4,
		[EnumMemberAttribute ()]DatabaseSettings = 8,
		[EnumMemberAttribute ()]LoggingSettings = 16,
		[EnumMemberAttribute ()]NotificationsSettings = 32,
		[EnumMemberAttribute ()]OptionsSettings = 64,
		[EnumMemberAttribute ()]WebCategorizationSettings = 128,
		[EnumMemberAttribute ()]AllGeneralSettings = 254,
		[EnumMemberAttribute ()]WebFilteringPolicies = 256,
		[EnumMemberAttribute ()]WebBrowsingPolicies = 512,
		[EnumMemberAttribute ()]InstantMessagingPolicies = 1024,
		[EnumMemberAttribute ()]StreamingMediaPolicies = 2048,
		[EnumMemberAttribute ()]SearchEnginePolicies = 4096,
		[EnumMemberAttribute ()]VirusScanningPolicies = 8192,
		[EnumMemberAttribute ()]SecurityEngines = 16384,
		[EnumMemberAttribute ()]DownloadControlPolicies = 32768,
		[EnumMemberAttribute ()]AlwaysBlocked = 65536,
		[EnumMemberAttribute ()]AlwaysAllowed = 131072,
		[EnumMemberAttribute ()]RemoteFilteringPolicies = 262144,
		[EnumMemberAttribute ()]AllPolicySettings = 524032,
		[EnumMemberAttribute ()]AllAlerts = 524288,
		[EnumMemberAttribute ()]GeneralProxySettings = 1048576,
		[EnumMemberAttribute ()]HTTPSSettings = 2097152,
		[EnumMemberAttribute ()]ProxyCacheSettings = 4194304,
		[EnumMemberAttribute ()]AllProxySettings = 7340032,
		/// <summary>
		/// AllSettings is 254 + 524032 + 524288 (AllAlerts) + 7340032 = 8388606 and leaves out
		/// AllReportSettings (1); All at 8388607 adds that bit back. A new single-bit option has to
		/// be added to its group mask and to both of these totals, or these masks will not contain
		/// it.
		/// </summary>
		[EnumMemberAttribute ()]AllSettings = 8388606,
		[EnumMemberAttribute ()]All = 8388607,
	}

	public enum SettingsVersion {
		V2012R2,
		V2013,
	}

	/// <summary>
	/// Primary members take 0 to 61 by position (ID 0, Name 1, Time 2, ...), so reordering or
	/// inserting one changes the number of every later member. The aliases that follow refer to
	/// their targets by name and move with them.
	/// </summary>
	[DataContractAttribute (Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public enum SortColumns {
		[EnumMemberAttribute ()]ID,
		[EnumMemberAttribute ()]Name,
		[EnumMemberAttribute ()]Time,
		[EnumMemberAttribute ()]User,
		[EnumMemberAttribute ()]IP,
		[EnumMemberAttribute ()]Bandwidth,
		[EnumMemberAttribute ()]Downloaded,
		[EnumMemberAttribute ()]Uploaded,
		[EnumMemberAttribute ()]SurfTime,
		[EnumMemberAttribute ()]HitsCount,
		[EnumMemberAttribute ()]UsersCount,
		[EnumMemberAttribute ()]BlockedHitsCount,
		[EnumMemberAttribute ()]SitesAccessedCount,
		[EnumMemberAttribute ()]Policy,
		[EnumMemberAttribute ()]PoliciesCount,
		[EnumMemberAttribute ()]PolicyType,
		[EnumMemberAttribute ()]BasicPolicyType,
		[EnumMemberAttribute ()]PolicyTypeFiltered,
		[EnumMemberAttribute ()]PolicyTypeSecurity,
		[EnumMemberAttribute ()]PolicyTypeDownload,
		[EnumMemberAttribute ()]PolicyAction,
		[EnumMemberAttribute ()]PolicyActionBlocked,
		[EnumMemberAttribute ()]PolicyActionLimited,
		[EnumMemberAttribute ()]PolicyActionWarned,
		[EnumMemberAttribute ()]InfectedCount,
		[EnumMemberAttribute ()]MaliciousCount,
		[EnumMemberAttribute ()]PhishingCount,
		[EnumMemberAttribute ()]ReputationIndex,
		[EnumMemberAttribute ()]FullUrl,
		[EnumMemberAttribute ()]URL,
		[EnumMemberAttribute ()]Datastamp,
		[EnumMemberAttribute ()]Quarantined,
		[EnumMemberAttribute ()]Security,
		[EnumMemberAttribute ()]Filter,
		[EnumMemberAttribute ()]Download,
		[EnumMemberAttribute ()]VirusName,
		[EnumMemberAttribute ()]StartTime,
		[EnumMemberAttribute ()]ThresholdType,
		[EnumMemberAttribute ()]CurrentThresholdValue,
		[EnumMemberAttribute ()]ThresholdValue,
		[EnumMemberAttribute ()]Version,
		[EnumMemberAttribute ()]LastRequest,
		[EnumMemberAttribute ()]Domain,
		[EnumMemberAttribute ()]Category,
		[EnumMemberAttribute ()]Method,
		[EnumMemberAttribute ()]ResultType,
		[EnumMemberAttribute ()]SpecificUserName,
		[EnumMemberAttribute ()]PolicyName,
		[EnumMemberAttribute ()]HitDelta,
		[EnumMemberAttribute ()]DateFirstAttempt,
		[EnumMemberAttribute ()]DateLastAttempt,
		[EnumMemberAttribute ()]DateFirstLog,
		[EnumMemberAttribute ()]DateLastLog,
		[EnumMemberAttribute ()]DateLastHit,
		[EnumMemberAttribute ()]SurfTimeParam0,
		[EnumMemberAttribute ()]SurfTimeParam1,
		[EnumMemberAttribute ()]SurfTimeParam2,
		[EnumMemberAttribute ()]UserAgent,
		[EnumMemberAttribute ()]UserAgentVersion,
		[EnumMemberAttribute ()]Entity2Count,
		[EnumMemberAttribute ()]SearchTerm,
		[EnumMemberAttribute ()]DetailsColumn,
		// Read by the DAL and the config manager; not on the wire.
		UserName = User,
		// Names read by the DAL; not on the wire.
		Id = ID,
		/// <summary>
		/// Many names fall on one column: Hits, HitCount, TotalHits and ScanHitCount all parse to
		/// HitsCount (9), and BlockedUsersCount parses to UsersCount (10), not to BlockedHitsCount
		/// (11).
		/// </summary>
		Hits = HitsCount,
		HitCount = HitsCount,
		TotalHits = HitsCount,
		ScanHitCount = HitsCount,
		BlockedHits = BlockedHitsCount,
		BlockedHitCount = BlockedHitsCount,
		Users = UsersCount,
		UserCount = UsersCount,
		BlockedUsersCount = UsersCount,
		Sites = SitesAccessedCount,
		SiteCount = SitesAccessedCount,
		TotalBandwidth = Bandwidth,
		BandwidthTotal = Bandwidth,
		Bytes = Bandwidth,
		DownStream = Downloaded,
		BandwidthReceived = Downloaded,
		UpStream = Uploaded,
		BandwidthSent = Uploaded,
		Upload = Uploaded,
		// Names read by the Reporter.
		HitsDownload = Downloaded,
		/// <summary>
		/// HitsDownload and HitsUpload parse to Downloaded (6) and Uploaded (7), which are the same
		/// values as DownStream and UpStream.
		/// </summary>
		HitsUpload = Uploaded,
		TotalSurfTime = SurfTime,
		SurftimeCount = SurfTime,
		Policies = PoliciesCount,
		NumberPoliciesBlocked = PoliciesCount,
		Filtered = PolicyTypeFiltered,
		BlockedFilteringType = PolicyTypeFiltered,
		BlockedSecurityType = PolicyTypeSecurity,
		BlockedDownloadType = PolicyTypeDownload,
		BlockedPolicyType = PolicyType,
		Action = PolicyAction,
		Blocked = PolicyActionBlocked,
		PolicyBlockedHits = PolicyActionBlocked,
		Limited = PolicyActionLimited,
		PolicyLimitedHits = PolicyActionLimited,
		Warned = PolicyActionWarned,
		PolicyWarnedHits = PolicyActionWarned,
		Infected = InfectedCount,
		MalwareInfectedHits = InfectedCount,
		Malicious = MaliciousCount,
		MalwareMaliciousHits = MaliciousCount,
		Phishing = PhishingCount,
		MalwarePhishingHits = PhishingCount,
		SecuritySum = Security,
		/// <summary>
		/// User (3) can be reached as User, UserName or RealName, and ToString on 3 may return any
		/// of them.
		/// </summary>
		RealName = User,
		IpAddress = IP,
		Url = URL,
		FullURL = FullUrl,
		Reputation = ReputationIndex,
		ThreatInfo = VirusName,
		DateTime = Datastamp,
		Timestamp = Datastamp,
		Categories = Category,
	}

	/// <summary>
	/// SortDefault is 0, so an unset SortOrder means the default order rather than ascending or
	/// descending.
	/// </summary>
	[DataContractAttribute (Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public enum SortOrder {
		[EnumMemberAttribute ()]SortDefault,
		[EnumMemberAttribute ()]SortAscending,
		[EnumMemberAttribute ()]SortDescending,
		// Shorter names read by the DAL, config manager and alerter; not on the wire.
		None = SortDefault,
		/// <summary>
		/// Each direction has three names; for example, SortAscending, Ascending and Asc are all 1.
		/// </summary>
		Ascending = SortAscending,
		Descending = SortDescending,
		Asc = SortAscending,
		Desc = SortDescending,
	}

	[DataContractAttribute (Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public enum SslCertificateType {
		[EnumMemberAttribute ()]Cert,
		[EnumMemberAttribute ()]Pfx,
	}

	[DataContractAttribute (Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public enum StatisticInfo {
		[EnumMemberAttribute ()]Bandwidth,
		[EnumMemberAttribute ()]Activity,
		[EnumMemberAttribute ()]BlockedPolicy,
		[EnumMemberAttribute ()]BlockedAction,
		[EnumMemberAttribute ()]BlockedPolicyType,
		[EnumMemberAttribute ()]Security,
		[EnumMemberAttribute ()]TimePeriod,
		[EnumMemberAttribute ()]SurfTime,
		[EnumMemberAttribute ()]INFECTED_USERS,
		[EnumMemberAttribute ()]NEW_USERS_BLOCKED,
		[EnumMemberAttribute ()]AmountCategoriesAccessedGroup,
		[EnumMemberAttribute ()]BandwidthGroup,
		[EnumMemberAttribute ()]Rank,
		// Names read by the DAL; not on the wire.
		Generic = Activity,
		/// <summary>
		/// C# names are case-sensitive, so lower-case aliases such as bandwidth and security can
		/// sit beside Bandwidth and Security. A case-sensitive Enum.Parse accepts either spelling
		/// and gives the same value.
		/// </summary>
		entity = Activity,
		bandwidth = Bandwidth,
		security = Security,
		Blocked = BlockedPolicy,
		BlockGroup = BlockedPolicy,
		PoliciesDetails = BlockedPolicy,
		BlockedActions = BlockedAction,
		ActionDetails = BlockedAction,
		AttemptToAccess = BlockedAction,
		BLOCKED_ACTIONS = BlockedAction,
		BlockedPolicyTypes = BlockedPolicyType,
		PolicyTypes = BlockedPolicyType,
		BLOCKED_POLICY_TYPES = BlockedPolicyType,
	}

	[DataContractAttribute (Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public enum StreamingMediaType {
		[EnumMemberAttribute ()]StreamingCategories,
		[EnumMemberAttribute ()]Applications,
		[EnumMemberAttribute ()]Generic,
	}

	/// <summary>
	/// As with ReputationOperator, the XML carries the attribute text; for example, StartsWith is
	/// written as startsWith.
	/// </summary>
	public enum StringOperator {
		[System.Xml.Serialization.XmlEnumAttribute("equal")]Equal,
		[System.Xml.Serialization.XmlEnumAttribute("startsWith")]StartsWith,
		[System.Xml.Serialization.XmlEnumAttribute("endsWith")]EndsWith,
		[System.Xml.Serialization.XmlEnumAttribute("regex")]Regex,
	}

	/// <summary>
	/// English is 0 and so the default. The serialized form is the member name, so renaming a
	/// member such as Portugese changes what is written.
	/// </summary>
	[DataContractAttribute (Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public enum SupportedLanguages {
		[EnumMemberAttribute ()]English,
		[EnumMemberAttribute ()]SimplifiedChinese,
		[EnumMemberAttribute ()]TraditionalChinese,
		[EnumMemberAttribute ()]French,
		[EnumMemberAttribute ()]German,
		[EnumMemberAttribute ()]Italian,
		[EnumMemberAttribute ()]Russian,
		[EnumMemberAttribute ()]Spanish,
		[EnumMemberAttribute ()]Arabic,
		[EnumMemberAttribute ()]Dutch,
		[EnumMemberAttribute ()]Portugese,
		[EnumMemberAttribute ()]Polish,
		[EnumMemberAttribute ()]Turkish,
		[EnumMemberAttribute ()]Czech,
	}

	[DataContractAttribute (Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public enum ThresholdType {
		[EnumMemberAttribute ()]Bandwidth,
		[EnumMemberAttribute ()]Time,
	}

	[DataContractAttribute (Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public enum TimeIntervalType {
		[EnumMemberAttribute ()]Hourly,
		[EnumMemberAttribute ()]Daily,
		[EnumMemberAttribute ()]Weekly,
		[EnumMemberAttribute ()]Monthly,
	}

	/// <summary>
	/// Positions are Hour 0, Day 1, Week 2, Month 3, Detailed 4 and Minute 5, so numeric order does
	/// not follow the length of the span. Compare by member rather than with &lt; or &gt;.
	/// </summary>
	[DataContractAttribute (Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public enum TimeScaleType {
		[EnumMemberAttribute ()]Hour,
		[EnumMemberAttribute ()]Day,
		[EnumMemberAttribute ()]Week,
		[EnumMemberAttribute ()]Month,
		[EnumMemberAttribute ()]Detailed,
		[EnumMemberAttribute ()]Minute,
		// Names read by the DAL; not on the wire.
		Hourly = Hour,
		Daily = Day,
		Weekly = Week,
		Monthly = Month,
		DayOfYear = Day,
		DETAILED = Detailed,
		// Names read by the Reporter.
		PerHour = Hour,
		PerDay = Day,
	}

	[DataContractAttribute (Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public enum UserEntityType {
		[EnumMemberAttribute ()]User,
		[EnumMemberAttribute ()]Group,
		[EnumMemberAttribute ()]IPAddress,
		[EnumMemberAttribute ()]Domain,
		// Name the call-home telemetry reads: an IP address entry may hold a range.
		IPRange = IPAddress,
		// Names read by the alerting service's excluded users.
		Account = User,
		/// <summary>
		/// Computer and IPRange both parse to IPAddress (2), so a value of 2 cannot tell an
		/// address, a range and a computer apart.
		/// </summary>
		Computer = IPAddress,
	}

	[DataContractAttribute (Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public enum WPADIPAddressType {
		[EnumMemberAttribute ()]DNS,
		[EnumMemberAttribute ()]DHCP,
	}

	[DataContractAttribute (Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public enum WPADListeningType {
		[EnumMemberAttribute ()]PublishIP,
		[EnumMemberAttribute ()]PublishHostName,
	}

	/// <summary>
	/// Allow 0, Warn 1, Quarantine 2, Block 3; Quarantine has no counterpart in
	/// RemoteFilteringPolicyAction.
	/// </summary>
	[DataContractAttribute (Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public enum WebFilteringPolicyAction {
		[EnumMemberAttribute ()]Allow,
		[EnumMemberAttribute ()]Warn,
		[EnumMemberAttribute ()]Quarantine,
		[EnumMemberAttribute ()]Block,
	}

	[DataContractAttribute (Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public enum BeldaTiaVersionType {
		[EnumMemberAttribute ()]Standalone,
		[EnumMemberAttribute ()]ISA2006,
		[EnumMemberAttribute ()]TMG,
		[EnumMemberAttribute ()]NONE,
		[EnumMemberAttribute ()]TRIAL,
		[EnumMemberAttribute ()]Server,
		// The editions a patch targets (Patch.TargetVersionType), read by the auto-update.
		[EnumMemberAttribute ()]BeldaTiaAll,
		/// <summary>
		/// Standalone is 0 and so the default. The edition members take 6 to 12 and carry
		/// EnumMemberAttribute, so unlike the aliases elsewhere they are serialized values of their
		/// own.
		/// </summary>
		[EnumMemberAttribute ()]BeldaTiaX86,
		[EnumMemberAttribute ()]BeldaTiaX64,
		[EnumMemberAttribute ()]BeldaTiaDesktopX86,
		[EnumMemberAttribute ()]BeldaTiaDesktopX64,
		[EnumMemberAttribute ()]BeldaTiaIsaX86,
		[EnumMemberAttribute ()]BeldaTiaDesktopAndIsaX64,
	}
}
