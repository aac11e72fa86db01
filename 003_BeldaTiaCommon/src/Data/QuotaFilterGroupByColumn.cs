/*
 * Grouping column for quota results: user name, 0, or threshold type, 1.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public enum QuotaFilterGroupByColumn : int
	{
		[EnumMember]
		UserName = 0,

		[EnumMember]
		ThresholdType = 1,
    }
}
