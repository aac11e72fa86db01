using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Security;
using BeldaTia.Common.Data;

namespace BeldaTia.Common
{
	/// <summary>
	/// The "master-report" definition
	/// </summary>
	[Serializable]
	public class ReportData
	{
		/// <summary>
		/// Report Data Version
		/// </summary>
		[DataMember]
		public string version;

		/// <summary>
		/// The ID of the template that created this report.  May be null for custom reports.
		/// </summary>
		[DataMember]
		public string templateId;

		/// <summary>
		/// Report ID
		/// </summary>
		[DataMember]
		public string reportId;

		/// <summary>
		/// Report Title
		/// </summary>
		[DataMember]
		public string reportTitle;

		/// <summary>
		/// Designates the type of report this definition represents
		/// </summary>
		[DataMember]
		public ReportType ReportType;

		/// <summary>
		/// Designates whether the report should be tagged as favorite or not.
		/// </summary>
		[DataMember]
		public bool IsFavorite;

		/// <summary>
		/// Designates if the report was cloned or not.
		/// </summary>
		[DataMember]
		public bool IsCloned;

		/// <summary>
		/// Designates if the report can be filtered by contenttype(mime) or not. 
		/// </summary>
		[DataMember]
		[OptionalField]
		public bool IsFilterableByContentType;
		
		/// <summary>
		/// Designates the constraints (if any) that the report should use
		/// </summary>
		[DataMember]
		public BandwidthConstraints BandwidthConstraints;
		/// <summary>
		/// Sets the action to either Allowed or Denied
		/// </summary>
		[DataMember]
		public ActionType ActionType;
		/// <summary>
		/// Filter for the report
		/// </summary>
		[DataMember]
		public ReporterDataFilter ReporterDataFilter;
		/// <summary>
		/// Metric for the report (if null metric is not used by Report)
		/// </summary>
		[DataMember]
		public Metric? Metric;
		/// <summary>
		/// Information for column for sorting
		/// </summary>
		[DataMember, OptionalField]
		public SortInfo SortInfo;
		/// <summary>
		/// Trigger definition, as well as output format
		/// </summary>
		[DataMember]
		public ScheduledSettings ScheduledSettings;
		/// <summary>
		/// Designates the maximum number of data records that will be placed in the report.
		/// </summary>
		[DataMember]
		public int RecordSetLimit;
		/// <summary>
		/// Filter for the report
		/// </summary>
		[OptionalField, DataMember]
		public ReporterSearchDataFilter ReporterSearchDataFilter;
	};

    /// <summary>
    /// Filter for the report
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ReporterBasicFilter
    {
        /// <summary>
        /// Gets or sets if the filter is for dashboard or not
        /// </summary>
        [DataMember]
        public bool DashboardFilter { get; set; }
        /// <summary>
        /// Report Date Range
        /// </summary>
        [DataMember]
        public DateRange DateRange { get; set; }
        /// <summary>
        /// Category filter value
        /// </summary>
        [DataMember]
		public long CategoryID { get; set; }
        /// <summary>
        /// Domain filter value
        /// </summary>
        [DataMember]
		public long DomainID { get; set; }
        /// <summary>
        /// Site filter value
        /// </summary>
        [DataMember]
        public long SiteID { get; set; }
        /// <summary>
        /// User filter value
        /// </summary>
        [DataMember]
        public long UserID { get; set; }
        /// <summary>
        /// Policy filter value
        /// </summary>
        [DataMember]
        public long PolicyID { get; set; }
        /// <summary>
        /// Policy action filter value
        /// </summary>
        [DataMember]
        public ActionType PolicyAction { get; set; }
        /// <summary>
        /// Policy type filter value
        /// </summary>
        [DataMember]
        public PolicyType? PolicyType { get; set; }
        /// <summary>
        /// Search term filter value
        /// </summary>
        [DataMember]
        public int SearchTermID { get; set; }
        /// <summary>
        /// Search Engine filter value
        /// </summary>
        [DataMember]
        public int EngineID { get; set; }
        /// <summary>
        /// List of users to be used in the report
        /// </summary>
        [DataMember]
        public List<long> IncludeUsers { get; set; }
        /// <summary>
        /// Virus filter value
        /// </summary>
        [DataMember]
        public int VirusID { get; set; }
    }

	/// <summary>
	/// Reporter filter
	/// </summary>
	[DataContract(Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public class ReporterDataFilter
	{
		/// <summary>
		/// Report Date Range
		/// </summary>
		[DataMember] 
		public DateRange DateRange;
		/// <summary>
		/// Report Date Range Type
		/// </summary>
		[DataMember]
		public DateRangeType DateRangeType;
		/// <summary>
		/// Data filter for the included entries
		/// </summary>
		[DataMember] 
		public ReporterBasicDataFilter Include;
		/// <summary>
		/// Data filter for the excluded entries
		/// </summary>
		[DataMember]
        public ReporterBasicDataFilter Exclude;
        /// <summary>
        /// Filter for the name of the custom report
        /// </summary>
        [DataMember]
        public string NameFilter;
    };


	/// <summary>
	/// Reporter search filter
	/// </summary>
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class ReporterSearchDataFilter
	{
		/// <summary>
		/// Report Date Range
		/// </summary>
		[DataMember]
		public DateRange DateRange;
		/// <summary>
		/// Report Date Range Type
		/// </summary>
		[DataMember]
		public DateRangeType DateRangeType;
		/// <summary>
		/// Data filter for the included entries
		/// </summary>
		[DataMember]
		public ReporterBasicSearchDataFilter Include;
		/// <summary>
		/// Data filter for the excluded entries
		/// </summary>
		[DataMember]
		public ReporterBasicSearchDataFilter Exclude;
        /// <summary>
        /// Filter for the name of the custom report
        /// </summary>
        [DataMember]
        public string NameFilter;
        /// <summary>
        /// Flag if the report name filter is wild card or full text search string
        /// </summary>
        [DataMember]
        public bool ShouldMatchNameFilterExactly;
    };

	/// <summary>
	/// Simplified reporter filter inner ids class
	/// </summary>
	[DataContract(Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public class ReporterBasicDataFilter
	{
		/// <summary>
		/// list of user ranges, e.g "1, 2, 20-31 , 70"
		/// </summary>
		[DataMember] 
		public System.Collections.Generic.IList<string> UserIds;
		/// <summary>
		/// list of category ranges, e.g "1, 2, 20-31 , 70"
		/// </summary>
		[DataMember] 
		public System.Collections.Generic.IList<string> CategoryIds;
		/// <summary>
		/// list of domain ranges, e.g "1, 2, 20-31 , 70"
		/// </summary>
		[DataMember] 
		public System.Collections.Generic.IList<string> DomainIds;
		/// <summary>
		/// list of site ranges, e.g "1, 2, 20-31 , 70"
		/// </summary>
		[DataMember] 
		public System.Collections.Generic.IList<string> SiteIds;
		/// <summary>
		/// list of policy ranges, e.g "1, 2, 20-31 , 70"
		/// </summary>
		[DataMember] 
		public System.Collections.Generic.IList<string> PolicyIds;

        /// <summary>
        /// list of filetype's Ids, e.g "1, 2, 20-31 , 70"
        /// </summary>
        [OptionalField]
        [DataMember]
        public System.Collections.Generic.IList<string> FileTypeIds;

        /// <summary>
        /// list of group ranges, e.g "1, 2, 20-31 , 70"
        /// </summary>
        [OptionalField]
        [DataMember]
        public System.Collections.Generic.IList<string> Groups;

		/// <summary>
		/// Constraints to be used in the report
		/// </summary>
		[DataMember]
		public BandwidthConstraints BandwidthConstraints;
		/// <summary>
		/// Sets the action to either Allowed or Denied
		/// </summary>
		[DataMember]
		public ActionType Action;
		/// <summary>
		/// Sets the policy type Blacklist or Whitelist
		/// </summary>
		[DataMember]
		public PolicyType? PolicyType;
        /// <summary>
        /// Sets the basic policy type
        /// </summary>
        [OptionalField]
        [DataMember]
        public BasicPolicyType? BasicPolicyType;

	};

	/// <summary>
	/// Simplified reporter filter inner ids class
	/// </summary>
	[DataContract(Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public class ReporterBasicSearchDataFilter
	{
		/// <summary>
		/// list of search term ranges, e.g "1, 2, 20-31 , 70"
		/// </summary>
		[DataMember]
		public System.Collections.Generic.IList<string> SearchTermIDs;
		/// <summary>
		/// list of engine ranges, e.g "1, 2, 20-31 , 70"
		/// </summary>
		[DataMember] 
		public System.Collections.Generic.IList<string> EngineIDs;
		/// <summary>
		/// list of user ranges, e.g "1, 2, 20-31 , 70"
		/// </summary>
		[DataMember]
		public System.Collections.Generic.IList<string> UserIDs;
        /// <summary>
        /// list of group ranges, e.g "1, 2, 20-31 , 70"
        /// </summary>
        [OptionalField]
        [DataMember]
        public System.Collections.Generic.IList<string> Groups;
    };
}
