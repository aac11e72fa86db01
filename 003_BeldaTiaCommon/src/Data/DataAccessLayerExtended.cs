/*
 * Declares the data contracts the services exchange, all under one XML namespace: mail messages
 * and mail-server settings, alert definitions, data-import settings and progress, and report
 * filters and results. Filtering is described by DataFilter, which holds a day-granular DateRange
 * and Include and Exclude id lists, with PageInfo and SortInfo for paging and order. Results are
 * EntityData, whose sections nest counts for bandwidth, activity, blocking and security, along
 * with ChartData points, TopEntityData rows and WebRequestData records. The only logic is the
 * ToString summaries and the date truncation in DateRange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
	/// <summary>
	/// All four public fields are DataMembers, so Attachments and ToEmailAddresses travel as
	/// sequences and are null when not set.
	/// </summary>
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class EmailMessage
	{
		[DataMember]
		public string Subject;
	
		[DataMember]
		public string Body;

		[DataMember]
		public IEnumerable<EmailAttachment> Attachments;

		[DataMember]
		public IEnumerable<string> ToEmailAddresses;
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class EmailAttachment
	{
		[DataMember]
		public string Name;
		
		/// <summary>
		/// Raw attachment bytes; DataContractSerializer writes a byte array as base64 text.
		/// </summary>
		[DataMember]
		public byte[] Body;
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class NotificationsSettingsData
	{
		[DataMember]
		public string Name;

		[DataMember]
		public Int32 Port;

		[DataMember]
		public bool RequiresAuthentication;

		[DataMember]
		public String Username;

		/// <summary>
		/// Password is a DataMember and so is serialized with the rest, but ToString below leaves
		/// it out.
		/// </summary>
		[DataMember]
		public String Password;

		[DataMember]
		public bool EnableSsl;

		[DataMember]
		public String FromEmailAddress;

		[DataMember]
		public IEnumerable<string> RecipientsEmails;
		
		public override string ToString()
		{
			// RecipientsEmails is joined with ", " or shown as "null" when unset. For example,
			// recipients a and b give "RecipientsEmails: a, b".
			return string.Format("Name: {0}, Port: {1}, RequiresAuthentication: {2}, Username: {3}, EnableSsl: {4}, FromEmailAddress: {5}, RecipientsEmails: {6}", 
				Name, 
				Port, 
				RequiresAuthentication, 
				Username, 
				EnableSsl, 
				FromEmailAddress,
				RecipientsEmails != null ? String.Join(", ", RecipientsEmails) : "null");
		}
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class ContentType
	{
		[DataMember]
		public int Id;

		[DataMember]
		public string Name;
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class ActionAlertSettings
	{
		[DataMember]
		public string Name;
		
		[DataMember]
		public int Id;

		/// <summary>
		/// Priority, MonitoringType, TimeIntervalType and AlertType are non-nullable enums, so they
		/// always carry a value, which is the zero member when never assigned.
		/// </summary>
		[DataMember]
		public PriorityType Priority;
		
		[DataMember]
		public List<UserEntity> ExcludedUsers;

		[DataMember]
		public AlertMonitoringType MonitoringType;

		[DataMember]
		public TimeIntervalType TimeIntervalType;

		[DataMember]
		public bool AlertUser;
		
		[DataMember]
		public String AlertUserMessage;
		
		[DataMember]
		public List<String> AlertEmailAddresses;
		
		[DataMember]
		public String AlertMessage;
		
		[DataMember]
		public bool Enabled;

		[DataMember]
		public ActionAlertType AlertType;

		[DataMember]
		public List<string> Categories;

		[DataMember]
		public List<ContentType> ContentTypes;

		/// <summary>
		/// The three counts are nullable, so an unset count stays distinct from a count of zero.
		/// </summary>
		[DataMember]
		public Int64? BlockedCount;

		[DataMember]
		public Int64? AccessedCount;
		
		[DataMember]
		public Int64? WarnedAndProceededAnywayCount;

		[DataMember]
		public AlertBandwidth Bandwidth;
		
		/// <summary>
		/// Nullable, unlike the other enum members, so an alert may carry no security alert type.
		/// </summary>
		[DataMember]
		public SecurityAlertType? SecurityAlertType;

		public override string ToString()
		{
			// Summarises only identity and schedule fields. Lists, counts, messages and the
			// enabled flag are left out.
			return string.Format("Id: {0}, Name: {1}, MonitoringType: {2}, TimeIntervalType: {3}", Id, Name, MonitoringType, TimeIntervalType);
		}
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class AlertBandwidth
	{
		[DataMember]
		public Int64? BytesDownloaded;

		[DataMember]
		public Int64? BytesUploaded;

		[DataMember]
		public Int64? BytesTotal;

		public override string ToString()
		{
			// Null byte counts print as 0. For example, with only BytesTotal = 1024 set, the
			// result is "BytesDownloaded: 0, BytesUploaded: 0, BytesTotal: 1024".
			return string.Format("BytesDownloaded: {0}, BytesUploaded: {1}, BytesTotal: {2}", BytesDownloaded ?? 0, BytesUploaded ?? 0, BytesTotal ?? 0);
		}
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class DataImporterProgress
	{
		[DataMember]
		public DataImporterStatusType Status;

		[DataMember]
		public int Progress;

		[DataMember]
		public String LastError;
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class DataImporterSettings
	{
		[DataMember]
		public DataImporterType Type;

		[DataMember]
		public DatabaseSettings DatabaseSettings;

		/// <summary>
		/// Both bounds are nullable, so either one may be absent.
		/// </summary>
		[DataMember]
		public DateTime? StartDate;

		[DataMember]
		public DateTime? EndDate;
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class EntityInfo
	{
		[DataMember]
		public long Id;

		[DataMember]
		public string Name;
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class EntityData
	{
		/// <summary>
		/// The data-contract namespace of the services' data, for contracts that name it by reference.
		/// </summary>
		public const string Namespace = "http://www.landetro.com/WebMonitor/Services/";

		[DataMember]
		public EntityInfo Data;

		[DataMember]
		public BandwidthData Bandwidth;

		[DataMember]
		public ActivityData Activity;

		[DataMember]
		public BlockedData Blocked;

		[DataMember]
		public SecurityData Security;
	}

	/// <summary>
	/// StartRecord and RecordCount together pick a window of rows, and neither is range-checked
	/// here.
	/// </summary>
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class PageInfo
	{
		[DataMember]
		public int StartRecord;

		[DataMember]
		public int RecordCount;
	}

	/// <summary>
	/// Every id list may be null. Action is a plain enum and always holds a value, while PolicyType
	/// is nullable and can be left unset.
	/// </summary>
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class BasicDataFilter
	{
		[DataMember]
		public IList<long> UserIds;
		
		[DataMember]
		public IList<long> CategoryIds;
		
		[DataMember]
		public IList<long> DomainIds;

		[DataMember]
		public IList<long> SiteIds;
		
		[DataMember]
		public IList<long> PolicyIds;
		
		[DataMember]
		public ActionType Action;
		
		[DataMember]
		public PolicyType? PolicyType;
		
		[DataMember]
		public BandwidthConstraints BandwidthConstraints;

		[DataMember]
		public IList<long> FileTypeIds;
		
		[DataMember]
		public IList<long> VirusIds;
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class DataFilter
	{
		[DataMember]
		public DateRange DateRange;

		/// <summary>
		/// Include and Exclude share the BasicDataFilter shape, so the same kinds of ids can be
		/// required or ruled out.
		/// </summary>
		[DataMember]
		public BasicDataFilter Include;

		[DataMember]
		public BasicDataFilter Exclude;
		
		[DataMember]
		public string NameFilter;

		[DataMember]
		public bool ShouldMatchNameFilterExactly;

		/// <summary>
		/// Whether applications, websites or both are asked for.
		/// </summary>
		[DataMember]
		public DataType DataType;
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class SortInfo
	{
		[DataMember]
		public SortColumns SortColumn;

		[DataMember]
		public SortOrder SortDirection;
	}

	/// <summary>
	/// Start and End are DataMembers as properties rather than through their backing fields, so
	/// deserialized values also pass through the truncating setters. Before any assignment, both
	/// read as DateTime.MinValue.
	/// </summary>
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class DateRange
	{
		private DateTime start;
		
		[DataMember]
		public DateTime Start
		{
			get { return start; }
			// Rebuilding from year, month and day drops the time of day, and the DateTimeKind
			// becomes Unspecified. For example, 23:59:59 UTC on some day is stored as 00:00 of
			// that day with no kind.
			set { start = new DateTime(value.Year, value.Month, value.Day); }
		}

		private DateTime end;

		[DataMember]
		public DateTime End
		{
			get { return end; }
			// End is cut to midnight the same way, so a range whose start and end fall on one day
			// stores equal Start and End.
			set { end = new DateTime(value.Year, value.Month, value.Day); }
		}
	}

	/// <summary>
	/// Byte counts are 64-bit, unlike the int counters in the other result types.
	/// </summary>
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class BandwidthData
	{
		[DataMember]
		public long BytesDownloaded;
		
		[DataMember]
		public long BytesUploaded;
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class ActivityData
	{
		[DataMember]
		public int SurfTimeMinutes;
	
		[DataMember]
		public int HitsCount;
		
		[DataMember]
		public int BlockedCount;
		
		[DataMember]
		public int SitesCount;
		
		[DataMember]
		public int UsersCount;
	}

	/// <summary>
	/// HitsCount sits alongside three breakdowns of the same blocked traffic: by policy, by action
	/// and by policy type.
	/// </summary>
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class BlockedData
	{
		[DataMember]
		public int HitsCount;

		[DataMember]
		public BlockedPolicyData Policy;

		[DataMember]
		public BlockedActionData Action;

		[DataMember]
		public BlockedPolicyTypeData PolicyType;
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class BlockedPolicyData
	{
		[DataMember]
		public ActionType Action;

		[DataMember]
		public PolicyType PolicyType;

		[DataMember]
		public int UsersCount;
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class BlockedActionData
	{
		/// <summary>
		/// The policy half counts policies and users, while the entity half splits requests by
		/// outcome: blocked, limited, warned, and warned but continued.
		/// </summary>
		[DataMember]
		public BlockedDetailPolicyData Policy;

		[DataMember]
		public BlockedActionEntityData Entity;
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class BlockedDetailPolicyData
	{
		[DataMember]
		public int PoliciesCount;
		
		[DataMember]
		public int UsersCount;
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class BlockedActionEntityData
	{
		[DataMember]
		public int BlockedRequestsCount;
		
		[DataMember]
		public int LimitedRequestsCount;
		
		[DataMember]
		public int WarnedRequestsCount;
		
		[DataMember]
		public int WarnedAndContinueRequestsCount;
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class BlockedPolicyTypeData
	{
		/// <summary>
		/// Reuses the same policy-and-user counts shape as BlockedActionData, with the entity half
		/// split into filtered, security and download counts.
		/// </summary>
		[DataMember]
		public BlockedDetailPolicyData Policy;

		[DataMember]
		public BlockedPolicyTypeEntityData Entity;
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class BlockedPolicyTypeEntityData
	{
		[DataMember]
		public int FilteredCount;

		[DataMember]
		public int SecurityCount;

		[DataMember]
		public int DownloadCount;
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class SecurityData
	{
		/// <summary>
		/// Follows the same policy and entity split as the blocked breakdowns, with entity counts
		/// per security outcome.
		/// </summary>
		[DataMember]
		public SecurityDetailPolicyData Policy;

		[DataMember]
		public SecurityEntityData Entity;
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class SecurityDetailPolicyData
	{
		[DataMember]
		public int HitsCount;

		[DataMember]
		public int UsersCount;
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class SecurityEntityData
	{
		[DataMember]
		public int BlockedSecurityCount;

		[DataMember]
		public int InfectedCount;

		[DataMember]
		public int MaliciousCount;

		[DataMember]
		public int PhishingCount;
	}

	/// <summary>
	/// One point of a series, keyed by DateTime with a long value.
	/// </summary>
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class ChartData
	{
		[DataMember]
		public DateTime Key;
		
		[DataMember]
		public long Value;
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class TopEntityData
	{
		[DataMember]
		public EntityInfo Entity;
		
		[DataMember]
		public int HitsCount;
		
		[DataMember]
		public int UsersCount;
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class WebRequestData
	{
		[DataMember]
		public string URL;
		
		[DataMember]
		public BandwidthData Bandwidth;
		
		[DataMember]
		public DateTime Timestamp;

		/// <summary>
		/// User, IP and Policy are EntityInfo id-and-name pairs rather than bare strings.
		/// </summary>
		[DataMember]
		public EntityInfo User;

		[DataMember]
		public EntityInfo IP;
		
		[DataMember]
		public ActionType Action;
		
		[DataMember]
		public EntityInfo Policy;
		
		/// <summary>
		/// Both PolicyType and BasicPolicyType are carried, and both are non-nullable enums.
		/// </summary>
		[DataMember]
		public PolicyType PolicyType;
		
		[DataMember]
		public BasicPolicyType BasicPolicyType;
		
		[DataMember]
		public int ReputationIndex;
		
		[DataMember]
		public string RealType;
		
		[DataMember]
		public string MimeType;

		[DataMember]
		public string CategoryList;

		/// <summary>
		/// FullUrl is carried alongside URL, and CategoryList arrives as one string rather than a
		/// list.
		/// </summary>
		[DataMember]
		public string FullUrl;
	}
}
