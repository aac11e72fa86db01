/*
 * Overview model; GetOverviewData fills TotalMonitoredUsers from a single service count.
 */
namespace LANDETRO.WebMonitor.UI.Services.Models
{ 
    public class OverviewData
    {
        public long TotalMonitoredUsers { get; set; }
    }
}
