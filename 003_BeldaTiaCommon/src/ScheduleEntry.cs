using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using BeldaTia.Common;

namespace BeldaTia.Common
{
    /// <summary>
    /// Scheduled Settings
    /// </summary>
    [Serializable]
    public class ScheduledSettings
    {
        /// <summary>
        /// Gets or sets the trigger
        /// </summary>
        [DataMember]
        public Trigger Trigger;
        /// <summary>
        /// Custom Trigger
        /// </summary>
        [DataMember]
        public CustomTimeTrigger CustomTimeTrigger;
        /// <summary>
        /// Daily Trigger
        /// </summary>
        [DataMember]
        public DailyTrigger DailyTrigger;
        /// <summary>
        /// Weekly Trigger
        /// </summary>
       	[DataMember]
        public WeeklyTrigger WeeklyTrigger;
        /// <summary>
        /// Monthly Trigger
        /// </summary>
        [DataMember]
        public MonthlyTrigger MonthlyTrigger;
        /// <summary>
        /// List of Schedule Report Distributions
        /// </summary>
        [DataMember]
        public List<ScheduleReportDistribution> ScheduleReportDistributions;
        /// <summary>
        /// Up until when the report should repeat
        /// </summary>
        [DataMember]
        public DateTime? RepeatEnds;
        /// <summary>
        /// Is the schedule enabled
        /// </summary>
        [DataMember]
        public bool enabled;
    }

   /// <summary>
   /// Schedule Report Distribution
   /// </summary>
   [Serializable]
    public class ScheduleReportDistribution
   {
       /// <summary>
       /// Scheduler Format
       /// </summary>
       [DataMember]
       public ReportRenderFormat SchedulerFormat;
       /// <summary>
       /// Export Path
       /// </summary>
       [DataMember]
       public string exportPath;
       /// <summary>
       /// Email Recepients
       /// </summary>
       [DataMember]
       public string[] emailRecepients;
       /// <summary>
       /// Enabled
       /// </summary>
       [DataMember]
       public bool enabled;
   }
}
