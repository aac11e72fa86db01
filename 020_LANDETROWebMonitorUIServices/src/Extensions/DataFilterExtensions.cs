using LANDETRO.WebMonitor.UI.Services.Dal;
using Filter = LANDETRO.WebMonitor.UI.Services.Models.Filter;

namespace LANDETRO.WebMonitor.UI.Services.Extensions
{
    /// <summary>
    /// Turns the UI filter into the DataLayer service's DataFilter. Like ColumnFilterExtensions,
    /// the receiver is ignored and a new filter is returned.
    /// </summary>
    public static class DataFilterExtensions
    {
        public static DataFilter FromFilter(this DataFilter dataFilter, Filter filter)
        {
            return new DataFilter
            {
                DateRange = filter.DateRange != null ? new DateRange { Start = filter.DateRange.StartDate, End = filter.DateRange.EndDate } : null,
                NameFilter = filter.Name,
                Include = new BasicDataFilter()
            };
        }

        public static DataFilter FromFilter(this DataFilter dataFilter, Filter filter, ActionType action)
        {
            return dataFilter.FromFilter(filter).With(action);
        }

        /// <summary>
        /// Restricts the filter to the given action and returns the same filter.
        /// </summary>
        public static DataFilter With(this DataFilter dataFilter, ActionType action)
        {
            if (dataFilter.Include == null)
            {
                dataFilter.Include = new BasicDataFilter();
            }

            dataFilter.Include.Action = action;
            return dataFilter;
        }
    }
}
