/*
 * Merges a report template's filter with a report request's filter, or with a dashboard selection,
 * into the DataFilter and SearchDataFilter objects, and reports any clash between them through a
 * ref isConflict flag. The normal path takes the union of the string id lists from both sides,
 * expands groups into users with GroupsResolver, and resolves the strings to numeric ids through
 * the imported DataLayer, with -1 standing in when nothing matches. Relative date-range types are
 * turned into concrete start and end times from the local clock. Helpers also copy filters, narrow
 * them to a single segment value, combine metrics, append DataTables into one, and name DALMethod
 * values for logging. Both imported services are filled by the constructor, so every method that
 * uses DataLayer or DataAnonymizer relies on a helper built through that constructor.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using Metric = BeldaTia.Common.Data.Metric;
using System.Data;
using BeldaTia.Common.Utils;
using System.Diagnostics;
#endregion

namespace BeldaTia.Reporter
{
    /// <summary>
    /// Holds no state of its own beyond the two imported services. Several methods change their
    /// arguments: the combine and segment methods give the caller's filters empty Include or
    /// Exclude parts when these are missing, and CombineLists appends into the first list it is
    /// given. Callers that need the originals unchanged should copy them first with the Copy
    /// methods.
    /// </summary>
    internal class ReporterHelper
    {
        /// <summary>
        /// Resolves string ids to entity records during filter combining, and looks up a search
        /// term's name for dashboard search filters.
        /// </summary>
        [Import]
        private IDataLayer DataLayer { get; set; }

        /// <summary>
        /// Used only by SegmentDataFilter, which passes user and group values through
        /// DeAnonymizeEntity before storing them as user ids.
        /// </summary>
        [Import]
        private IDataAnonymizer DataAnonymizer { get; set; }

        public ReporterHelper()
        {
            // Fills both [Import] properties through the shared catalog. Until this runs they are
            // null, so any method that reaches DataLayer or DataAnonymizer would throw
            // NullReferenceException.
            CatalogManager.Instance.ComposeParts(this);
        }

        #region Methods

        /// <summary>
        /// Chooses one of three paths: a dashboard filter when filter.DashboardFilter is set, a
        /// date-and-name-only filter when ignoreAllFilters is set, and otherwise a full merge of
        /// template and report. The bandwidth checks before the branches run on every path. Both
        /// ref flags are only ever set to true here and never cleared, so the caller must start
        /// them at false. On a conflict, the caller gets back the filter as it was built up to that
        /// point.
        /// </summary>
        internal DataFilter CombineDataFilters(ReporterDataFilter templateFilter, ReporterDataFilter reportFilter, BandwidthConstraints bandwidthConstraints, ActionType actionType, ReporterBasicFilter filter, ref bool isConflict, bool ignoreAllFilters, ref bool groupProblemsOccurred)
        {
            using (new ActivityTracerScope(Log.Trace, "Combine data filters"))
            {
                // These assignments change the caller's filter objects, so later dereferences of
                // Include and Exclude cannot hit null.
                if (templateFilter.Exclude == null) templateFilter.Exclude = new ReporterBasicDataFilter();
                if (reportFilter.Exclude == null) reportFilter.Exclude = new ReporterBasicDataFilter();
                if (templateFilter.Include == null) templateFilter.Include = new ReporterBasicDataFilter();
                if (reportFilter.Include == null) reportFilter.Include = new ReporterBasicDataFilter();

                // The parameter is passed by value, so the replacement is local and the caller's
                // reference stays null.
                filter = filter ?? new ReporterBasicFilter();

                // Builds the result DataFilter object
                DataFilter dataFilter = new DataFilter();
                // Created before the first early return, so a conflict result still has non-null
                // Include and Exclude.
                dataFilter.Include = new BasicDataFilter();
                dataFilter.Exclude = new BasicDataFilter();

                // A template that wants only blocked traffic cannot be combined with a request for
                // only allowed traffic, or the reverse. The result is an empty filter with
                // isConflict set.
                if ((templateFilter.Include.BandwidthConstraints == BandwidthConstraints.OnlyBlocked && bandwidthConstraints == BandwidthConstraints.OnlyAllowed) ||
                    (templateFilter.Include.BandwidthConstraints == BandwidthConstraints.OnlyAllowed && bandwidthConstraints == BandwidthConstraints.OnlyBlocked))
                {
                    isConflict = true;
                    return (dataFilter);
                }

                // Any of the three sources asking for OnlyBlocked gives OnlyBlocked, and any
                // asking for OnlyAllowed gives OnlyAllowed. If both are asked for, the result is a
                // conflict. For example, template None, report include OnlyAllowed and parameter
                // None gives OnlyAllowed.
                dataFilter.Include.BandwidthConstraints = BandwidthConstraints.None;
                // Records that OnlyBlocked was already chosen, so that a later OnlyAllowed request
                // is detected as a clash.
                bool onlyOne = false;
                if (templateFilter.Include.BandwidthConstraints == BandwidthConstraints.OnlyBlocked ||
                    reportFilter.Include.BandwidthConstraints == BandwidthConstraints.OnlyBlocked ||
                    bandwidthConstraints == BandwidthConstraints.OnlyBlocked)
                {
                    onlyOne = true;
                    dataFilter.Include.BandwidthConstraints = BandwidthConstraints.OnlyBlocked;

                }
                if (templateFilter.Include.BandwidthConstraints == BandwidthConstraints.OnlyAllowed ||
                    reportFilter.Include.BandwidthConstraints == BandwidthConstraints.OnlyAllowed ||
                    bandwidthConstraints == BandwidthConstraints.OnlyAllowed)
                {
                    if (onlyOne)
                    {
                        isConflict = true;
                        return (dataFilter);
                    }
                    dataFilter.Include.BandwidthConstraints = BandwidthConstraints.OnlyAllowed;
                }

                // On the dashboard path the report filter's lists and date type are ignored. The
                // date range is taken as given rather than recalculated, and the template
                // contributes only its include action and policy type.
                if (filter.DashboardFilter)
                {
                    dataFilter.DateRange = filter.DateRange;

                    // Combines the report filter with the filter selected in the dashboards
                    dataFilter.Include.CategoryIds = filter.CategoryID > 0 ? (new[] { filter.CategoryID }).ToList() : null;
                    // Each id greater than zero becomes a one-element list. Zero or a negative id
                    // leaves the list null.
                    dataFilter.Include.DomainIds = filter.DomainID > 0 ? (new[] { filter.DomainID }).ToList() : null;
                    dataFilter.Include.SiteIds = filter.SiteID > 0 ? (new[] { filter.SiteID }).ToList() : null;

                    // A null result from IntersectOneExceptDefault becomes an empty list, so
                    // UserIds is never null on this path.
                    dataFilter.Include.UserIds = (filter.IncludeUsers.IntersectOneExceptDefault(filter.UserID) ?? Enumerable.Empty<long>())
                        .ToList();

                    dataFilter.Include.PolicyIds = filter.PolicyID > 0 ? (new[] { filter.PolicyID }).ToList() : null;
                    // VirusID is cast so the list has the same long element type as the other id
                    // lists.
                    dataFilter.Include.VirusIds = filter.VirusID > 0 ? (new[] { (long)filter.VirusID }).ToList() : null;
                    // A template include action of None is widened to All before the dashboard's
                    // policy action is applied.
                    dataFilter.Include.Action = templateFilter.Include.Action != ActionType.None ?
                        templateFilter.Include.Action : ActionType.All;

                    // The dashboard action may narrow All or Total, or repeat the same action. For
                    // example, a template of None becomes All, and a PolicyAction of Blocked then
                    // gives Blocked. Any other pairing sets the action to None and flags a
                    // conflict.
                    if (filter.PolicyAction != ActionType.All)
                    {
                        if (dataFilter.Include.Action == ActionType.All ||
                            dataFilter.Include.Action == ActionType.Total ||
                            dataFilter.Include.Action == filter.PolicyAction)
                        {
                            dataFilter.Include.Action = filter.PolicyAction;
                        }
                        else
                        {
                            dataFilter.Include.Action = ActionType.None;
                            isConflict = true;
                        }
                    }

                    // Copies the template's policy type unchanged: a value stays a value and null
                    // stays null.
                    dataFilter.Include.PolicyType = templateFilter.Include.PolicyType != null ?
                        (PolicyType?)templateFilter.Include.PolicyType.Value : (PolicyType?)null;

                    // A dashboard policy type fills an empty one. A different value clears the
                    // action to None and flags a conflict, but the method goes on and returns the
                    // filter normally.
                    if (filter.PolicyType != null)
                    {
                        if (dataFilter.Include.PolicyType == null)
                            dataFilter.Include.PolicyType = filter.PolicyType;
                        else if (dataFilter.Include.PolicyType.Value != filter.PolicyType.Value)
                        {
                            dataFilter.Include.Action = ActionType.None;
                            isConflict = true;
                        }
                    }
                }
                else if (ignoreAllFilters)
                {
                    // Keeps only the recalculated date range and the template's name filter. The
                    // bandwidth constraint chosen above is reset to None, and every id list stays
                    // null.
                    dataFilter.DateRange = CalculateCurrentDateRange(reportFilter.DateRangeType, reportFilter.DateRange);
                    dataFilter.Include.Action = ActionType.All;
                    dataFilter.Include.BandwidthConstraints = BandwidthConstraints.None;
                    dataFilter.Exclude.Action = ActionType.None;
                    dataFilter.Exclude.BandwidthConstraints = BandwidthConstraints.None;

                    dataFilter.NameFilter = templateFilter.NameFilter;
                }
                else
                {
                    // Converts the ReporterDataFilter values to DataFilter values
                    // This will set the DateRange filter, the include and exclude bandwidth constraints 
                    // and the action types
                    dataFilter = ConvertReporterDataFilter(reportFilter, dataFilter.Include.BandwidthConstraints);

                    // Combining the action filters
                    dataFilter.Include.Action = CombineActionTypes(templateFilter.Include.Action, reportFilter.Include.Action, true, ref isConflict);
                    // The bandwidth value handed to ConvertReporterDataFilter is read before
                    // dataFilter is replaced, so the combined constraint from above carries over.
                    // Returning here skips the exclude action and every id list.
                    if (isConflict) return dataFilter;
                    dataFilter.Exclude.Action = CombineActionTypes(templateFilter.Exclude.Action, reportFilter.Exclude.Action, false, ref isConflict);
                    if (isConflict) return dataFilter;
                    // Narrows the combined include action by the action type the report itself
                    // asks for. See CombineActionTypeWithReportActionType for the pairs that
                    // clash.
                    dataFilter.Include.Action = CombineActionTypeWithReportActionType(dataFilter.Include.Action, actionType, ref isConflict);

                    // A conflict exists when the exclude action contains every flag of the include
                    // action. For example, excluding Blocked|Category while including Blocked
                    // excludes everything included. A conflict from the previous call is kept as
                    // well.
                    isConflict = isConflict || dataFilter.Exclude.Action.HasFlag(dataFilter.Include.Action);
                    if (isConflict)
                    {
                        // On a conflict the exclude action becomes All. There is no early return,
                        // so the id lists below are still built.
                        dataFilter.Exclude.Action = ActionType.All;
                    }

                    // One resolver serves every user list in this call, and each of its calls
                    // receives the shared groupProblemsOccurred flag.
                    var groupsResolver = new GroupsResolver();
                    // Combining the other filters
                    dataFilter.Exclude.CategoryIds =
                        ConvertStringListToLongIdList(
                            EntityType.Category,
                            CombineLists(templateFilter.Exclude.CategoryIds, reportFilter.Exclude.CategoryIds));

                    // Each pair follows the same pattern. CombineLists appends the report's
                    // strings into the template's list, which changes that list, and the union is
                    // resolved to numeric ids. A non-empty union that matches nothing becomes
                    // [-1].
                    dataFilter.Exclude.DomainIds =
                        ConvertStringListToLongIdList(
                            EntityType.Domain,
                            CombineLists(templateFilter.Exclude.DomainIds, reportFilter.Exclude.DomainIds));

                    dataFilter.Exclude.PolicyIds =
                        ConvertStringListToLongIdList(
                            EntityType.Policy,
                            CombineLists(templateFilter.Exclude.PolicyIds, reportFilter.Exclude.PolicyIds));

                    // When both sides set a different policy type, the report's choice wins.
                    dataFilter.Exclude.PolicyType = CombinePolicyTypes(templateFilter.Exclude.PolicyType, reportFilter.Exclude.PolicyType);

                    dataFilter.Exclude.SiteIds =
                        ConvertStringListToLongIdList(
                            EntityType.Site,
                            CombineLists(templateFilter.Exclude.SiteIds, reportFilter.Exclude.SiteIds));

                    // Within each side, groups and user ids are merged before the two sides are
                    // combined and then resolved as users.
                    dataFilter.Exclude.UserIds =
                        ConvertStringListToLongIdList(
                            EntityType.User,
                            CombineLists(
                                groupsResolver.CombineUsersAndGroups(templateFilter.Exclude.Groups, templateFilter.Exclude.UserIds, ref groupProblemsOccurred),
                                groupsResolver.CombineUsersAndGroups(reportFilter.Exclude.Groups, reportFilter.Exclude.UserIds, ref groupProblemsOccurred)));

                    // File types follow the same union-then-resolve rule as the other exclude
                    // lists.
                    dataFilter.Exclude.FileTypeIds =
                        ConvertStringListToLongIdList(
                            EntityType.FileType,
                            CombineLists(templateFilter.Exclude.FileTypeIds, reportFilter.Exclude.FileTypeIds));

                    // The include lists mirror the exclude lists above, drawing on the Include
                    // parts of both filters.
                    dataFilter.Include.CategoryIds =
                        ConvertStringListToLongIdList(
                            EntityType.Category,
                            CombineLists(templateFilter.Include.CategoryIds, reportFilter.Include.CategoryIds));

                    dataFilter.Include.DomainIds =
                        ConvertStringListToLongIdList(
                            EntityType.Domain,
                            CombineLists(templateFilter.Include.DomainIds, reportFilter.Include.DomainIds));

                    dataFilter.Include.PolicyIds =
                        ConvertStringListToLongIdList(
                            EntityType.Policy,
                            CombineLists(templateFilter.Include.PolicyIds, reportFilter.Include.PolicyIds));

                    // When template and report set different include policy types, the report's
                    // type is used.
                    dataFilter.Include.PolicyType = CombinePolicyTypes(templateFilter.Include.PolicyType, reportFilter.Include.PolicyType);

                    dataFilter.Include.SiteIds =
                        ConvertStringListToLongIdList(
                            EntityType.Site,
                            CombineLists(templateFilter.Include.SiteIds, reportFilter.Include.SiteIds));

                    // Include user lists are resolved like the exclude user lists: groups are
                    // merged into users on each side before the union is resolved.
                    dataFilter.Include.UserIds =
                        ConvertStringListToLongIdList(
                            EntityType.User,
                            CombineLists(
                                groupsResolver.CombineUsersAndGroups(templateFilter.Include.Groups, templateFilter.Include.UserIds, ref groupProblemsOccurred),
                                groupsResolver.CombineUsersAndGroups(reportFilter.Include.Groups, reportFilter.Include.UserIds, ref groupProblemsOccurred)));

                    // Include file types follow the same union-then-resolve rule as the other
                    // include lists.
                    dataFilter.Include.FileTypeIds =
                        ConvertStringListToLongIdList(
                            EntityType.FileType,
                            CombineLists(templateFilter.Include.FileTypeIds, reportFilter.Include.FileTypeIds));

                    // Restricts the merged users to filter.IncludeUsers. For example, [5,7]
                    // against [7,9] gives [7], and [5] against [9] gives no match and becomes [-1]
                    // so the list does not end up empty. An empty merged list takes the
                    // IncludeUsers list itself.
                    if (!filter.IncludeUsers.IsNullOrEmpty())
                    {
                        dataFilter.Include.UserIds = dataFilter.Include.UserIds ?? new List<long>();
                        if (dataFilter.Include.UserIds.Count > 0)
                        {
                            dataFilter.Include.UserIds = dataFilter.Include.UserIds.Where(u => filter.IncludeUsers.Contains(u)).ToList();
                            // The list was just created by ToList, so this test can only find it
                            // empty.
                            if (dataFilter.Include.UserIds.IsNullOrEmpty())
                                dataFilter.Include.UserIds.Add(-1);
                        }
                        else
                            dataFilter.Include.UserIds = filter.IncludeUsers;
                    }
                }
                return (dataFilter);
            }
        }

        /// <summary>
        /// Does the same job as CombineDataFilters for search data, without actions or bandwidth.
        /// User and engine ids become int lists, and search terms stay as trimmed text rather than
        /// being resolved. Dashboard search terms are looked up by id and replaced with the term's
        /// name. groupProblemsOccurred is only ever set, never cleared.
        /// </summary>
        internal SearchDataFilter CombineSearchDataFilters(ReporterSearchDataFilter templateFilter, ReporterSearchDataFilter reportFilter, bool ignoreAllFilters, ReporterBasicFilter filter, ref bool groupProblemsOccurred)
        {
            using (new ActivityTracerScope(Log.Trace, "Combine search data filters"))
            {
                // As in CombineDataFilters, these assignments change the caller's filter objects
                // so later code can dereference Include and Exclude freely.
                if (templateFilter.Exclude == null) templateFilter.Exclude = new ReporterBasicSearchDataFilter();
                if (reportFilter.Exclude == null) reportFilter.Exclude = new ReporterBasicSearchDataFilter();
                if (templateFilter.Include == null) templateFilter.Include = new ReporterBasicSearchDataFilter();
                if (reportFilter.Include == null) reportFilter.Include = new ReporterBasicSearchDataFilter();

                SearchDataFilter searchDataFilter = new SearchDataFilter();
                searchDataFilter.Include = new BasicSearchDataFilter();
                searchDataFilter.Exclude = new BasicSearchDataFilter();

                // Local replacement only, because the caller's argument is not passed by ref.
                filter = filter ?? new ReporterBasicFilter();

                if (filter.DashboardFilter)
                {
                    searchDataFilter.DateRange = filter.DateRange;

                    // Combines the report filter with the filter selected in the dashboards
                    searchDataFilter.Include.EngineIDs = filter.EngineID > 0 ? (new[] { filter.EngineID }).ToList() : null;

                    // A null IncludeUsers is treated as empty. Each long id is cast to int to
                    // match the int UserIDs list before intersecting with the dashboard's user id.
                    searchDataFilter.Include.UserIDs = ((filter.IncludeUsers ?? new List<long>()).Select(u => ((int)u))
                        .IntersectOneExceptDefault((int)filter.UserID) ?? Enumerable.Empty<int>())
                        .ToList();

                    if (filter.SearchTermID > 0)
                    {
                        // A term id that resolves to no record leaves SearchTerms null instead of
                        // holding a name.
                        var searchData = DataLayer.GetSearchEntityData(SearchEntityType.SearchTerm, filter.SearchTermID);
                        searchDataFilter.Include.SearchTerms = searchData != null ? new List<string>() { searchData.Name } : null;
                    }
                    else
                    {
                        searchDataFilter.Include.SearchTerms = null;
                    }
                }
                else if (ignoreAllFilters)
                {
                    // Only the recalculated date range and the template's name filter are kept.
                    // Every list stays null.
                    searchDataFilter.DateRange = CalculateCurrentDateRange(reportFilter.DateRangeType, reportFilter.DateRange);
                    searchDataFilter.NameFilter = templateFilter.NameFilter;

                }
                else
                {
                    // One resolver is used for both the exclude and include user lists in this
                    // call.
                    var groupsResolver = new GroupsResolver();

                    // Converts the ReporterSearchDataFilter values to SearchDataFilter values
                    searchDataFilter = ConvertReporterSearchDataFilter(reportFilter);
                    searchDataFilter.Exclude.EngineIDs =
                        ConvertStringListToIntIdList(
                            SearchEntityType.SearchEngine,
                            CombineLists(templateFilter.Exclude.EngineIDs, reportFilter.Exclude.EngineIDs));
                    // The combined SearchTermIDs strings are only trimmed, not resolved through
                    // DataLayer, so they are used as term text.
                    searchDataFilter.Exclude.SearchTerms = TrimSearchTerms(
                        CombineLists(templateFilter.Exclude.SearchTermIDs, reportFilter.Exclude.SearchTermIDs));

                    // Groups and user ids are merged per side, combined, and then resolved as
                    // search users into int ids.
                    searchDataFilter.Exclude.UserIDs =
                        ConvertStringListToIntIdList(
                            SearchEntityType.User,
                            CombineLists(
                                groupsResolver.CombineUsersAndGroups(templateFilter.Exclude.Groups, templateFilter.Exclude.UserIDs, ref groupProblemsOccurred),
                                groupsResolver.CombineUsersAndGroups(reportFilter.Exclude.Groups, reportFilter.Exclude.UserIDs, ref groupProblemsOccurred)));

                    // Include engine and user lists follow the exclude pattern. The CombineLists
                    // call appends into the template's include lists.
                    searchDataFilter.Include.EngineIDs =
                        ConvertStringListToIntIdList(
                            SearchEntityType.SearchEngine,
                            CombineLists(templateFilter.Include.EngineIDs, reportFilter.Include.EngineIDs));
                    searchDataFilter.Include.SearchTerms =
                        TrimSearchTerms(
                        CombineLists(templateFilter.Include.SearchTermIDs, reportFilter.Include.SearchTermIDs));
                    searchDataFilter.Include.UserIDs =
                        ConvertStringListToIntIdList(
                            SearchEntityType.User,
                            CombineLists(
                                groupsResolver.CombineUsersAndGroups(templateFilter.Include.Groups, templateFilter.Include.UserIDs, ref groupProblemsOccurred),
                                groupsResolver.CombineUsersAndGroups(reportFilter.Include.Groups, reportFilter.Include.UserIDs, ref groupProblemsOccurred)));

                    // Applies the same IncludeUsers restriction as CombineDataFilters, including
                    // the [-1] placeholder when the intersection is empty, but with int ids.
                    if (!filter.IncludeUsers.IsNullOrEmpty())
                    {
                        searchDataFilter.Include.UserIDs = searchDataFilter.Include.UserIDs ?? new List<int>();
                        if (searchDataFilter.Include.UserIDs.Count > 0)
                        {
                            searchDataFilter.Include.UserIDs = searchDataFilter.Include.UserIDs.Where(u => filter.IncludeUsers.Contains(u)).ToList();
                            if (searchDataFilter.Include.UserIDs.IsNullOrEmpty())
                                searchDataFilter.Include.UserIDs.Add(-1);
                        }
                        else
                            searchDataFilter.Include.UserIDs = filter.IncludeUsers.Select(u => ((int)u)).ToList();
                    }
                }
                return (searchDataFilter);
            }
        }

        /// <summary>
        /// Returns a new list of trimmed strings and leaves the input list unchanged. A null input
        /// gives null.
        /// </summary>
        private List<string> TrimSearchTerms(IList<string> searchTermsList)
        {
            if (searchTermsList == null)
                return null;
            List<String> trimedSearchTermList = searchTermsList.Select(s => s.Trim()).ToList();
            return trimedSearchTermList;
        }

        /// <summary>
        /// Volume cannot be measured on allowed-only traffic, and Bandwidth cannot be measured on
        /// blocked-only traffic. Every other pairing is accepted.
        /// </summary>
        internal bool IsMetricsConflict(Metric metric, BandwidthConstraints bandwidthConstraints)
        {
            if (metric == Metric.Volume && bandwidthConstraints == BandwidthConstraints.OnlyAllowed)
                return true;
            if (metric == Metric.Bandwidth && bandwidthConstraints == BandwidthConstraints.OnlyBlocked)
                return true;
            return false;
        }

        /// <summary>
        /// Report All keeps the filter's action. Report Blocked clashes with filter Total,
        /// Category, Virus, Infected or Malicious. Report Total clashes with filter Blocked. When
        /// the filter is All, the report's action replaces it. Otherwise the filter's action is
        /// returned, even after a conflict is flagged.
        /// </summary>
        internal ActionType CombineActionTypeWithReportActionType(ActionType filterActionType, ActionType reportActionType, ref bool isConflict)
        {
            if (reportActionType == ActionType.All)
                return filterActionType;
            if (reportActionType == ActionType.Blocked)
            {
                if (filterActionType == ActionType.Total ||
                    filterActionType == ActionType.Category ||
                    filterActionType == ActionType.Virus ||
                    filterActionType == ActionType.Infected ||
                    filterActionType == ActionType.Malicious)
                    isConflict = true;
                if (filterActionType == ActionType.All)
                    return reportActionType;
                else
                    return filterActionType;
            }
            if (reportActionType == ActionType.Total)
            {
                if (filterActionType == ActionType.Blocked)
                    isConflict = true;

                if (filterActionType == ActionType.All)
                    return reportActionType;
                else
                    return filterActionType;
            }
            return filterActionType;
        }

        /// <summary>
        /// ActionType is combined as bit flags. Equal values, or All or None on either side, simply
        /// pick a value. For an include, the template's flags must be a subset of the report's. A
        /// Total template is instead tested against the mask 94. On success the template's action
        /// is kept, or the report's when the template is Total. For an exclude the two are ORed,
        /// and the result clashes when it overlaps All or covers every bit of the masks 65 or 31.
        /// </summary>
        internal ActionType CombineActionTypes(ActionType templateActionType, ActionType reportFilterActionType, bool isInclude, ref bool isConflict)
        {
            if (templateActionType == reportFilterActionType) return templateActionType;
            if (templateActionType == ActionType.All || templateActionType == ActionType.None)
                return reportFilterActionType;
            if (reportFilterActionType == ActionType.All || reportFilterActionType == ActionType.None)
                return templateActionType;

            if (isInclude)
            {
                if (((templateActionType & reportFilterActionType) != templateActionType && templateActionType != ActionType.Total) ||
                    (templateActionType == ActionType.Total && ((int)reportFilterActionType & 94) == 0 &&
                    reportFilterActionType != ActionType.All))
                {
                    isConflict = true;
                    return ActionType.None;
                }
                else if (templateActionType != ActionType.Total)
                    return templateActionType;
                else return reportFilterActionType;
            }
            else
            {
                ActionType exactOption = templateActionType | reportFilterActionType;
                if (((int)exactOption & (int)ActionType.All) != 0 ||
                    ((int)exactOption & 65) == 65 ||
                    ((int)exactOption & 31) == 31)
                    isConflict = true;
                return exactOption;
            }
        }

        /// <summary>
        /// A null on either side yields the other side. When both are set and differ, the report's
        /// value wins.
        /// </summary>
        internal PolicyType? CombinePolicyTypes(PolicyType? templatePolicyType, PolicyType? reportFilterPolicyType)
        {
            if (templatePolicyType == reportFilterPolicyType) return templatePolicyType;
            if (templatePolicyType == null) return reportFilterPolicyType;
            if (reportFilterPolicyType == null) return templatePolicyType;
            return reportFilterPolicyType;
        }

        /// <summary>
        /// Builds new DateRange, Include, Exclude and list objects so that later in-place changes,
        /// such as CombineLists appending items or CombineDataFilters filling empty parts, do not
        /// reach the original. Only the members assigned here carry over; for example, Groups and
        /// Exclude.BandwidthConstraints keep their defaults in the copy.
        /// </summary>
        internal ReporterDataFilter CopyReporterDataFilter(ReporterDataFilter originalFilter)
        {
            ReporterDataFilter returnFilter = new ReporterDataFilter();
            // A null date range stays null in the copy instead of becoming an empty range.
            if (originalFilter.DateRange != null)
            {
                returnFilter.DateRange = new DateRange();
                returnFilter.DateRange.End = originalFilter.DateRange.End;
                returnFilter.DateRange.Start = originalFilter.DateRange.Start;
            }
            returnFilter.DateRangeType = originalFilter.DateRangeType;

            // A missing Exclude or Include stays null in the copy. Each list inside is copied only
            // when present.
            if (originalFilter.Exclude != null)
            {
                returnFilter.Exclude = new ReporterBasicDataFilter();
                returnFilter.Exclude.Action = originalFilter.Exclude.Action;
                if (originalFilter.Exclude.CategoryIds != null)
                    returnFilter.Exclude.CategoryIds = new List<string>(originalFilter.Exclude.CategoryIds);
                if (originalFilter.Exclude.DomainIds != null)
                    returnFilter.Exclude.DomainIds = new List<string>(originalFilter.Exclude.DomainIds);
                if (originalFilter.Exclude.PolicyIds != null)
                    returnFilter.Exclude.PolicyIds = new List<string>(originalFilter.Exclude.PolicyIds);
                if (originalFilter.Exclude.SiteIds != null)
                    returnFilter.Exclude.SiteIds = new List<string>(originalFilter.Exclude.SiteIds);
                if (originalFilter.Exclude.UserIds != null)
                    returnFilter.Exclude.UserIds = new List<string>(originalFilter.Exclude.UserIds);
                if (originalFilter.Exclude.FileTypeIds != null)
                    returnFilter.Exclude.FileTypeIds = new List<string>(originalFilter.Exclude.FileTypeIds);
                returnFilter.Exclude.PolicyType = originalFilter.Exclude.PolicyType;
            }

            if (originalFilter.Include != null)
            {
                returnFilter.Include = new ReporterBasicDataFilter();
                returnFilter.Include.Action = originalFilter.Include.Action;
                if (originalFilter.Include.CategoryIds != null)
                    returnFilter.Include.CategoryIds = new List<string>(originalFilter.Include.CategoryIds);
                if (originalFilter.Include.DomainIds != null)
                    returnFilter.Include.DomainIds = new List<string>(originalFilter.Include.DomainIds);
                if (originalFilter.Include.PolicyIds != null)
                    returnFilter.Include.PolicyIds = new List<string>(originalFilter.Include.PolicyIds);
                if (originalFilter.Include.SiteIds != null)
                    returnFilter.Include.SiteIds = new List<string>(originalFilter.Include.SiteIds);
                if (originalFilter.Include.UserIds != null)
                    returnFilter.Include.UserIds = new List<string>(originalFilter.Include.UserIds);
                if (originalFilter.Include.FileTypeIds != null)
                    returnFilter.Include.FileTypeIds = new List<string>(originalFilter.Include.FileTypeIds);
                returnFilter.Include.PolicyType = originalFilter.Include.PolicyType;
                returnFilter.Include.BandwidthConstraints = originalFilter.Include.BandwidthConstraints;
            }

            returnFilter.NameFilter = originalFilter.NameFilter;

            return (returnFilter);
        }

        /// <summary>
        /// Copies a search filter in the same way, with fresh lists for engines, search terms and
        /// users. Groups are not assigned, so they keep their defaults in the copy.
        /// </summary>
        internal ReporterSearchDataFilter CopyReporterSearchDataFilter(ReporterSearchDataFilter originalSearchFilter)
        {
            ReporterSearchDataFilter returnSearchFilter = new ReporterSearchDataFilter();
            if (originalSearchFilter.DateRange != null)
            {
                returnSearchFilter.DateRange = new DateRange();
                returnSearchFilter.DateRange.End = originalSearchFilter.DateRange.End;
                returnSearchFilter.DateRange.Start = originalSearchFilter.DateRange.Start;
            }
            returnSearchFilter.DateRangeType = originalSearchFilter.DateRangeType;

            if (originalSearchFilter.Exclude != null)
            {
                returnSearchFilter.Exclude = new ReporterBasicSearchDataFilter();
                if (originalSearchFilter.Exclude.EngineIDs != null)
                    returnSearchFilter.Exclude.EngineIDs = new List<string>(originalSearchFilter.Exclude.EngineIDs);
                if (originalSearchFilter.Exclude.SearchTermIDs != null)
                    returnSearchFilter.Exclude.SearchTermIDs = new List<string>(originalSearchFilter.Exclude.SearchTermIDs);
                if (originalSearchFilter.Exclude.UserIDs != null)
                    returnSearchFilter.Exclude.UserIDs = new List<string>(originalSearchFilter.Exclude.UserIDs);
            }
            if (originalSearchFilter.Include != null)
            {
                returnSearchFilter.Include = new ReporterBasicSearchDataFilter();
                if (originalSearchFilter.Include.EngineIDs != null)
                    returnSearchFilter.Include.EngineIDs = new List<string>(originalSearchFilter.Include.EngineIDs);
                if (originalSearchFilter.Include.SearchTermIDs != null)
                    returnSearchFilter.Include.SearchTermIDs = new List<string>(originalSearchFilter.Include.SearchTermIDs);
                if (originalSearchFilter.Include.UserIDs != null)
                    returnSearchFilter.Include.UserIDs = new List<string>(originalSearchFilter.Include.UserIDs);
            }

            returnSearchFilter.NameFilter = originalSearchFilter.NameFilter;

            return (returnSearchFilter);
        }

        /// <summary>
        /// Adds in dataFilter a filter on specified entityType, with the specified value
        /// </summary>        
        internal void SegmentDataFilter(ReporterDataFilter requestFilter, ReporterDataFilter templateFilter, EntityType entityType, string value)
        {
            // A missing request Include is created with Action All, while a missing template
            // Include gets the default action. After this, both filters have an Include to write
            // into.
            if (requestFilter.Include == null) requestFilter.Include = new ReporterBasicDataFilter() { Action = ActionType.All };
            if (templateFilter.Include == null) templateFilter.Include = new ReporterBasicDataFilter();

            switch (entityType)
            {
                case EntityType.Category:
                    // Each case replaces the whole list in both filters with a single value,
                    // discarding whatever ids were there before.
                    requestFilter.Include.CategoryIds = new List<string>();
                    requestFilter.Include.CategoryIds.Add(value);
                    templateFilter.Include.CategoryIds = new List<string>();
                    templateFilter.Include.CategoryIds.Add(value);
                    break;
                case EntityType.Domain:
                    requestFilter.Include.DomainIds = new List<string>();
                    requestFilter.Include.DomainIds.Add(value);
                    templateFilter.Include.DomainIds = new List<string>();
                    templateFilter.Include.DomainIds.Add(value);
                    break;
                // Group and user values both end up in UserIds, after being de-anonymized as User
                // entities.
                case EntityType.Group:
                case EntityType.User:
                    requestFilter.Include.UserIds = new List<string>();
                    requestFilter.Include.UserIds.Add(DataAnonymizer.DeAnonymizeEntity(EntityType.User, value, true));
                    templateFilter.Include.UserIds = new List<string>();
                    templateFilter.Include.UserIds.Add(DataAnonymizer.DeAnonymizeEntity(EntityType.User, value, true));
                    break;
                case EntityType.Policy:
                    requestFilter.Include.PolicyIds = new List<string>();
                    requestFilter.Include.PolicyIds.Add(value);
                    templateFilter.Include.PolicyIds = new List<string>();
                    templateFilter.Include.PolicyIds.Add(value);
                    break;
                case EntityType.Site:
                    requestFilter.Include.SiteIds = new List<string>();
                    requestFilter.Include.SiteIds.Add(value);
                    templateFilter.Include.SiteIds = new List<string>();
                    templateFilter.Include.SiteIds.Add(value);
                    break;
                default:
                    // An unsupported entity type is only logged. Apart from any Include created
                    // above, both filters stay unchanged.
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unknown entity type:" + entityType);
                    break;
            }
        }

        /// <summary>
        /// Adds in dataFilter a filter on specified entityType, with the specified value
        /// </summary>        
        internal void SegmentSearchDataFilter(ReporterSearchDataFilter requestFilter, ReporterSearchDataFilter templateFilter, SearchEntityType searchEntityType, string value)
        {
            // The search variant does not de-anonymize user values and leaves a new Include's
            // action at its default.
            if (requestFilter.Include == null) requestFilter.Include = new ReporterBasicSearchDataFilter();
            if (templateFilter.Include == null) templateFilter.Include = new ReporterBasicSearchDataFilter();

            switch (searchEntityType)
            {
                // As in SegmentDataFilter, each case overwrites the list in both filters with just
                // the given value.
                case SearchEntityType.SearchEngine:
                    requestFilter.Include.EngineIDs = new List<string>();
                    requestFilter.Include.EngineIDs.Add(value);
                    templateFilter.Include.EngineIDs = new List<string>();
                    templateFilter.Include.EngineIDs.Add(value);
                    break;
                case SearchEntityType.SearchTerm:
                    requestFilter.Include.SearchTermIDs = new List<string>();
                    requestFilter.Include.SearchTermIDs.Add(value);
                    templateFilter.Include.SearchTermIDs = new List<string>();
                    templateFilter.Include.SearchTermIDs.Add(value);
                    break;
                case SearchEntityType.User:
                    requestFilter.Include.UserIDs = new List<string>();
                    requestFilter.Include.UserIDs.Add(value);
                    templateFilter.Include.UserIDs = new List<string>();
                    templateFilter.Include.UserIDs.Add(value);
                    break;
                default:
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unknown search entity type:" + searchEntityType);
                    break;
            }
        }

        /// <summary>
        /// Both null gives None. A null template yields the report's metric. Otherwise the
        /// precedence is All, then None, Volume, Bandwidth, Requests and Hits, checked against
        /// either side. For example, template Bandwidth with report Requests gives Bandwidth. A
        /// null report with template Requests gives Requests.
        /// </summary>
        internal Metric CombineMetrics(Metric? templateMetric, Metric? reportMetric)
        {
            if (templateMetric == null && reportMetric == null)
                return Metric.None;
            if (templateMetric == null)
                return reportMetric.Value;
            if (reportMetric == Metric.All || templateMetric == Metric.All)
                return Metric.All;
            if (reportMetric == Metric.None || templateMetric == Metric.None)
                return Metric.None;
            if (reportMetric == Metric.Volume || templateMetric == Metric.Volume)
                return Metric.Volume;
            if (reportMetric == Metric.Bandwidth || templateMetric == Metric.Bandwidth)
                return Metric.Bandwidth;
            if (reportMetric == Metric.Requests || templateMetric == Metric.Requests)
                return Metric.Requests;
            return Metric.Hits;
        }

        #endregion

        #region Support Methods

        /// <summary>
        /// Null stays null and an empty list stays empty. User lists of 200 or more are sent to
        /// DataLayer in batches of 200; for example, 450 names go as 200, 200 and 50. If nothing
        /// resolves, the result is [-1], so an unknown name cannot turn into an empty, unrestricted
        /// list.
        /// </summary>
        private IList<long> ConvertStringListToLongIdList(EntityType entityType, IList<string> list)
        {
            if (list == null)
                return null;
            if (list.Count == 0)
                return new List<long>();
            List<EntityInfo> entityInfoList = new List<EntityInfo>();

            // Non-user types and short user lists are resolved in a single call.
            if (entityType != EntityType.User || list.Count < 200)
                entityInfoList = DataLayer.GetEntityList(entityType, list).ToList();
            else
            {
                while (list.Count > 0)
                {
                    List<string> tempList = list.Take(200).ToList();
                    List<EntityInfo> tempEntityInfoList = DataLayer.GetEntityList(entityType, tempList).ToList();
                    if (tempEntityInfoList.Count > 0)
                        entityInfoList.AddRange(tempEntityInfoList);
                    // Reassigns only the local variable to the items not yet sent, so the caller's
                    // list is never shortened. The loop ends once every item has been sent.
                    list = list.Skip(tempList.Count).ToList();
                }
            }
            if (entityInfoList.Count == 0)
                return new List<long>() { -1 };
            else
                return entityInfoList.Select(e => e.Id).ToList();
        }

        /// <summary>
        /// Null stays null. There is no batching, and DataLayer is called even for an empty list. A
        /// non-empty list with no matches gives [-1]. Partial matches keep only the ids that
        /// resolved, each cast to int.
        /// </summary>
        private IList<int> ConvertStringListToIntIdList(SearchEntityType searchEntityType, IList<string> list)
        {
            if (list == null)
                return null;
            var returnList = new List<int>();
            var entityInfoList = DataLayer.GetSearchEntityList(searchEntityType, list).ToList();

            if ((list.Count > 0) && (entityInfoList.Count == 0))
                returnList.Add(-1);

            foreach (var entity in entityInfoList)
            {
                returnList.Add((int)entity.Id);
            }

            return returnList;
        }

        /// <summary>
        /// Ranges use local time and end one millisecond before the next day or period starts.
        /// Weeks start on Sunday because DayOfWeek counts Sunday as 0. For example, on a Wednesday
        /// (3) ThisWeek starts three days back, and LastWeek covers the seven days before that
        /// Sunday.
        /// </summary>
        public DateRange CalculateCurrentDateRange(DateRangeType dateRangeType, DateRange dateRange)
        {
            DateRange returnDateRange = new DateRange();
            switch (dateRangeType)
            {
                // The given range object is returned as it is, not copied, and may be null.
                case DateRangeType.UserSelected:
                    returnDateRange = dateRange;
                    break;
                case DateRangeType.Today:
                    returnDateRange.Start = DateTime.Now.Date;
                    // The end of the day is 00:00 plus 24 hours minus 1 ms, which is 23:59:59.999.
                    returnDateRange.End = DateTime.Now.Date.AddHours(24).AddMilliseconds(-1);
                    break;
                case DateRangeType.Yesterday:
                    returnDateRange.Start = DateTime.Now.AddDays(-1).Date;
                    returnDateRange.End = DateTime.Now.AddDays(-1).Date.AddHours(24).AddMilliseconds(-1);
                    break;
                case DateRangeType.ThisWeek:
                    returnDateRange.Start = DateTime.Now.Date.AddDays(-(int)DateTime.Now.DayOfWeek);
                    returnDateRange.End = DateTime.Now.Date.AddHours(24).AddMilliseconds(-1);
                    break;
                case DateRangeType.LastWeek:
                    returnDateRange.Start = DateTime.Now.Date.AddDays(-(int)DateTime.Now.DayOfWeek - 7);
                    returnDateRange.End = DateTime.Now.Date.AddDays(-(int)DateTime.Now.DayOfWeek).AddMilliseconds(-1);
                    break;
                case DateRangeType.ThisMonth:
                    // Subtracting Day-1 days moves back to the 1st of the month. For example, on
                    // the 15th it goes back 14 days.
                    returnDateRange.Start = DateTime.Now.Date.AddDays(1 - DateTime.Now.Day);
                    returnDateRange.End = DateTime.Now.Date.AddHours(24).AddMilliseconds(-1);
                    break;
                case DateRangeType.LastMonth:
                    returnDateRange.Start = DateTime.Now.Date.AddDays(1 - DateTime.Now.Day).AddMonths(-1);
                    // Ends 1 ms before midnight on the 1st of the current month, which is the last
                    // moment of the previous month.
                    returnDateRange.End = new DateTime(DateTime.Now.Year, DateTime.Now.Month,1).AddMilliseconds(-1);
                    break;
                default:
                    // An unknown type is logged and returns a new DateRange left at its defaults.
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Unknown daterange type:" + dateRangeType);
                    break;
            }
            return (returnDateRange);
        }

        /// <summary>
        /// Copies only the date range, actions and bandwidth constraints, and leaves every id list
        /// for the caller to fill. The include bandwidth comes from the parameter, while the
        /// exclude bandwidth comes from the filter. Include and Exclude must already be non-null.
        /// </summary>
        private DataFilter ConvertReporterDataFilter(ReporterDataFilter reporterDataFilter, BandwidthConstraints bandwidthConstraints)
        {
            DataFilter dataFilter = new DataFilter();
            dataFilter.DateRange = CalculateCurrentDateRange(reporterDataFilter.DateRangeType, reporterDataFilter.DateRange);
            dataFilter.Exclude = new BasicDataFilter();
            dataFilter.Exclude.Action = reporterDataFilter.Exclude.Action;
            dataFilter.Exclude.BandwidthConstraints = reporterDataFilter.Exclude.BandwidthConstraints;
            dataFilter.Include = new BasicDataFilter();
            dataFilter.Include.Action = reporterDataFilter.Include.Action;
            dataFilter.Include.BandwidthConstraints = bandwidthConstraints;
            return (dataFilter);
        }

        /// <summary>
        /// Sets only the recalculated date range and gives Include and Exclude new empty parts for
        /// the caller to fill.
        /// </summary>
        private SearchDataFilter ConvertReporterSearchDataFilter(ReporterSearchDataFilter reporterSearchDataFilter)
        {
            SearchDataFilter dataFilter = new SearchDataFilter();
            dataFilter.DateRange = CalculateCurrentDateRange(reporterSearchDataFilter.DateRangeType, reporterSearchDataFilter.DateRange);
            dataFilter.Exclude = new BasicSearchDataFilter();
            dataFilter.Include = new BasicSearchDataFilter();
            return (dataFilter);
        }

        /// <summary>
        /// Appends list2's items that are missing from list1 into list1 itself and returns list1.
        /// Duplicates already in list1 stay. When one list is null, the other is returned as the
        /// same object, not a copy.
        /// </summary>
        private IList<long> CombineLists(IList<long> list1, IList<long> list2)
        {
            if (list1 == null && list2 == null)
                return null;
            if (list1 == null)
                return list2;
            if (list2 == null)
                return list1;
            foreach (long id in list2)
            {
                if (!list1.Contains(id))
                    list1.Add(id);
            }
            return (list1);
        }

        /// <summary>
        /// Works the same way for strings. For example, [a, b] combined with [b, c] turns list1
        /// into [a, b, c].
        /// </summary>
        private IList<string> CombineLists(IList<string> list1, IList<string> list2)
        {
            if (list1 == null && list2 == null)
                return null;
            if (list1 == null)
                return list2;
            if (list2 == null)
                return list1;
            foreach (string str in list2)
            {
                if (!list1.Contains(str))
                    list1.Add(str);
            }
            return (list1);
        }

        /// <summary>
        /// With no tables, it returns a new empty table named tableName. Otherwise the first table
        /// is returned, with the rows of the later tables imported into it. That table is changed
        /// in place, and tableName is not applied to it. A table whose column count differs, with
        /// names not compared, gives null.
        /// </summary>
        public DataTable CreateFinalDatatable(List<DataTable> dataTables, DALMethod dalMethod, string tableName)
        {
            DataTable returnDatatable = new DataTable(tableName);

            if (dataTables == null || dataTables.Count == 0)
                return returnDatatable;

            // Hour and day chart data always go through the merge path, even for a single table.
            // With one table, the loop below does not run and the first table is still returned.
            if (dataTables.Count == 1 && dalMethod != DALMethod.GetChartDataHours && dalMethod != DALMethod.GetChartDataDays)
                return dataTables[0];

            returnDatatable = dataTables[0];
            for (int tableIndex = 1; tableIndex < dataTables.Count; tableIndex++)
            {
                if(returnDatatable.Columns.Count != dataTables[tableIndex].Columns.Count)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Error creating final data table: table columns count is different!");
                    return (null);
                }
                foreach (DataRow row in dataTables[tableIndex].Rows)
                {
                    returnDatatable.ImportRow(row); 
                }
            }
            return (returnDatatable);
        }

        /// <summary>
        /// Each listed member maps to its own name. Any other value gives the "DALMethod:" prefix
        /// followed by the enum's ToString text.
        /// </summary>
        public string DisplayDALMethodName(DALMethod dalMethod)
        {
            string dalMethodName = "";
            switch (dalMethod)
            {
                case DALMethod.CalculatePeakDay:
                    dalMethodName = "CalculatePeakDay";
                    break;
                case DALMethod.CalculateSum:
                    dalMethodName = "CalculateSum";
                    break;
                case DALMethod.GetChartDataCustom:
                    dalMethodName = "GetChartDataCustom";
                    break;
                case DALMethod.GetChartDataDays:
                    dalMethodName = "GetChartDataDays";
                    break;
                case DALMethod.GetChartDataHours:
                    dalMethodName = "GetChartDataHours";
                    break;
                case DALMethod.GetCount:
                    dalMethodName = "GetCount";
                    break;
                case DALMethod.GetEntitiesStatistics:
                    dalMethodName = "GetEntitiesStatistics";
                    break;
                case DALMethod.GetEntityData:
                    dalMethodName = "GetEntityData";
                    break;
                case DALMethod.GetFirstHitTime:
                    dalMethodName = "GetFirstHitTime";
                    break;
                case DALMethod.GetHitsCount:
                    dalMethodName = "GetHitsCount";
                    break;
                case DALMethod.GetLastHitTime:
                    dalMethodName = "GetLastHitTime";
                    break;
                case DALMethod.GetRank:
                    dalMethodName = "GetRank";
                    break;
                case DALMethod.GetSearchChartDataCustom:
                    dalMethodName = "GetSearchChartDataCustom";
                    break;
                case DALMethod.GetSearchChartDataDays:
                    dalMethodName = "GetSearchChartDataDays";
                    break;
                case DALMethod.GetSearchChartDataHours:
                    dalMethodName = "GetSearchChartDataHours";
                    break;
                case DALMethod.GetSearchEntitiesStatistics:
                    dalMethodName = "GetSearchEntitiesStatistics";
                    break;
                case DALMethod.GetSearchEntityList:
                    dalMethodName = "GetSearchEntityList";
                    break;
                case DALMethod.GetSearchHitsCount:
                    dalMethodName = "GetSearchHitsCount";
                    break;
                case DALMethod.GetSearchRequests:
                    dalMethodName = "GetSearchRequests";
                    break;
                case DALMethod.GetSurfTime:
                    dalMethodName = "GetSurfTime";
                    break;
                case DALMethod.GetTopEntity:
                    dalMethodName = "GetTopEntity";
                    break;
                case DALMethod.GetWebRequests:
                    dalMethodName = "GetWebRequests";
                    break;
                default:
                    dalMethodName = "DALMethod:" + dalMethod;
                    break;
            }
            return dalMethodName;
        }

        #endregion
    }
}
