/*
 * Static guard methods that a data-access call can run before querying: each throws
 * ArgumentException on the first rule its arguments break and returns silently otherwise. Most of
 * the public methods start with DoSyntacticFilterValidation. That method checks the date range
 * through DoSyntacticRangeValidation and refuses two action values. The caller-specific rules come
 * after it: allowed entity types, caps on the span of the range, bans on real-file-type filters
 * and bandwidth constraints, and sort-column lists taken from DoSortingValidation,
 * DoWebRequestsSortingValidation or an inline list. Paging is checked by DoPagingValidation. The
 * class keeps no state besides one constant, so the order of the checks inside a method alone
 * decides which message a bad request gets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal
{
    /// <summary>
    ///  Define the argument errors that should cause the ArgumentException to be raised
    /// </summary>
    internal class ParameterValidator
    {
        #region Constants

        /// <summary>
        /// Lower bound used by DoPagingValidation for PageInfo.RecordCount: -1 and every larger
        /// value pass, so a count of 0 is also accepted, while -2 or below throws.
        /// </summary>
        private const int GetAllSortingConstant = -1;

        #endregion

        #region Public methods
        #region ExternalDataAccess data

        #region GetCount
        public static void ValidateGetCount(EntityType type, DataFilter filter)
        {
            // Range and action values are checked first, so a malformed range is reported before
            // an unsupported entity type.
            DoSyntacticFilterValidation(filter, true);

            // Valid types
            if (type != EntityType.Category &&
                type != EntityType.Domain &&
                type != EntityType.Policy &&
                type != EntityType.Site &&
                type != EntityType.User &&
                type != EntityType.Group)
            {
                // Group is accepted here but not in the type lists of
                // ValidateGetEntitiesStatistics or ValidateGetRank; any other EntityType, such as
                // IP or Virus, ends at this throw.
                throw new ArgumentException("Cannot calculate count for entry: {0}", type.ToString());
            }
        }

        public static void ValidateGetHitsCount(DataFilter filter)
        {
            DoSyntacticFilterValidation(filter, true);

            // End minus Start is never negative at this point, because the syntactic check above
            // already refused a Start later than End.
            TimeSpan timeInterval = filter.DateRange.End - filter.DateRange.Start;
            if(DataFilterUtils.AppliesToConstraintBandwidth(filter))
            {
                // With a bandwidth constraint the range may span at most one day, measured in
                // fractional days: midnight to the next midnight is 1.0 and passes, while 25 hours
                // is about 1.04 and throws. Real file types are refused in that case whatever the
                // span.
                if(timeInterval.TotalDays > 1 || DataFilterUtils.AppliesToRealFileTypes(filter))
                {
                    throw new ArgumentException("Unable to calculate hits count with bandwidth constraints");
                }
            }
        }

        #endregion

        #region GetEntitiesStatistics
        public static void ValidateGetEntitiesStatistics(EntityType type, StatisticInfo info, DataFilter filter, PageInfo pageInfo, SortInfo sort)
        {
            // Filter, paging and sort-column checks all run before the type check below, so their
            // errors take precedence over an unsupported type.
            DoSyntacticFilterValidation(filter, false);
            DoPagingValidation(pageInfo);
            // DoSortingValidation fills no column list for types outside User, Site, Domain,
            // Category and Policy, so a type such as Group already fails here with the
            // sorting-column message and never reaches the type check below.
            DoSortingValidation(type, info, sort.SortColumn);

            // Valid types
            if (type != EntityType.Category &&
                type != EntityType.Domain &&
                type != EntityType.Policy &&
                type != EntityType.Site &&
                type != EntityType.User)
            {
                throw new ArgumentException("Cannot calculate entities statistics for entry: {0}", type.ToString());
            }

            #region Statistics is not accessible in this combination of EntityType and StatisticsInfo.
            if (type == EntityType.Policy)
            {
                // For Policy, DoSortingValidation would still accept a column for Generic or
                // Bandwidth through its default list, so this check is the one that refuses those
                // two kinds.
                if (info == StatisticInfo.Bandwidth || info == StatisticInfo.Generic)
                {
                    throw new ArgumentException("Statistics is not accessible in this combination of EntityType and StatisticsInfo");
                }
            }

            // The action mask the query would search is rebuilt from the filter: start from the
            // included actions, clear the excluded ones, then test what is left against Ok.
            if (info == StatisticInfo.AttemptToAccess)
            {
                ActionType searchActions = ActionType.None;
                
                // Calculate included flags
                if (filter.Include != null)
                {
                    // AllAction and AllBlockedAction are replaced by the masks in Constants before
                    // any bit arithmetic; any other value is used as given.
                    if (filter.Include.Action == ActionType.AllAction)
                    {
                        searchActions = Constants.AllAction;
                    }
                    else if (filter.Include.Action == ActionType.AllBlockedAction)
                    {
                        searchActions = Constants.AllBlockedAction;
                    }
                    else
                    {
                        searchActions = filter.Include.Action;
                    }
                }
                else
                {
                    // A missing Include filter means the whole AllAction mask is searched.
                    searchActions = Constants.AllAction;
                }

                // Calculate the excluded list
                if (filter.Exclude != null)
                {
                    if (filter.Exclude.Action == ActionType.AllAction)
                    {
                        searchActions &= ~Constants.AllAction;
                    }
                    else if (filter.Exclude.Action == ActionType.AllBlockedAction)
                    {
                        searchActions &= ~Constants.AllBlockedAction;
                    }
                    else
                    {
                        // Only the excluded bits are cleared. Example: Include Ok with Exclude Ok
                        // leaves no Ok bits, so the test below passes; Include Ok with no Exclude
                        // keeps Ok and throws.
                        searchActions &= ~filter.Exclude.Action;
                    } 
                }

                // StatisticInfo.AttemptToAccess is an implantation of NotFound based on: Cs_ActionFlags_Blocked
                // Is OK or INFO statistics are searched
                if ((searchActions & ActionType.Ok) == ActionType.Ok)
                {
                    throw new ArgumentException("Statistics is not accessible in this combination of EntityType and StatisticsInfo");
                }
            }
            #endregion
        }
        #endregion

        #region GetWebRequests
        public static void ValidateGetWebRequests(DataFilter filter, PageInfo pageInfo, SortInfo sort)
        {
            DoSyntacticFilterValidation(filter, true);
            DoPagingValidation(pageInfo);
            // Web requests use their own fixed sort-column list instead of the entity and
            // statistic table in DoSortingValidation.
            DoWebRequestsSortingValidation(sort.SortColumn);
        }
        #endregion

        #region GetEntityData
        public static void ValidateGetEntityData(EntityType type, long id)
        {
        }
        #endregion

        #region GetSurfTime
        public static void ValidateGetSurfTime(EntityType type, DataFilter filter)
        {
            DoSyntacticFilterValidation(filter, false);

            // Only user has surf time
            if (type != EntityType.User)
            {
                // Any type other than User throws, but only after the filter has passed its range
                // and action checks.
                throw new ArgumentException("Only EntityType.User is valid for GetSurfTime");
            }
        }
        #endregion

        #region GetUserSurfTimeActivity
        public static void ValidateGetUserSurfTimeActivity(DataFilter filter, PageInfo pageInfo, SortInfo sort)
        {
            DoSyntacticFilterValidation(filter, false);

            // Hard limitation until we have hierarchical aggregation
            TimeSpan timeSpan = filter.DateRange.End - filter.DateRange.Start;
            // Days counts whole days only: 7 days 23 hours gives 7 and passes, while exactly 8
            // days gives 8 and throws, so the limit in practice is just under eight days.
            if (timeSpan.Days > 7)
            {
                throw new ArgumentException("Unable to compute user surf time activity for more thant a week");
            }
        }
        #endregion
        #endregion

        #region ChartData
        #region GetChartData
        public static void ValidateGetChartData(Metric metric, DataFilter filter, TimeScaleType chartType)
        {
            DoSyntacticFilterValidation(filter);

            // Real file type filters are allowed only together with the SurfTime metric; with
            // every other metric they throw here.
            if (DataFilterUtils.AppliesToRealFileTypes(filter) && metric != Metric.SurfTime)
            {
                throw new ArgumentException("DataFilter shouldn't contain Real Types Information for get chart data");
            }

            // Chart type and time range
            if (chartType == TimeScaleType.Minute)
            {
                // Minute-scale charts allow up to exactly 24 hours, measured in fractional hours,
                // so 24 hours and one minute throws; other scales have no span limit in this
                // method.
                if ((filter.DateRange.End - filter.DateRange.Start).TotalHours > 24)
                {
                    throw new ArgumentException("For Hour charts, the range cannot be larger thant 1 day");
                }
            }
        }

        #endregion
        
        #region CalculateSum
        public static void ValidateCalculateSum(Metric metric, DataFilter filter)
        {
            DoSyntacticFilterValidation(filter);

            // Real file types are refused before the metric is examined, so such a filter fails
            // with this message even when the metric is SurfTime.
            if (DataFilterUtils.AppliesToRealFileTypes(filter))
            {
                throw new ArgumentException("DataFilter shouldn't contain Real Types Information for calculate sum");
            }

            // Check surf time
            if (metric == Metric.SurfTime)
            {
                throw new ArgumentException("Unable to calculate sum for surf time");
            }

            // Hard limitation
            if (metric == Metric.Hits && DataFilterUtils.AppliesToConstraintBandwidth(filter))
            {
                // Hits with a bandwidth constraint is refused for any span here, whereas
                // ValidateGetHitsCount allows that pair for up to one day without real file types.
                throw new ArgumentException("The case is not supported");
            }
        }
        #endregion

        #region CalculatePeekDay
        public static void ValidateCalculatePeekDay(Metric metric, DataFilter filter)
        {
            DoSyntacticFilterValidation(filter);

            // Any metric is accepted; only the filter decides whether the peak day request passes.
            if (DataFilterUtils.AppliesToRealFileTypes(filter))
            {
                throw new ArgumentException("DataFilter shouldn't contain Real Types Information for calculate peek day");
            }
        }
        #endregion

        #endregion ChartData

        #region Top Entity Statistics

        #region GetTopEntity
        /// <summary>
        /// Group is accepted here, unlike in GetRank and GetEntitiesStatistics, and Virus, the
        /// security dashboard's top virus.
        /// </summary>
        public static void ValidateGetTopEntity(EntityType type, DataFilter filter)
        {
            DoSyntacticFilterValidation(filter);

            if (DataFilterUtils.AppliesToRealFileTypes(filter))
            {
                throw new ArgumentException("DataFilter shouldn't contain Real Types Information for get top entity");
            }

            // Valid types
            if (type != EntityType.Category &&
                type != EntityType.Domain &&
                type != EntityType.Policy &&
                type != EntityType.Site &&
                type != EntityType.User &&
                type != EntityType.Group &&
                type != EntityType.Virus)
            {
                // Virus is accepted alongside the six types of ValidateGetCount.
                throw new ArgumentException("Cannot calculate top entity for entry: {0}", type.ToString());
            }
        }
        #endregion
        
        #region GetRank
        public static void ValidateGetRank(EntityType type, Metric metric, DataFilter filter)
        {
            DoSyntacticFilterValidation(filter);

            if (DataFilterUtils.AppliesToRealFileTypes(filter))
            {
                throw new System.ArgumentException("DataFilter shouldn't contain Real Types Information for get rank");
            }

            // Valid types
            if (type != EntityType.Category &&
                type != EntityType.Domain &&
                type != EntityType.Policy &&
                type != EntityType.Site &&
                type != EntityType.User)
            {
                // Same five types as ValidateGetEntitiesStatistics, so Group and Virus cannot be
                // ranked.
                throw new ArgumentException("Cannot calculate entities statistics for entry: {0}", type.ToString());
            }

            // Repeats the syntactic and real-type checks already done above; what it adds is the
            // refusal of the SurfTime metric and of Hits combined with a bandwidth constraint.
            ValidateCalculateSum(metric, filter);

            // This test has to precede the ID checks below, which read the Include lists without a
            // null test on Include.
            if (filter.Include == null)
            {
                throw new System.ArgumentException("GetRank method makes no sense if no entity is specified in the Include filter");
            }

            if (type == EntityType.Policy)
            {
                if (metric == Metric.Bandwidth ||
                    metric == Metric.BandwidthReceived ||
                    metric == Metric.BandwidthSent)
                {
                    // Policy ranks cannot use any of the three bandwidth metrics, whereas the
                    // other four types can.
                    throw new System.ArgumentException("GetRank method cannot have Bandwith calculated for Policy");
                }
            }

            // Check is only one user in the category
            bool isValid = true;
            // Each type needs exactly one non-negative ID in its own Include list. Example for
            // User: UserIds [42] passes, while null, an empty list, [42, 7] or [-1] sets isValid
            // to false.
            if (type == EntityType.Category)
            {
                if (filter.Include.CategoryIds == null ||
                    filter.Include.CategoryIds.Count != 1 ||
                    filter.Include.CategoryIds[0] < 0) isValid = false;
            }
            if (type == EntityType.Domain)
            {
                if (filter.Include.DomainIds == null ||
                    filter.Include.DomainIds.Count != 1 ||
                    filter.Include.DomainIds[0] < 0) isValid = false;
            }
            if (type == EntityType.Site)
            {
                if (filter.Include.SiteIds == null ||
                    filter.Include.SiteIds.Count != 1 ||
                    filter.Include.SiteIds[0] < 0) isValid = false;
            }
            if (type == EntityType.User)
            {
                if (filter.Include.UserIds == null ||
                    filter.Include.UserIds.Count != 1 ||
                    filter.Include.UserIds[0] < 0) isValid = false;
            }
            if (type == EntityType.Policy)
            {
                if (filter.Include.PolicyIds == null ||
                    filter.Include.PolicyIds.Count != 1 ||
                    filter.Include.PolicyIds[0] < 0) isValid = false;
            }

            // isValid starts true and only the branch matching type can clear it, so IDs supplied
            // in the other Include lists have no effect on the outcome.
            if (!isValid)
            {
                throw new System.ArgumentException("GetRank method expects exactly one entity ID in the include filter");
            }
        }
        #endregion

        #endregion

        #region IrregularDataAccess
        /// <summary>
        /// Accepts any filter that passes the syntactic checks and carries no real file types;
        /// ValidateGetLastHitTime below applies the same two rules.
        /// </summary>
        public static void ValidateGetFirstHitTime(DataFilter filter)
        {
            DoSyntacticFilterValidation(filter);

            if (DataFilterUtils.AppliesToRealFileTypes(filter))
            {
                throw new ArgumentException("DataFilter shouldn't contain Real Types Information for get first hit time");
            }
        }

        public static void ValidateGetLastHitTime(DataFilter filter)
        {
            DoSyntacticFilterValidation(filter);

            if (DataFilterUtils.AppliesToRealFileTypes(filter))
            {
                throw new ArgumentException("DataFilter shouldn't contain Real Types Information for get last hit time");
            }
        }

        public static void ValidateGetEntityList(EntityType type)
        {
            // No filter or range is involved here; IP is the one entity type refused.
            if (type == EntityType.IP)
            {
                throw new ArgumentException("GetEntityList is not appliable for IP");
            }
        }

        public static void ValidateGetSearchEntityData(SearchEntityType type,  int id)
        {
            // SearchTermLogs is refused both for single-entity lookup here and for list lookup in
            // the next method.
            if (type == SearchEntityType.SearchTermLogs)
            {
                throw new ArgumentException("GetSearchEntityData is not appliable for SearchTermLogs. You might want to try SearchTerm");
            }
        }

        public static void ValidateGetSearchEntityList(SearchEntityType type, IEnumerable<string> names)
        {
            if (type == SearchEntityType.SearchTermLogs)
            {
                throw new ArgumentException("GetSearchEntityList is not appliable for SearchTermLogs. You might want to try SearchTerm");
            }
        }

        public static void ValidateGetSearchRequests(SearchDataFilter filter, PageInfo page, SearchSort sortInfo)
        {
            // The dictionary serves only as a set of allowed columns: ContainsKey reads its keys
            // and the bool values are never consulted.
            Dictionary<SearchSortColumn,bool> validColumnValues = new Dictionary<SearchSortColumn,bool>()
            {
                //  Validate sorting values
                { SearchSortColumn.TimeOfDay, true },
                { SearchSortColumn.Time, true },
                { SearchSortColumn.SearchTerm, true },
                { SearchSortColumn.SearchURLEngineUUID, true }
            };

            // Validate sort column
            if (!validColumnValues.ContainsKey(sortInfo.Column))
            {
                // Unlike most messages in this class, the column name is formatted into the
                // message text.
                throw new ArgumentException(string.Format("GetSearchRequest can not sort on: {0}", sortInfo.Column.ToString()));
            }
        }
        #endregion

        #region AdvanceDataAccess
        public static void ValidateGetVirusStatistics(DataFilter filter, PageInfo pageInfo, SortInfo sortInfo)
        {
            DoSyntacticFilterValidation(filter);
            // Virus statistics apply the general filter rules and paging, but take their sort
            // columns from the fixed three-column list below rather than from DoSortingValidation.
            DoPagingValidation(pageInfo);

            if (DataFilterUtils.AppliesToRealFileTypes(filter))
            {
                throw new ArgumentException("DataFilter shouldn't contain Real Types Information for get virus statistics");
            }

            if (sortInfo.SortColumn != SortColumns.ThreatInfo &&
                sortInfo.SortColumn != SortColumns.ScanHitCount &&
                sortInfo.SortColumn != SortColumns.UserCount)
            {
                throw new ArgumentException("The specified sorting column is not valid this entity");
            }
        }

        public static void ValidateGetAlerts(DateRange range, PageInfo page)
        {
            // Alerts take a bare DateRange, so only the range rules and paging apply and there are
            // no action values to check.
            DoSyntacticRangeValidation(range);
            DoPagingValidation(page);
        }

        public static void ValidateGetSecurityChartData(  DataFilter filter,
                                                  BasicPolicyType policyType,
                                                  TimeScaleType chartType)
        {
            DoSyntacticFilterValidation(filter);

            if (DataFilterUtils.AppliesToRealFileTypes(filter))
            {
                throw new ArgumentException("DataFilter shouldn't contain Real Types Information for get security chart data");
            }

            // Chart type and time range
            if (chartType == TimeScaleType.Minute)
            {
                // Same one-day limit for minute-scale charts as ValidateGetChartData: exactly 24
                // hours passes, anything longer throws.
                if ((filter.DateRange.End - filter.DateRange.Start).TotalHours > 24)
                {
                    throw new ArgumentException("For Hour charts, the range cannot be larger thant 1 day");
                }
            }
        }
        

        public static void ValidateCalculateSecurityCount(BasicPolicyType type, DataFilter filter)
        {
            DoSyntacticFilterValidation(filter);

            // Real file types are refused here whatever the policy type.
            if (DataFilterUtils.AppliesToRealFileTypes(filter))
            {
                throw new ArgumentException("DataFilter shouldn't contain Real Types Information for calculate security count");
            }

        }
        #endregion
        #endregion
        
        #region Private methods
        /// <summary>
        /// Shared first step of most public validators. An Include whose Action is None and an
        /// Exclude whose Action is AllAction are refused; a null Include or a null Exclude simply
        /// skips its own check.
        /// </summary>
        private static void DoSyntacticFilterValidation(DataFilter filter,
                                                        bool isRealTypeRelevant = false)
        {
            // Validate date ranges
            DoSyntacticRangeValidation(filter.DateRange);

            // Validate action filter values
            if (filter.Include != null &&
                filter.Include.Action == ActionType.None)
            {
                throw new ArgumentException("DateFilter.Action invalid (Include.None)");
            }
            if (filter.Exclude != null &&
                filter.Exclude.Action == ActionType.AllAction)
            {
                throw new ArgumentException("DateFilter.Action invalid (Exclude.All)");
            }
        }

        private static void DoSyntacticSearchFilterValidation(SearchDataFilter filter)
        {
            // Validate date ranges
            DoSyntacticRangeValidation(filter.DateRange);
        }

        private static void DoSyntacticRangeValidation(DateRange range)
        {
            // Validate range
            if (range == null)
            {
                throw new ArgumentException("DateRange cannot be null");
            }
            // The null test above must come first because these comparisons read range. Start
            // equal to End passes as a zero-length range, while Start after End throws.
            if (range.Start.CompareTo(range.End) > 0)
            {
                throw new ArgumentException("DateRange is not valid");
            }
            // DateTime.MinValue is the default value of a DateTime, so a range with an unset Start
            // or End is refused here.
            if (range.Start.Equals(DateTime.MinValue) ||
                range.End.Equals(DateTime.MinValue))
            {
                throw new ArgumentException("DateRange not valid. DateTime.MinValue used as a filter");
            }
        }

        /// <summary>
        /// Validate the PageInfo object
        /// </summary>
        private static void DoPagingValidation(PageInfo pageing)
        {
            // StartRecord must be 0 or more.
            if (pageing.StartRecord < 0)
            {
                throw new ArgumentException("Starting value should be non negative");
            }
            if (pageing.RecordCount < GetAllSortingConstant)
            {
                throw new ArgumentException("Starting value should not be less than {0}",
                                            GetAllSortingConstant.ToString());
            }
        }

        /// <summary>
        /// Check the specified column is valid
        /// </summary>
        private static void DoSortingValidation(EntityType type, StatisticInfo tableKind, SortColumns sortColumn)
        {
            // The list starts empty, so any type or statistic kind that no case below fills causes
            // every sort column to be rejected.
            List<SortColumns> validSortColumns = new List<SortColumns>();
            // Dictionary for valid table/entity combinations
            switch (type)
            {
                case EntityType.User:
                    switch (tableKind)
                    {
                        case StatisticInfo.Generic:
                            // User Generic lists SiteCount where Site, Domain and Category list
                            // UserCount; the other six User lists are identical to those three
                            // types' lists.
                            validSortColumns = new List<SortColumns> { SortColumns.Name, SortColumns.HitCount, SortColumns.ScanHitCount, SortColumns.BlockedHitCount, SortColumns.SiteCount };
                            break;
                        case StatisticInfo.Bandwidth:
                            validSortColumns = new List<SortColumns> { SortColumns.Name, SortColumns.BandwidthTotal, SortColumns.BandwidthReceived, SortColumns.BandwidthSent };
                            break;
                        case StatisticInfo.AttemptToAccess:
                            validSortColumns = new List<SortColumns> { SortColumns.Name, SortColumns.BlockedHitCount, SortColumns.HitDelta, SortColumns.DateFirstAttempt, SortColumns.DateLastAttempt };
                            break;
                        case StatisticInfo.TimePeriod:
                            validSortColumns = new List<SortColumns> { SortColumns.Name, SortColumns.BlockedHitCount, SortColumns.DateFirstLog, SortColumns.DateLastLog, SortColumns.DateLastHit };
                            break;
                        case StatisticInfo.BlockGroup:
                            validSortColumns = new List<SortColumns> { SortColumns.Name, SortColumns.BlockedHitCount };
                            break;
                        case StatisticInfo.SurfTime:
                            validSortColumns = new List<SortColumns> { SortColumns.Name, SortColumns.BlockedHitCount, SortColumns.SurfTimeParam0, SortColumns.SurfTimeParam1, SortColumns.SurfTimeParam2 };
                            break;
                        case StatisticInfo.Security:
                            validSortColumns = new List<SortColumns> { SortColumns.Name, SortColumns.Security, SortColumns.Infected, SortColumns.Malicious, SortColumns.Phishing };
                            break;
                        default:
                            break;
                    }
                    
                    break;
                case EntityType.Site:
                case EntityType.Domain:
                case EntityType.Category:
                    switch (tableKind)
                    {
                        case StatisticInfo.Generic:
                            validSortColumns = new List<SortColumns> { SortColumns.Name, SortColumns.HitCount, SortColumns.ScanHitCount, SortColumns.BlockedHitCount, SortColumns.UserCount };
                            break;
                        case StatisticInfo.Bandwidth:
                            validSortColumns = new List<SortColumns> { SortColumns.Name, SortColumns.BandwidthTotal, SortColumns.BandwidthReceived, SortColumns.BandwidthSent };
                            break;
                        case StatisticInfo.AttemptToAccess:
                            validSortColumns = new List<SortColumns> { SortColumns.Name, SortColumns.BlockedHitCount, SortColumns.HitDelta, SortColumns.DateFirstAttempt, SortColumns.DateLastAttempt };
                            break;
                        case StatisticInfo.TimePeriod:
                            validSortColumns = new List<SortColumns> { SortColumns.Name, SortColumns.BlockedHitCount, SortColumns.DateFirstLog, SortColumns.DateLastLog, SortColumns.DateLastHit };
                            break;
                        case StatisticInfo.BlockGroup:
                            validSortColumns = new List<SortColumns> { SortColumns.Name, SortColumns.BlockedHitCount };
                            break;
                        case StatisticInfo.SurfTime:
                            validSortColumns = new List<SortColumns> { SortColumns.Name, SortColumns.BlockedHitCount, SortColumns.SurfTimeParam0, SortColumns.SurfTimeParam1, SortColumns.SurfTimeParam2 };
                            break;
                        case StatisticInfo.Security:
                            validSortColumns = new List<SortColumns> { SortColumns.Name, SortColumns.Security, SortColumns.Infected, SortColumns.Malicious, SortColumns.Phishing };
                            break;
                        default:
                            break;
                    }
                    break;
                case EntityType.Policy:
                    switch (tableKind)
                    {
                        case StatisticInfo.BlockGroup:
                            validSortColumns = new List<SortColumns> { SortColumns.Name, SortColumns.BlockedHitCount, SortColumns.UserName, SortColumns.UserAgent, SortColumns.UserCount};
                            break;
                        case StatisticInfo.SurfTime:
                            validSortColumns = new List<SortColumns> { SortColumns.Name, SortColumns.BlockedHitCount, SortColumns.UserCount};
                            break;
                        default:
                            // Policy has its own lists only for BlockGroup and SurfTime; every
                            // other kind, including Generic and Bandwidth, gets this default list
                            // with Entity2Count.
                            validSortColumns = new List<SortColumns> { SortColumns.Name, SortColumns.BlockedHitCount, SortColumns.Entity2Count, SortColumns.UserCount };
                            break;
                    }
                    break;
                default:
                    break;
            }

            if (!validSortColumns.Contains(sortColumn))
            {
                throw new ArgumentException("The specified sorting column is not valid this entity");
            }
        }


        private static void DoWebRequestsSortingValidation(SortColumns sortColumn)
        {
            // Eleven allowed columns; HitCount and BandwidthTotal are not among them.
            List<SortColumns> validSortColumns = new List<SortColumns>() 
                { SortColumns.Name, 
                  SortColumns.Url, 
                  SortColumns.BandwidthReceived, 
                  SortColumns.BandwidthSent, 
                  SortColumns.Category, 
                  SortColumns.Action, 
                  SortColumns.UserName, 
                  SortColumns.SearchTerm, 
                  SortColumns.Timestamp, 
                  SortColumns.UserAgent, 
                  SortColumns.UserAgentVersion };
            if (!validSortColumns.Contains(sortColumn))
            {
                throw new ArgumentException("The specified sorting column is not valid for WebRequests statistics");
            }
        }
        #endregion
    }
}
