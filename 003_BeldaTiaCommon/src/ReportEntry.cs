using System;
using System.Runtime.Serialization;

namespace BeldaTia.Common
{
	/// <summary>
	/// Basic class that encompasses a report index entry.
	/// </summary>
	[Serializable]
	public class ReportEntry
	{
		/// <summary>
		/// Report ID
		/// </summary>
		[DataMember]
		public string reportId;

		/// <summary>
		/// Template ID
		/// </summary>
		[DataMember]
		public string templateId;

		/// <summary>
		/// Report Title
		/// </summary>
		[DataMember]
		public string reportTitle;

		/// <summary>
		/// The type of the report this entry refers to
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
		/// Designates the type of scheduled run that the report is configured for.
		/// </summary>
		[DataMember]
		public ScheduledRunType ScheduledRunType;

		/// <summary>
		/// Report Date Range
		/// </summary>
		[DataMember]
		public Data.DateRange DateRange;

		/// <summary>
		/// Report Date Range Type
		/// </summary>
		[DataMember]
		public DateRangeType DateRangeType;

		/// <summary>
		/// Last Run
		/// </summary>
		[DataMember]
		public DateTime? LastRun;
	};
}
