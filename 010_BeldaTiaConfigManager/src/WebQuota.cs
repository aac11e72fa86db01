/*
 * Builds web-browsing quota rows for a paged grid, and per-user or per-type summaries of those
 * rows, as a single shared MEF part. Each public query first rebuilds the allWebBrowsePol map from
 * the imported PolicySetting service, renumbering active policies by priority. It then pulls
 * threshold rows from FilterComm and joins each row to its policy by name. Each row becomes a
 * QuotaItem whose limit is converted to minutes or megabytes, then passes through user and
 * threshold-type filters, optional sorting and optional 1-based paging. The summary queries reuse
 * the unpaged item list, group it, and count time and bandwidth rows per group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Utils;

namespace BeldaTia.ConfigManager
{
    /// <summary>
    /// With the Shared creation policy, one instance serves every importer, so all callers write
    /// the same allWebBrowsePol field.
    /// </summary>
    [Export(typeof (IWebQuota))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class WebQuota : IWebQuota
    {
        #region Fields

        private const string AllUsers = "";

        private const string AllPolicies = "";

        /// <summary>
        /// Maps policy name to policy and is rebuilt at the start of each public query;
        /// GetAllQuotaItems reads it, so it must be filled before that call.
        /// </summary>
        private Dictionary<string, PolicySettingsInformation> allWebBrowsePol;

        #endregion

        #region Properties

        /// <summary>
        /// Supplies the per-user threshold rows read by GetAllQuotaItems.
        /// </summary>
        [Import] public IFilterComm FilterComm { get; set; }

        /// <summary>
        /// Supplies both the web-browsing policy list and the full per-policy settings looked up by
        /// ID.
        /// </summary>
        [Import] public IPolicySettings PolicySetting { get; set; }

        #endregion Properties


        #region IWebQuota Members

        public IEnumerable<QuotaItem> GetQuotaItems(QuotaColumnFilter columnFilter, PageInfo pageInfo, SortInfo sortInfo)
        {
            // Rebuild first: GetAllQuotaItems looks up every threshold row's policy in this map.
            allWebBrowsePol = GetAllWebBrowsePolicies();

            IEnumerable<QuotaItem> result = GetAllQuotaItems();

            result = ApplyColumnFiltering(columnFilter, result);

            result = SortQuotaItems(result, sortInfo);

            if (pageInfo != null)
            {
                // StartRecord is 1-based: StartRecord 11 with RecordCount 10 skips 10 items and
                // returns items 11 to 20.
                result =
                    result.Skip(pageInfo.StartRecord - 1).
                        Take(pageInfo.RecordCount);
            }

            // ToList runs the whole lazy filter and sort chain once, so the caller gets a fixed
            // list.
            return result.ToList();
        }

        public int GetQuotaItemsCount(QuotaColumnFilter columnFilter)
        {
            // Same pipeline as GetQuotaItems without sorting or paging, so the count is the total
            // number of rows the filter allows.
            allWebBrowsePol = GetAllWebBrowsePolicies();

            IEnumerable<QuotaItem> result = GetAllQuotaItems();

            result = ApplyColumnFiltering(columnFilter, result);

            return result.Count();
        }

        public IEnumerable<QuotaFilterItem> GetFilterItems(QuotaColumnFilter columnFilter, PageInfo pageInfo,
                                                           SortInfo sortInfo, QuotaFilterGroupByColumn groupByColumn)
        {
            IEnumerable<QuotaFilterItem> result = new List<QuotaFilterItem>();

            // Filtered but unsorted and unpaged, because grouping must see every matching row.
            var quotaItems = GetQuotaItems(columnFilter, null, null);

            // Each group holds all rows sharing the chosen key; a user with two time rows and one
            // bandwidth row yields Time 2 and Bandwidth 1, while grouping by threshold type always
            // leaves one of the two counts at zero. The key selector runs only for existing rows,
            // so an invalid groupByColumn throws only when at least one item exists.
            result = quotaItems.GroupBy(qi =>
                                            {
                                                switch (groupByColumn)
                                                {
                                                    case QuotaFilterGroupByColumn.UserName:
                                                        return qi.UserName;
                                                    case QuotaFilterGroupByColumn.ThresholdType:
                                                        return qi.ThresholdType.ToString();
                                                    default:
                                                        throw new ArgumentOutOfRangeException(
                                                            "Invalid Quota FilterGroupByColumn value - " + groupByColumn);
                                                }
                                            }
                ).Select(g => new QuotaFilterItem
                                  {
                                      Name = g.Key,
                                      Time = g.Count(sg => sg.ThresholdType == ThresholdType.Time),
                                      Bandwidth = g.Count(sg => sg.ThresholdType == ThresholdType.Bandwidth)
                                  }).ToList();


            // Sorting applies to the grouped summaries, by Name, Time or Bandwidth.
            result = SortFilterItems(result, sortInfo);
           
            if (pageInfo != null)
            {
                result =
                    result.Skip(pageInfo.StartRecord - 1).
                        Take(pageInfo.RecordCount);
            }

            return result;
        }

        public int GetFilterItemsCount(QuotaColumnFilter columnFilter, QuotaFilterGroupByColumn groupByColumn)
        {
            // Counts groups, not rows: the number of distinct user names or threshold types among
            // the filtered items.
            IEnumerable<QuotaFilterItem> result = GetFilterItems(columnFilter, null, null, groupByColumn);
            
            return result.Count();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Priorities are recomputed before the map is filled, so each entry carries its renumbered
        /// Order; Dictionary.Add throws if two web-browsing policies share a name.
        /// </summary>
        private Dictionary<string, PolicySettingsInformation> GetAllWebBrowsePolicies()
        {
            Dictionary<string, PolicySettingsInformation> result = new Dictionary<string, PolicySettingsInformation>();

            IEnumerable<PolicySettingsInformation> webBrowsePolicyInfo = PolicySetting.GetPolicies(PolicySettingType.WebBrowsing);
            webBrowsePolicyInfo = ComputePriority(webBrowsePolicyInfo);
            
            foreach (PolicySettingsInformation bPol in webBrowsePolicyInfo)
            {
                result.Add(bPol.Name, bPol);
            }

            return result;
        }

        private IEnumerable<QuotaItem> GetAllQuotaItems()
        {
            var result = new List<QuotaItem>();
           
            var browsingThresholds = FilterComm.GetWebBrowsingPoliciesTresholdData(AllUsers, AllPolicies);

            foreach (WebBrowsingTresholdData browsingThreshold in browsingThresholds)
            {
                // The indexer throws KeyNotFoundException when a threshold row names a policy that
                // is not in the map.
                PolicySettingsInformation webBrowsePolicy = allWebBrowsePol[browsingThreshold.PolicyName];
                result.Add(GetUserQuotaItem(webBrowsePolicy, browsingThreshold));
            }

            return result.ToList();
        }

        /// <summary>
        /// Does a linear search by exact name over a fresh policy fetch; when no name matches, it
        /// returns a new default PolicySettingsInformation rather than null.
        /// </summary>
        private PolicySettingsInformation GetWebBrowsePolicyInfo(string policyName)
        {

            var webBrowsePolicyInfo = PolicySetting.GetPolicies(PolicySettingType.WebBrowsing);

            foreach (var webBrowsePolicy in webBrowsePolicyInfo)
            {
                if (webBrowsePolicy.Name == policyName)
                {
                    return webBrowsePolicy;
                }
            }

            return new PolicySettingsInformation();
        }

        /// <summary>
        /// Active policies are renumbered 1, 2, 3 and so on in descending order of their existing
        /// Order, and inactive ones keep their value. For active Orders 9 and 5 and an inactive 7,
        /// sorting gives 9, 7, 5, and the result is 9 becoming 1, 7 unchanged and 5 becoming 2.
        /// </summary>
        private IEnumerable<PolicySettingsInformation> ComputePriority(IEnumerable<PolicySettingsInformation> webBrowsePolicies)
        {
            var x = 1;

            webBrowsePolicies = SortByDirection(webBrowsePolicies, SortOrder.Descending, o => o.Order);

            foreach (var pol in webBrowsePolicies)
            {
                if (pol.IsActive)
                {
                    pol.Order = x++;
                }
            }

            return webBrowsePolicies;
        }
        
        /// <summary>
        /// User filtering runs before threshold-type filtering; both return lazy sequences that are
        /// evaluated only when the caller enumerates them.
        /// </summary>
        private IEnumerable<QuotaItem> ApplyColumnFiltering(QuotaColumnFilter columnFilter, IEnumerable<QuotaItem> result)
        {
            
            IEnumerable<QuotaItem> filteredItems = new List<QuotaItem>();

            filteredItems = FilterByUser(columnFilter, result);
            
            filteredItems = FilterByThresholType(columnFilter, filteredItems);

            return filteredItems;
        }

        private IEnumerable<QuotaItem> FilterByUser(QuotaColumnFilter columnFilter, IEnumerable<QuotaItem> allItems)
        {
            // An exact UserName match takes precedence, and NameFilter is then ignored.
            if (columnFilter != null && !String.IsNullOrEmpty(columnFilter.UserName))
            {
                var resultUsers = allItems.Where(u => u.UserName == columnFilter.UserName);
                return resultUsers;
            }

            if (columnFilter != null && !String.IsNullOrEmpty(columnFilter.NameFilter))
            {
                // Case-insensitive substring test: NameFilter "AN" matches "Dana" because both
                // sides are lowered first.
                var resultUsers = allItems.Where(u => u.UserName.ToLower().Contains(columnFilter.NameFilter.ToLower()));
                return resultUsers;
            }

            return allItems;
        }

        private IEnumerable<QuotaItem> FilterByThresholType(QuotaColumnFilter columnFilter, IEnumerable<QuotaItem> allItems)
        {
            // A null ThresholdType, or any value other than Time or Bandwidth, returns the items
            // unfiltered.
            if (columnFilter != null && columnFilter.ThresholdType != null)
            {
                if (columnFilter.ThresholdType == ThresholdType.Time)
                {
                    var result = allItems.Where(u => u.ThresholdType == ThresholdType.Time);

                    return result;
                }

                if (columnFilter.ThresholdType == ThresholdType.Bandwidth)
                {
                    var result = allItems.Where(u => u.ThresholdType == ThresholdType.Bandwidth);

                    return result;
                }
            }

            return allItems;
        }

        /// <summary>
        /// A null sortInfo keeps the order in which threshold rows were returned; columns meant for
        /// summaries, such as Name, Time or Bandwidth, fall to the default case and throw.
        /// </summary>
        private IEnumerable<QuotaItem> SortQuotaItems(IEnumerable<QuotaItem> quotaItems, SortInfo sortInfo)
        {
            if (sortInfo != null)
            {
                switch (sortInfo.SortColumn)
                {
                    case SortColumns.ThresholdType:
                        quotaItems = SortByDirection(quotaItems, sortInfo.SortDirection, fi => fi.ThresholdType);
                        break;
                    case SortColumns.ThresholdValue:
                        quotaItems = SortByDirection(quotaItems, sortInfo.SortDirection, fi => fi.Threshold);
                        break;
                    case SortColumns.CurrentThresholdValue:
                        quotaItems = SortByDirection(quotaItems, sortInfo.SortDirection, fi => fi.CurrentThreshold);
                        break;
                    case SortColumns.UserName:
                        quotaItems = SortByDirection(quotaItems, sortInfo.SortDirection, fi => fi.UserName);
                        break;
                    case SortColumns.Policy:
                        quotaItems = SortByDirection(quotaItems, sortInfo.SortDirection, fi => fi.PolicyName);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(
                            "Invalid QuoateItem SortColumn value - " + sortInfo.SortColumn);
                }
            }

            return quotaItems;
        }

        /// <summary>
        /// Accepts only Name, Time and Bandwidth. A null sortInfo keeps the grouping order, which
        /// is the order in which each key first appears.
        /// </summary>
        private IEnumerable<QuotaFilterItem> SortFilterItems(IEnumerable<QuotaFilterItem> filterItems, SortInfo sortInfo)
        {
            if (sortInfo != null)
            {
                switch (sortInfo.SortColumn)
                {
                    case SortColumns.Name:
                        filterItems = SortByDirection(filterItems, sortInfo.SortDirection, fi => fi.Name);
                        break;
                    case SortColumns.Time:
                        filterItems = SortByDirection(filterItems, sortInfo.SortDirection, fi => fi.Time);
                        break;
                    case SortColumns.Bandwidth:
                        filterItems = SortByDirection(filterItems, sortInfo.SortDirection, fi => fi.Bandwidth);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(
                            "Invalid QuotaFilterItem SortColumn value - " + sortInfo.SortColumn);
                }
            }

            return filterItems;
        }

        /// <summary>
        /// SortOrder.None is treated as ascending. OrderBy and OrderByDescending are stable, so
        /// rows with equal keys keep their incoming order.
        /// </summary>
        private IOrderedEnumerable<TSource> SortByDirection<TSource, TKey>(IEnumerable<TSource> filterItems,
            SortOrder sortDirection, Func<TSource, TKey> keySelector)
        {
            IOrderedEnumerable<TSource> result = null;
            switch (sortDirection)
            {
                case SortOrder.None:
                    result = filterItems.OrderBy(keySelector);
                    break;
                case SortOrder.Ascending:
                    result = filterItems.OrderBy(keySelector);
                    break;
                case SortOrder.Descending:
                    result = filterItems.OrderByDescending(keySelector);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(
                        "Invalid FilterItem SortDirection value - " + sortDirection);
            }

            return result;
        }

        private QuotaItem GetUserQuotaItem(PolicySettingsInformation policy, WebBrowsingTresholdData thUserValue)
        {
            // Fetches the full policy by ID to read its browsing and downloading filters; the
            // QuotaItem takes its PolicyName from this result.
            var securityPol = PolicySetting.GetWebBrowsingPolicy(policy.ID);

            // Stays Double.MinValue when the units match no case, or when both filters are present
            // so that neither branch below runs, in which case the type also stays Time.
            double threshold = Double.MinValue;

            var type = ThresholdType.Time;
            // No browsing filter means a download quota expressed in MB: 512 KB becomes 0.5, and
            // an MB value passes through unchanged.
            if (securityPol.BrowsingFilter == null)
            {
                type = ThresholdType.Bandwidth;
                switch (securityPol.DownloadingFilter.Units)
                {
                    case BrowsingPolicyDataUnits.KB:
                        threshold = ConvertKbToMb(securityPol.DownloadingFilter.Value);
                        break;
                    case BrowsingPolicyDataUnits.MB:
                        threshold = securityPol.DownloadingFilter.Value;
                        break;
                }
            }

            // No downloading filter means a time quota in minutes: 2 hours becomes 120.
            if (securityPol.DownloadingFilter == null)
            {
                type = ThresholdType.Time;
                switch (securityPol.BrowsingFilter.Units)
                {
                    case BrowsingPolicyTimeUnits.Minutes:
                        threshold = securityPol.BrowsingFilter.Value;
                        break;
                    case BrowsingPolicyTimeUnits.Hours:
                        threshold = securityPol.BrowsingFilter.Value * 60;
                        break;

                }
            }

            // Usage is converted to MB only for bandwidth rows, so 5,242,880 bytes shows as 5,
            // while time usage passes through unchanged. The tip carries the priority Order set by
            // ComputePriority.
            QuotaItem result = new QuotaItem
                                   {
                                       UserName = thUserValue.Username,
                                       PolicyName = securityPol.Name,
                                       PolicyId = policy.ID.ToString(),
                                       CurrentThreshold = type == ThresholdType.Time ? thUserValue.CurrentThreshold : ConvertBytesToMb(thUserValue.CurrentThreshold),
                                       Threshold = threshold,
                                       ThresholdType = type,
                                       QuotaStatisticsTip = ComposeQuotaStatisticsTip(securityPol, policy.Order)

                                   };

            return result;
        }

        private QuotaStatiscticsMessage ComposeQuotaStatisticsTip(WebBrowsingPolicyData webBrowsePolicy, int policyOrder)
        {
            // The period comes from the downloading filter when IsNull reports no browsing filter,
            // matching the type choice in GetUserQuotaItem.
            var quotaStatisticsMessage = new QuotaStatiscticsMessage
                                             {
                                                 LimitPer = webBrowsePolicy.BrowsingFilter.IsNull() ? webBrowsePolicy.DownloadingFilter.Period : webBrowsePolicy.BrowsingFilter.Period,
                                                 LimitedCategories = webBrowsePolicy.LimitedCategories.Select(lc => lc.Name).ToList(),
                                                 ExcludedWebsites = webBrowsePolicy.ExcludedWebsites,
                                                 isActive = webBrowsePolicy.IsActive,
                                                 Order = policyOrder
                                             };

            return quotaStatisticsMessage;
        }

        /// <summary>
        /// Divides by 1,048,576 and rounds to two decimals with Math.Round's default to-even
        /// midpoint rule: 1,500,000 bytes gives 1.4305 and then 1.43.
        /// </summary>
        private double ConvertBytesToMb(long size)
        {
            var inMb = 1024d*1024d;

            var total = size/inMb;

           return Math.Round(total, 2);
        }

        /// <summary>
        /// Divides by 1024 and rounds to two decimals: 1536 KB gives 1.5, and 100 KB gives 0.0977
        /// and then 0.1.
        /// </summary>
        private double ConvertKbToMb(long size)
        {
            var inMb = 1024d;

            var total = size / inMb;

            return Math.Round(total, 2);
        }

        #endregion Private Methods
    }
}
