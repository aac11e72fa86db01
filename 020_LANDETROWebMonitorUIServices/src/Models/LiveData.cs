using System;

namespace LANDETRO.WebMonitor.UI.Services.Models
{
    /// <summary>
    /// Web sessions now, at the peak (with its time) and in total.
    /// </summary>
    public class WebSessionsData
    {
        public long CurrentWebSessions { get; set; }

        public long PeakWebSessions { get; set; }

        public DateTime PeakWebSessionsTimeStamp { get; set; }

        public long TotalWebSessions { get; set; }
    }

    public class WebSecurityStatus
    {
        public long TotalPhishAttempts { get; set; }

        public long TotalThreatAttempts { get; set; }

        public long TotalInfectionAttempts { get; set; }
    }

    /// <summary>
    /// A filtering rule with the hits it blocked since it became active.
    /// </summary>
    public class FilterRuleEntityData
    {
        public string Name { get; set; }

        public long Hits { get; set; }

        public DateTime ActiveSince { get; set; }

        public bool IsEnabled { get; set; }
    }
}
