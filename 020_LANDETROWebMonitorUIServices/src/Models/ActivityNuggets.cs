using System;
using System.Collections.Generic;

namespace LANDETRO.WebMonitor.UI.Services.Models
{
    /// <summary>
    /// Activity nuggets
    /// </summary>
    public class ActivityNuggets
    {
        /// <summary>
        /// The request count
        /// </summary>
        public int RequestCount { get; set; }

        /// <summary>
        /// The request count average
        /// </summary>
        public int RequestCountAverage { get; set; }

        /// <summary>
        /// The filtered users count
        /// </summary>
        public int FilteredUsersCount { get; set; }

        /// <summary>
        /// The user rank
        /// </summary>
        public int UserRank { get; set; }

        /// <summary>
        /// The all users count
        /// </summary>
        public int AllUsersCount { get; set; }

        /// <summary>
        /// The peak day
        /// </summary>
        public DateTime PeakDay { get; set; }

        /// <summary>
        /// The first request
        /// </summary>
        public DateTime FirstRequest { get; set; }

        /// <summary>
        /// The last request
        /// </summary>
        public DateTime LastRequest { get; set; }

        /// <summary>
        /// The peak day request count
        /// </summary>
        public int PeakDayRequestCount { get; set; }

        /// <summary>
        /// The projected request count
        /// </summary>
        public int ProjectedRequestCount { get; set; }

        /// <summary>
        /// The activity chart data for all users
        /// </summary>
        public IEnumerable<ChartData> AllActivityChartData { get; set; }

        /// <summary>
        /// The activity chart data for filtered user
        /// </summary>
        public IEnumerable<ChartData> FilteredActivityChartData { get; set; }
    }
}
