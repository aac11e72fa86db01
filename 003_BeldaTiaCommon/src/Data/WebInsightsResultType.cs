using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
	/// <summary>
	/// Specify the resulting metric where the given WebInsightsMetric is applied.
	/// </summary>
	[DataContract(Namespace=EntityData.Namespace)]
    public enum WebInsightsResultType
	{
		/// <summary>
		/// Members carry no explicit values, so inserting or reordering them shifts the numbers of
		/// every later member.
		/// </summary>
		[EnumMember] Bandwidth,
		[EnumMember] Download,
		[EnumMember] Upload,
		[EnumMember] Hits,
		[EnumMember] BlockedHits,
		[EnumMember] WebSites,
		[EnumMember] Applications,
		[EnumMember] Infected,
		[EnumMember] Malicious,
		[EnumMember] SurfTime,
		// Names read by the DAL; not on the wire.
		Total = Bandwidth,
		Websites = WebSites,
		RiskLevel = BlockedHits,
		Productivity = Hits,
		InfectedApplications = Infected,
		MaliciousWebsites = Malicious,
	}
}
