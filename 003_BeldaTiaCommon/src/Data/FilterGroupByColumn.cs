/*
 * Grouping column for filter results: by user name, 0, or by policy type, 1.
 */
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public enum FilterGroupByColumn : int
	{
		[EnumMember]
		UserName = 0,

		[EnumMember]
		PolicyType = 1,
    }
}
