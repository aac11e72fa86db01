using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
	/// <summary>
	/// Determines over what period of time is the selected WebInsightsMetric computed.
	/// <para>Monthly uses the last month.</para>
	/// <para>Weekly uses the last week.</para>
	/// <para>Daily uses the last working day.</para>
	/// <para>Hourly uses the last working hour.</para>
	/// </summary>
	[DataContract(Namespace = EntityData.Namespace)]
	public enum WebInsightsType
	{
		/// <summary>
		/// Members have implicit values starting at zero, so new periods belong at the end.
		/// </summary>
		[EnumMember] Monthly, // last month
		[EnumMember] Weekly,  // last week
		[EnumMember] Daily,   // last working day
		/// <summary>
		/// Each period is relative to the time the computation runs, not a fixed calendar range.
		/// </summary>
		[EnumMember] Hourly,   // last working hour
		// Names read by the DAL; not on the wire.
		YearView = Monthly,
		MonthView = Weekly,
		WeekView = Daily,
		DayView = Hourly,
	}
}
