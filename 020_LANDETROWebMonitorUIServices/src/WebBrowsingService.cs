/*
 * Wraps two remote services for the UI. One reads and resets per-policy web browsing usage data.
 * The other pages, sorts and counts quota items and quota statistics grouped by a filter type. The
 * quota methods turn the UI Filter into a QuotaColumnFilter, paging and sort info through
 * extension converters, and map replies to model types. Each method creates a fresh client and
 * aborts it before rethrowing if anything inside its try block fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LANDETRO.WebMonitor.UI.Common.Extensions.EnumerableExtensions;
using LANDETRO.WebMonitor.UI.Services.Converters;
using LANDETRO.WebMonitor.UI.Services.Extensions;
using LANDETRO.WebMonitor.UI.Services.Models;
using LANDETRO.WebMonitor.UI.Services.WebBrowsing;
using LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota;
using QuotaItem = LANDETRO.WebMonitor.UI.Services.Models.QuotaItem;

namespace LANDETRO.WebMonitor.UI.Services
{
    public class WebBrowsingService
    {

        private const string _allUsers = "";

        /// <summary>
        /// userName defaults to the _allUsers constant, so callers may pass only a policy name.
        /// </summary>
        public void ResetWebBrowsingData(string policyName, string userName = _allUsers)
        {
            var client = new WebBrowsingServiceClient();

            try
            {
                client.Open();
                client.ResetWebBrowsingData(policyName, userName);
                client.Close();
            }
            catch(Exception)
            {
                client.Abort();
                throw;
            }
        }


        public void ResetAllWebBrowsingData()
        {
            var client = new WebBrowsingServiceClient();

            try
            {
                // Called without an explicit Open; ClientBase opens the channel implicitly on the
                // first call.
                client.ResetAllWebBrowsingData();
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        public IEnumerable<WebBrowsingTresholdData> GetWebBrowsingData(string policyName, string userName)
        {
            var client = new WebBrowsingServiceClient();

            try
            {
                client.Open();
                var result = client.GetWebBrowsingData(policyName, userName);
                client.Close();
                // The service's List is returned as is, so a null reply reaches the caller as
                // null.
                return result;
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        public int GetQuotaFilterItemsCount(Filter quotaFilter)
        {
            var client = new WebQuotaServiceClient();
            try
            {
                client.Open();
                // Sends the same column filter and group-by column as GetQuotaFilterItems, but
                // without paging or sorting, so a pager can use it as the total for that query.
                int filters = client.GetFilterItemsCount(new QuotaColumnFilter().FromFilter(quotaFilter),
                    quotaFilter.Type.ToFilterGroupByColumn());
                client.Close();

                return filters;
            }
            catch(Exception)
            {
                client.Abort();
                throw;
            }
        }

        public IEnumerable <QuotaStatisticsItem> GetQuotaFilterItems(Filter quotaFilter)
        {
            var client = new WebQuotaServiceClient();

            try
            {
                client.Open();
                // Builds the request from the Filter: the column filter, page, sort column, sort
                // direction and group-by column each come from a converter on the matching Filter
                // member.
                var quotas = client.GetFilterItems(new QuotaColumnFilter().FromFilter(quotaFilter), quotaFilter.PageInfo.ToWebQuotaPageInfo(),
                    new SortInfo { SortColumn = quotaFilter.SortColumn.ToSortColumn(), SortDirection = quotaFilter.SortOrder.ToSortOrder() },
                    quotaFilter.Type.ToFilterGroupByColumn());
                client.Close();

                if (quotas.IsNullOrEmpty())
                    return Enumerable.Empty<QuotaStatisticsItem>();

                // Select is deferred and runs after the client is closed, over the list already
                // received.
                return quotas.Select(q => new QuotaStatisticsItem
                {
                    Bandwidth = q.Bandwidth,
                    Time = q.Time,
                    Name = q.Name
                });
            }
            catch(Exception)
            {
                client.Abort();
                throw;
            }
        }

        public IEnumerable<QuotaItem> GetQuotaItems(Filter quotaFilter)
        {
            var client = new WebQuotaServiceClient();

            try
            {
                client.Open();
                // Same request as GetQuotaFilterItems, minus the group-by column.
                var quotas = client.GetQuotaItems(new QuotaColumnFilter().FromFilter(quotaFilter), quotaFilter.PageInfo.ToWebQuotaPageInfo(),
                    new SortInfo { SortColumn = quotaFilter.SortColumn.ToSortColumn(), SortDirection = quotaFilter.SortOrder.ToSortOrder() });
                client.Close();

                if (quotas.IsNullOrEmpty())
                    return Enumerable.Empty<QuotaItem>();

                // ToThresholdType and ToQuotaStatsMessage run lazily when the caller enumerates,
                // outside this try block, so a failure there surfaces without reaching the catch.
                return quotas.Select(q => new QuotaItem
                {
                    PolicyName = q.PolicyName,
                    PolicyId = q.PolicyId,
                    ThresholdType = q.ThresholdType.Value.ToThresholdType(),
                    User = q.UserName,
                    CurrentThreshold = q.CurrentThreshold,
                    Threshold = q.Threshold,
                    QuotaStatisticsTip = q.QuotaStatisticsTip.ToQuotaStatsMessage()
                });
            }
            catch(Exception)
            {
                client.Abort();
                throw;
            }
        }

        public int GetQuotaItemsCount(Filter quotaFilter)
        {
            var client = new WebQuotaServiceClient();

            try
            {
                client.Open();
                // Only the column filter is sent, since a total needs no paging or sort.
                int filters = client.GetQuotaItemsCount(new QuotaColumnFilter().FromFilter(quotaFilter));
                client.Close();

                return filters;
            }
            catch(Exception)
            {
                client.Abort();
                throw;
            }
        }

            
    }
}
