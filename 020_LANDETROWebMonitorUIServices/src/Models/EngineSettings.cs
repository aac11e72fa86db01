/*
 * Schedule settings: on/off flag, notify flag, check interval, weekday, run time and interval in
 * weeks.
 */
using System;

namespace LANDETRO.WebMonitor.UI.Services.Models
{ 
    public class EngineSettings
    {
        public bool Enabled { get; set; }

        public bool NotifySuccessfullUpdates { get; set; }

        public int CheckInterval { get; set; }

        public DayOfWeek DayOfWeek { get; set; }

        public DateTime RunAt { get; set; }

        public int WeeksInterval { get; set; }
    }
}
