using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public enum AlertMonitoringType : int
	{
		[EnumMember]
		AllUsers = 0,

		[EnumMember]
		PerUser = 1,
		// Name read by the alerting service.
		SpecifiedUser = PerUser,
	}
}
