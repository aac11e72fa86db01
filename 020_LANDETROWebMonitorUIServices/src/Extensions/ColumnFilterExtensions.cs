/*
 * Copies the UI Filter's fields into the column-filter types of the quarantine, web browsing quota
 * and agent information services. Each extension method ignores the instance it is called on and
 * returns a newly built filter.
 */
using System;
using LANDETRO.WebMonitor.UI.Services.Converters;
using LANDETRO.WebMonitor.UI.Services.Models;

namespace LANDETRO.WebMonitor.UI.Services.Extensions
{
    public static class ColumnFilterExtensions
    {
        public static Quarantine.ColumnFilter FromFilter(this Quarantine.ColumnFilter columnFilter, Filter filter)
        {
            return new Quarantine.ColumnFilter
            {
                NameFilter = filter.Name,
                PolicyType = filter.PolicyTypeId > 0 ? filter.PolicyTypeId.ToPolicyType() as Quarantine.PolicyType? : null,
                UserName = filter.Username,
                DateRange = filter.DateRange != null ? new Quarantine.DateRange { End = filter.DateRange.EndDate, Start = filter.DateRange.StartDate } : null
            };
        }

        public static WebBrowsingQuota.QuotaColumnFilter FromFilter(this WebBrowsingQuota.QuotaColumnFilter columnFilter, Filter filter)
        {
            return new WebBrowsingQuota.QuotaColumnFilter
            {
                NameFilter = filter.Name,
                ThresholdType = filter.ThresholdTypeId > 0 ? filter.ThresholdTypeId.ToThresholdType() as WebBrowsingQuota.ThresholdType? : null,
                UserName = filter.Username,
            };
        }

        public static AgentsInformations.AgentInfoColumnFilter FromFilter(this AgentsInformations.AgentInfoColumnFilter columnFilter, Filter filter)
        {
            return new AgentsInformations.AgentInfoColumnFilter
            {
                IPNameFilter = filter.Name,
                IP = filter.Username,
                LastRequest = filter.LastRequest,
                Version = filter.AgentVersion,
            };
        }
    }
}
