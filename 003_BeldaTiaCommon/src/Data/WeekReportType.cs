using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
	[DataContract(Namespace = EntityData.Namespace)]
	public enum WeekReportType
	{
		/// <summary>
		/// ThisWeek is zero and PreviousWeek is one by declaration order.
		/// </summary>
		[EnumMember]
		ThisWeek,
		[EnumMember]
		PreviousWeek,
		// Names read by the DAL; not on the wire.
		LastWeek = PreviousWeek,
	}
}
