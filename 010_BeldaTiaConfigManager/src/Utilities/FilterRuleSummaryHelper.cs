namespace BeldaTia.ConfigManager.Utilities
{
    using System.Collections.Generic;
    using System.Linq;
    using BeldaTia.Common.Data;
    using BeldaTia.Common.Utils;

    /// <summary>
    /// Stateless helpers that reduce a rule's filter lists to counts and flags for display. A null
    /// input always yields a default summary, never an exception.
    /// </summary>
    public static class FilterRuleSummaryHelper
    {
        /// <summary>
        /// Extracts the source from the given source list to a <see cref="SourceFilterSummary"/>.
        /// </summary>
        /// <param name="source">The source filters of a rule.</param>
        /// <returns>A <see cref="SourceFilterSummary"/> with a summary of the settings.</returns>
        public static SourceFilterSummary GenerateSourceFilterSummary(IEnumerable<SourceFilter> source)
        {
            // A null list means the rule has no source section. The default summary is returned so
            // callers need not null-check.
            if (source != null)
            {
                // Each count enumerates the source again, six passes in all. A lazy or single-use
                // sequence would be evaluated six times, so pass a materialized collection.
                return new SourceFilterSummary
                {
                    UsersCount = source.OfType<UserFilter>().Where(d => !d.IsExcluded).Count(),
                    GroupsCount = source.OfType<GroupFilter>().Where(d => !d.IsExcluded).Count(),
                    IpsCount = source.OfType<IPAddressFilter>().Where(d => !d.IsExcluded).Count(),
                    ExcludedUsersCount = source.OfType<UserFilter>().Where(d => d.IsExcluded).Count(),
                    ExcludedGroupsCount = source.OfType<GroupFilter>().Where(d => d.IsExcluded).Count(),
                    ExcludedUserIPsCount = source.OfType<IPAddressFilter>().Where(d => d.IsExcluded).Count()
                };
            }

            return new SourceFilterSummary();
        }

        /// <summary>
        /// Extracts the destination from the given destination list to a <see cref="DestinationFilterSummary"/>.
        /// </summary>
        /// <param name="destination">The destination filters of a rule.</param>
        /// <returns>A <see cref="DestinationFilterSummary"/> with a summary of the settings.</returns>
        public static DestinationFilterSummary GenerateDestFilterSummary(IEnumerable<DestinationFilter> destination)
        {
            // Null is treated as an empty destination section rather than an error.
            if (destination != null)
            {
                // Only URL and application filters are split into included and excluded. Category
                // filters are counted whole regardless of any exclusion flag they may carry.
                return new DestinationFilterSummary()
                {
                    UrlsCount = destination.OfType<UrlDestinationFilter>()
                                          .Where(d => !d.IsExcluded)
                                          .Count(),
                    WebCategoriesCount = destination.OfType<WebCategoryFilter>().Count(),

                    AppsCount = destination.OfType<ApplicationFilter>()
                                               .Where(d => !d.IsExcluded)
                                               .Count(),
                    AppCategoriesCount = destination.OfType<ApplicationCategoryFilter>().Count(),

                    ExcludedUrlsCount = destination.OfType<UrlDestinationFilter>()
                                          .Where(d => d.IsExcluded)
                                          .Count(),
                    ExcludedAppsCount = destination.OfType<ApplicationFilter>()
                                               .Where(d => d.IsExcluded)
                                               .Count(),
                    IsMaliciousFilterActive = GetMaliciosFilterState(destination.OfType<MaliciousWebsitesFilter>().FirstOrDefault()),
                    IsReputationFilterActive = GetReputationFilterState(destination.OfType<ReputationIndexFilter>().FirstOrDefault())
                };
            }

            return new DestinationFilterSummary();
        }

        /// <summary>
        /// Extracts the file format from the given file type list to a <see cref="FileTypeFilterSummary"/>.
        /// </summary>
        /// <param name="fileFilter">The file type filters of a rule.</param>
        /// <returns>A <see cref="FileTypeFilterSummary"/> with a summary of the settings.</returns>
        public static FileTypeFilterSummary GenerateFileTypeFilterSummary(IEnumerable<FileTypeFilter> fileFilter)
        {
            // A null file type list gives the default summary, the same as having no file filters.
            if (fileFilter != null)
            {
                // Custom and non-custom single types are counted apart, so a rule with 2 built-in
                // types and 1 custom type gives FilesCount 2 and CustomFileCount 1.
                return new FileTypeFilterSummary()
                {
                    FilesCount = fileFilter.OfType<SingleFileTypeFilter>().Where(f => !f.IsCustom).Count(),
                    CustomFileCount = fileFilter.OfType<SingleFileTypeFilter>().Where(f => f.IsCustom).Count(),
                    FileCategoriesCount = fileFilter.OfType<FileTypeCategoryFilter>().Count()
                };
            }

            return new FileTypeFilterSummary();
        }

        /// <summary>
        /// Extracts the threshold filters from the given threshold to a <see cref="ThresholdFilterSummary"/>.
        /// </summary>
        /// <param name="threshold">The threshold of a rule.</param>
        /// <returns>A <see cref="ThresholdFilterSummary"/> with a summary of the settings.</returns>
        public static ThresholdFilterSummary GenerateThresholdFilterSummary(Threshold threshold)
        {
            // A rule holds one threshold object, and its runtime type decides which flag is set. A
            // type other than the two tested leaves both flags at their defaults.
            if (threshold != null)
            {
                var summary = new ThresholdFilterSummary();

                // The type checks are independent, so a subclass of both would set both flags.
                summary.IsBandWidthActive = threshold is BandwidthThreshold ? true : false;
                summary.IsTimeActive = threshold is SurfTimeThreshold ? true : false;

                return summary;
            }

            // With no threshold, neither limit is reported as active beyond the summary's
            // defaults.
            return new ThresholdFilterSummary();
        }

        /// <summary>
        /// Generates a summary of the <see cref="AlertAction"/>s.
        /// </summary>
        /// <param name="actions">The executable actions of a rule.</param>
        /// <returns>An <see cref="ExecutableActionsSummary"/> with a summary of the settings.</returns>
        public static ExecutableActionsSummary GetExecutableActionsSummary(List<ExecutableAction> actions)
        {
            // A null action list is reported the same as a list with no alerts.
            if (actions != null)
            {
                // Only AlertAction entries count here; other executable action types never raise
                // either flag.
                return new ExecutableActionsSummary()
                {
                    IsAdminNotificationActive = !actions.OfType<AlertAction>()
                                                        .Where(action => action.AdministratorsEmails != null && action.AdministratorsEmails.Any())
                                                        .IsNullOrEmpty(),
                    IsBreacherNotificationActive = !actions.OfType<AlertAction>()
                                                        .Where(action => !action.BreacherMessage.IsNullOrEmpty())
                                                        .IsNullOrEmpty()
                };
            }

            // Returned for a null list, so neither notification flag is set beyond its default.
            return new ExecutableActionsSummary();
        }

        /// <summary>
        /// Extract the malicious websites filter state to a boolean value
        /// </summary>
        public static bool GetMaliciosFilterState(MaliciousWebsitesFilter filter)
        {
            // The explicit comparison with true keeps the result false if IsEnabled is a nullable
            // value that is unset.
            return filter != null && filter.IsEnabled == true;
        }

        /// <summary>
        /// Extract the reputation index filter state to a boolean value
        /// </summary>
        public static bool GetReputationFilterState(ReputationIndexFilter filter)
        {
            // Mere presence of the filter counts as active; no enabled state is read.
            return filter != null;
        }
    }
}
