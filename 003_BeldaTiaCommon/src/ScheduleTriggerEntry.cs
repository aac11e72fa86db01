using System;
using System.Runtime.Serialization;
using BeldaTia.Common.Data;

namespace BeldaTia.Common
{
    /// <summary>
    /// Base Trigger Class
    /// </summary>
	[DataContract(Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public class Trigger
	{
        /// <summary>
        /// Time when to run the next instance of the trigger
        /// </summary>
		[DataMember]
		public DateTime RunAt;
        /// <summary>
        /// Date when the trigger expires
        /// </summary>
		[DataMember]
		public DateTime? ExpireAt;
	};

    /// <summary>
    /// Custom Time Trigger
    /// </summary>
	[DataContract(Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public class CustomTimeTrigger : Trigger
	{
        /// <summary>
        /// Defines the time between report invocations
        /// </summary>
		[DataMember]
		public TimeSpan RunEvery;
	};

    /// <summary>
    /// Daily Trigger
    /// </summary>
	[DataContract(Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public class DailyTrigger : Trigger
	{
        /// <summary>
        /// After how many days should the report be repeated
        /// </summary>
		[DataMember]
		public int DaysInterval;
	};

    /// <summary>
    /// Week Trigger
    /// </summary>
	[DataContract(Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public class WeeklyTrigger : Trigger
	{
        /// <summary>
        /// After how many weeks should the trigger be invoked
        /// </summary>
        [DataMember]
        public int WeeksInterval;
        /// <summary>
        /// On which days of the week should the trigger be recurring
        /// </summary>
        [DataMember]
        public DaysOfTheWeek DaysOfWeek;
	};

    /// <summary>
    /// Monthly Trigger
    /// </summary>
	[DataContract(Namespace="http://www.landetro.com/WebMonitor/Services/")]
	public class MonthlyTrigger : Trigger
	{
        /// <summary>
        /// On which day of the month should the trigger be recurring
        /// </summary>
        [DataMember]
        public int DayOfMonth;
        /// <summary>
        /// On which month should the trigger be recurring
        /// </summary>
        [DataMember]
        public MonthsOfTheYear MonthsOfYear;
	};
}
