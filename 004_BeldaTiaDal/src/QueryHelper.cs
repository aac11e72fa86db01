/*
 * Builds the SQL for activity, bandwidth, surf-time, blocking, security and search reports by
 * adding columns, joins, conditions, grouping, sorting and paging to query-builder Select objects,
 * and fills DbCommand objects for importing request logs, block logs, alerts and search terms and
 * for maintenance. The CompleteMain* methods aggregate raw log columns under result aliases such
 * as ResultColumnActivity or ResultColumnBlockedHits, and the matching CompleteResult* methods
 * read those aliases back and join entity ids and names onto them. DataFilter include lists become
 * OR groups or IN sets, and exclude lists become AND-ed negations. Several builders share one
 * DbCommand: each PrepareCommand call leaves the current select's SQL in CommandText and its
 * parameters on the command, and the next, outer select embeds that text, so the order of calls
 * matters.
 */
namespace BeldaTia.Dal
{
    using QueryBuilder;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using System.Text.RegularExpressions;
    using BeldaTia.Common.Data;
    using BeldaTia.Common.Utils;
    using Constraint = BeldaTia.Dal.QueryBuilder.Constraint;

    /// <summary>
    /// Has only static methods and no fields, so each call works solely on the Select, DbCommand,
    /// filter or message passed in and keeps nothing between calls.
    /// </summary>
    internal class QueryHelper
    {
        #region Public methods

        /// <summary>
        /// Adds the summed download and upload columns to a report's main select, under the aliases
        /// ResultColumnDownloaded and ResultColumnUploaded that CompleteResultBandwidthColumns
        /// later reads. It picks between per-category columns and per-log columns, then narrows
        /// allowed-only reports to rows that moved data.
        /// </summary>
        public static void CompleteMainBandwidthColumns(Select select, EntityType entity, DataFilter filter)
        {
            bool hasCatExcludes = false;
            // The flag is set only when categories are excluded and none are included. With
            // Exclude.CategoryIds {5} and Include null or with no category ids it becomes true;
            // with Include.CategoryIds {3} present as well it stays false.
            if (filter.Exclude != null && !filter.Exclude.CategoryIds.IsNullOrEmpty() && (filter.Include == null || filter.Include.CategoryIds.IsNullOrEmpty()))
            {
                hasCatExcludes = true;
            }

            // Category-level columns are summed when the report is per category or the filter
            // touches categories, unless the flag above is set; in that case, and whenever
            // categories play no part, the per-log download and upload columns are summed.
            if (entity == EntityType.Category || DataFilterUtils.AppliesToCategories(filter))
            {
                if (!hasCatExcludes)
                {
                    select.AddAggregator(DbNames.ColumnActivityCategoriesDownload, DbNames.ResultColumnDownloaded).Sum();
                    select.AddAggregator(DbNames.ColumnActivityCategoriesUpload, DbNames.ResultColumnUploaded).Sum();
                }
                else
                {
                    select.AddAggregator(DbNames.ColumnActivitylogsDownload, DbNames.ResultColumnDownloaded).Sum();
                    select.AddAggregator(DbNames.ColumnActivitylogsUpload, DbNames.ResultColumnUploaded).Sum();
                }
            }
            else
            {
                select.AddAggregator(DbNames.ColumnActivitylogsDownload, DbNames.ResultColumnDownloaded).Sum();
                select.AddAggregator(DbNames.ColumnActivitylogsUpload, DbNames.ResultColumnUploaded).Sum();
            }

            // For an include action of exactly Allowed, an extra group (download > 0 OR upload >
            // 0) is AND-ed in, so rows where neither direction moved any bytes drop out of the
            // sums.
            if (filter.Include != null && filter.Include.Action == ActionType.Allowed)
            {
                select.AndExpression(DbNames.ColumnActivitylogsDownload).IsGreaterThan(0);
                select.Or(DbNames.ColumnActivitylogsUpload).IsGreaterThan(0);
                select.CloseExpression();
            }
        }

        /// <summary>
        /// Outer half of the bandwidth pair: adds the entity id and name columns with their join
        /// but no grouping, then reads back the two aliases that CompleteMainBandwidthColumns
        /// produced.
        /// </summary>
        public static void CompleteResultBandwidthColumns(Select select, EntityType entity)
        {
            CompleteEntityDetailColumns(select, entity, false, false);
            select.AddColumn(DbNames.ResultColumnDownloaded)
                  .AddColumn(DbNames.ResultColumnUploaded);
        }

        /// <summary>
        /// Main select for the activity report: one row per date value, holding the hits and
        /// blocked-hits sums that GetAggregatorForMetric chooses for this filter and entity.
        /// </summary>
        public static void CompleteMainActivityColumns(Select select, EntityType entity, DataFilter filter)
        {
            select.AddColumn(DbNames.ColumnActivitylogsDatastamp, DbNames.ResultColumnDate);
            // The Hits metric comes back aliased ResultColumnActivity, and the BlockedHits metric
            // as ResultColumnBlockedHits; CompleteResultActivityColumns relies on both names.
            select.AddAggregator(GetAggregatorForMetric(Metric.Hits, filter, entity));
            select.AddAggregator(GetAggregatorForMetric(Metric.BlockedHits, filter, entity));
            // Groups by the date alias set two lines up, so the aggregates are per date rather
            // than over the whole range.
            select.GroupBy(DbNames.ResultColumnDate);
        }

        /// <summary>
        /// Outer half of the activity pair: joins entity id and name, groups by them, and sums the
        /// per-date rows from the main select into one total per entity.
        /// </summary>
        public static void CompleteResultActivityColumns(Select select, EntityType entity)
        {
            CompleteEntityDetailColumns(select, entity, true, true);

            // Reads the ResultColumnActivity alias of the inner select and exposes its sum as
            // ResultColumnHits, the column that the Hits sort option maps to.
            select.AddAggregator(DbNames.ResultColumnActivity, DbNames.ResultColumnHits).Sum();
            select.AddAggregator(DbNames.ResultColumnBlockedHits, DbNames.ResultColumnBlockedHits).Sum();
        }

        /// <summary>
        /// Adds a surf-time sum to an outer select through a LEFT OUTER JOIN on the per-user
        /// category, domain or site surf table, and reports whether any of them applied. The checks
        /// run category, then domain, then site; with one category and one domain included the
        /// category test fails on the domain, so the domain table is used.
        /// </summary>
        public static bool CompleteInnerSurf(Select externSelect, DbProviderBase provider, DbCommand command, EntityType entity, DataFilter filter)
        {
            bool surfChanged = false;

            if (ShouldUseUserCategoriesSurfTime(filter))
            {
                CompleteInnerSurfByCategories(externSelect, filter);
                surfChanged = true;
            }
            else if (ShouldUseUserDomainsSurfTime(filter))
            {
                CompleteInnerSurfByDomain(externSelect, filter);
                surfChanged = true;
            }
            else if (ShouldUseUserSitesSurfTime(filter))
            {
                CompleteInnerSurfBySite(externSelect, filter);
                surfChanged = true;
            }

            return surfChanged;
        }

        /// <summary>
        /// Builds the SQL for a single total surf-time value into command, choosing the source from
        /// the filter: minute-by-minute detail, or one of the user, category, domain or site surf
        /// tables, or a constant zero when none fits.
        /// </summary>
        public static void GetSurfCommand(DbProviderBase provider, DbCommand command, EntityType entity, DataFilter filter, bool forceDetailCalculation)
        {
            Select select = provider.GetEmptySelect();

            // A one-day range with forced detail takes the minute-based calculation before any of
            // the table-based cases, even when a precomputed table would match.
            if (DataFilterUtils.IsMeasuringOneDay(filter.DateRange) && forceDetailCalculation != false)
            {
                select = CompleteDailySurf(provider, filter, command);
            }
            else if (filter == null || DataFilterUtils.AppliesOnlyToUsers(filter))
            {
                CompleteSurfByUser(filter, select);
            }
            else if (ShouldUseUserCategoriesSurfTime(filter))
            {
                CompleteSurfByCategory(filter, select);
            }
            else if (ShouldUseUserDomainsSurfTime(filter))
            {
                CompleteSurfByDomain(filter, select);
            }
            else if (ShouldUseUserSitesSurfTime(filter))
            {
                CompleteSurfBySite(filter, select);
            }
            else if (ShouldUseDailyLogsForSurfTime(filter) && DataFilterUtils.IsMeasuringOneDay(filter.DateRange))
            {
                // Without forced detail, minute-level detail is used only when the daily-logs test
                // holds and the range is one day; the table-based cases before it win first.
                select = CompleteDailySurf(provider, filter, command);
            }
            else
            {
                // Fallback when no surf source fits: selects the literal 0 as
                // ResultColumnSurfTime, so the caller still reads one column under the usual
                // alias.
                select.AddColumn("0", DbNames.ResultColumnSurfTime);
                select.From(DbNames.TableUserSurfTime);
            }

            // Writes whichever select was chosen into the command, passing the parameter count
            // already on it; for the daily case this is the outer select wrapping the text left by
            // the two inner PrepareCommand calls.
            select.PrepareCommand(command, command.Parameters.Count);
        }

        /// <summary>
        /// Tells whether a surf-time figure can be computed for this filter; its conditions match
        /// the branches of GetSurfCommand that do not fall back to the constant zero.
        /// </summary>
        public static bool ShouldComputeUserSurfTime(DataFilter filter, bool forceDetailCalculation)
        {
            // Because && binds tighter than ||, the daily-logs test counts only together with a
            // one-day range, while each other test counts by itself.
            if (forceDetailCalculation || filter == null || DataFilterUtils.AppliesOnlyToUsers(filter) || ShouldUseUserCategoriesSurfTime(filter) || ShouldUseUserSitesSurfTime(filter) 
                || ShouldUseDailyLogsForSurfTime(filter) && DataFilterUtils.IsMeasuringOneDay(filter.DateRange) || ShouldUseUserDomainsSurfTime(filter))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when exactly one site is included, no site is excluded and no policy condition is
        /// present, so the per-user per-site surf table can answer directly.
        /// </summary>
        public static bool ShouldUseUserSitesSurfTime(DataFilter filter)
        {
            if (filter != null && filter.Include != null && filter.Include.SiteIds != null && filter.Include.SiteIds.Count == 1
                && (filter.Exclude == null || filter.Exclude.SiteIds == null || filter.Exclude.SiteIds.Count == 0) && DataFilterUtils.DoesNotApplyToPolicies(filter))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when any include list (domains, users, sites, categories) has more than one entry,
        /// when both the domain and category include lists exist even if empty, or whenever an
        /// Exclude object is present at all.
        /// </summary>
        public static bool ShouldUseDailyLogsForSurfTime(DataFilter filter)
        {
            return filter != null && ((filter.Include != null && ((filter.Include.DomainIds != null && filter.Include.DomainIds.Count > 1)
                || (filter.Include.UserIds != null && filter.Include.UserIds.Count > 1)
                || (filter.Include.SiteIds != null && filter.Include.SiteIds.Count > 1)
                || (filter.Include.CategoryIds != null && filter.Include.CategoryIds.Count > 1)
                || (filter.Include.DomainIds != null && filter.Include.CategoryIds != null))) || filter.Exclude != null);
        }

        /// <summary>
        /// True for exactly one included domain with no domain excluded, no site condition on
        /// either side and no policy condition, so the per-user per-domain surf table fits.
        /// </summary>
        public static bool ShouldUseUserDomainsSurfTime(DataFilter filter)
        { 
            if(filter != null && filter.Include != null && filter.Include.DomainIds != null && filter.Include.DomainIds.Count == 1
                && (filter.Exclude == null || filter.Exclude.DomainIds == null || filter.Exclude.DomainIds.Count == 0) && 
                !DataFilterUtils.AppliesToSites(filter.Include) && !DataFilterUtils.AppliesToSites(filter.Exclude)
                && DataFilterUtils.DoesNotApplyToPolicies(filter)) 
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True for exactly one included category with no category excluded, no site or domain
        /// condition on either side and no policy condition; it is the strictest of the three and
        /// is checked first by its callers.
        /// </summary>
        public static bool ShouldUseUserCategoriesSurfTime(DataFilter filter)
        {
            if (filter != null && filter.Include != null && filter.Include.CategoryIds != null && filter.Include.CategoryIds.Count == 1
                && (filter.Exclude == null || filter.Exclude.CategoryIds == null || filter.Exclude.CategoryIds.Count == 0) &&
                !DataFilterUtils.AppliesToSites(filter.Include) && !DataFilterUtils.AppliesToSites(filter.Exclude)
                && !DataFilterUtils.AppliesToDomains(filter.Include) && !DataFilterUtils.AppliesToDomains(filter.Exclude)
                && DataFilterUtils.DoesNotApplyToPolicies(filter))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sums the site surf table over the filter's date range, narrowed by the included and
        /// excluded user and site ids. Every id condition accepts NULL, so rows with an empty id
        /// column survive both inclusion and exclusion.
        /// </summary>
        private static void CompleteSurfBySite(DataFilter filter, Select select)
        {
            select.AddAggregator(DbNames.ColumnUserSiteSurfTimeSurfTime, DbNames.ResultColumnSurfTime).Sum();
            select.From(DbNames.TableUserSiteSurfTime);

            // The between condition is added first and the id conditions after it; each later one
            // is AND-ed onto it.
            select.Where(DbNames.ColumnUserSiteSurfTimeDate).IsBetween(filter.DateRange.Start, filter.DateRange.End);

            if (filter.Include != null)
            {
                AddIdsFilterToSelect(DbNames.ColumnUserSiteSurfTimeUserId, filter.Include.UserIds, select, true, true);
                AddIdsFilterToSelect(DbNames.ColumnUserSiteSurfTimeSiteId, filter.Include.SiteIds, select, true, true);
            }

            if (filter.Exclude != null)
            {
                AddIdsFilterToSelect(DbNames.ColumnUserSiteSurfTimeUserId, filter.Exclude.UserIds, select, true, false);
                AddIdsFilterToSelect(DbNames.ColumnUserSiteSurfTimeSiteId, filter.Exclude.SiteIds, select, true, false);
            }
        }
            
        /// <summary>
        /// Used when the outer select already yields rows with a result date and, when needed, a
        /// result user id; the surf sum is added and the site surf table is left-joined on the
        /// date, so dates without surf rows are kept.
        /// </summary>
        private static void CompleteInnerSurfBySite(Select externSelect, DataFilter filter)
        {
            if (filter.Include != null && filter.Include.SiteIds != null && filter.Include.SiteIds.Count == 1)
            {
                externSelect.AddAggregator(DbNames.ColumnUserSiteSurfTimeSurfTime, DbNames.ResultColumnSurfTime).Sum();

                // With one included user the join pins both the site and the user to literal ids;
                // otherwise the user constraint compares against the outer select's result user
                // column, so each user row picks up its own surf time for that site.
                if (filter.Include.UserIds != null && filter.Include.UserIds.Count == 1)
                {
                    externSelect.LeftOuterJoinWithConstraints(DbNames.TableUserSiteSurfTime, DbNames.ColumnResultDate, DbNames.ColumnUserSiteSurfTimeDate)
                        .AddConstraint(ConstraintType.And, DbNames.ColumnUserSiteSurfTimeSiteId, Comparison.Equals, filter.Include.SiteIds[0].ToString())
                        .AddConstraint(ConstraintType.And, DbNames.ColumnUserSiteSurfTimeUserId, Comparison.Equals, filter.Include.UserIds[0].ToString());
                }
                else
                {
                    externSelect.LeftOuterJoinWithConstraints(DbNames.TableUserSiteSurfTime, DbNames.ColumnResultDate, DbNames.ColumnUserSiteSurfTimeDate)
                        .AddConstraint(ConstraintType.And, DbNames.ColumnUserSiteSurfTimeSiteId, Comparison.Equals, filter.Include.SiteIds[0].ToString())
                        .AddConstraint(ConstraintType.And, DbNames.ColumnUserSiteSurfTimeUserId, Comparison.Equals, DbNames.ColumnResultUserID);
                }
            }
        }

        /// <summary>
        /// Same shape as CompleteSurfBySite, over the per-user per-domain surf table and its user
        /// and domain id columns.
        /// </summary>
        private static void CompleteSurfByDomain(DataFilter filter, Select select)
        {
            select.AddAggregator(DbNames.ColumnUserDomainSurfTimeSurfTime, DbNames.ResultColumnSurfTime).Sum();
            select.From(DbNames.TableUserDomainSurfTime);

            select.Where(DbNames.ColumnUserDomainSurfTimeDate).IsBetween(filter.DateRange.Start, filter.DateRange.End);

            if (filter.Include != null)
            {
                AddIdsFilterToSelect(DbNames.ColumnUserDomainSurfTimeUserId, filter.Include.UserIds, select, true, true);
                AddIdsFilterToSelect(DbNames.ColumnUserDomainSurfTimeDomainId, filter.Include.DomainIds, select, true, true);
            }

            if (filter.Exclude != null)
            {
                AddIdsFilterToSelect(DbNames.ColumnUserDomainSurfTimeUserId, filter.Exclude.UserIds, select, true, false);
                AddIdsFilterToSelect(DbNames.ColumnUserDomainSurfTimeDomainId, filter.Exclude.DomainIds, select, true, false);
            }
        }

        /// <summary>
        /// Same join scheme as CompleteInnerSurfBySite, pinning one domain id and either one
        /// literal user id or the outer result user column.
        /// </summary>
        private static void CompleteInnerSurfByDomain(Select externSelect, DataFilter filter)
        {
            if (filter.Include != null && filter.Include.DomainIds != null && filter.Include.DomainIds.Count == 1)
            {
                externSelect.AddAggregator(DbNames.ColumnUserDomainSurfTimeSurfTime, DbNames.ResultColumnSurfTime).Sum();

                if (filter.Include.UserIds != null && filter.Include.UserIds.Count == 1)
                {
                    externSelect.LeftOuterJoinWithConstraints(DbNames.TableUserDomainSurfTime, DbNames.ColumnResultDate, DbNames.ColumnUserDomainSurfTimeDate)
                        .AddConstraint(ConstraintType.And, DbNames.ColumnUserDomainSurfTimeDomainId, Comparison.Equals, filter.Include.DomainIds[0].ToString())
                        .AddConstraint(ConstraintType.And, DbNames.ColumnUserDomainSurfTimeUserId, Comparison.Equals, filter.Include.UserIds[0].ToString());
                }
                else
                {
                    externSelect.LeftOuterJoinWithConstraints(DbNames.TableUserDomainSurfTime, DbNames.ColumnResultDate, DbNames.ColumnUserDomainSurfTimeDate)
                        .AddConstraint(ConstraintType.And, DbNames.ColumnUserDomainSurfTimeDomainId, Comparison.Equals, filter.Include.DomainIds[0].ToString())
                        .AddConstraint(ConstraintType.And, DbNames.ColumnUserDomainSurfTimeUserId, Comparison.Equals, DbNames.ColumnResultUserID);
                }
            }
        }

        /// <summary>
        /// Same shape as CompleteSurfBySite, over the per-user per-category surf table and its user
        /// and category id columns.
        /// </summary>
        private static void CompleteSurfByCategory(DataFilter filter, Select select)
        {
            select.AddAggregator(DbNames.ColumnUserCategorySurfTimeSurfTime, DbNames.ResultColumnSurfTime).Sum();
            select.From(DbNames.TableUserCategorySurfTime);

            select.Where(DbNames.ColumnUserCategorySurfTimeDate).IsBetween(filter.DateRange.Start, filter.DateRange.End);

            if (filter.Include != null)
            {
                AddIdsFilterToSelect(DbNames.ColumnUserCategorySurfTimeUserId, filter.Include.UserIds, select, true, true);
                AddIdsFilterToSelect(DbNames.ColumnUserCategorySurfTimeCategoryId, filter.Include.CategoryIds, select, true, true);
            }

            if (filter.Exclude != null)
            {
                AddIdsFilterToSelect(DbNames.ColumnUserCategorySurfTimeUserId, filter.Exclude.UserIds, select, true, false);
                AddIdsFilterToSelect(DbNames.ColumnUserCategorySurfTimeCategoryId, filter.Exclude.CategoryIds, select, true, false);
            }
        }

        /// <summary>
        /// Same join scheme as CompleteInnerSurfBySite, pinning one category id and either one
        /// literal user id or the outer result user column.
        /// </summary>
        private static void CompleteInnerSurfByCategories(Select externSelect, DataFilter filter)
        {
            if (filter.Include != null && filter.Include.CategoryIds != null && filter.Include.CategoryIds.Count == 1)
            {
                externSelect.AddAggregator(DbNames.ColumnUserCategorySurfTimeSurfTime, DbNames.ResultColumnSurfTime).Sum();

                if (filter.Include.UserIds != null && filter.Include.UserIds.Count == 1)
                {
                    externSelect.LeftOuterJoinWithConstraints(DbNames.TableUserCategorySurfTime, DbNames.ColumnResultDate, DbNames.ColumnUserCategorySurfTimeDate)
                        .AddConstraint(ConstraintType.And, DbNames.ColumnUserCategorySurfTimeCategoryId, Comparison.Equals, filter.Include.CategoryIds[0].ToString())
                        .AddConstraint(ConstraintType.And, DbNames.ColumnUserCategorySurfTimeUserId, Comparison.Equals, filter.Include.UserIds[0].ToString());
                }
                else
                {
                    externSelect.LeftOuterJoinWithConstraints(DbNames.TableUserCategorySurfTime, DbNames.ColumnResultDate, DbNames.ColumnUserCategorySurfTimeDate)
                        .AddConstraint(ConstraintType.And, DbNames.ColumnUserCategorySurfTimeCategoryId, Comparison.Equals, filter.Include.CategoryIds[0].ToString())
                        .AddConstraint(ConstraintType.And, DbNames.ColumnUserCategorySurfTimeUserId, Comparison.Equals, DbNames.ColumnResultUserID);
                }
            }
        }

        /// <summary>
        /// Plain per-user surf total: sums the user surf table over the date range, with the
        /// include and exclude user ids each accepting NULL.
        /// </summary>
        private static void CompleteSurfByUser(DataFilter filter, Select select)
        {
            select.AddAggregator(DbNames.ColumnUserSurfTimeSurfTime, DbNames.ResultColumnSurfTime).Sum();
            select.From(DbNames.TableUserSurfTime);

            select.Where(DbNames.ColumnUserSurfTimeDate).IsBetween(filter.DateRange.Start, filter.DateRange.End);

            if (filter.Include != null)
            {
                AddIdsFilterToSelect(DbNames.ColumnUserSurfTimeUserId, filter.Include.UserIds, select, true, true);
            }

            if (filter.Exclude != null)
            {
                AddIdsFilterToSelect(DbNames.ColumnUserSurfTimeUserId, filter.Exclude.UserIds, select, true, false);
            }
        }

        /// <summary>
        /// Counts surf time in minutes from the detailed activity log of the range's start day, in
        /// three nested selects. The inner one lists each distinct (minute, user) pair during which
        /// that user had an activity, the middle one counts those minutes per user, and the outer
        /// one sums the counts. Only the two inner selects are prepared here; the returned outer
        /// select still has to be prepared into the same command by the caller.
        /// </summary>
        private static Select CompleteDailySurf(DbProviderBase provider, DataFilter filter, DbCommand command)
        {
            Select innerSelect = provider.GetEmptySelect();

            // The detailed table is chosen from the start of the date range only, so a range
            // reaching into other days still reads only this table.
            string activityTableName = DbAdaptor.GetDetailedActivityLogTableName(filter.DateRange.Start);

            innerSelect.AddColumn(DbNames.ColumnMinutesMinute)
                       .AddColumn(DbAdaptor.GetFullColumnName(activityTableName, DbNames.ColumnDetailActivitylogsUserId));
            innerSelect.From(DbNames.TableMinutes);
            // The minutes table supplies one row per minute; the join in GetMinuteActivityJoin
            // keeps a minute for an activity row whenever that minute overlaps the activity's
            // start-to-end span.
            innerSelect.AddJoin(QueryHelper.GetMinuteActivityJoin(activityTableName));

            DbAdaptor.AddDetailedActivityFiltersToSelect(activityTableName, innerSelect, filter, true);

            // Grouping on minute and user collapses overlapping activities, so a user with two
            // requests in the same minute still counts that minute once.
            innerSelect.GroupBy(DbNames.ColumnMinutesMinute, DbAdaptor.GetFullColumnName(activityTableName, DbNames.ColumnDetailActivitylogsUserId));

            // Leaves the inner SQL in command.CommandText with its parameters on the command; the
            // next line reads that text back as a derived table.
            innerSelect.PrepareCommand(command, command.Parameters.Count);

            Select midSelect = provider.GetEmptySelect();
            // Counts rows per user under the ResultColumnSurfTime alias; since each row is one
            // distinct minute, the count is that user's minutes of activity.
            midSelect.AddColumn(DbNames.ColumnResultUserID).AddAggregator("0", DbNames.ResultColumnSurfTime).Count();
            midSelect.FromInner(command.CommandText, DbNames.ResultTabel);
            midSelect.GroupBy(DbNames.ColumnResultUserID);
            midSelect.PrepareCommand(command, command.Parameters.Count);

            // Sums the per-user minute counts into a single total, reading the middle select's SQL
            // from CommandText as its source.
            Select outerSelect = provider.GetEmptySelect();
            outerSelect.AddAggregator(DbNames.ResultColumnSurfTime).Sum();
            outerSelect.FromInner(command.CommandText, DbNames.OtherResultTable);

            return outerSelect;
        }

        /// <summary>
        /// Maps an entity type to a pair of id columns, an entity-table id and the matching result
        /// surf id. Virus and any unlisted type leave both outputs as empty strings.
        /// </summary>
        private static void CalculateSurfConnection(EntityType entity, out string fromColumn, out string toColumn)
        {
            fromColumn = string.Empty;
            toColumn = string.Empty;

            switch (entity)
            {
                case EntityType.User:
                    fromColumn = DbNames.ColumnUsersId;
                    toColumn = DbNames.ColumnResultSurfUserId;
                    break;
                case EntityType.Site:
                    fromColumn = DbNames.ColumnSitesId;
                    toColumn = DbNames.ColumnResultSurfSiteId;
                    break;
                case EntityType.Category:
                    fromColumn = DbNames.ColumnCategoriesId;
                    toColumn = DbNames.ColumnResultSurfCategoryId;
                    break;
                case EntityType.Domain:
                    fromColumn = DbNames.ColumnDomainsId;
                    toColumn = DbNames.ColumnResultSurfDomainId;
                    break;
                case EntityType.Policy:
                    fromColumn = DbNames.ColumnPoliciesId;
                    toColumn = DbNames.ColumnResultSurfPolicyId;
                    break;
                case EntityType.Computer:
                    fromColumn = DbNames.ColumnComputersId;
                    toColumn = DbNames.ColumnResultSurfComputerId;
                    break;
                case EntityType.Virus:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds the inner join from the minutes table to a detailed activity table. A minute row
        /// matches an activity when minute + 59 seconds is at or after the activity start and the
        /// minute is at or before its end.
        /// </summary>
        public static Join GetMinuteActivityJoin(string activityTable)
        {
            Join join = new Join(activityTable, "", "", JoinType.Inner);
            // Example: an activity from 10:00:30 to 10:02:10 matches minutes 10:00 (10:00:59 >=
            // 10:00:30), 10:01 and 10:02, giving three minutes; 09:59 fails because 09:59:59 is
            // before the start, and 10:03 fails because it is after the end.
            join.AddConstraint(ConstraintType.And, string.Format("DATEADD(SECOND, 59, {0})", DbNames.ColumnMinutesMinute), Comparison.GreaterOrEquals, DbAdaptor.GetFullColumnName(activityTable, DbNames.ColumnDetailActivitylogsStartTime));
            join.AddConstraint(ConstraintType.And, DbNames.ColumnMinutesMinute, Comparison.LessOrEquals, DbAdaptor.GetFullColumnName(activityTable, DbNames.ColumnDetailActivitylogsEndTime));

            return join;
        }

        /// <summary>
        /// Adds the id and name of the requested entity, inner-joined from its table on the
        /// matching result id column, and optionally groups by them. Policy and any other type add
        /// nothing, so the select's columns stay as they are.
        /// </summary>
        public static void CompleteEntityDetailColumns(Select select, EntityType entity, bool shouldGroup, bool isActivitySelect)
        {
            switch (entity)
            {
                case EntityType.User:
                    select.AddColumn(DbNames.ColumnUsersId).AddColumn(DbNames.ColumnUsersName);
                    // Being an inner join, result rows whose entity id has no row in the entity
                    // table are dropped from the report.
                    select.InnerJoin(DbNames.TableUsers, DbNames.ColumnResultUserID, DbNames.ColumnUsersId);
                    if (shouldGroup)
                    {
                        select.GroupBy(DbNames.ColumnUsersId, DbNames.ColumnUsersName);
                    }
                    break;
                case EntityType.Site:
                    select.AddColumn(DbNames.ColumnSitesId).AddColumn(DbNames.ColumnSitesName);
                    select.InnerJoin(DbNames.TableSites, DbNames.ColumnResultSiteID, DbNames.ColumnSitesId);
                    if (shouldGroup)
                    {
                        select.GroupBy(DbNames.ColumnSitesId, DbNames.ColumnSitesName);
                    }
                    break;
                case EntityType.Category:
                    select.AddColumn(DbNames.ColumnCategoriesId).AddColumn(DbNames.ColumnCategoriesName);
                    select.InnerJoin(DbNames.TableCategories, DbNames.ColumnResultCategoryID, DbNames.ColumnCategoriesId);
                    if (shouldGroup)
                    {
                        select.GroupBy(DbNames.ColumnCategoriesId, DbNames.ColumnCategoriesName);
                    }
                    break;
                case EntityType.Domain: 
                    select.AddColumn(DbNames.ColumnDomainsId).AddColumn(DbNames.ColumnDomainsName);
                    select.InnerJoin(DbNames.TableDomains, DbNames.ColumnResultDomainID, DbNames.ColumnDomainsId);
                    if (shouldGroup)
                    {
                        select.GroupBy(DbNames.ColumnDomainsId, DbNames.ColumnDomainsName);
                    }
                    break;
                case EntityType.Policy:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Search-report counterpart of CompleteEntityDetailColumns, joining search engines, users
        /// or search terms by the result id columns; the Search type and unknown values add
        /// nothing.
        /// </summary>
        public static void CompleteSearchEntityDetailColumns(Select select, SearchEntityType entityType, bool shouldGroup)
        {
            switch (entityType)
            {
                case SearchEntityType.SearchEngine:
                    select.AddColumn(DbNames.ColumnSearchEnginesId).AddColumn(DbNames.ColumnSearchEnginesName);
                    select.InnerJoin(DbNames.TableSearchEngines, DbNames.ResultColumnSearchEngineId, DbNames.ColumnSearchEnginesId);
                    if (shouldGroup)
                    {
                        select.GroupBy(DbNames.ColumnSearchEnginesId, DbNames.ColumnSearchEnginesName);
                    }
                    break;
                case SearchEntityType.User:
                    select.AddColumn(DbNames.ColumnUsersId).AddColumn(DbNames.ColumnUsersName);
                    select.InnerJoin(DbNames.TableUsers, DbNames.ColumnResultUserID, DbNames.ColumnUsersId);
                    if (shouldGroup)
                    {
                        select.GroupBy(DbNames.ColumnUsersId, DbNames.ColumnUsersName);
                    }
                    break;
                case SearchEntityType.SearchTerm:
                    select.AddColumn(DbNames.ColumnSearchTermsId).AddColumn(DbNames.ColumnSearchTermsName);
                    select.InnerJoin(DbNames.TableSearchTerms, DbNames.ResultColumnSearchTermId, DbNames.ColumnSearchTermsId);
                    if (shouldGroup)
                    {
                        select.GroupBy(DbNames.ColumnSearchTermsId, DbNames.ColumnSearchTermsName);
                    }
                    break;
                case SearchEntityType.Search:
                default:
                    break;
            }
        }

        /// <summary>
        /// Blocked hits for the policy report. For other entities it only adds the blocked-hits
        /// aggregator; for policies it also adds the policy name and type, a distinct user count,
        /// the policy table join and grouping by name and type.
        /// </summary>
        public static void CompleteMainBlockedPolicyColumns(Select select, DataFilter filter, EntityType entity)
        {
            if (entity != EntityType.Policy)
            {
                select.AddAggregator(GetAggregatorForMetric(Metric.BlockedHits, filter, entity));
            }
            else
            {
                select.AddColumn(DbNames.ColumnPoliciesName);
                select.AddAggregator(GetAggregatorForMetric(Metric.BlockedHits, filter, entity));
                select.AddColumn(DbNames.ColumnPoliciesPolicytype, DbNames.ResultColumnPolicyType);
                // Counts distinct user ids, so a user blocked many times by the same policy counts
                // once in ResultColumnUsers.
                select.AddAggregator(DbNames.ColumnActivitylogsUserid, DbNames.ResultColumnUsers).Count().Distinct();

                // A LEFT OUTER JOIN keeps log rows whose policy id has no matching policy; they
                // group under a NULL name and type.
                select.LeftOuterJoin(DbNames.TablePolicies, DbNames.ColumnActivitylogsPolicyid, DbNames.ColumnPoliciesId);
                select.GroupBy(DbNames.ColumnPoliciesName);
                select.GroupBy(DbNames.ResultColumnPolicyType);
            }
        }

        /// <summary>
        /// Outer half of the blocked-policy pair; for policies nothing is added because the main
        /// select already carries the name, type and counts.
        /// </summary>
        public static void CompleteResultBlockedPolicyColumns(Select select, EntityType entity)
        {
            if (entity != EntityType.Policy)
            {
                CompleteEntityDetailColumns(select, entity, false, false);
                select.AddColumn(DbNames.ResultColumnBlockedHits);
            }
        }

        /// <summary>
        /// Splits blocked hits by action. For non-policy entities it sums the hits column per
        /// action code into one column each, and for policies it sums all hits and counts distinct
        /// policies and users.
        /// </summary>
        public static void CompleteMainBlockedActionColumns(Select select, DataFilter filter, EntityType entity)
        {
            // The hits column is the per-category hits column or the per-log hits count, chosen by
            // GetAggregatorHitsColumn from the filter and entity.
            string hitsColumn = GetAggregatorHitsColumn(filter, entity);
            
            if (entity != EntityType.Policy)
            {
                // Each sum adds the hits column only for rows whose activity type passes the Iif
                // test against the given code, and 0 otherwise; the first one takes every code
                // greater than the allow code, the others one code each.
                select.AddAggregator(DbNames.ColumnActivitylogsActivitytype, DbNames.ResultColumnBlockedHits).Sum().IifGraterThan(Constants.DbActivityAllow, hitsColumn, 0);
                select.AddAggregator(DbNames.ColumnActivitylogsActivitytype, DbNames.ResultColumnBlocked).Sum().IifEqual(Constants.DbActivityBlocked, hitsColumn, 0);
                select.AddAggregator(DbNames.ColumnActivitylogsActivitytype, DbNames.ResultColumnLimited).Sum().IifEqual(Constants.DbActivityLimited, hitsColumn, 0);
                select.AddAggregator(DbNames.ColumnActivitylogsActivitytype, DbNames.ResultColumnWarned).Sum().IifEqual(Constants.DbActivityWarned, hitsColumn, 0);
                select.AddAggregator(DbNames.ColumnActivitylogsActivitytype, DbNames.ResultColumnWarnedAndContinue).Sum().IifEqual(Constants.DbActivityWarnedAndContinue, hitsColumn, 0);
            }
            else
            {
                select.AddAggregator(hitsColumn, DbNames.ResultColumnBlockedHits).Sum();
                select.AddAggregator(DbNames.ColumnActivitylogsPolicyid, DbNames.ResultColumnPolicies).Count().Distinct();
                select.AddAggregator(DbNames.ColumnActivitylogsUserid, DbNames.ResultColumnUsers).Count().Distinct();
            }
        }

        public static void CompleteResultBlockedActionColumns(Select select, EntityType entity)
        {
            if (entity != EntityType.Policy)
            {
                CompleteEntityDetailColumns(select, entity, false, false);
                select.AddColumn(DbNames.ResultColumnBlockedHits).AddColumn(DbNames.ResultColumnBlocked).AddColumn(DbNames.ResultColumnLimited)
                    .AddColumn(DbNames.ResultColumnWarned).AddColumn(DbNames.ResultColumnWarnedAndContinue);
            }
        }

        /// <summary>
        /// Splits blocked hits by policy type (security, filter, download) for non-policy entities,
        /// or gives totals plus distinct policy and user counts for policies; both paths left-join
        /// the policies table for its type column.
        /// </summary>
        public static void CompleteMainBlockedPolicyTypeColumns(Select select, DataFilter filter, EntityType entity)
        {
            string hitsColumn = GetAggregatorHitsColumn(filter, entity);
           
            if (entity != EntityType.Policy)
            {
                select.AddAggregator(DbNames.ColumnActivitylogsActivitytype, DbNames.ResultColumnBlockedHits).Sum().IifGraterThan(Constants.DbActivityAllow, hitsColumn, 0);
                select.AddAggregator(DbNames.ColumnPoliciesPolicytype, DbNames.ResultColumnSecurity).Sum().IifEqual(Constants.DbPolicyTypeSecurity, hitsColumn, 0);
                select.AddAggregator(DbNames.ColumnPoliciesPolicytype, DbNames.ResultColumnFiltered).Sum().IifEqual(Constants.DbPolicyTypeFilter, hitsColumn, 0);
                select.AddAggregator(DbNames.ColumnPoliciesPolicytype, DbNames.ResultColumnDownload).Sum().IifEqual(Constants.DbPolicyTypeDownload, hitsColumn, 0);
            }
            else 
            {
                select.AddAggregator(hitsColumn, DbNames.ResultColumnBlockedHits).Sum();
                select.AddAggregator(DbNames.ColumnActivitylogsPolicyid, DbNames.ResultColumnPolicies).Count().Distinct();
                select.AddAggregator(DbNames.ColumnActivitylogsUserid, DbNames.ResultColumnUsers).Count().Distinct();
            }

            // Added after the aggregators in both branches because the policy type column used in
            // the per-type sums comes from this join; the LEFT OUTER JOIN keeps logs that have no
            // policy.
            select.LeftOuterJoin(DbNames.TablePolicies, DbNames.ColumnActivitylogsPolicyid, DbNames.ColumnPoliciesId);
        }

        /// <summary>
        /// Security breakdown of blocked hits by basic policy type. It reads the per-log hits count
        /// even when categories are involved, and limits every row to policies of the security
        /// type.
        /// </summary>
        public static void CompleteMainSecurityColumns(Select select, EntityType entity)
        {
            if (entity != EntityType.Policy)
            {
                select.AddAggregator(DbNames.ColumnActivitylogsActivitytype, DbNames.ResultColumnBlockedHits).Sum().IifGraterThan(Constants.DbActivityAllow, DbNames.ColumnActivitylogsHitsCount, 0);
                select.AddAggregator(DbNames.ColumnPoliciesBasicType, DbNames.ResultColumnInfected).Sum().IifEqual(Constants.DbBasicPolicyTypeScanEngines, DbNames.ColumnActivitylogsHitsCount, 0);
                select.AddAggregator(DbNames.ColumnPoliciesBasicType, DbNames.ResultColumnMalicious).Sum().IifEqual(Constants.DbBasicPolicyTypeGaldeRel, DbNames.ColumnActivitylogsHitsCount, 0);
                select.AddAggregator(DbNames.ColumnPoliciesBasicType, DbNames.ResultColumnPhishing).Sum().IifEqual(Constants.DbBasicPolicyTypeAntiphishing, DbNames.ColumnActivitylogsHitsCount, 0);
            }
            else
            {
                select.AddColumn(DbNames.ColumnPoliciesName);
                select.GroupBy(DbNames.ColumnPoliciesName);

                select.AddAggregator(DbNames.ColumnActivitylogsHitsCount, DbNames.ResultColumnBlockedHits).Sum();
                select.AddAggregator(DbNames.ColumnActivitylogsUserid, DbNames.ResultColumnUsers).Count().Distinct();
            }

            select.LeftOuterJoin(DbNames.TablePolicies, DbNames.ColumnActivitylogsPolicyid, DbNames.ColumnPoliciesId);
            // This condition sits on the joined policies table, so log rows with no matching
            // policy, whose policy type is NULL, do not pass the equality test.
            select.Where(DbNames.ColumnPoliciesPolicytype).IsEqualTo(Constants.DbPolicyTypeSecurity);
        }

        /// <summary>
        /// Outer half of the blocked-policy-type pair, reading back the four aliases set by
        /// CompleteMainBlockedPolicyTypeColumns; policies add nothing here.
        /// </summary>
        public static void CompleteResultBlockedPolicyTypeColumns(Select select, EntityType entity)
        {
            if (entity != EntityType.Policy)
            {
                CompleteEntityDetailColumns(select, entity, false, false);
                select.AddColumn(DbNames.ResultColumnBlockedHits).AddColumn(DbNames.ResultColumnSecurity)
                      .AddColumn(DbNames.ResultColumnFiltered).AddColumn(DbNames.ResultColumnDownload);
            }
        }

        /// <summary>
        /// Outer half of the security pair, reading back the blocked, infected, malicious and
        /// phishing aliases; policies add nothing here.
        /// </summary>
        public static void CompleteResultSecurityColumns(Select select, EntityType entity)
        {
            if (entity != EntityType.Policy)
            {
                CompleteEntityDetailColumns(select, entity, false, false);
                select.AddColumn(DbNames.ResultColumnBlockedHits).AddColumn(DbNames.ResultColumnInfected)
                      .AddColumn(DbNames.ResultColumnMalicious).AddColumn(DbNames.ResultColumnPhishing);
            }
        }

        /// <summary>
        /// Adds a name condition for the given entity, joining its table where needed, as an exact
        /// match or a contains match. An empty or null name adds nothing.
        /// </summary>
        public static void CompleteNameFilter(Select select, string nameFilter, EntityType? entity, bool shouldMatchExactly)
        {
            if (!string.IsNullOrEmpty(nameFilter))
            {
                // Only the contains match needs escaping: an equality test does not treat '%' or
                // '_' as wildcards, so the exact branch keeps the text as given.
                if (!shouldMatchExactly)
                {  
                    // Collects the position of every '@', '%' and '_' so each can be prefixed with
                    // '@', which escapes it in the contains match.
                    List<int> indexes = new List<int>();
                    for(int i = 0; i < nameFilter.Length; i++)
                    {
                        if(nameFilter[i].Equals('@') || nameFilter[i].Equals('%') || nameFilter[i].Equals('_'))
                        {
                            indexes.Add(i);
                        }
                    }

                    if(indexes.Count > 0)
                    {
                        // Inserts from the last position backwards so earlier inserts do not shift
                        // later positions. Example: "a_b%" gives positions 1 and 3; inserting at 3
                        // yields "a_b@%", then at 1 yields "a@_b@%".
                        for(int i = indexes.Count - 1; i >= 0; i--)
                        {
                            nameFilter = nameFilter.Insert(indexes[i], "@");
                        }
                    }
                }

                Constraint constraint = null;
                if (entity.HasValue)
                {
                    switch (entity.Value)
                    {
                        case EntityType.User:
                            select.InnerJoin(DbNames.TableUsers, DbNames.ColumnActivitylogsUserid, DbNames.ColumnUsersId);
                            constraint = select.Where(DbNames.ColumnUsersName);
                            break;
                        case EntityType.Site:
                            select.InnerJoin(DbNames.TableSites, DbNames.ColumnActivitylogsSiteid, DbNames.ColumnSitesId);
                            constraint = select.Where(DbNames.ColumnSitesName);
                            break;
                        case EntityType.Category:
                            // Category and domain names join on columns of the activity-categories
                            // and sites tables, so those tables must already be part of the
                            // select.
                            select.InnerJoin(DbNames.TableCategories, DbNames.ColumnActivityCategoriesCategoriesId, DbNames.ColumnCategoriesId);
                            constraint = select.Where(DbNames.ColumnCategoriesName);
                            break;
                        case EntityType.Domain:
                            select.InnerJoin(DbNames.TableDomains, DbNames.ColumnSitesDomainid, DbNames.ColumnDomainsId);
                            constraint = select.Where(DbNames.ColumnDomainsName);
                            break;
                        case EntityType.Policy:
                            select.InnerJoin(DbNames.TablePolicies, DbNames.ColumnActivitylogsPolicyid, DbNames.ColumnPoliciesId);
                            constraint = select.Where(DbNames.ColumnPoliciesName);
                            break;
                        case EntityType.Virus:
                            select.InnerJoin(DbNames.TableThreats, DbNames.ColumnActivitylogsThreatid, DbNames.ColumnThreatsId);
                            constraint = select.Where(DbNames.ColumnThreatsName);
                            break;
                        // Computer and other unlisted types set no constraint, so the name filter
                        // is silently dropped for them.
                        default:
                            break;
                    }
                }
                else
                {
                    // Without an entity type the name is matched against the threat name column
                    // with no join added here.
                    constraint = select.Where(DbNames.ColumnThreatsName);
                }

                if (constraint != null)
                {
                    if (shouldMatchExactly)
                    {
                        constraint.IsEqualTo(nameFilter);
                    }
                    else
                    {
                        constraint.ContainsString(nameFilter);
                    }
                }
            }
        }

        /// <summary>
        /// Search-report name filter: joins the engine, user or search-term table and matches its
        /// name exactly or by containment. Unlike CompleteNameFilter, it does not escape '%', '_'
        /// or '@'.
        /// </summary>
        public static void CompleteSearchNameFilter(Select select, string nameFilter, SearchEntityType type, bool shouldMatchExactly)
        {
            if (!string.IsNullOrEmpty(nameFilter))
            {
                Constraint innerConst = null;

                switch (type)
                {
                    case SearchEntityType.SearchEngine:
                        select.InnerJoin(DbNames.TableSearchEngines, DbNames.ColumnSearchTermLogsSeachEngineId, DbNames.ColumnSearchEnginesId);
                        innerConst = select.Where(DbNames.ColumnSearchEnginesName);
                        break;
                    case SearchEntityType.User:
                        select.InnerJoin(DbNames.TableUsers, DbNames.ColumnSearchTermLogsUserId, DbNames.ColumnUsersId);
                        innerConst = select.Where(DbNames.ColumnUsersName);
                        break;
                    case SearchEntityType.SearchTerm:
                    // The Search type filters on the search term name as well, sharing the
                    // SearchTerm branch.
                    case SearchEntityType.Search:
                        select.InnerJoin(DbNames.TableSearchTerms, DbNames.ColumnSearchTermLogsSearchTermId, DbNames.ColumnSearchTermsId);
                        innerConst = select.Where(DbNames.ColumnSearchTermsName);
                        break;
                }

                if (innerConst != null)
                {
                    if (shouldMatchExactly)
                    {
                        innerConst.IsEqualTo(nameFilter);
                    }
                    else
                    {
                        innerConst.ContainsString(nameFilter);
                    }
                }
            }
        }

        /// <summary>
        /// Orders by the column that MapSortColumn gives for the sort option; any direction other
        /// than descending sorts ascending.
        /// </summary>
        public static void CompleteSorting(Select select, SortInfo sorting, EntityType? entityType)
        {
            if (sorting.SortDirection == SortOrder.Descending)
            {
                select.OrderDesc(MapSortColumn(sorting.SortColumn, entityType));
            }
            else
            {
                select.OrderAsc(MapSortColumn(sorting.SortColumn, entityType));
            }
        }

        /// <summary>
        /// Entity statistics skip ordering when sorting by total surf time, leaving that order to
        /// be applied elsewhere; other columns go through CompleteSorting.
        /// </summary>
        public static void CompleteSortingForEntitiesStatistics(Select select, SortInfo sorting, EntityType? entityType)
        {
            if (sorting.SortColumn == SortColumns.TotalSurfTime)
            {
                return;
            }

            CompleteSorting(select, sorting, entityType);
        }

        /// <summary>
        /// Search-report counterpart of CompleteSorting, using MapSearchSortColumn.
        /// </summary>
        public static void CompleteSearchSorting(Select select, SearchSort sort)
        {
            if (sort.Direction == SortOrder.Descending)
            {
                select.OrderDesc(MapSearchSortColumn(sort.Column));
            }
            else
            {
                select.OrderAsc(MapSearchSortColumn(sort.Column));
            }
        }

        /// <summary>
        /// Gives the name column for an entity type; computers are named by their IP address
        /// column, and any other type falls back to the common name column.
        /// </summary>
        public static string GetSpecificNameColumn(EntityType type)
        {
            switch (type)
            {
                case EntityType.User:
                    return DbNames.ColumnUsersName;
                case EntityType.Site:
                    return DbNames.ColumnSitesName;
                case EntityType.Category:
                    return DbNames.ColumnCategoriesName;
                case EntityType.Domain:
                    return DbNames.ColumnDomainsName;
                case EntityType.Policy:
                    return DbNames.ColumnPoliciesName;
                case EntityType.Computer:
                    return DbNames.ColumnComputersIpaddress;
                default:
                    return DbNames.ColumnCommonName;
            }
        }

        /// <summary>
        /// Search counterpart of GetSpecificNameColumn; the Search type returns the log id column
        /// rather than a name.
        /// </summary>
        public static string GetSpecificSearchNameColumn(SearchEntityType type)
        {
            switch (type)
            {
                case SearchEntityType.SearchTerm:
                    return DbNames.ColumnSearchTermsName;
                case SearchEntityType.SearchEngine:
                    return DbNames.ColumnSearchEnginesName;
                case SearchEntityType.User:
                    return DbNames.ColumnUsersName;
                case SearchEntityType.Search:
                    return DbNames.ColumnSearchTermLogsId;
                default:
                    return DbNames.ColumnCommonName;
            }
        }

        /// <summary>
        /// Maps given column number for sorting to ac column name. If entity type is not null, the correct eneitity type identifiers will be sent
        /// back, else defaults will be used
        /// </summary>
        /// <param name="column">Column number to map</param>
        /// <param name="entityType">Type of entity. If provided, it will map to the before mentioned enitity.</param>
        /// <returns>A string representing the column</returns>
        public static string MapSortColumn(SortColumns column, EntityType? entityType)
        {
            switch (column)
            {
                case SortColumns.Id:
                    {
                        // An entity type with no listed case, such as Virus, falls through to the
                        // common id column, as does a missing type.
                        if (entityType.HasValue)
                        {
                            EntityType entity = entityType.GetValueOrDefault();
                            if (entityType != null)
                            {
                                switch (entity)
                                {
                                    case EntityType.Category:
                                        return DbNames.ColumnCategoriesId;
                                    case EntityType.Domain:
                                        return DbNames.ColumnDomainsId;
                                    case EntityType.Computer:
                                        return DbNames.ColumnComputersId;
                                    case EntityType.Policy:
                                        return DbNames.ColumnPoliciesId;
                                    case EntityType.Site:
                                        return DbNames.ColumnSitesId;
                                    case EntityType.User:
                                        return DbNames.ColumnUsersId;
                                    default:
                                        break;
                                }
                            }
                        }

                        return DbNames.ColumnCommonID;
                    }

                case SortColumns.Name:
                    {
                        if (entityType.HasValue)
                        {
                            // As in the Id case, a type outside the switch ends at the common name
                            // column below.
                            EntityType entity = entityType.GetValueOrDefault();
                            if (entityType != null)
                            {
                                switch (entity)
                                {
                                    case EntityType.Category:
                                        return DbNames.ColumnCategoriesName;
                                    case EntityType.Domain:
                                        return DbNames.ColumnDomainsName;
                                    case EntityType.Computer:
                                        return DbNames.ColumnComputersIpaddress;
                                    case EntityType.Policy:
                                        return DbNames.ColumnPoliciesName;
                                    case EntityType.Site:
                                        return DbNames.ColumnSitesName;
                                    case EntityType.User:
                                        return DbNames.ColumnUsersName;
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            // With no entity type a name sort uses the site name column, not the
                            // common name column.
                            return DbNames.ColumnSitesName;
                        }

                        return DbNames.ColumnCommonName;
                    }

                case SortColumns.Time:
                    return DbNames.ResultColumnTime;

                case SortColumns.RealName:
                    return DbNames.ColumnUsersName;

                case SortColumns.IpAddress:
                    return DbNames.ColumnComputersIpaddress;

                case SortColumns.TotalBandwidth:
                    // Returns an expression rather than a column, so ordering is by the sum of the
                    // two result aliases, which must both exist in the select.
                    return string.Format("{0} + {1}", DbNames.ResultColumnDownloaded, DbNames.ResultColumnUploaded);

                case SortColumns.DownStream:
                    return DbNames.ResultColumnDownloaded;

                case SortColumns.UpStream:
                    return DbNames.ResultColumnUploaded;

                case SortColumns.TotalSurfTime:
                    {
                        // Only user and domain reports carry a surf-time column; other entities,
                        // and a missing type, sort by hits instead.
                        if (entityType != null && (entityType.Value == EntityType.User || entityType.Value == EntityType.Domain))
                        {
                            return DbNames.ResultColumnSurfTime;
                        }

                        return DbNames.ResultColumnHits;
                    }

                case SortColumns.Hits:
                    return DbNames.ResultColumnHits;

                case SortColumns.Users:
                    return DbNames.ResultColumnUsers;

                case SortColumns.BlockedHits:
                    return DbNames.ResultColumnBlockedHits;

                case SortColumns.Sites:
                    return DbNames.ResultColumnSites;

                case SortColumns.PolicyName:
                    return DbNames.ColumnPoliciesName;

                case SortColumns.Policies:
                    return DbNames.ResultColumnPolicies;

                case SortColumns.PolicyType:
                    return DbNames.ColumnPoliciesPolicytype;

                case SortColumns.BasicPolicyType:
                    return DbNames.ColumnPoliciesBasicType;

                case SortColumns.Filtered:
                    return DbNames.ResultColumnFiltered;

                case SortColumns.Security:
                    return DbNames.ResultColumnSecurity;

                case SortColumns.Download:
                    return DbNames.ResultColumnDownload;

                case SortColumns.Action:
                    return DbNames.ResultColumnAction;

                case SortColumns.Blocked:
                    return DbNames.ResultColumnBlocked;

                case SortColumns.Limited:
                    return DbNames.ResultColumnLimited;

                case SortColumns.Warned:
                    return DbNames.ResultColumnWarned;

                case SortColumns.Infected:
                    return DbNames.ResultColumnInfected;

                case SortColumns.Malicious:
                    return DbNames.ResultColumnMalicious;

                case SortColumns.Phishing:
                    return DbNames.ResultColumnPhishing;

                case SortColumns.ReputationIndex:
                    return DbNames.ColumnDetailActivitylogsReputationindex;

                case SortColumns.URL:
                    return DbNames.ResultColumnURL;
                case SortColumns.DateTime:
                    return DbNames.ColumnDetailActivitylogsStartTime;
                case SortColumns.VirusName:
                    return DbNames.ColumnThreatsName;
                case SortColumns.StartTime:
                    return DbNames.ColumnDetailActivitylogsStartTime;

                default:
                    // An unmapped sort option gives an empty string, which is passed as is to
                    // OrderAsc or OrderDesc.
                    return "";
            }
        }

        /// <summary>
        /// Maps the search sort column selected in the UI to the corresponding column name.
        /// </summary>
        /// <param name="column">The eum value of the column selected by the user in the UI</param>
        /// <returns>The name of the column to sort by</returns>
        public static string MapSearchSortColumn(SearchSortColumn column)
        {
            // Only the listed options map to a column; any other value returns an empty string.
            switch (column)
            {
                case SearchSortColumn.Name:
                    return DbNames.ColumnCommonName;

                case SearchSortColumn.Hits:
                    return DbNames.ResultColumnHits;

                case SearchSortColumn.SearchTerms:
                    return DbNames.ResultColumnSearchTerms;

                case SearchSortColumn.Engines:
                    return DbNames.ResultColumnEngines;

                case SearchSortColumn.Users:
                    return DbNames.ResultColumnUsers;

                case SearchSortColumn.SearchTermTerm:
                    return DbNames.ColumnSearchTermsName;

                case SearchSortColumn.DateTime:
                    return DbNames.ColumnSearchTermLogsDatastamp;

                case SearchSortColumn.UsersRealName:
                    return DbNames.ColumnUsersName;

                case SearchSortColumn.SearchEnginesName:
                    return DbNames.ColumnSearchEnginesName;

                default:
                    return "";
            }
        }

        /// <summary>
        /// Applys the desired paging to the passed in query
        /// </summary>
        /// <param name="select">Select query to be modified</param>
        /// <param name="pageing">The page information</param>
        public static void CompletePageing(Select select, PageInfo pageing)
        {
            select.Paged(pageing.StartRecord, pageing.RecordCount);
        }

        /// <summary>
        /// Prepares a select for total statistics
        /// </summary>
        /// <param name="column">The column we should get the statistics for</param>
        /// <returns>A select query for total statistics</returns>
        public static Select CalculateActivitySelect(DbProviderBase provider, DbCommand command, EntityType? type, DataFilter filter, ColumnBase column)
        {
            // Builds a complete statistics select over the activity logs: the given column or
            // aggregator, the date range, the action filter, the joins that the entity type and
            // filter need, include and exclude conditions per id list, policy-type and bandwidth
            // conditions, and grouping when a type is given. The command may gain parameters from
            // a category subselect.
            Select select = provider.GetEmptySelect();
            if (column is Aggregator)
            {
                select.AddAggregator((Aggregator)column);
            }
            else
            {
                select.AddColumn(column);
            }

            // Every condition added below is AND-ed onto this date range, so the date limits
            // always apply.
            select.From(DbNames.TableActivitylogs).Where(DbNames.ColumnActivitylogsDatastamp).IsBetween(filter.DateRange.Start, filter.DateRange.End);

            // Adds the activity-type condition derived from the include and exclude actions before
            // any id filter.
            QueryHelper.CompleteActionFromFilter(select, DbNames.ColumnActivitylogsActivitytype, filter);

            if (type != null)
            {
                if (type == EntityType.Category)
                {
                    select.InnerJoin(DbNames.TableActivityCategories, DbNames.ColumnActivitylogsId, DbNames.ColumnActivityCategoriesActivityStatisticsID);
                }
                else if (type == EntityType.Domain)
                {
                    select.InnerJoin(DbNames.TableSites, DbNames.ColumnActivitylogsSiteid, DbNames.ColumnSitesId);
                }
            }

            // Included ids of each kind form one OR group, or a single equality when only one id
            // is given; groups for different kinds are AND-ed. Example: sites {1,2} and users {7}
            // give (site = 1 OR site = 2) AND user = 7.
            if (filter.Include != null)
            {
                if (filter.Include.CategoryIds != null && filter.Include.CategoryIds.Count > 0)
                {
                    // Category ids live on the activity-categories table, so it is joined before
                    // the category condition is added.
                    select.InnerJoin(DbNames.TableActivityCategories, DbNames.ColumnActivityCategoriesActivityStatisticsID, DbNames.ColumnActivitylogsId);
                    if (filter.Include.CategoryIds.Count > 1)
                    {
                        select.AndExpression(DbNames.ColumnActivityCategoriesCategoriesId).IsEqualTo(filter.Include.CategoryIds[0]);
                        for (int i = 1; i < filter.Include.CategoryIds.Count; i++)
                        {
                            select.Or(DbNames.ColumnActivityCategoriesCategoriesId).IsEqualTo(filter.Include.CategoryIds[i]);
                        }

                        select.CloseExpression();
                    }
                    else if (filter.Include.CategoryIds.Count > 0)
                    {
                        select.Where(DbNames.ColumnActivityCategoriesCategoriesId).IsEqualTo(filter.Include.CategoryIds[0]);
                    }
                }

                // Domain ids live on the sites table, so sites is joined to reach its domain id
                // column.
                if (filter.Include.DomainIds != null && filter.Include.DomainIds.Count > 0)
                {
                    select.InnerJoin(DbNames.TableSites, DbNames.ColumnActivitylogsSiteid, DbNames.ColumnSitesId);
                    if (filter.Include.DomainIds.Count > 1)
                    {
                        select.AndExpression(DbNames.ColumnSitesDomainid).IsEqualTo(filter.Include.DomainIds[0]);
                        for (int i = 1; i < filter.Include.DomainIds.Count; i++)
                        {
                            select.Or(DbNames.ColumnSitesDomainid).IsEqualTo(filter.Include.DomainIds[i]);
                        }

                        select.CloseExpression();
                    }
                    else if (filter.Include.DomainIds.Count > 0)
                    {
                        select.Where(DbNames.ColumnSitesDomainid).IsEqualTo(filter.Include.DomainIds[0]);
                    }
                }

                if (filter.Include.SiteIds != null && filter.Include.SiteIds.Count > 0)
                {
                    if (filter.Include.SiteIds.Count > 1)
                    {
                        select.AndExpression(DbNames.ColumnActivitylogsSiteid).IsEqualTo(filter.Include.SiteIds[0]);
                        for (int i = 1; i < filter.Include.SiteIds.Count; i++)
                        {
                            select.Or(DbNames.ColumnActivitylogsSiteid).IsEqualTo(filter.Include.SiteIds[i]);
                        }

                        select.CloseExpression();
                    }
                    else if (filter.Include.SiteIds.Count > 0)
                    {
                        select.Where(DbNames.ColumnActivitylogsSiteid).IsEqualTo(filter.Include.SiteIds[0]);
                    }
                }

                if (filter.Include.UserIds != null && filter.Include.UserIds.Count > 0)
                {
                    if (filter.Include.UserIds.Count > 1)
                    {
                        select.AndExpression(DbNames.ColumnActivitylogsUserid).IsEqualTo(filter.Include.UserIds[0]);
                        for (int i = 1; i < filter.Include.UserIds.Count; i++)
                        {
                            select.Or(DbNames.ColumnActivitylogsUserid).IsEqualTo(filter.Include.UserIds[i]);
                        }

                        select.CloseExpression();
                    }
                    else if (filter.Include.UserIds.Count > 0)
                    {
                        select.Where(DbNames.ColumnActivitylogsUserid).IsEqualTo(filter.Include.UserIds[0]);
                    }
                }

                if (filter.Include.PolicyIds != null && filter.Include.PolicyIds.Count > 0)
                {
                    if (filter.Include.PolicyIds.Count > 1)
                    {
                        select.AndExpression(DbNames.ColumnActivitylogsPolicyid).IsEqualTo(filter.Include.PolicyIds[0]);
                        for (int i = 1; i < filter.Include.PolicyIds.Count; i++)
                        {
                            select.Or(DbNames.ColumnActivitylogsPolicyid).IsEqualTo(filter.Include.PolicyIds[i]);
                        }

                        select.CloseExpression();
                    }
                    else if (filter.Include.PolicyIds.Count > 0)
                    {
                        select.Where(DbNames.ColumnActivitylogsPolicyid).IsEqualTo(filter.Include.PolicyIds[0]);
                    }
                }

                if (filter.Include.VirusIds != null && filter.Include.VirusIds.Count > 0)
                {
                    if (filter.Include.VirusIds.Count > 1)
                    {
                        select.AndExpression(DbNames.ColumnActivitylogsThreatid).IsEqualTo(filter.Include.VirusIds[0]);
                        for (int i = 1; i < filter.Include.VirusIds.Count; i++)
                        {
                            select.Or(DbNames.ColumnActivitylogsThreatid).IsEqualTo(filter.Include.VirusIds[i]);
                        }

                        select.CloseExpression();
                    }
                    else if (filter.Include.VirusIds.Count > 0)
                    {
                        select.Where(DbNames.ColumnActivitylogsThreatid).IsEqualTo(filter.Include.VirusIds[0]);
                    }
                }
            }

            // Excluded ids of each kind are AND-ed not-equal tests, so a row passes only when it
            // differs from every excluded id.
            if (filter.Exclude != null)
            {
                if (filter.Exclude.CategoryIds != null && filter.Exclude.CategoryIds.Count > 0)
                {
                    // When the report is grouped by category, the category rows themselves are
                    // filtered, so excluded categories simply vanish from the grouped result.
                    if (type != null && type.Value == EntityType.Category)
                    {
                        select.InnerJoin(DbNames.TableActivityCategories, DbNames.ColumnActivityCategoriesActivityStatisticsID, DbNames.ColumnActivitylogsId);
                        if (filter.Exclude.CategoryIds.Count > 1)
                        {
                            select.AndExpression(DbNames.ColumnActivityCategoriesCategoriesId).IsNotEqualTo(filter.Exclude.CategoryIds[0]);
                            for (int i = 1; i < filter.Exclude.CategoryIds.Count; i++)
                            {
                                select.And(DbNames.ColumnActivityCategoriesCategoriesId).IsNotEqualTo(filter.Exclude.CategoryIds[i]);
                            }

                            select.CloseExpression();
                        }
                        else if (filter.Exclude.CategoryIds.Count > 0)
                        {
                            select.Where(DbNames.ColumnActivityCategoriesCategoriesId).IsNotEqualTo(filter.Exclude.CategoryIds[0]);
                        }
                    }
                    else
                    {
                        // For other report types an activity is kept when its id appears among
                        // activity-category rows whose category is none of the excluded ones.
                        // Example: excluding {2,3} keeps activities that have at least one
                        // category row other than 2 or 3.
                        Select subSelect = provider.GetEmptySelect();
                        subSelect.AddColumn(DbNames.ColumnActivityCategoriesActivityStatisticsID);
                        subSelect.From(DbNames.TableActivityCategories);
                        subSelect.Where(DbNames.ColumnActivityCategoriesCategoriesId).IsNotEqualTo(filter.Exclude.CategoryIds[0]);
                        for (int i = 1; i < filter.Exclude.CategoryIds.Count; i++)
                        {
                            subSelect.And(DbNames.ColumnActivityCategoriesCategoriesId).IsNotEqualTo(filter.Exclude.CategoryIds[i]);
                        }

                        // The subselect is prepared into the shared command so its SQL text can be
                        // embedded in the IN set; its parameters stay on the command for when the
                        // outer select is prepared into it later.
                        subSelect.PrepareCommand(command, command.Parameters.Count);
                        select.And(DbNames.ColumnActivitylogsId).InSet(command.CommandText);
                    }
                }

                if (filter.Exclude.DomainIds != null && filter.Exclude.DomainIds.Count > 0)
                {
                    select.InnerJoin(DbNames.TableSites, DbNames.ColumnActivitylogsSiteid, DbNames.ColumnSitesId);
                    if (filter.Exclude.DomainIds.Count > 1)
                    {
                        select.AndExpression(DbNames.ColumnSitesDomainid).IsNotEqualTo(filter.Exclude.DomainIds[0]);
                        for (int i = 1; i < filter.Exclude.DomainIds.Count; i++)
                        {
                            select.And(DbNames.ColumnSitesDomainid).IsNotEqualTo(filter.Exclude.DomainIds[i]);
                        }

                        select.CloseExpression();
                    }
                    else if (filter.Exclude.DomainIds.Count > 0)
                    {
                        select.Where(DbNames.ColumnSitesDomainid).IsNotEqualTo(filter.Exclude.DomainIds[0]);
                    }
                }

                if (filter.Exclude.SiteIds != null && filter.Exclude.SiteIds.Count > 0)
                {
                    if (filter.Exclude.SiteIds.Count > 1)
                    {
                        select.AndExpression(DbNames.ColumnActivitylogsSiteid).IsNotEqualTo(filter.Exclude.SiteIds[0]);
                        for (int i = 1; i < filter.Exclude.SiteIds.Count; i++)
                        {
                            select.And(DbNames.ColumnActivitylogsSiteid).IsNotEqualTo(filter.Exclude.SiteIds[i]);
                        }

                        select.CloseExpression();
                    }
                    else if (filter.Exclude.SiteIds.Count > 0)
                    {
                        select.Where(DbNames.ColumnActivitylogsSiteid).IsNotEqualTo(filter.Exclude.SiteIds[0]);
                    }
                }

                if (filter.Exclude.UserIds != null && filter.Exclude.UserIds.Count > 0)
                {
                    if (filter.Exclude.UserIds.Count > 1)
                    {
                        select.AndExpression(DbNames.ColumnActivitylogsUserid).IsNotEqualTo(filter.Exclude.UserIds[0]);
                        for (int i = 1; i < filter.Exclude.UserIds.Count; i++)
                        {
                            select.And(DbNames.ColumnActivitylogsUserid).IsNotEqualTo(filter.Exclude.UserIds[i]);
                        }

                        select.CloseExpression();
                    }
                    else if (filter.Exclude.UserIds.Count > 0)
                    {
                        select.Where(DbNames.ColumnActivitylogsUserid).IsNotEqualTo(filter.Exclude.UserIds[0]);
                    }
                }

                if (filter.Exclude.PolicyIds != null && filter.Exclude.PolicyIds.Count > 0)
                {
                    // Each excluded policy adds its own group (policy id IS NULL OR policy id <>
                    // id), so logs without any policy stay in. Example: {4,6} gives two such
                    // groups AND-ed together.
                    for(int i = 0; i < filter.Exclude.PolicyIds.Count; i++)
                    {
                        select.AndExpression(DbNames.ColumnActivitylogsPolicyid).IsNull();
                        select.Or(DbNames.ColumnActivitylogsPolicyid).IsNotEqualTo(filter.Exclude.PolicyIds[i]);
                        select.CloseExpression();
                    }
                }

                if (filter.Exclude.VirusIds != null && filter.Exclude.VirusIds.Count > 0)
                {
                    if (filter.Exclude.VirusIds.Count > 1)
                    {
                        select.AndExpression(DbNames.ColumnActivitylogsThreatid).IsNotEqualTo(filter.Exclude.VirusIds[0]);
                        for (int i = 1; i < filter.Exclude.VirusIds.Count; i++)
                        {
                            select.And(DbNames.ColumnActivitylogsThreatid).IsNotEqualTo(filter.Exclude.VirusIds[i]);
                        }

                        select.CloseExpression();
                    }
                    else if (filter.Exclude.VirusIds.Count > 0)
                    {
                        select.Where(DbNames.ColumnActivitylogsThreatid).IsNotEqualTo(filter.Exclude.VirusIds[0]);
                    }
                }
            }

            // An included policy type keeps only rows whose joined policy has that type; the value
            // goes through GetDbValueFromPolicyType, which returns -1 for unlisted types.
            if (filter.Include != null && filter.Include.PolicyType.HasValue)
            {
                select.LeftOuterJoin(DbNames.TablePolicies, DbNames.ColumnPoliciesId, DbNames.ColumnActivitylogsPolicyid);
                select.Where(DbNames.ColumnPoliciesPolicytype).IsEqualTo(QueryHelper.GetDbValueFromPolicyType(filter.Include.PolicyType.Value));
            }

            // An excluded policy type keeps rows with a different type and rows with no policy
            // type at all.
            if (filter.Exclude != null && filter.Exclude.PolicyType.HasValue)
            {
                select.LeftOuterJoin(DbNames.TablePolicies, DbNames.ColumnPoliciesId, DbNames.ColumnActivitylogsPolicyid);
                select.AndExpression(DbNames.ColumnPoliciesPolicytype).IsNull();
                select.Or(DbNames.ColumnPoliciesPolicytype).IsNotEqualTo(QueryHelper.GetDbValueFromPolicyType(filter.Exclude.PolicyType.Value));
                select.CloseExpression();
            }

            // DownstreamOnly on the include side keeps rows with some download, UpstreamOnly keeps
            // rows with some upload, and any other value adds nothing.
            if (filter.Include != null )
            {
                if ((filter.Include.BandwidthConstraints == BandwidthConstraints.DownstreamOnly))
                {
                    select.And(DbNames.ColumnActivitylogsDownload).IsGreaterThan(0);
                }
                else if ((filter.Include.BandwidthConstraints == BandwidthConstraints.UpstreamOnly))
                {
                    select.And(DbNames.ColumnActivitylogsUpload).IsGreaterThan(0);
                }
            }

            // On the exclude side the same options remove rows with traffic in that direction by
            // requiring it to be exactly 0.
            if (filter.Exclude != null)
            {
                if ((filter.Exclude.BandwidthConstraints == BandwidthConstraints.DownstreamOnly))
                {
                    select.And(DbNames.ColumnActivitylogsDownload).IsEqualTo(0);
                }
                else if ((filter.Exclude.BandwidthConstraints == BandwidthConstraints.UpstreamOnly))
                {
                    select.And(DbNames.ColumnActivitylogsUpload).IsEqualTo(0);
                }
            }


            // With an entity type the result is grouped by the column's alias if it has one,
            // otherwise by its name.
            if (type != null)
            {
                select.GroupBy(string.IsNullOrEmpty(column.Alias) ? column.Name : column.Alias);
            }

            return select;
        }

        /// <summary>
        /// Same as CalculateActivitySelect, except the column is given by its name.
        /// </summary>
        /// <param name="provider">The used db provider</param>
        /// <param name="command">The dbcommand object, that must contain the paramters needed for the<br/>
        /// query</param>
        /// <param name="type">The type of activity query, specifies if it should be grouped by a parameter...</param>
        /// <param name="filter">The filter object that will be used to parse the where...</param>
        /// <param name="column">The column we should get the statistics for</param>
        /// <returns></returns>
        public static Select CalculateActivitySelect(DbProviderBase provider, DbCommand command, EntityType? type, DataFilter filter, string column)
        {
            // Wraps the column name in a plain ColumnBase, so the select gets a column rather than
            // an aggregator.
            ColumnBase c = new ColumnBase(column);
            return CalculateActivitySelect(provider, command, type, filter, c);
        }

        #region Filter value conversion

        /// <summary>
        /// Expands the two summary values All and BlockedOnly into their flag masks from Constants,
        /// so bit tests on the result work; every other action passes through unchanged.
        /// </summary>
        private static ActionType ConvertActionType(ActionType action)
        {
            if (action == ActionType.All)
            {
                return Constants.AllAction;
            }
            else if (action == ActionType.BlockedOnly)
            {
                return Constants.AllBlockedAction;
            }
            return action;
        }

        /// <summary>
        /// Complete action type from filter in select.
        /// </summary>
        /// <param name="select">The select which must be completed.</param>
        /// <param name="actionColumn">The name of the action type column</param>
        /// <param name="filter">The filter from which it should be completed.</param>
        /// <param name="isAllowedOnly">Specifies how the result looks</param>
        public static void CompleteActionFromFilter(Select select, string actionColumn, DataFilter filter, bool isAllowedOnly = false)
        {
            // With no include part every action is allowed to start with; an exclude part then
            // clears its actions' bits. Example: include All and exclude BlockedOnly leave
            // AllAction with the AllBlockedAction bits removed.
            ActionType actionType = ActionType.None;
            if (filter.Include != null)
            {
                actionType = ConvertActionType(filter.Include.Action);
            }
            else
            {
                actionType = Constants.AllAction;
            }

            if (filter.Exclude != null)
            {
                actionType = actionType & ~ConvertActionType(filter.Exclude.Action);
            }

            // No condition is added when the remaining set is All or covers every bit of
            // AllAction, so the list stays empty.
            List<byte> actions = new List<byte>();
            if (actionType != ActionType.All && (actionType & Constants.AllAction) != Constants.AllAction)
            {
                // When every blocked bit is set, the four blocked codes are listed together, and
                // the allowed bit is not tested in this branch.
                if ((actionType & Constants.AllBlockedAction) == Constants.AllBlockedAction)
                {
                    actions.Add(Constants.DbActivityBlocked);
                    actions.Add(Constants.DbActivityLimited);
                    actions.Add(Constants.DbActivityWarned);
                    actions.Add(Constants.DbActivityWarnedAndContinue);
                }
                else if (actionType != ActionType.None)
                {
                    if ((actionType & ActionType.Allowed) == ActionType.Allowed)
                    {
                        actions.Add(Constants.DbActivityAllow);
                    }

                    if ((actionType & ActionType.Blocked) == ActionType.Blocked)
                    {
                        actions.Add(Constants.DbActivityBlocked);
                    }

                    if ((actionType & ActionType.Limited) == ActionType.Limited)
                    {
                        actions.Add(Constants.DbActivityLimited);
                    }

                    if ((actionType & ActionType.Warned) == ActionType.Warned)
                    {
                        actions.Add(Constants.DbActivityWarned);
                    }

                    if ((actionType & ActionType.WarnedContinue) == ActionType.WarnedContinue)
                    {
                        actions.Add(Constants.DbActivityWarnedAndContinue);
                    }
                }
                else
                {
                    // An empty action set adds the none code, so the query matches only rows with
                    // that activity type.
                    actions.Add(Constants.DbActivityNone);
                }
            }

            // One code gives an equality test; several are joined with commas into an IN set, e.g.
            // blocked and limited codes become one two-item list.
            if (actions.Count == 1)
            {
                select.And(actionColumn).IsEqualTo(actions[0]);
                return;
            }
            else if (actions.Count > 1)
            {
                select.And(actionColumn).InSet(string.Join(",", actions));
                // With isAllowedOnly and the allowed bit among several codes, an extra equality on
                // the allow code is AND-ed on top of the IN set.
                if (isAllowedOnly && (actionType & ActionType.Allowed) == ActionType.Allowed)
                {
                    select.And(actionColumn).IsEqualTo(Constants.DbActivityAllow);
                }
            }
        }

        /// <summary>
        /// Calculates a time value aggregator depending on the given timescale with default alias.
        /// </summary>
        /// <param name="scaleType">The expected time scale</param>
        /// <param name="datastampColumn">The name of the datastamp that has to be aggregated.</param>
        /// <returns>Aggregator</returns>
        public static Aggregator CalculateTimeValueAggregator(TimeScaleType scaleType, string datastampColumn)
        {
            // Takes the hour, week or month part of the date stamp for those scales; daily and any
            // other scale take the day of the year. The result is always aliased ResultColumnTime.
            Aggregator aggregator = new Aggregator(datastampColumn, DbNames.ResultColumnTime);

            switch (scaleType)
            {
                case TimeScaleType.Hourly:
                    return aggregator.ExtractHour();
                case TimeScaleType.Weekly:
                    return aggregator.ExtractWeek();
                case TimeScaleType.Monthly:
                    return aggregator.ExtractMonth();
                case TimeScaleType.Daily:
                default:
                    return aggregator.ExtractYearDay();
            }
        }

        /// <summary>
        /// Maps the three known policy types to their database codes; any other value returns -1.
        /// </summary>
        public static int GetDbValueFromPolicyType(PolicyType policyType)
        {
            if (policyType == PolicyType.Security)
            {
                return Constants.DbPolicyTypeSecurity;
            }
            else if (policyType == PolicyType.Filter)
            {
                return Constants.DbPolicyTypeFilter;
            }
            else if (policyType == PolicyType.Download)
            {
                return Constants.DbPolicyTypeDownload;
            }

            return -1;
        }

        /// <summary>
        /// Maps block actions to activity codes; Warned and any unlisted value both give the warned
        /// code.
        /// </summary>
        public static int GetDbValueFromBlockedActionType(BlockActionType action)
        {
            switch (action)
            {
                case BlockActionType.Blocked:
                    return Constants.DbActivityBlocked;
                case BlockActionType.Limited:
                    return Constants.DbActivityLimited;
                case BlockActionType.WarnedContinue:
                    return Constants.DbActivityWarnedAndContinue;
                case BlockActionType.Warned:
                default:
                    return Constants.DbActivityWarned;
            }
        }

        /// <summary>
        /// Converts an alert type from the UI standard to the DB standard.
        /// </summary>
        /// <param name="alertType">The UI Alert Type</param>
        /// <returns>The DB Alert Type, represented as byte</returns>
        public static byte GetDbValueFromAlertType(ActionAlertType alertType)
        {
            // Any value not listed, as well as Security, gives the security alert code.
            switch (alertType)
            {
                case ActionAlertType.BlockedCategory:
                    return Constants.DbAlertTypeBlockedCategories;
                case ActionAlertType.AccessedCategory:
                    return Constants.DbAlertTypeAccessedCategories;
                case ActionAlertType.WarnedAnyway:
                    return Constants.DbAlertTypeWarnedAndProceededAnyway;
                case ActionAlertType.BandwidthExceed:
                    return Constants.DbAlertTypeBandwidth;
                case ActionAlertType.BandwidthExceedCategory:
                    return Constants.DbAlertTypeBandwidthCategories;
                case ActionAlertType.BandwidthExceedContent:
                    return Constants.DbAlertTypeBandwidthContentTypes;
                case ActionAlertType.Security:
                default:
                    return Constants.DbAlertTypeSecurity;
            }
        }

        /// <summary>
        /// Global function to convert a BasicPolicyType as used from the UI in the DB enum value
        /// </summary>
        /// <param name="policyType">The BasicPolicyType of the UI</param>
        /// <returns>the corresponding DB value as byte</returns>
        public static byte GetDbValueFromBasicPolicyType(BasicPolicyType policyType)
        {
            switch (policyType)
            {
                case BasicPolicyType.AntiPhishing:
                    return Constants.DbBasicPolicyTypeAntiphishing;
                case BasicPolicyType.DownloadControl:
                    return Constants.DbBasicPolicyTypeDownloadControl;
                case BasicPolicyType.WebFiltering:
                    return Constants.DbBasicPolicyTypeWebFiltering;
                case BasicPolicyType.ScanEngines:
                    return Constants.DbBasicPolicyTypeScanEngines;
                case BasicPolicyType.Blacklist:
                    return Constants.DbBasicPolicyTypeBlacklist;
                case BasicPolicyType.WebBrowsing:
                    return Constants.DbBasicPolicyTypeWebBrowsing;
                case BasicPolicyType.InstantMessaging:
                    return Constants.DbBasicPolicyTypeInstantMessaging;
                case BasicPolicyType.StreamingMedia:
                    return Constants.DbBasicPolicyTypeStreamingMedia;
                // GaldeRel and unknown values share the same value.
                case BasicPolicyType.GaldeRel:
                default:
                    return Constants.DbBasicPolicyTypeGaldeRel;
            }
        }
        #endregion

        /// <summary>
        /// Prepares a select for total statistics
        /// </summary>
        /// <param name="column">The column we should get the statistics for</param>
        /// <returns>A select query for total statistics</returns>
        public static Select CalculateSearchSelect(DbProviderBase provider, SearchEntityType type, SearchDataFilter filter, string column)
        {
            // Wraps the column name in a plain ColumnBase before building the search select.
            ColumnBase c = new ColumnBase(column);
            return CalculateSearchSelect(provider, type, filter, c);
        }

        /// <summary>
        /// Prepares a select for total statistics
        /// </summary>
        /// <param name="column">The column we should get the statistics for</param>
        /// <returns>A select query for total statistics</returns>
        public static Select CalculateSearchSelect(DbProviderBase provider, SearchEntityType type, SearchDataFilter filter, ColumnBase column)
        {
            // Builds a statistics select over the search term logs: the given column or
            // aggregator, the date range on the date part of the stamp, include and exclude
            // conditions for terms, engines and users, and grouping except for the Search type.
            Select select = provider.GetEmptySelect();
            if (column is Aggregator)
            {
                select.AddAggregator((Aggregator)column);
            }
            else
            {
                select.AddColumn(column);
            }

            // Comparing only the date part of the stamp lets log rows at any time on the range's
            // end day fall inside the range.
            select.From(DbNames.TableSearchTermLogs)
                .Where(new Aggregator(DbNames.ColumnSearchTermLogsDatastamp).ExtractDate()).IsBetween(filter.DateRange.Start, filter.DateRange.End);



            if (filter.Include != null)
            {
                // Each included term matches as a whole word: equal to the term, starting with
                // "term ", containing " term " or ending with " term". Example: "cat" matches
                // "cat", "cat food", "big cat toy" and "black cat", but not "category".
                if (filter.Include.SearchTerms != null && filter.Include.SearchTerms.Count > 0)
                {
                    select.InnerJoin(DbNames.TableSearchTerms, DbNames.ColumnSearchTermLogsSearchTermId, DbNames.ColumnSearchTermsId);
                    if (filter.Include.SearchTerms.Count > 0)
                    {
                        // All term alternatives, for every included term, go into one OR group
                        // that is AND-ed onto the rest of the conditions.
                        select.AndExpression(DbNames.ColumnSearchTermsName).IsEqualTo(filter.Include.SearchTerms[0]);
                        select.Or(DbNames.ColumnSearchTermsName).StartsWith(string.Format("{0} ", filter.Include.SearchTerms[0]));
                        select.Or(DbNames.ColumnSearchTermsName).ContainsString(string.Format(" {0} ", filter.Include.SearchTerms[0]));
                        select.Or(DbNames.ColumnSearchTermsName).EndsWith(string.Format(" {0}", filter.Include.SearchTerms[0]));
                        for (int i = 1; i < filter.Include.SearchTerms.Count; i++)
                        {
                            select.Or(DbNames.ColumnSearchTermsName).IsEqualTo(filter.Include.SearchTerms[i]);
                            select.Or(DbNames.ColumnSearchTermsName).StartsWith(string.Format("{0} ", filter.Include.SearchTerms[i]));
                            select.Or(DbNames.ColumnSearchTermsName).ContainsString(string.Format(" {0} ", filter.Include.SearchTerms[i]));
                            select.Or(DbNames.ColumnSearchTermsName).EndsWith(string.Format(" {0}", filter.Include.SearchTerms[i]));
                        }
                           select.CloseExpression();
                    }
                }

                // Included engines and users use an OR group when there are several ids, or a
                // single equality for one id.
                if (filter.Include.EngineIDs != null && filter.Include.EngineIDs.Count > 0)
                {
                    if (filter.Include.EngineIDs.Count > 1)
                    {
                        select.AndExpression(DbNames.ColumnSearchTermLogsSeachEngineId).IsEqualTo(filter.Include.EngineIDs[0]);
                        for (int i = 1; i < filter.Include.EngineIDs.Count; i++)
                        {
                            select.Or(DbNames.ColumnSearchTermLogsSeachEngineId).IsEqualTo(filter.Include.EngineIDs[i]);
                        }

                        select.CloseExpression();
                    }
                    else
                    {
                        select.Where(DbNames.ColumnSearchTermLogsSeachEngineId).IsEqualTo(filter.Include.EngineIDs[0]);
                    }
                }

                if (filter.Include.UserIDs != null && filter.Include.UserIDs.Count > 0)
                {
                    if (filter.Include.UserIDs.Count > 1)
                    {
                        select.AndExpression(DbNames.ColumnSearchTermLogsUserId).IsEqualTo(filter.Include.UserIDs[0]);
                        for (int i = 1; i < filter.Include.UserIDs.Count; i++)
                        {
                            select.Or(DbNames.ColumnSearchTermLogsUserId).IsEqualTo(filter.Include.UserIDs[i]);
                        }

                        select.CloseExpression();
                    }
                    else
                    {
                        select.Where(DbNames.ColumnSearchTermLogsUserId).IsEqualTo(filter.Include.UserIDs[0]);
                    }
                }
            }

            if (filter.Exclude != null)
            {
                // Excluded terms mirror the whole-word match with negations: the name must differ
                // from the term and match none of "term %", "% term %" and "% term", for every
                // excluded term.
                if (filter.Exclude.SearchTerms != null && filter.Exclude.SearchTerms.Count > 0)
                {
                    select.InnerJoin(DbNames.TableSearchTerms, DbNames.ColumnSearchTermLogsSearchTermId, DbNames.ColumnSearchTermsId);
                    for (int i = 0; i < filter.Exclude.SearchTerms.Count; i++)
                    {
                        select.And(DbNames.ColumnSearchTermsName).IsNotEqualTo(filter.Exclude.SearchTerms[i]);
                        select.And(DbNames.ColumnSearchTermsName).NotLike(string.Format("{0} %", filter.Exclude.SearchTerms[i]));
                        select.And(DbNames.ColumnSearchTermsName).NotLike(string.Format("% {0} %", filter.Exclude.SearchTerms[i]));
                        select.And(DbNames.ColumnSearchTermsName).NotLike(string.Format("% {0}", filter.Exclude.SearchTerms[i]));
                    }
                }

                // Each excluded engine or user id adds its own AND-ed not-equal test.
                if (filter.Exclude.EngineIDs != null && filter.Exclude.EngineIDs.Count > 0)
                {
                    for (int i = 0; i < filter.Exclude.EngineIDs.Count; i++)
                    {
                        select.And(DbNames.ColumnSearchTermLogsSeachEngineId).IsNotEqualTo(filter.Exclude.EngineIDs[i]);
                    }
                }

                if (filter.Exclude.UserIDs != null && filter.Exclude.UserIDs.Count > 0)
                {
                    for (int i = 0; i < filter.Exclude.UserIDs.Count; i++)
                    {
                        select.And(DbNames.ColumnSearchTermLogsUserId).IsNotEqualTo(filter.Exclude.UserIDs[i]);
                    }
                }
            }

            // Every type except Search is grouped by the column's alias or, when it has none, its
            // name.
            if (type != SearchEntityType.Search)
            {
                select.GroupBy(string.IsNullOrEmpty(column.Alias) ? column.Name : column.Alias);
            }

            return select;
        }

        /// <summary>
        /// Returns the column that the inner join should be applied on.
        /// </summary>
        /// <param name="eType">The EntityType given in which the inner join should be applied</param>
        /// <returns>A string containing the name of the column the join will be applied on</returns>
        public static string GetMainColumnByEntity(EntityType eType)
        {
            // Gives the log column that an entity's id is read from; Category and Domain point at
            // the activity-categories and sites tables, which must be joined. Other types return
            // the literal "ID".
            string innerColumn = "ID";

            switch (eType)
            {
                case EntityType.User:
                    innerColumn = DbNames.ColumnActivitylogsUserid;
                    break;
                case EntityType.Category:
                    innerColumn = DbNames.ColumnActivityCategoriesCategoriesId;
                    break;
                case EntityType.Domain:
                    innerColumn = DbNames.ColumnSitesDomainid;
                    break;
                case EntityType.Site:
                    innerColumn = DbNames.ColumnActivitylogsSiteid;
                    break;
                case EntityType.Policy:
                    innerColumn = DbNames.ColumnActivitylogsPolicyid;
                    break;
                case EntityType.Virus:
                    innerColumn = DbNames.ColumnActivitylogsThreatid;
                    break;
                default:
                    break;
            }

            return innerColumn;
        }

        /// <summary>
        /// Returns the column that the inner join should be applied on.
        /// </summary>
        /// <param name="seType">The SearchEntityType given in which the inner join should be applied</param>
        /// <returns>A string containing the name of the column the join will be applied on</returns>
        public static string GetMainColumnBySearchEntity(SearchEntityType seType)
        {
            // Search counterpart of GetMainColumnByEntity; unlisted types return the literal "ID".
            string innerColumn = "ID";

            switch (seType)
            {
                case SearchEntityType.SearchTerm:
                    innerColumn = DbNames.ColumnSearchTermLogsSearchTermId;
                    break;
                case SearchEntityType.SearchEngine:
                    innerColumn = DbNames.ColumnSearchTermLogsSeachEngineId;
                    break;
                case SearchEntityType.User:
                    innerColumn = DbNames.ColumnSearchTermLogsUserId;
                    break;
                case SearchEntityType.Search:
                    innerColumn = DbNames.ColumnSearchTermLogsId;
                    break;
            }

            return innerColumn;
        }

        #endregion

        #region advanced import

        /// <summary>
        /// A function get the correct column for hits.
        /// It returns by default the ActivityCategoriesHits column or
        /// if the ActivitylogsHitsCount if appropriated.
        /// </summary>
        /// <param name="filter">The filter that will be tested.</param>
        /// <param name="entity">Additional parameters.Normal it should be null.</param>
        /// <returns>The name of the column which has to be taken.</returns>
        internal static string GetAggregatorHitsColumn(DataFilter filter, EntityType? entity)
        {
            // Chooses the category hits column for a category entity or a filter touching
            // categories, unless a category is excluded; otherwise the per-log hits count.
            bool useCats = (entity.HasValue ? entity.Value == EntityType.Category : false) || DataFilterUtils.AppliesToCategories(filter);
            bool hasCatExclude = DataFilterUtils.HasExcludedCategory(filter);

            if (useCats && !hasCatExclude)
            {
                return DbNames.ColumnActivityCategoriesHits;
            }
            else
            {
                return DbNames.ColumnActivitylogsHitsCount;
            }
        }

        /// <summary>
        /// Returns an aggregator for a given metric + filter + entity type
        /// </summary>
        /// <param name="metric">The metric we should get the value for</param>
        /// <param name="filter">The filter applied for which we should get the metric aggregated</param>
        /// <param name="entity">The entity type applied filtering against (sometimes it adds clauses specific to some joins)</param>
        /// <returns></returns>
        internal static Aggregator GetAggregatorForMetric(Metric metric, DataFilter filter, EntityType? entity)
        {
            Aggregator aggregator;
            // Same choice as GetAggregatorHitsColumn, applied to all metrics: per-category columns
            // only when categories are involved and none are excluded.
            bool useCats = (entity.HasValue ? entity.Value == EntityType.Category : false) || DataFilterUtils.AppliesToCategories(filter);
            bool hasCatExclude = DataFilterUtils.HasExcludedCategory(filter);

            switch (metric)
            {
                case Metric.Bandwidth:
                    if (useCats && !hasCatExclude)
                    {
                        // Bandwidth sums the expression download + upload rather than a single
                        // column, aliased ResultColumnBandwidth.
                        aggregator = new Aggregator(string.Format("{0} + {1}", DbNames.ColumnActivityCategoriesDownload, DbNames.ColumnActivityCategoriesUpload),
                            DbNames.ResultColumnBandwidth).Sum();
                    }
                    else
                    {
                        aggregator = new Aggregator(string.Format("{0} + {1}", DbNames.ColumnActivitylogsDownload, DbNames.ColumnActivitylogsUpload),
                            DbNames.ResultColumnBandwidth).Sum();
                    }

                    break;
                case Metric.Download:
                    if (useCats && !hasCatExclude)
                    {
                        aggregator = new Aggregator(DbNames.ColumnActivityCategoriesDownload, DbNames.ResultColumnDownloaded).Sum();
                    }
                    else
                    {
                        aggregator = new Aggregator(DbNames.ColumnActivitylogsDownload, DbNames.ResultColumnDownloaded).Sum();
                    }

                    break;
                case Metric.Upload:
                    if (useCats && !hasCatExclude)
                    {
                        aggregator = new Aggregator(DbNames.ColumnActivityCategoriesUpload, DbNames.ResultColumnUploaded).Sum();
                    }
                    else
                    {
                        aggregator = new Aggregator(DbNames.ColumnActivitylogsUpload, DbNames.ResultColumnUploaded).Sum();
                    }

                    break;
                case Metric.Hits:
                    if (useCats && !hasCatExclude)
                    {
                        aggregator = new Aggregator(DbNames.ColumnActivityCategoriesHits, DbNames.ResultColumnActivity).Sum();
                    }
                    else
                    {
                        aggregator = new Aggregator(DbNames.ColumnActivitylogsHitsCount, DbNames.ResultColumnActivity).Sum();
                    }
                    break;
                case Metric.BlockedHits:
                default:
                    // BlockedHits and any unlisted metric sum the hits only for rows whose
                    // activity type is greater than the allow code.
                    if (useCats && !hasCatExclude)
                    {
                        aggregator = new Aggregator(DbNames.ColumnActivitylogsActivitytype, DbNames.ResultColumnBlockedHits).Sum()
                            .IifGraterThan(Constants.DbActivityAllow, DbNames.ColumnActivityCategoriesHits, 0);
                    }
                    else
                    {
                        aggregator = new Aggregator(DbNames.ColumnActivitylogsActivitytype, DbNames.ResultColumnBlockedHits).Sum()
                            .IifGraterThan(Constants.DbActivityAllow, DbNames.ColumnActivitylogsHitsCount, 0);
                    }

                    break;
            }

            return aggregator;
        }
        #endregion

        #region Import methods

        /// <summary>
        /// Chooses between the request-log and block-log procedures by the message type; a null
        /// message or any other type leaves the command unchanged.
        /// </summary>
        public static void CompleteAddMessageRequestLogCommand(DbCommand command, RequestMessage log)
        {
            if (log != null && log.Type == MessageType.RequestLog)
            {
                CompleteAddRequestLogCommand(command, log);
            }
            else if (log != null && log.Type == MessageType.BlockLog)
            {
                CompleteAddBlockLogCommand(command, log);
            }
        }

        public static void CompleteAddRequestLogCommand(DbCommand command, RequestMessage log)
        {
            // Sets up a stored-procedure call; the parameter names have to match the procedure's
            // declared parameters, and parameters are added in the order listed.
            command.CommandText = "SP_ADD_ACTIVITY_LOG";
            command.CommandType = CommandType.StoredProcedure;

            DbParameter param = command.CreateParameter();
            param.ParameterName = "DATETIME";
            param.Value = log.Start;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "ENDTIME";
            param.Value = log.End;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "SITE";
            param.Value = log.Site;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "USERNAME";
            param.Value = log.Username;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "COMPUTER";
            param.Value = log.ComputerIP;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "CATEGORY";
            param.Value = log.Category;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "DOMAINNAME";
            param.Value = log.Domain;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "REPUTATION";
            param.Value = log.ReputationIndex;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "MIMETYPE";
            // Keeps only the media type before the first ';'. Example: "text/html; charset=utf-8"
            // becomes "text/html", and a null type becomes an empty string.
            param.Value = (log.MIMEType ?? string.Empty).Split(';').First();
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "REALTYPE";
            param.Value = log.RealType;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "ISREFERRAL";
            param.Value = log.IsReferral;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "BYTESIN";
            param.Value = log.BytesIn;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "BYTESOUT";
            param.Value = log.BytesOut;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "FULLURL";
            // An empty or null path sends DBNull; otherwise parameters are appended after '?'.
            // Example: path "/a" with parameters "x=1" gives "/a?x=1", and with no parameters just
            // "/a".
            if (log.URLPath.IsNullOrEmpty())
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = log.URLParameters.IsNullOrEmpty() ? log.URLPath : string.Format("{0}?{1}", log.URLPath, log.URLParameters);
            }
            command.Parameters.Add(param);
        }

        public static void CompleteAddBlockLogCommand(DbCommand command, RequestMessage log)
        {
            // Block-log counterpart of the request-log procedure, using the message timestamp
            // instead of start and end, and adding the action, policy and virus fields.
            command.CommandText = "SP_ADD_BLOCK_LOG";
            command.CommandType = CommandType.StoredProcedure;

            DbParameter param = command.CreateParameter();
            param.ParameterName = "DATETIME";
            // The type is set explicitly here, unlike the untyped parameters of the request-log
            // procedure.
            param.DbType = DbType.DateTime;
            param.Value = log.Timestamp;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "SITE";
            param.Value = log.Site;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "USERNAME";
            param.Value = log.Username;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "COMPUTER";
            param.Value = log.ComputerIP;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "CATEGORY";
            param.Value = log.Category;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "DOMAINNAME";
            param.Value = log.Domain;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "REPUTATION";
            param.Value = log.ReputationIndex;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "MIMETYPE";
            param.Value = log.MIMEType;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "REALTYPE";
            param.Value = log.RealType;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "ISREFERRAL";
            // The referral flag is sent as a byte, 1 for true and 0 for false.
            param.DbType = DbType.Byte;
            param.Value = (log.IsReferral ? 1 : 0);
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "ACTIONTYPE";
            // A missing action type is passed on as the enum's default value and goes through the
            // same mapping.
            param.Value = GetDbValueFromBlockedActionType(log.ActionType.GetValueOrDefault());
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "POLICYNAME";
            param.Value = log.Policy.Name;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "POLICYTYPE";
            param.Value = GetDbValueFromPolicyType(log.Policy.Type);
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "POLICYDESCRIPTION";
            // A null policy description is sent as an empty string rather than DBNull.
            param.Value = log.Policy.Description == null ? "" : log.Policy.Description;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "BASICPOLICYTYPE";
            param.Value = GetDbValueFromBasicPolicyType(log.Policy.BasicPolicyType);
            command.Parameters.Add(param);
            
            // Virus names are read from the threat description; with no threat the list is empty
            // and all three virus parameters become DBNull.
            List<string> virusNames = log.Threat != null ? ParseVirusNames(log.Threat.Description) : new List<string>();
            
            // The three virus parameters take the names in list order, removing each one as it is
            // used; slots without a name get DBNull. Example: two names fill the first two and
            // leave the third as DBNull.
            param = command.CreateParameter();
            param.ParameterName = "VIRUSNAME";
            if (virusNames.Any())
            {
              param.Value = virusNames.First();
              virusNames.RemoveAt(0);
            }
            else
            {
              param.Value = DBNull.Value;
            }
            command.Parameters.Add(param);
  
            param = command.CreateParameter();
            param.ParameterName = "VIRUSALTERNATENAME1";
            if (virusNames.Any())
            {
              param.Value = virusNames.First();
              virusNames.RemoveAt(0);
            }
            else
            {
              param.Value = DBNull.Value;
            }
            command.Parameters.Add(param);
  
            param = command.CreateParameter();
            param.ParameterName = "VIRUSALTERNATENAME2";
            if (virusNames.Any())
            {
              param.Value = virusNames.First();
              virusNames.RemoveAt(0);
            }
            else
            {
              param.Value = DBNull.Value;
            }
            command.Parameters.Add(param);
  
            param = command.CreateParameter();
            param.ParameterName = "BYTESIN";
            param.Value = log.BytesIn;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "BYTESOUT";
            param.Value = log.BytesOut;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "FULLURL";
            if (log.URLPath.IsNullOrEmpty())
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = log.URLParameters.IsNullOrEmpty() ? log.URLPath : string.Format("{0}?{1}", log.URLPath, log.URLParameters);
            }
            command.Parameters.Add(param);
        }

        /// <summary>
        /// Fills the alert-log procedure call and returns the same alert instance; the generated id
        /// comes back through the output parameter once the command has run.
        /// </summary>
        public static AlertLogData CompleteAddAlertCommand(DbCommand command, AlertLogData alert)
        {
            command.CommandText = "SP_ADD_ALERTLOG";
            command.CommandType = CommandType.StoredProcedure;

            DbParameter param = command.CreateParameter();
            param.ParameterName = "NAME";
            param.Value = alert.Name;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "AlertType";
            param.Value = GetDbValueFromAlertType(alert.AlertType);
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "DATASTAMP";
            param.Value = alert.TriggerDate;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "Username";
            // Alerts for all users send DBNull as the user name instead of the alert's user.
            if (alert.AppliesToAllUsers)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = alert.User;
            }

            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "EmailMessage";
            param.Value = alert.NotificationMessage;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "Details";
            // Details and email address become DBNull when null; the cast to object lets the ??
            // operator mix a string with DBNull.Value.
            param.Value = (object)alert.Details ?? DBNull.Value;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "EmailAddress";
            param.Value = (object)alert.EmailAddress ?? DBNull.Value;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "AlertLogID";
            // An output parameter filled by the procedure; Int32.MinValue is its starting value
            // before execution.
            param.Direction = ParameterDirection.Output;
            param.Value = Int32.MinValue;
            command.Parameters.Add(param);

            return alert;
        }

        /// <summary>
        /// Marks one alert log row as approved. Firebird stores booleans as the characters 'T'
        /// and 'F', SQL Server as bit.
        /// </summary>
        public static void CompleteApproveAlertCommand(DbCommand command, long alertId, WorkingDBType dbType)
        {
            command.CommandText = string.Format("UPDATE {0} SET {1} = @ISAPPROVED WHERE {2} = @ALERTLOGID",
                DbNames.TableAlertLogs, DbNames.ColumnAlertLogsIsApproved, DbNames.ColumnAlertLogsId);

            DbParameter param = command.CreateParameter();
            param.ParameterName = "@ISAPPROVED";
            // The approval value is a string for the Firebird database type and a boolean for the
            // others, which the command carries as it is.
            param.Value = dbType == WorkingDBType.Firebird ? (object)"T" : true;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "@ALERTLOGID";
            param.Value = alertId;
            command.Parameters.Add(param);
        }

        /// <summary>
        /// The alert log rows with the filter's ids (all when it has none), within its date range
        /// when it has one, in the columns ReadGetAlerts reads.
        /// </summary>
        public static void CompleteGetAlertsCommand(DbCommand command, AlertsFilter filter)
        {
            // Builds the alert query as SQL text with one parameter per id and optional date
            // bounds; the conditions are collected first and joined with AND at the end.
            var where = new List<string>();
            var ids = filter.AlertIDs ?? new List<long>();
            // Each id gets its own numbered parameter. Example: ids 7 and 9 become @ID0 and @ID1,
            // and the condition reads "ID IN (@ID0, @ID1)".
            for (int i = 0; i < ids.Count; i++)
            {
                DbParameter param = command.CreateParameter();
                param.ParameterName = "@ID" + i;
                param.Value = ids[i];
                command.Parameters.Add(param);
            }
            // With no ids, no id condition is added, so every alert log row is a candidate.
            if (ids.Count > 0)
            {
                where.Add(string.Format("{0} IN ({1})", DbNames.ColumnAlertLogsId, string.Join(", ", ids.Select((id, i) => "@ID" + i))));
            }
            if (filter.DateRange != null)
            {
                DbParameter start = command.CreateParameter();
                start.ParameterName = "@STARTDATE";
                start.Value = filter.DateRange.Start.Date;
                command.Parameters.Add(start);
                DbParameter end = command.CreateParameter();
                end.ParameterName = "@ENDDATE";
                // The end bound is midnight after the end day and is compared with '<', so entries
                // at any time on the end day are included while the start bound drops its time
                // part.
                end.Value = filter.DateRange.End.Date.AddDays(1);
                command.Parameters.Add(end);
                where.Add(string.Format("{0} >= @STARTDATE AND {0} < @ENDDATE", DbNames.ColumnAlertLogsDatastamp));
            }
            // The users table is left-joined, so alert logs without a matching user still appear
            // with a NULL user name; rows come back ordered by alert log id.
            command.CommandText = string.Format("SELECT {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7} FROM {8} INNER JOIN {9} ON {10} = {11} LEFT JOIN {12} ON {13} = {14}",
                DbNames.ColumnAlertsName, DbNames.ColumnAlertLogsDatastamp, DbNames.ColumnAlertsAlertType, DbNames.ColumnUsersName,
                DbNames.ColumnAlertLogsNotificationMessage, DbNames.ColumnAlertLogsIsApproved, DbNames.ColumnAlertLogsDetails,
                DbNames.ColumnAlertLogsEmailAddress, DbNames.TableAlertLogs, DbNames.TableAlerts, DbNames.ColumnAlertsId,
                DbNames.ColumnAlertLogsAlertId, DbNames.TableUsers, DbNames.ColumnUsersId, DbNames.ColumnAlertLogsUserId) +
                (where.Count > 0 ? " WHERE " + string.Join(" AND ", where) : "") + " ORDER BY " + DbNames.ColumnAlertLogsId;
        }

        /// <summary>
        /// Deletes one alert log row.
        /// </summary>
        public static void CompleteRemoveAlertCommand(DbCommand command, long alertId)
        {
            // Deletes one alert log row by id through a named parameter.
            command.CommandText = string.Format("DELETE FROM {0} WHERE {1} = @ALERTLOGID", DbNames.TableAlertLogs, DbNames.ColumnAlertLogsId);

            DbParameter param = command.CreateParameter();
            param.ParameterName = "@ALERTLOGID";
            param.Value = alertId;
            command.Parameters.Add(param);
        }

        /// <summary>
        /// The maintenance procedure: statistics older than the retention date and detailed data
        /// older than the detailed retention date are removed.
        /// </summary>
        public static void CompleteDataRetentionCommand(DbCommand command, DateTime retentionDate, DateTime detailedRetentionDate)
        {
            // Calls the maintenance procedure with the two cut-off dates as separate parameters.
            command.CommandText = "SP_DO_MAINTENANCE";
            command.CommandType = CommandType.StoredProcedure;

            DbParameter param = command.CreateParameter();
            param.ParameterName = "RETENTIONDATE";
            param.Value = retentionDate;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "DETAILEDRETENTIONDATE";
            param.Value = detailedRetentionDate;
            command.Parameters.Add(param);
        }

        /// <summary>
        /// Fills the search-term procedure call and returns the same instance; the new log id comes
        /// back through the output parameter.
        /// </summary>
        public static SearchTermData CompleteAddSearchTermCommand(DbCommand command, SearchTermData searchTerm)
        {
            command.CommandText = "SP_ADD_SEARCHTERMLOG";
            command.CommandType = CommandType.StoredProcedure;

            DbParameter param = command.CreateParameter();
            param.ParameterName = "Datastamp";
            param.Value = searchTerm.TriggerDate;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "Username";
            param.Value = searchTerm.Username;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "SearchTerm";
            // The term is cut to at most 254 characters; a shorter or null term passes unchanged.
            param.Value = TruncateString(searchTerm.SearchTerm, 254);
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "SearchEngine";
            param.Value = searchTerm.Engine;
            command.Parameters.Add(param);

            param = command.CreateParameter();
            param.ParameterName = "TermLogID";
            param.Direction = ParameterDirection.Output;
            param.Value = Int32.MinValue;
            command.Parameters.Add(param);

            return searchTerm;
        }

        /// <summary>
        /// Returns the first desiredSize characters when the string is longer, otherwise the string
        /// itself, including null.
        /// </summary>
        private static string TruncateString(string original, int desiredSize)
        {
            if (original != null && original.Length > desiredSize)
            {
                return original.Substring(0, desiredSize);
            }

            return original;
        }

        /// <summary>
        /// Method to parse the virus description to the virus names.
        /// The descriptions of the VIPRE, Bitdefender and Kaspersky engines are evaluated
        /// and every virus name found is added to the list.
        /// </summary>
        /// <param name="virusDescriptions">The description given as string</param>
        /// <returns>A list containing all found virus names.</returns>
        public static List<string> ParseVirusNames(string virusDescriptions)
        {
          // Cuts out each engine's part of the description and extracts one name from each part;
          // an engine missing from the text gives an empty part and then an empty name.
          string comodoVirusDescription = GetAntivirusDescription(virusDescriptions, "VIPRE");
          string kasperskyVirusDescription = GetAntivirusDescription(virusDescriptions, "Kaspersky");
          string bitdefenderVirusDescription = GetAntivirusDescription(virusDescriptions, "Bitdefender");

          string comodoVirusName = GetVirusName(comodoVirusDescription);
          string bitdefenderVirusName = GetVirusName(bitdefenderVirusDescription);
          string kasperskyVirusName = GetVirusName(kasperskyVirusDescription);

          // Names are added in the order of the first engine, then Bitdefender, then Kaspersky,
          // skipping empty ones, so the list holds zero to three names.
          List<string> virusNames = new List<string>();

          if (comodoVirusName != string.Empty)
          {
            virusNames.Add(comodoVirusName);
          }
          if (bitdefenderVirusName != string.Empty)
          {
            virusNames.Add(bitdefenderVirusName);
          }
          if (kasperskyVirusName != string.Empty)
          {
            virusNames.Add(kasperskyVirusName);
          }

          return virusNames;
        }

        /// <summary>
        /// Gathers the description for an antivirus program using the given antivirus name.
        /// </summary>
        /// <param name="fullDescription">Full virus description as string.</param>
        /// <param name="antivirusName">The name of the antivirus which should be found in description.</param>
        /// <returns>A description for the given program or an empty string, if the program gave no description.</returns>
        private static string GetAntivirusDescription(string fullDescription, string antivirusName)
        {
            // Finds the first occurrence of each of the three engine names, sorts those positions
            // with the string length as an end marker, and returns the text from the requested
            // engine up to the next position, cleaned by RemoveExtraInformation. A null
            // description makes Regex.Match throw ArgumentNullException.
            string description = string.Empty;

            // Get start positions of all descriptions
            Dictionary<string, int> positions = new Dictionary<string, int>();
            if(Regex.Match(fullDescription, "VIPRE").Success)
            {
                positions.Add("VIPRE", Regex.Match(fullDescription, "VIPRE").Index);
            }

            if (Regex.Match(fullDescription, "Kaspersky").Success)
            {
                positions.Add("Kaspersky", Regex.Match(fullDescription, "Kaspersky").Index);
            }

            if (Regex.Match(fullDescription, "Bitdefender").Success)
            {
                positions.Add("Bitdefender", Regex.Match(fullDescription, "Bitdefender").Index);
            }

            // The end marker guarantees a following position: a match always starts before the
            // string's length, so the search for the next value always finds one.
            positions.Add("End", fullDescription.Length);

            // Sort positions ascending
            positions = positions.OrderBy(x => x.Value).ToDictionary(x => x.Key, x => x.Value);
            int startPosition = 0;
            // The code reads positions.Values and Last() expecting the ascending order produced by
            // the sort above.
            int endPosition = positions.Last().Value;

            switch (antivirusName)
            {
                case "VIPRE":
                    {
                        if (positions.ContainsKey("VIPRE"))
                        {
                            startPosition = positions["VIPRE"];
                            // The slice runs to the next greater position. Example: with the first
                            // engine at 0, Kaspersky at 20 and length 45, the first engine's part
                            // is characters 0 to 19.
                            endPosition = positions.Values.SkipWhile(x => x <= startPosition).First();
                            description = fullDescription.Substring(startPosition, endPosition - startPosition);
                        }
                        break;
                    }
                case "Bitdefender":
                    {
                        if (positions.ContainsKey("Bitdefender"))
                        {
                            startPosition = positions["Bitdefender"];
                            endPosition = positions.Values.SkipWhile(x => x <= startPosition).First();
                            description = fullDescription.Substring(startPosition, endPosition - startPosition);
                        }
                        break;
                    }
                case "Kaspersky":
                    {
                        if (positions.ContainsKey("Kaspersky"))
                        {
                            startPosition = positions["Kaspersky"];
                            endPosition = positions.Values.SkipWhile(x => x <= startPosition).First();
                            description = fullDescription.Substring(startPosition, endPosition - startPosition);
                        }
                        break;
                    }
                default:
                  break;
            }

            // An engine absent from the text leaves description empty, which
            // RemoveExtraInformation returns as an empty string.
            description = RemoveExtraInformation(description);

            return description;
        }

        /// <summary>
        /// Extract the virus name from the description of the antivirus
        /// </summary>
        /// <param name="description">Description given as string</param>
        /// <returns>The virus name or a generic virus name</returns>
        private static string GetVirusName(string description)
        {
            // Splits the engine's part on ':' and reads the verdict from the second piece. With
            // three or more pieces and an infected or suspected verdict, the name is everything
            // after the second ':' with the colons restored.
            string virusName = string.Empty;
            string[] brokenBySemicolon = description.Split(':');
            if (brokenBySemicolon.Count() > 2)
            {
                if (brokenBySemicolon.ElementAt(1).Contains(Constants.Infected) || brokenBySemicolon.ElementAt(1).Contains(Constants.Suspected))
                {
                    // Example: "A:B:C:D" with the Infected marker in B gives "C:D"; the space that
                    // follows a colon in the text stays at the start of the name.
                    virusName = brokenBySemicolon.ElementAt(2);
                    for (int i = 3; i < brokenBySemicolon.Count(); i++)
                    {
                        virusName = virusName + ":" + brokenBySemicolon.ElementAt(i);
                    }
                }
            }
            else if (brokenBySemicolon.Count() == 2)
            {
                // With exactly two pieces, the verdict picks a fixed corrupted, hidden or
                // failed-scan name; one piece, as from an empty part, gives an empty name.
                if (brokenBySemicolon.ElementAt(1).Contains(Constants.Corrupted))
                {
                    virusName = Constants.CorruptedVirusName;
                }
                else if (brokenBySemicolon.ElementAt(1).Contains(Constants.Hidden))
                {
                    virusName = Constants.HiddenVirusName;
                }
                else
                {
                    virusName = Constants.FailedScanVirusName;
                }
            }

            return virusName;
        }

        /// <summary>
        /// This method removes the 'scanned...' and 'and' from the whole string.
        /// </summary>
        /// <param name="virusDescription">The gathered virus decsription of all antivirus programs as string.</param>
        /// <returns>The given string but with the information removed.</returns>
        private static string RemoveExtraInformation(string virusDescription)
        {
            // Trims the part, then cuts everything from the first match of the Constants.Scanned
            // pattern unless it matches at the very start, and drops a trailing " and" that joined
            // it to the next engine's text.
            string completedDescription = virusDescription.Trim();

            int indexOfScanned = Regex.Match(completedDescription, Constants.Scanned).Success ? Regex.Match(completedDescription, Constants.Scanned).Index : -1;
            if (indexOfScanned > 0)
            {
                completedDescription = completedDescription.Remove(indexOfScanned);
            }

            // Only a final " and" with at least one character before it is removed; a string that
            // is exactly " and" stays as it is.
            if (completedDescription.Length > 4 && completedDescription.Substring(completedDescription.Length - 4) == " and")
            {
                completedDescription = completedDescription.Remove(completedDescription.Length - 4);
            }

            return completedDescription;
        }

        /// <summary>
        /// Adds one condition on an id column: equality or an IN set when including, inequality or
        /// NOT IN when excluding. With acceptNulls the condition is wrapped in a group that also
        /// admits NULL. A null or empty list adds nothing.
        /// </summary>
        public static void AddIdsFilterToSelect(string idColumn, IList<long> idsList, Select select, bool acceptNulls, bool include = true)
        {
            if (idsList != null && idsList.Count > 0)
            {
                if (idsList.Count == 1)
                {
                    if (include)
                    {
                        if (acceptNulls)
                        {
                            // Example: include id 3 with acceptNulls gives (col = 3 OR col IS
                            // NULL), so rows without an id pass alongside the matching ones.
                            select.AndExpression(idColumn).IsEqualTo(idsList[0]).Or(idColumn).IsNull().CloseExpression();
                        }
                        else
                        {
                            select.And(idColumn).IsEqualTo(idsList[0]);
                        }
                    }
                    else
                    {
                        if (acceptNulls)
                        {
                            // With acceptNulls, exclusion also lets NULL through, so rows without
                            // an id are never removed by it.
                            select.AndExpression(idColumn).IsNotEqualTo(idsList[0]).Or(idColumn).IsNull().CloseExpression();
                        }
                        else
                        {
                            select.And(idColumn).IsNotEqualTo(idsList[0]);
                        }
                    }
                }
                else
                {
                    // Several ids become a comma-separated list for the set test. Example: {3,5}
                    // gives "3,5", used as (col IN 3,5 OR col IS NULL) when including with nulls.
                    string idsString = string.Join(",", idsList);
                    if (include)
                    {
                        if (acceptNulls)
                        {
                            select.AndExpression(idColumn).InSet(idsString).Or(idColumn).IsNull().CloseExpression();
                        }
                        else
                        {
                            select.And(idColumn).InSet(idsString);
                        }
                    }
                    else
                    {
                        if (acceptNulls)
                        {
                            select.AndExpression(idColumn).NotInSet(idsString).Or(idColumn).IsNull().CloseExpression();
                        }
                        else
                        {
                            select.And(idColumn).NotInSet(idsString);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Generic version of AddIdsFilterToSelect with the same rules; the set text is built from
        /// each id's string form joined with commas, with no quoting.
        /// </summary>
        public static void AddIdsFilterToSelect<IdType>(string idColumn, IList<IdType> idsList, Select select, bool acceptNulls, bool include = true)
        {
            if (idsList != null && idsList.Count > 0)
            {
                if (idsList.Count == 1)
                {
                    if (include)
                    {
                        if (acceptNulls)
                        {
                            select.AndExpression(idColumn).IsEqualTo(idsList[0]).Or(idColumn).IsNull().CloseExpression();
                        }
                        else
                        {
                            select.And(idColumn).IsEqualTo(idsList[0]);
                        }
                    }
                    else
                    {
                        if (acceptNulls)
                        {
                            select.AndExpression(idColumn).IsNotEqualTo(idsList[0]).Or(idColumn).IsNull().CloseExpression();
                        }
                        else
                        {
                            select.And(idColumn).IsNotEqualTo(idsList[0]);
                        }
                    }
                }
                else
                {
                    string idsString = string.Join(",", idsList);
                    if (include)
                    {
                        if (acceptNulls)
                        {
                            select.AndExpression(idColumn).InSet(idsString).Or(idColumn).IsNull().CloseExpression();
                        }
                        else
                        {
                            select.And(idColumn).InSet(idsString);
                        }
                    }
                    else
                    {
                        if (acceptNulls)
                        {
                            select.AndExpression(idColumn).NotInSet(idsString).Or(idColumn).IsNull().CloseExpression();
                        }
                        else
                        {
                            select.And(idColumn).NotInSet(idsString);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies one id list to several columns. With one column it behaves like
        /// AddIdsFilterToSelect; with more, inclusion is satisfied when any column matches, and
        /// exclusion requires every column to avoid the ids. An empty column list adds nothing.
        /// </summary>
        public static void AddIdsFilterForMultipleColumns(IList<string> columnList, IList<long> idsList, Select select, bool acceptNulls, bool include = true)
        {
            if (columnList.Count < 1)
            {
                return;
            }
            else if (columnList.Count == 1)
            {
                if (idsList != null && idsList.Count > 0)
                {
                    if (idsList.Count == 1)
                    {
                        if (include)
                        {
                            if (acceptNulls)
                            {
                                select.AndExpression(columnList[0]).IsEqualTo(idsList[0]).Or(columnList[0]).IsNull().CloseExpression();
                            }
                            else
                            {
                                select.And(columnList[0]).IsEqualTo(idsList[0]);
                            }
                        }
                        else
                        {
                            if (acceptNulls)
                            {
                                select.AndExpression(columnList[0]).IsNotEqualTo(idsList[0]).Or(columnList[0]).IsNull().CloseExpression();
                            }
                            else
                            {
                                select.And(columnList[0]).IsNotEqualTo(idsList[0]);
                            }
                        }
                    }
                    else
                    {
                        string idsString = string.Join(",", idsList);
                        if (include)
                        {
                            if (acceptNulls)
                            {
                                select.AndExpression(columnList[0]).InSet(idsString).Or(columnList[0]).IsNull().CloseExpression();
                            }
                            else
                            {
                                select.And(columnList[0]).InSet(idsString);
                            }
                        }
                        else
                        {
                            if (acceptNulls)
                            {
                                select.AndExpression(columnList[0]).NotInSet(idsString).Or(columnList[0]).IsNull().CloseExpression();
                            }
                            else
                            {
                                select.And(columnList[0]).NotInSet(idsString);
                            }
                        }
                    }
                }
            }
            else
            {
                if (idsList != null && idsList.Count > 0)
                {
                    if (idsList.Count == 1)
                    {
                        if (include)
                        {
                            if (acceptNulls)
                            {
                                // All columns share one OR group, each adding its equality and,
                                // here, its NULL test. Example: columns a and b with id 4 give (a
                                // = 4 OR a IS NULL OR b = 4 OR b IS NULL).
                                select.AndExpression(columnList[0]).IsEqualTo(idsList[0]).Or(columnList[0]).IsNull();
                                for (int i = 1; i < columnList.Count; i++)
                                {
                                    select.Or(columnList[i]).IsEqualTo(idsList[0]).Or(columnList[i]).IsNull();
                                }
                                select.CloseExpression();
                            }
                            else
                            {
                                select.AndExpression(columnList[0]).IsEqualTo(idsList[0]);
                                for (int i = 1; i < columnList.Count; i++)
                                {
                                    select.Or(columnList[i]).IsEqualTo(idsList[0]);
                                }
                                select.CloseExpression();
                            }
                        }
                        else
                        {
                            if (acceptNulls)
                            {
                                // Exclusion adds a separate AND-ed group per column, so a row is
                                // removed when any of its columns holds the id.
                                foreach (var cc in columnList)
                                {
                                    select.AndExpression(cc).IsNotEqualTo(idsList[0]).Or(cc).IsNull().CloseExpression();
                                }
                            }
                            else
                            {
                                foreach (var cc in columnList)
                                {
                                    select.AndExpression(cc).IsNotEqualTo(idsList[0]).CloseExpression();
                                }
                            }
                        }
                    }
                    else
                    {
                        string idsString = string.Join(",", idsList);
                        if (include)
                        {
                            if (acceptNulls)
                            {
                                select.AndExpression(columnList[0]).InSet(idsString).Or(columnList[0]).IsNull();
                                for (int i = 1; i < columnList.Count; i++)
                                {
                                    select.Or(columnList[i]).InSet(idsString).Or(columnList[i]).IsNull();
                                }
                                select.CloseExpression();
                            }
                            else
                            {
                                select.AndExpression(columnList[0]).InSet(idsString);
                                for (int i = 1; i < columnList.Count; i++)
                                {
                                    select.Or(columnList[i]).InSet(idsString);
                                }
                                select.CloseExpression();
                            }
                        }
                        else
                        {
                            if (acceptNulls)
                            {
                                foreach (var cc in columnList)
                                {
                                    select.AndExpression(cc).NotInSet(idsString).Or(cc).IsNull().CloseExpression();
                                }
                            }
                            else
                            {
                                foreach (var cc in columnList)
                                {
                                    select.AndExpression(cc).NotInSet(idsString).CloseExpression();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// String counterpart of AddIdsFilterToSelect: a single value is compared through its
        /// ToString form, and several values become a quoted list for the set tests.
        /// </summary>
        public static void AddStringsFilterToSelect(string valueColumn, IList<object> valuesList, Select select, bool acceptNulls, bool include = true)
        {
            if (valuesList != null && valuesList.Count > 0)
            {
                if (valuesList.Count == 1)
                {
                    if (include)
                    {
                        if (acceptNulls)
                        {
                            select.AndExpression(valueColumn).IsEqualTo(valuesList[0].ToString()).Or(valueColumn).IsNull().CloseExpression();
                        }
                        else
                        {
                            select.And(valueColumn).IsEqualTo(valuesList[0].ToString());
                        }
                    }
                    else
                    {
                        if (acceptNulls)
                        {
                            select.AndExpression(valueColumn).IsNotEqualTo(valuesList[0].ToString()).Or(valueColumn).IsNull().CloseExpression();
                        }
                        else
                        {
                            select.And(valueColumn).IsNotEqualTo(valuesList[0].ToString());
                        }
                    }
                }
                else
                {
                    string idsString = "'";
                    // Each value is quoted with single quotes and its own quotes doubled; null
                    // entries become empty strings. Example: "O'Neil" and "x" give
                    // "'O''Neil','x'".
                    idsString += string.Join("','", valuesList.Select(v => (v == null ? string.Empty : v.ToString()).Replace("'", "''")));
                    idsString += "'";
                    if (include)
                    {
                        if (acceptNulls)
                        {
                            select.AndExpression(valueColumn).InSet(idsString).Or(valueColumn).IsNull().CloseExpression();
                        }
                        else
                        {
                            select.And(valueColumn).InSet(idsString);
                        }
                    }
                    else
                    {
                        if (acceptNulls)
                        {
                            select.AndExpression(valueColumn).NotInSet(idsString).Or(valueColumn).IsNull().CloseExpression();
                        }
                        else
                        {
                            select.And(valueColumn).NotInSet(idsString);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
