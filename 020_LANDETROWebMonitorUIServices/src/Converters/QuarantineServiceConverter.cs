/*
 * Translates quarantine listing parameters between the UI models and the Quarantine service types.
 * Policy types arrive either as Quarantine.PolicyType values or as integer ids, which the int
 * extension turns into Quarantine.PolicyType; passing that result to the other overload yields the
 * model type. Sorting and grouping choices travel the other way, from model enums to the service's
 * sort column, sort order and group-by column. Only the int method is an extension, so
 * extension-style calls on SortColumn, SortOrder or FilterType bind to the quota converter
 * instead.
 */
using System;

using LANDETRO.WebMonitor.UI.Services.Models;
using LANDETRO.WebMonitor.UI.Services.Quarantine;

namespace LANDETRO.WebMonitor.UI.Services.Converters
{
    public static class QuarantineServiceConverter
    {
        public static Models.PolicyType ToPolicyType(Quarantine.PolicyType policyType)
        {
            switch (policyType)
            {
                case Quarantine.PolicyType.Filter:
                    return Models.PolicyType.Filter;

                case Quarantine.PolicyType.Security:
                    return Models.PolicyType.Security;

                case Quarantine.PolicyType.Download:
                    return Models.PolicyType.Download;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Ids 1, 2 and 3 map to Filter, Security and Download, so 2.ToPolicyType() gives
        /// Quarantine.PolicyType.Security. An id of 0, a negative id or anything above 3 throws.
        /// </summary>
        public static Quarantine.PolicyType ToPolicyType(this int policyTypeId)
        {
            switch (policyTypeId)
            {
                case 1:
                    return Quarantine.PolicyType.Filter;

                case 2:
                    return Quarantine.PolicyType.Security;

                case 3:
                    return Quarantine.PolicyType.Download;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Only the Quarantine-prefixed columns are accepted, and several names change on the way:
        /// QuarantineDate becomes Time and QuarantineUrl becomes URL. Quota columns throw here.
        /// </summary>
        public static Quarantine.SortColumns ToSortColumn(Models.SortColumn sortColumn)
        {
            switch (sortColumn)
            {
                case Models.SortColumn.QuarantineDate:
                    return Quarantine.SortColumns.Time;

                case Models.SortColumn.QuarantineDownload:
                    return Quarantine.SortColumns.Download;

                case Models.SortColumn.QuarantineFilter:
                    return Quarantine.SortColumns.Filter;

                case Models.SortColumn.QuarantineName:
                    return Quarantine.SortColumns.Name;

                case Models.SortColumn.QuarantinePolicyType:
                    return Quarantine.SortColumns.PolicyType;

                case Models.SortColumn.QuarantineQuarantined:
                    return Quarantine.SortColumns.Quarantined;

                case Models.SortColumn.QuarantineSecurity:
                    return Quarantine.SortColumns.Security;

                case Models.SortColumn.QuarantineUrl:
                    return Quarantine.SortColumns.URL;

                case Models.SortColumn.QuarantineIp:
                    return Quarantine.SortColumns.IP;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static Quarantine.SortOrder ToSortOrder(Models.SortOrder sortOrder)
        {
            switch (sortOrder)
            {
                case Models.SortOrder.Default:
                    return Quarantine.SortOrder.SortDefault;

                case Models.SortOrder.Ascending:
                    return Quarantine.SortOrder.SortAscending;

                case Models.SortOrder.Descending:
                    return Quarantine.SortOrder.SortDescending;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Users groups by UserName and Policies by PolicyType. A Threshold filter, which the quota
        /// converter accepts, throws here.
        /// </summary>
        public static FilterGroupByColumn ToFilterGroupByColumn(FilterType filterType)
        {
            switch (filterType)
            {
                case FilterType.Users:
                    return FilterGroupByColumn.UserName;

                case FilterType.Policies:
                    return FilterGroupByColumn.PolicyType;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
