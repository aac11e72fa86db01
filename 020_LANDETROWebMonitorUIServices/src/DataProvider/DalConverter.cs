/*
 * Extension methods that translate the console model's enums and paging object into their Dal
 * counterparts. Each method is a stateless switch with one case per value. Any value without a
 * case throws ArgumentOutOfRangeException, including an integer cast to the enum or a member newly
 * added to FilterType, TimeScale, SortColumn or SortOrder. Such a member therefore needs a
 * matching case here before callers pass it in.
 */
using System;
using LANDETRO.WebMonitor.UI.Services.Models;

namespace LANDETRO.WebMonitor.UI.Services.DataProvider
{
    /// <summary>
    /// Converts the console's filter choices into the DataLayer service's types. It lives beside
    /// the data providers so that their ToSortColumn and ToSortOrder calls find these before the
    /// quota converters of the same names.
    /// </summary>
    public static class DalConverter
    {
        /// <summary>
        /// Maps each of the six plural filter kinds to the singular Dal entity kind, so
        /// FilterType.Sites becomes Dal.EntityType.Site.
        /// </summary>
        public static Dal.EntityType ToEntityType(this FilterType filterType)
        {
            switch (filterType)
            {
                case FilterType.Users:
                    return Dal.EntityType.User;
                case FilterType.Sites:
                    return Dal.EntityType.Site;
                case FilterType.Categories:
                    return Dal.EntityType.Category;
                case FilterType.Domains:
                    return Dal.EntityType.Domain;
                case FilterType.Policies:
                    return Dal.EntityType.Policy;
                case FilterType.Viruses:
                    return Dal.EntityType.Virus;
                default:
                    // The exception is thrown with no parameter name or message, so the rejected
                    // value is not reported to the caller.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The four scales map by matching name, and any scale outside Hour, Day, Week and Month
        /// fails here instead of reaching the service.
        /// </summary>
        public static Dal.TimeScaleType ToTimeScaleType(this TimeScale timeScale)
        {
            switch (timeScale)
            {
                case TimeScale.Hour:
                    return Dal.TimeScaleType.Hour;
                case TimeScale.Day:
                    return Dal.TimeScaleType.Day;
                case TimeScale.Week:
                    return Dal.TimeScaleType.Week;
                case TimeScale.Month:
                    return Dal.TimeScaleType.Month;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// A null page info stays null instead of becoming an empty Dal page, so the request
        /// carries no paging object. StartRecord and RecordCount are copied unchanged without any
        /// range check, so values of 20 and 10 arrive as 20 and 10.
        /// </summary>
        public static Dal.PageInfo ToDalPageInfo(this PageInfo pageInfo)
        {
            return pageInfo == null ? null : new Dal.PageInfo { StartRecord = pageInfo.StartRecord, RecordCount = pageInfo.RecordCount };
        }

        /// <summary>
        /// Only the security page's columns are mapped; any other column throws.
        /// </summary>
        public static Dal.SortColumns ToSortColumn(this SortColumn sortColumn)
        {
            switch (sortColumn)
            {
                case SortColumn.SecurityPageName:
                    return Dal.SortColumns.Name;
                // The names do not always line up: the Breached column sorts by the Dal Security
                // column, and VirusHits sorts by HitsCount.
                case SortColumn.SecurityPageBreached:
                    return Dal.SortColumns.Security;
                case SortColumn.SecurityPageInfected:
                    return Dal.SortColumns.InfectedCount;
                case SortColumn.SecurityPageMalicious:
                    return Dal.SortColumns.MaliciousCount;
                case SortColumn.SecurityPagePhishing:
                    return Dal.SortColumns.PhishingCount;
                case SortColumn.SecurityPageUsers:
                    return Dal.SortColumns.UsersCount;
                case SortColumn.SecurityPageVirusName:
                    return Dal.SortColumns.VirusName;
                case SortColumn.SecurityPageVirusHits:
                    return Dal.SortColumns.HitsCount;
                case SortColumn.SecurityPageTime:
                    return Dal.SortColumns.Time;
                case SortColumn.SecurityPageUser:
                    return Dal.SortColumns.User;
                case SortColumn.SecurityPageIp:
                    return Dal.SortColumns.IP;
                case SortColumn.SecurityPageReputationIndex:
                    return Dal.SortColumns.ReputationIndex;
                case SortColumn.SecurityPageBasicPolicyType:
                    return Dal.SortColumns.BasicPolicyType;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Each order maps to the Dal value with the Sort prefix, so Descending becomes
        /// SortDescending. Default passes through as SortDefault and is not resolved to a direction
        /// here.
        /// </summary>
        public static Dal.SortOrder ToSortOrder(this SortOrder sortOrder)
        {
            switch (sortOrder)
            {
                case SortOrder.Default:
                    return Dal.SortOrder.SortDefault;
                case SortOrder.Ascending:
                    return Dal.SortOrder.SortAscending;
                case SortOrder.Descending:
                    return Dal.SortOrder.SortDescending;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
