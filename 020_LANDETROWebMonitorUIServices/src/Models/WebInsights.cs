using System;
using System.Collections.Generic;

namespace LANDETRO.WebMonitor.UI.Services.Models
{
    /// <summary>
    /// What the web insights page asks for: the time scale, the metric and the users whose data
    /// it may show (null for all).
    /// </summary>
    public class WebInsightsFilter
    {
        public TimeScale TimeScale { get; set; }

        public Metric Metrics { get; set; }

        public IEnumerable<long> ViewDataForUsers { get; set; }
    }

    public class WebInsightsNugget
    {
        public long AppsOrInfected { get; set; }

        public long SitesorMalicious { get; set; }

        public long Total { get; set; }
    }

    /// <summary>
    /// One point of a trend chart with its three series.
    /// </summary>
    public class WebInsightsTrendData
    {
        public DateTime TimeStamp { get; set; }

        public long Series0 { get; set; }

        public long Series1 { get; set; }

        public long Series2 { get; set; }
    }

    public class WebInsightsTopUserData
    {
        public long ID { get; set; }

        public string UserName { get; set; }

        public Tuple<long, long, long> Values { get; set; }
    }

    public class WebInsightsUnproductiveUserData
    {
        public long ID { get; set; }

        public string UserName { get; set; }

        public long Value { get; set; }

        public IEnumerable<UnproductiveCategoryData> UnproductiveCategoryData { get; set; }
    }

    public class UnproductiveCategoryData
    {
        public long ID { get; set; }

        public string Name { get; set; }

        public long Value { get; set; }
    }
}
