/*
 * Defines the serializable data types the program passes between components: per-request records
 * with nested policy and threat details, alert, search-term, virus, surf-time and live-connection
 * records, licensing state, and settings for general options, database, engine updates, proxy,
 * HTTPS inspection and quarantine. Most types are plain bags of fields or auto-properties marked
 * for DataContractSerializer, so only members with DataMember are written out, and the few
 * unmarked members stay local to the process. Several types nest others, such as RequestMessage
 * holding PolicyInfo and ThreatInfo, or ProxySettingsData holding ChainedProxyData. Their ToString
 * overrides build one-line text and call the nested ToString where one exists. FilterCommException
 * adds an optional numeric code to the message, and no method depends on call order or shared
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.IO;
using System.Security.Authentication;

namespace BeldaTia.Common.Data
{
	#region Report structures

	#region Data structures

	/// <summary>
	/// RequestMessage has both Serializable and DataContract: DataContractSerializer follows the
	/// DataContract and writes only DataMember members, while formatters that rely on Serializable
	/// take every field regardless.
	/// </summary>
	[Serializable]
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class RequestMessage
	{
		[DataMember]
		public MessageType Type;

		[DataMember]
		public DateTime Timestamp;

		[DataMember]
		public string Site;

		[DataMember]
		public string URLPath;

		[DataMember]
		public string URLParameters;

		[DataMember]
		public string Username;

		[DataMember]
		public string ComputerIP;

        [DataMember]
        public string Category;

		[DataMember]
		public string Domain;

		[DataMember]
		public byte ReputationIndex;

		[DataMember]
		public bool IsReferral;

		[DataMember]
		public long BytesIn;

		[DataMember]
		public long BytesOut;

		[DataMember]
		public string MIMEType;

		[DataMember]
		public string URL;

		[DataMember]
		public string RealType;

        /// <summary>
        /// Start and End are nullable so a message can leave either one out; ToString prints "null"
        /// for whichever is absent.
        /// </summary>
        [DataMember]
        public DateTime? Start;

        [DataMember]
        public DateTime? End;

        [DataMember]
        public PolicyInfo Policy;

        [DataMember]
        public ThreatInfo Threat;

        /// <summary>
        /// Nullable, so a request can carry no action type at all, which is distinct from any
        /// BlockActionType value.
        /// </summary>
        [DataMember]
        public BlockActionType? ActionType;

        /// <summary>
        /// The web application the filter recognised the request as, if any.
        /// </summary>
        [DataMember]
        public string Application;

		[DataMember]
		public List<string> Engines;
		/// <summary>
		/// Builds "Name: value, " pairs in declaration order and leaves a trailing ", " after
		/// ActionType; Application and Engines are not printed. A null string field formats as
		/// empty, so a null Site gives "Site: , ", while the nullable and nested members below are
		/// spelled out as "null".
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();

			builder.AppendFormat("Type: {0}, ", Type);
            builder.AppendFormat("Timestamp: {0}, ", Timestamp);

			builder.AppendFormat("Site: {0}, ", Site);
			builder.AppendFormat("URLPath: {0}, ", URLPath);
			builder.AppendFormat("URLParameters: {0}, ", URLParameters);
            builder.AppendFormat("Username: {0}, ", Username);
            builder.AppendFormat("ComputerIP: {0}, ", ComputerIP);
			builder.AppendFormat("Category: {0}, ", Category);

			builder.AppendFormat("Domain: {0}, ", Domain);
			builder.AppendFormat("ReputationIndex: {0}, ", ReputationIndex);
			builder.AppendFormat("IsReferral: {0}, ", IsReferral);
			builder.AppendFormat("BytesIn: {0}, ", BytesIn);
			builder.AppendFormat("BytesOut: {0}, ", BytesOut);
			builder.AppendFormat("MIMEType: {0}, ", MIMEType);
			builder.AppendFormat("URL: {0}, ", URL);
			builder.AppendFormat("RealType: {0}, ", RealType);

            // A Nullable without a value returns an empty string from ToString, so the HasValue
            // check is what turns an absent Start into "null" rather than "Start: , ".
            builder.AppendFormat("Start: {0}, ", Start.HasValue ? Start.ToString() : "null");
            builder.AppendFormat("End: {0}, ", End.HasValue ? End.ToString() : "null");
            // Policy and Threat print through their own ToString, so their pairs appear inline,
            // e.g. "Policy: Name: P, Description: , Type: ..., BasicPolicyType: ..., , " with the
            // inner trailing separator followed by the outer one.
            builder.AppendFormat("Policy: {0}, ", Policy != null ? Policy.ToString() : "null");
            builder.AppendFormat("Threat: {0}, ", Threat != null ? Threat.ToString() : "null");
            builder.AppendFormat("ActionType: {0}, ", ActionType.HasValue ? ActionType.ToString() : "null");

			return builder.ToString();
		}

	}

    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class PolicyInfo
    {
        [DataMember]
        public string Name;

        [DataMember]
        public string Description;

        [DataMember]
        public PolicyType Type;

        [DataMember]
        public BasicPolicyType BasicPolicyType;
        /// <summary>
        /// Enum members Type and BasicPolicyType format as their member names through AppendFormat,
        /// or as the number when the value matches no named member.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("Name: {0}, ", Name);
            builder.AppendFormat("Description: {0}, ", Description);
            builder.AppendFormat("Type: {0}, ", Type);
            builder.AppendFormat("BasicPolicyType: {0}, ", BasicPolicyType);

            return builder.ToString();
        }
    }

    [Serializable]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ThreatInfo
    {
        [DataMember]
        public string Name;

        [DataMember]
        public string Description;
        /// <summary>
        /// Same pattern as PolicyInfo: each pair ends in ", ", and a null Name or Description
        /// prints as empty.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("Name: {0}, ", Name);
            builder.AppendFormat("Description: {0}, ", Description);

            return builder.ToString();
        }
    }

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class AlertLogData
	{
		[DataMember]
		public string Name;
		[DataMember]
		public ActionAlertType AlertType;
		[DataMember]
		public DateTime TriggerDate;
		[DataMember]
		public string NotificationMessage;
        [DataMember]
        public bool AppliesToAllUsers;
        [DataMember]
        public string User;
        [DataMember]
        public bool IsApproved;
        [DataMember]
        public string Details;
        [DataMember]
        public string EmailAddress;
	}

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SearchTermData
    {
        [DataMember]
        public DateTime TriggerDate;
        [DataMember]
        public string SearchTerm;
        [DataMember]
        public string Engine;
        [DataMember]
        public string Username;

        /// <summary>
        /// TriggerDate is formatted with the current culture's default DateTime format, so the text
        /// differs between machines with different regional settings.
        /// </summary>
        public override string ToString()
        {
            return string.Format("TriggerDate: {0}, SearchTerm: {1}, Engine: {2}, Username: {3}", TriggerDate, SearchTerm, Engine, Username);
        }
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SearchTermsEngineSetting
    {
        [DataMember]
        public int Id;

        [DataMember]
        public string Name;

        [DataMember]
        public string DetectUrlRegex;

        /// <summary>
        /// EmitDefaultValue=false omits the element when the flag is false, and IsRequired=false
        /// lets a payload without it deserialize as false, so a false value round-trips either way.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public bool DetectUrlCaseSensitive;

        [DataMember]
        public string ExtractSearchTermRegex;

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public bool ExtractSearchTermCaseSensitive;

        /// <summary>
        /// Prints neither of the two case-sensitivity flags, only the id, name and both regex
        /// strings.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "Id: {0}, Name: {1}, DetectUrlRegex: {2}, ExtractSearchTermRegex: {3}",
                Id,
                Name,
                DetectUrlRegex,
                ExtractSearchTermRegex);
        }
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class BasicSearchDataFilter
    {
        [DataMember]
        public IList<string> SearchTerms;
        [DataMember]
        public IList<int> EngineIDs;
        [DataMember]
        public IList<int> UserIDs;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SearchDataFilter
    {
        [DataMember]
        public DateRange DateRange;
        //Contains
        [DataMember]
        public BasicSearchDataFilter Include;
        //Does not contain
        [DataMember]
        public BasicSearchDataFilter Exclude;
        [DataMember]
        public string NameFilter;
        [DataMember]
        public bool ShouldMatchNameFilterExactly;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SearchData
    {
        [DataMember]
        public int HitsCount;
        [DataMember]
        public int TermsCount;
        [DataMember]
        public int EnginesCount;
        [DataMember]
        public int UsersCount;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SearchEntityData
    {
        [DataMember]
        public EntityInfo Entity;
        [DataMember]
        public SearchData Data;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SearchSort
    {
        [DataMember]
        public SearchSortColumn Column;
        [DataMember]
        public SortOrder Direction;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SearchRequestData
    {
        [DataMember]
        public string SearchTerm;
        [DataMember]
        public DateTime Timestamp;
        [DataMember]
        public EntityInfo User;
        [DataMember]
        public EntityInfo Engine;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class VirusData
    {
        [DataMember]
        public int ID;
        [DataMember]
        public string Name;
        [DataMember]
        public long HitsCount;
        [DataMember]
        public int UserCount;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class UserSurfTimeActivity
    {
        [DataMember]
        public string UserName;

        [DataMember]
        public string Domain;

        [DataMember]
        public string CategoryNameList;

        [DataMember]
        public DateTime FirstHit;

        [DataMember]
        public int SurfTimeMinutes;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ConnectionData
    {
        [DataMember]
        public string User;

        [DataMember]
        public string IP;

        /// <summary>
        /// Unsigned 64-bit counters, unlike the signed long BytesIn and BytesOut of RequestMessage,
        /// so copying values between the two types needs an explicit cast.
        /// </summary>
        [DataMember]
        public ulong BytesReceived;

        [DataMember]
        public ulong BytesSent;

        [DataMember]
        public string Status;

        [DataMember]
        public string URL;

        [DataMember]
        public string Domain;

        [DataMember]
        public string Site;

        [DataMember]
        public uint Order;

        [DataMember]
        public DateTime EndTime;

        [DataMember]
        public uint KillID;

        [DataMember]
        public uint KillPass;

        [DataMember]
        public string Category;

        [DataMember]
        public byte ReputationIndex;

        [DataMember]
        public bool IsActive;
        /// <summary>
        /// Sets every string to empty and every number to zero, so a newly built instance has no
        /// null strings. DataContractSerializer does not run constructors when deserializing, so a
        /// received instance keeps null for any string missing from the payload.
        /// </summary>
        public ConnectionData()
        {
            this.User = string.Empty;
            this.IP = string.Empty;
            this.BytesReceived = 0;
            this.BytesSent = 0;
            this.Status = string.Empty;
            this.URL = string.Empty;
            this.Domain = string.Empty;
            this.Site = string.Empty;
            this.Order = 0;
            // EndTime starts at DateTime.MinValue because DateTime cannot be null here.
            this.EndTime = DateTime.MinValue;
            this.KillID = 0;
            this.KillPass = 0;
            this.Category = string.Empty;
            this.ReputationIndex = 0;
            this.IsActive = false;
        }
    }
	

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class LicensingInformation
    {
        [DataMember]
        public LicensingStatus Status;

        [DataMember]
        public int EvaluationDaysRemaining;

        [DataMember]
        public int EvaluationDaysPassed;


        [DataMember]
        public bool IsWebFilteringActive;

        [DataMember]
        public bool IsWebSecurityActive;

        [DataMember]
        public bool EnginesDownloadRequired;

        [DataMember]
        public bool IsNFRKey;

        [DataMember]
        public bool IsGracePeriod;

        [DataMember]
        public DateTime MaintenanceStartDate;

        [DataMember]
        public LicensingLimitations Limitations;

        [DataMember]
        public EvaluationStatus EvaluationStatus;

        [DataMember]
        public MaintenanceInformation Maintenance;

        [DataMember]
        public DateTime PurchaseDate;

        [DataMember]
        public Edition Edition;

        /// <summary>
        /// The name the licensing reads for IsGracePeriod.
        /// </summary>
        public bool IsInGracePeriod
        {
            get { return IsGracePeriod; }
            set { IsGracePeriod = value; }
        }
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class CategoryData
    {
        [DataMember]
        public IEnumerable<string> Names;

        /// <summary>
        /// An int here, while RequestMessage and ConnectionData store ReputationIndex as a byte, so
        /// values above 255 do not fit when copied into those fields.
        /// </summary>
        [DataMember]
        public int ReputationIndex;
    }

    
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WebBrowsingTresholdData
    {
        [DataMember]
        public long CurrentThreshold;

        [DataMember]
        public long Threshold;

        [DataMember]
        public string Username;

        [DataMember]
        public string PolicyName;
    }
	/// <summary>
	/// Derives from ApplicationException. ErrorCode stays 0 unless a constructor that takes
	/// errorCode is used or the property is set afterwards.
	/// </summary>
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class FilterCommException : ApplicationException
	{
		/// <summary>
		/// Backing field for ErrorCode; every constructor that takes a code writes it through the
		/// property.
		/// </summary>
		private int errorCode;
		public int ErrorCode
		{
			get { return errorCode; }
			set { errorCode = value; }
		}

		public FilterCommException(string message)
			: base(message)
		{ }
		/// <summary>
		/// Passes the message to the base exception, then stores the code, so Message and ErrorCode
		/// are both available to a catch block.
		/// </summary>
		public FilterCommException(string message, int errorCode)
			: base(message)
		{
			ErrorCode = errorCode;
		}
		public FilterCommException(string message, Exception innerException)
			: base(message, innerException)
		{ }
		/// <summary>
		/// Keeps the inner exception in the base InnerException together with the code, so the
		/// original failure is not lost when it is wrapped.
		/// </summary>
		public FilterCommException(string message, int errorCode, Exception innerException)
			: base(message, innerException)
		{
			ErrorCode = errorCode;
		}

	}

	#endregion

	#region Service settings structures

    /// <summary>
    /// Auto-properties marked with DataMember are serialized through their getters and setters, in
    /// the same way the public fields are in the other types.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ApplicationInfo
    {
        [DataMember]
        public string BuildNumber { get; set; }

        [DataMember]
        public string ApplicationPath { get; set; }

        [DataMember]
        public BeldaTiaVersionType VersionType { get; set; }

        [DataMember]
        public string LicenseKey { get; set; }

        [DataMember]
        public string ProductVersion { get; set; }

        /// <summary>
        /// The installation's id (the registry's ID), sent with update and licence requests.
        /// </summary>
        public string InstallID { get; set; }
        /// <summary>
        /// Prints LicenseKey but not InstallID. InstallID also has no DataMember, so it is neither
        /// printed nor serialized.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "BuildNumber: {0}, ApplicationPath: {1}, VersionType: {2}, LicenseKey: {3}, ProductVersion: {4}",
                BuildNumber,
                ApplicationPath,
                VersionType,
                LicenseKey,
                ProductVersion);
        }
    }

    /// <summary>
    /// Has the same three members as AnonimizationSettings but names the flag Enable rather than
    /// Enabled. Each type serializes under its own contract and member names, so the two are not
    /// interchangeable on the wire.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AnonymizationData
    {
        [DataMember]
        public bool Enable;

        [DataMember]
        public string FirstPassword;

        [DataMember]
        public string SecondPassword;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class GeneralSettingsData
    {
        [DataMember]
        public int DataRetentionDays;
        [DataMember]
        public int CacheValidityHours;
        [DataMember]
        public int TemporaryWhitelistHours;
        [DataMember]
        public int StatisticsRecordsPerPage;
        [DataMember]
        public string Language;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AccessControlData
    {
        /// <summary>
        /// An IEnumerable of UserEntity; the serializer enumerates it when writing, so a lazy
        /// sequence is evaluated at that point.
        /// </summary>
        [DataMember]
        public IEnumerable<UserEntity> Users;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class EngineAutoUpdateSettings
    {
        [DataMember]
        public bool Enabled;

        [DataMember]
        public bool NotifySuccessfullUpdates;

        [DataMember]
        public int CheckInterval;
        /// <summary>
        /// Prints all three members, with the booleans as True or False.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Enabled: {0}, NotifySuccessfullUpdates: {1}, CheckInterval: {2}", Enabled, NotifySuccessfullUpdates, CheckInterval);
        }
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class AnonimizationSettings
    {
        [DataMember]
        public bool Enabled;
        [DataMember]
        public string FirstPassword;
        [DataMember]
        public string SecondPassword;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class DatabaseSettings
    {
        [DataMember]
        public DatabaseType DatabaseType { get; set; }

        [DataMember]
        public string EmbededDatabasePath { get; set; }

        [DataMember]
        public string SQLServerAddress { get; set; }

        [DataMember]
        public AuthentificationType AuthentificationType { get; set; }

        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// Password is serialized with the other settings, but the ToString below never prints it.
        /// </summary>
        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string DatabaseName { get; set; }
        /// <summary>
        /// For the embedded database only the embedded file path is meaningful, so only that is printed; every
        /// other database type prints the server connection details.
        /// </summary>
        public override string ToString()
        {
            // Only DatabaseType.Firebird takes the short form. Any other value, including one
            // added to the enum later, falls through to the server format.
            if (DatabaseType == DatabaseType.Firebird)
            {
                return string.Format("EmbededDatabasePath: {0}", EmbededDatabasePath);
            }

            // UserName is printed and Password is not. This pair uses "DatabaseName = " with an
            // equals sign, unlike the colon used for the others.
            return string.Format(
                "SQLServerAddress: {0}, DatabaseName = {1}, AuthentificationType: {2}, Username: {3}",
                SQLServerAddress,
                DatabaseName,
                AuthentificationType,
                UserName);
        }
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class SearchTermsMonitoringSettings
    {
        [DataMember]
        public bool Enabled;

        [DataMember]
        public List<UserEntity> ExcludedUsers;
        /// <summary>
        /// string.Join over the list uses each UserEntity's ToString, so two users A and B give
        /// "Enabled: True, ExcludedUsers: A, B"; an empty list gives "ExcludedUsers: " and a null
        /// list gives "null".
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "Enabled: {0}, ExcludedUsers: {1}"
                , Enabled
                , ExcludedUsers != null ? string.Join(", ", ExcludedUsers) : "null");
        }
    }

	/// <summary>
	/// Carries no Serializable or DataContract attribute, unlike the types around it.
	/// </summary>
	public class CustomProcessInfo
	{
		public Int32 Id { get; set; }
		public String Name { get; set; }
		public Int64 StartTimeTicks { get; set; }
        /// <summary>
        /// Only Name can be null and is printed as "null" in that case; Id and StartTimeTicks are
        /// value types and always print as numbers.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "Id: {0}, Name: {1}, StartTimeTicks: {2}"
                , Id
                , Name != null ? Name : "null"
                , StartTimeTicks);
        }
	}

    #region Proxy settings structures

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ChainedProxyData
    {

        /// <summary>
        /// Enabled controls whether the chained proxy is used. Username and Password sit beside
        /// UseAlternativeCredentials, which selects whether they apply.
        /// </summary>
        [DataMember]
        public bool Enabled;

        [DataMember]
        public string Name;

        [DataMember]
        public int Port;

        [DataMember]
        public bool UseAlternativeCredentials;

        [DataMember]
        public string Username;

        [DataMember]
        public string Password;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ProxySettingsData
    {
        [DataMember]
        public string Interface;

        [DataMember]
        public int Port;

        [DataMember]
        public bool ListenToAllInterfaces;





        [DataMember]
        public bool UseWPADService;

        [DataMember]
        public WPADListeningType WPADType;





        [DataMember]
        public bool AuthenticationEnabled;

        [DataMember]
        public ProxyAuthenticationType AuthenticationType;

        /// <summary>
        /// Exposed as IEnumerable, so callers should not assume a list type they can add to or
        /// index.
        /// </summary>
        [DataMember]
        public IEnumerable<string> IPsThatWillNotBeAuthenticated;







        /// <summary>
        /// Nested contract; a null here serializes as a nil element, and readers must handle its
        /// absence.
        /// </summary>
        [DataMember]
        public ChainedProxyData ChainedProxyData;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ProxyCacheSettingsData
    {
        [DataMember]
        public bool Enabled;

        /// <summary>
        /// The size is given in kilobytes, as the name states; an int caps it at about 2 terabytes.
        /// </summary>
        [DataMember]
        public int MaxSizeKb;

        [DataMember]
        public string Path;

    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class CACertificateInformation
    {
        [DataMember]
        public string IssuerName;

        /// <summary>
        /// EffectiveDate and ExpirationDateString are carried as text rather than DateTime, so any
        /// date comparison needs parsing first.
        /// </summary>
        [DataMember]
        public string EffectiveDate;

        [DataMember]
        public string ExpirationDateString;

        /// <summary>
        /// A byte array is written by DataContractSerializer as base64 text, so the certificate
        /// bytes survive XML transport unchanged.
        /// </summary>
        [DataMember]
        public byte[] RawCACertificate;

    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ProxyHttpsSettingsData
    {
        [DataMember]
        public bool InspectionEnabled;

        [DataMember]
        public bool BlockExpiredCertificates;

        [DataMember]
        public int ExpiredCertExtendedValidityDays;

        [DataMember]
        public bool BlockNotYetValidCertificates;

        [DataMember]
        public bool CheckForCertificateRevocation;

        [DataMember]
        public bool DisplayWarning;





        /// <summary>
        /// The three exception lists are separate collections of plain strings for domains, users
        /// and IPs; each may be null or empty.
        /// </summary>
        [DataMember]
        public IEnumerable<string> DomainsExcepted;

        [DataMember]
        public IEnumerable<string> UsersExcepted;

        [DataMember]
        public IEnumerable<string> IPsExcepted;





        [DataMember]
        public CACertificateInformation CACertificate;




        /// <summary>
        /// SslProtocols is a flags enum from System.Security.Authentication, so several protocols
        /// can be combined with bitwise OR, e.g. Tls11 | Tls12.
        /// </summary>
        [DataMember]
        public SslProtocols SslProtocolForRemoteServers;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class WPADIPAddress
    {
        [DataMember]
        public string Name;

        [DataMember]
        public WPADIPAddressType WPADIPAddressType;
    }
    #endregion
    #region Quarantine settings structures

    /// <summary>
    /// Uses auto-properties throughout; InsertionDate and ExpiryDate are plain DateTime values with
    /// no time zone information beyond their Kind.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class QuarantineItem
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string URL { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public string IP { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public PolicyType PolicyType { get; set; }

        [DataMember]
        public string Reason { get; set; }

        [DataMember]
        public DateTime InsertionDate { get; set; }

        [DataMember]
        public DateTime ExpiryDate { get; set; }
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ColumnFilter
    {
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// Nullable here, unlike the non-nullable QuarantineItem.PolicyType, so a filter can leave
        /// the policy type unset.
        /// </summary>
        [DataMember]
        public PolicyType? PolicyType { get; set; }

        /// <summary>
        /// NameFilter and DateRange are public fields while the two members above are properties;
        /// the serializer handles both forms the same way.
        /// </summary>
        [DataMember]
        public string NameFilter;

        [DataMember]
        public DateRange DateRange;
    }

    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class FilterItem
    {
        /// <summary>
        /// Each count is a separate int per name, and nothing in this type ties them to each other
        /// or to a total.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Quarantined { get; set; }

        [DataMember]
        public int Security { get; set; }

        [DataMember]
        public int Filter { get; set; }

        [DataMember]
        public int Download { get; set; }

    }
    #endregion
	#endregion
	#endregion
}

namespace BeldaTia.Common
{
	/// <summary>
	/// Sits in the parent namespace rather than in .Data. DataTable implements IXmlSerializable, so
	/// the serializer writes it through its own XML form, which includes the table schema.
	/// </summary>
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class ReportDataTables
	{
		[DataMember]
		public System.Data.DataTable DataTable;
		[DataMember]
		public string DataTableName;
		[DataMember]
		public string RdlcPath;
		[DataMember]
		public string SubreportName;
	}
}
