/*
 * Time window from StartTime to EndTime, active on the listed days of the week.
 */
using System;
using System.Collections.Generic;

namespace LANDETRO.WebMonitor.UI.Services.Models
{ 
    public class ScheduleItem
    {
        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public IEnumerable<DayOfWeek> ActiveDays { get; set; }
    }
}
