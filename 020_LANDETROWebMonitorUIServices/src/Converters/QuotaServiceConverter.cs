/*
 * Converts web browsing quota values between the WebBrowsingQuota service types and the UI models.
 * A threshold type can come from the service enum, from a numeric id or from a string. Statistics
 * messages and page info are rebuilt as the other side's type. Sort column, sort order and
 * group-by choices go from the models to the service. Most methods are extension methods, so calls
 * such as sortOrder.ToSortOrder() resolve here rather than to the quarantine converter's plain
 * static methods of the same name.
 */
using System;

using LANDETRO.WebMonitor.UI.Services.Models;
using LANDETRO.WebMonitor.UI.Services.WebBrowsingQuota;

namespace LANDETRO.WebMonitor.UI.Services.Converters
{
    public static class QuotaServiceConverter
    {
        public static Models.ThresholdType ToThresholdType(this WebBrowsingQuota.ThresholdType thresholdType)
        {
            switch (thresholdType)
            {
                case WebBrowsingQuota.ThresholdType.Time:
                    return Models.ThresholdType.Time;

                case WebBrowsingQuota.ThresholdType.Bandwidth:
                    return Models.ThresholdType.Bandwidth;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Id 1 gives Time and 2 gives Bandwidth; any other id, including 0, throws.
        /// </summary>
        public static WebBrowsingQuota.ThresholdType ToThresholdType(this int thresholdTypeID)
        {
            switch (thresholdTypeID)
            {
                case 1:
                    return WebBrowsingQuota.ThresholdType.Time;

                case 2:
                    return WebBrowsingQuota.ThresholdType.Bandwidth;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Unlike the other overloads, this one never throws. The match is exact and
        /// case-sensitive, so "time", an empty string or null all return Models.ThresholdType.None.
        /// </summary>
        public static Models.ThresholdType ToThresholdType(string thresholdType)
        {
            switch (thresholdType)
            {
                case "Time":
                    return Models.ThresholdType.Time;

                case "Bandwidth":
                    return Models.ThresholdType.Bandwidth;

                default:
                    return Models.ThresholdType.None;
            }
        }

        /// <summary>
        /// LimitPer is turned into its string form and the other four members are assigned
        /// directly. Because this is an extension method, calling it on a null message throws
        /// NullReferenceException.
        /// </summary>
        public static Models.QuotaStatiscticsMessage ToQuotaStatsMessage(this WebBrowsingQuota.QuotaStatiscticsMessage message)
        {
            return new Models.QuotaStatiscticsMessage
            {
                LimitPer = message.LimitPer.ToString(),
                LimitedCategories = message.LimitedCategories,
                ExcludedWebsites = message.ExcludedWebsites,
                isActive = message.isActive,
                Order = message.Order
            };
        }

        /// <summary>
        /// Only the Quotas-prefixed columns map, with renames such as QuotasPolicyName to Policy
        /// and QuotasCurrentThreshold to CurrentThresholdValue. Any quarantine column throws.
        /// </summary>
        public static SortColumns ToSortColumn(this Models.SortColumn sortColumn)
        {
            switch (sortColumn)
            {
                case Models.SortColumn.QuotasBandwidth:
                    return SortColumns.Bandwidth;

                case Models.SortColumn.QuotasName:
                    return SortColumns.Name;

                case Models.SortColumn.QuotasThresholdType:
                    return SortColumns.ThresholdType;

                case Models.SortColumn.QuotasTime:
                    return SortColumns.Time;

                case Models.SortColumn.QuotasPolicyName:
                    return SortColumns.Policy;

                case Models.SortColumn.QuotasUserName:
                    return SortColumns.User;

                case Models.SortColumn.QuotasCurrentThreshold:
                    return SortColumns.CurrentThresholdValue;

                case Models.SortColumn.QuotasThreshold:
                    return SortColumns.ThresholdValue;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static WebBrowsingQuota.SortOrder ToSortOrder(this Models.SortOrder sortOrder)
        {
            switch (sortOrder)
            {
                case Models.SortOrder.Default:
                    return WebBrowsingQuota.SortOrder.SortDefault;

                case Models.SortOrder.Ascending:
                    return WebBrowsingQuota.SortOrder.SortAscending;

                case Models.SortOrder.Descending:
                    return WebBrowsingQuota.SortOrder.SortDescending;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Users groups by UserName and Threshold by ThresholdType. Policies, which is valid for
        /// quarantine, throws here.
        /// </summary>
        public static QuotaFilterGroupByColumn ToFilterGroupByColumn(this FilterType filterType)
        {
            switch (filterType)
            {
                case FilterType.Users:
                    return QuotaFilterGroupByColumn.UserName;

                case FilterType.Threshold:
                    return QuotaFilterGroupByColumn.ThresholdType;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// A null page passes through as null instead of throwing. Otherwise only StartRecord and
        /// RecordCount are set, so a page with StartRecord 20 and RecordCount 10 arrives with the
        /// same two numbers.
        /// </summary>
        public static WebBrowsingQuota.PageInfo ToWebQuotaPageInfo(this Models.PageInfo pageInfo)
        {
            return pageInfo == null ? null : new WebBrowsingQuota.PageInfo { StartRecord = pageInfo.StartRecord, RecordCount = pageInfo.RecordCount };
        }
    }
}
