/*
 * Queries and resets web-browsing quotas on a remote quota endpoint. Each method opens its own
 * client, converts the UI Filter with FromFilter onto a new QuotaFilter, makes one call and closes
 * the client, aborting and rethrowing on failure. Paging and sorting come from the same Filter
 * through extension converters. Item lists are returned as deferred projections over data already
 * received, while the count methods let callers size those pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANDETRO.WebMonitor.UI.Common.Extensions;
using LANDETRO.WebMonitor.UI.Services.Converters;
using LANDETRO.WebMonitor.UI.Services.Extensions;
using LANDETRO.WebMonitor.UI.Services.Models;
using LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota;
using PageInfo = LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.PageInfo;
using SortInfo = LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota.SortInfo;
using QuotaItem = LANDETRO.WebMonitor.UI.Services.Models.QuotaItem;

namespace LANDETRO.WebMonitor.UI.Services
{
    public class WebQuotaService
    {
        /// <summary>
        /// Converts the UI ids with ToQuotaIds and resets those quotas in one call.
        /// </summary>
        public void ResetQuotas(List<QuotaId> quotaIds)
        {
            var client = new WebQuotaServiceClient();
            try
            {
                client.Open();
                client.ResetQuotas(quotaIds.ToQuotaIds());
                client.Close();
            }
            catch (Exception ex)
            {
                client.Abort(); 
                throw;
            }
        }

        /// <summary>
        /// Sends no ids; the reset request carries no arguments.
        /// </summary>
        public void ResetAllQuotas()
        {
            var client = new WebQuotaServiceClient();
            try
            {
                client.Open();
                client.ResetAllQuotas();
                client.Close();
            }
            catch (Exception ex)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Counts grouped items, using the group-by column derived from quotaFilter.Type. It takes
        /// no page or sort settings.
        /// </summary>
        public int GetQuotaFilterItemsCount(Filter quotaFilter)
        {
            var client = new WebQuotaServiceClient();
            try
            {
                client.Open();
                int count = client.GetFilterItemsCount(new QuotaFilter().FromFilter(quotaFilter),
                                                       quotaFilter.Type.ToFilterGroupByColumn());
                client.Close();
                return count;
            }
            catch (Exception ex)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Sends the page and sort settings from the filter along with the same group-by column
        /// that GetQuotaFilterItemsCount uses.
        /// </summary>
        public IEnumerable<QuotaStatisticsItem> GetQuotaFilterItems(Filter quotaFilter)
        {
            var client = new WebQuotaServiceClient();
            try
            {
                client.Open();
                List<Services.WebBrowsingQuota.QuotaFilterItem> quotaItems = client.GetFilterItems(new QuotaFilter().FromFilter(quotaFilter),
                                                              quotaFilter.PageInfo.ToWebQuotaPageInfo(),
                                                              new SortInfo
                                                                  {
                                                                      SortColumn = quotaFilter.SortColumn.ToSortColumn(),
                                                                      SortDirection = quotaFilter.SortOrder.ToSortOrder()
                                                                  },
                                                              quotaFilter.Type.ToFilterGroupByColumn());
                client.Close();

                // The Select is deferred, so it runs when the caller enumerates, after the client
                // is closed, over the list already received. Value2 maps to Bandwidth and Value1
                // to Time.
                return quotaItems.IsNullOrEmpty()
                    ? Enumerable.Empty<QuotaStatisticsItem>()
                    : quotaItems.Select(q => new QuotaStatisticsItem
                                             {
                                                 Bandwidth = q.Value2,
                                                 Time = q.Value1,
                                                 Name = q.Name
                                             });
            }
            catch (Exception ex)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Uses the same paging and sorting as GetQuotaFilterItems but no group-by column.
        /// </summary>
        public IEnumerable<QuotaItem> GetQuotaItems(Filter quotaFilter)
        {
            var client = new WebQuotaServiceClient();
            try
            {
                client.Open();
                List<Services.WebBrowsingQuota.QuotaItem> quotaItems = client.GetQuotaItems(new QuotaFilter().FromFilter(quotaFilter),
                                                               quotaFilter.PageInfo.ToWebQuotaPageInfo(),
                                                               new SortInfo
                                                                   {
                                                                       SortColumn = quotaFilter.SortColumn.ToSortColumn(),
                                                                       SortDirection = quotaFilter.SortOrder.ToSortOrder()
                                                                   });
                client.Close();

                // Deferred as well: ToThresholdType and ToQuotaStatsMessage run at enumeration
                // time, outside this try, so an error they raise reaches the caller directly and
                // never passes through the abort below.
                return quotaItems.IsNullOrEmpty()
                    ? Enumerable.Empty<QuotaItem>()
                    : quotaItems.Select(q => new QuotaItem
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
            catch (Exception ex)
            {
                client.Abort();
                throw;
            }
        }

        /// <summary>
        /// Uses only the filter, with no page or sort settings. The result is therefore the total
        /// number of matches across all pages that GetQuotaItems walks through.
        /// </summary>
        public int GetQuotaItemsCount(Filter quotaFilter)
        {
            var client = new WebQuotaServiceClient();
            try
            {
                client.Open();
                int count = client.GetQuotaItemsCount(new QuotaFilter().FromFilter(quotaFilter));
                client.Close();

                return count;
            }
            catch (Exception ex)
            {
                client.Abort();
                throw;
            }
        }
    }
}
