using System;

namespace LANDETRO.WebMonitor.UI.Services.Models
{
    /// <summary>
    /// What a statistics, quarantine, quota or agents page asks for: the grouping (Type), the
    /// period and its scale, name and user filters, and the page and sort of the rows.
    /// </summary>
    public class Filter
    {
        public FilterType Type { get; set; }

        public string Name { get; set; }

        public string Username { get; set; }

        public DateRange DateRange { get; set; }

        public TimeScale TimeScale { get; set; }

        public PageInfo PageInfo { get; set; }

        public SortColumn SortColumn { get; set; }

        public SortOrder SortOrder { get; set; }

        public int PolicyTypeId { get; set; }

        public int ThresholdTypeId { get; set; }

        public DateTime? LastRequest { get; set; }

        public int? AgentVersion { get; set; }
    }

    /// <summary>
    /// A period from StartDate to EndDate; TimeSpan is its length.
    /// </summary>
    public class DateRange
    {
        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public TimeSpan TimeSpan
        {
            get { return EndDate - StartDate; }
        }
    }

    /// <summary>
    /// The rows of one page: RecordCount rows from StartRecord on.
    /// </summary>
    public class PageInfo
    {
        public int StartRecord { get; set; }

        public int RecordCount { get; set; }
    }

    /// <summary>
    /// One point of a chart: the period starting at Key and its value.
    /// </summary>
    public class ChartData
    {
        public DateTime Key { get; set; }

        public long Value { get; set; }
    }
}
