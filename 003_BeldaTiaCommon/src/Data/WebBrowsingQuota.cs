/*
 * Declares the data contracts for browsing quotas. QuotaItem gives one user's usage against a
 * policy limit and nests a QuotaStatiscticsMessage of limit details, while QuotaColumnFilter and
 * QuotaFilterItem carry filter values. Auto-properties marked DataMember are serialized by
 * property.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class QuotaItem
	{
		[DataMember]
		public string UserName { get; set; }

		[DataMember]
		public string PolicyName { get; set; }
		
		[DataMember]
		public string PolicyId { get; set; }

		[DataMember]
		public Double CurrentThreshold { get; set; }

		[DataMember]
		public Double Threshold { get; set; }

		/// <summary>
		/// ThresholdType is nullable here and in QuotaColumnFilter, so an item or filter may carry
		/// no threshold kind.
		/// </summary>
		[DataMember]
		public ThresholdType? ThresholdType { get; set; }

		/// <summary>
		/// Goes on the wire as QuotaStatisticsTip, because a DataMember without a Name uses the
		/// member name.
		/// </summary>
		[DataMember]
		public QuotaStatiscticsMessage QuotaStatisticsTip { get; set; }
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class QuotaColumnFilter
	{
		[DataMember]
		public string UserName { get; set; }

		[DataMember]
		public ThresholdType? ThresholdType { get; set; }

		/// <summary>
		/// NameFilter is a public field, not a property, but as a DataMember it is serialized all
		/// the same.
		/// </summary>
		[DataMember]
		public string NameFilter;
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class QuotaFilterItem
	{
		[DataMember]
		public int Bandwidth { get; set; }

		[DataMember]
		public int Time { get; set; }

		[DataMember]
		public string Name { get; set; }
	}

	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class QuotaStatiscticsMessage
	{
		[DataMember]
		public BrowsingPolicyTimePeriod LimitPer { get; set; }

		[DataMember]
		public IEnumerable<string> LimitedCategories { get; set; }

		[DataMember]
		public IEnumerable<string> ExcludedWebsites { get; set; }

		/// <summary>
		/// Keeps its lowercase name on the wire, since no Name is set on the DataMember.
		/// </summary>
		[DataMember]
		public bool isActive { get; set; }
		
		[DataMember]
		public int Order { get; set; }
	}
}
