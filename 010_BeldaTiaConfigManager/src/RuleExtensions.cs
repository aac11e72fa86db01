/*
 * Answers, for a Rule or a RemoteRule, whether each kind of filter is present, treating a null
 * list and an empty list alike as no filter; the validator uses these to reject default rules that
 * carry filters.
 */
namespace BeldaTia.ConfigManager
{
    using System.Collections.Generic;
    using BeldaTia.Common.Data;

    internal static class RuleExtensions
    {
        #region Private methods

        /// <summary>
        /// True only for a non-null list with at least one entry; the source and schedule checks
        /// apply the same test.
        /// </summary>
        private static bool IsDestinationFilterEnabled(List<DestinationFilter> input)
        {
            return input != null && input.Count > 0;
        }

        private static bool IsSourceFilterEnabled(List<SourceFilter> input)
        {
            return input != null && input.Count > 0;
        }

        private static bool IsScheduleFilterEnabled(List<SchedulerFilter> input)
        {
            return input != null && input.Count > 0;
        }
        #endregion

        public static bool HasDestinationFilter(this Rule rule)
        {
            return IsDestinationFilterEnabled(rule.Destination);
        }

        public static bool HasSourceFilter(this Rule rule)
        {
            return rule.Source != null && rule.Source.Count > 0;
        }

        public static bool HasFileTypesFilter(this Rule rule)
        {
            return rule.FileTypes != null && rule.FileTypes.Count > 0;
        }

        /// <summary>
        /// Any non-null threshold counts as a filter, whatever its values.
        /// </summary>
        public static bool HasThresholdFilter(this Rule rule)
        {
            return rule.Threshold != null;
        }

        /// <summary>
        /// Needs both a non-null AVFilters object and its scanning flag set; AVFilters present with
        /// scanning off yields false.
        /// </summary>
        public static bool HasScanningEnabled(this Rule rule)
        {
            return rule.AVFilters != null && rule.AVFilters.IsAVScanningEnabled;
        }

        public static bool HasSchedule(this Rule rule)
        {
            return IsScheduleFilterEnabled(rule.Schedules);
        }

        /// <summary>
        /// The RemoteRule overloads cover only destination, source and schedule filters.
        /// </summary>
        public static bool HasDestinationFilter(this RemoteRule rule)
        {
            return IsDestinationFilterEnabled(rule.Destination);
        }

        public static bool HasSourceFilter(this RemoteRule rule)
        {
            return rule.Source != null && rule.Source.Count > 0;
        }

        public static bool HasSchedule(this RemoteRule rule)
        {
            return IsScheduleFilterEnabled(rule.Schedules);
        }
    }
}
