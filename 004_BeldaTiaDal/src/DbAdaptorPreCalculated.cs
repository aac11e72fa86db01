/*
 * Answers statistics queries from precalculated per-entity tables when a request's filter fits
 * them, and otherwise hands the request to the base DbAdaptor query. Each Prepare override reads
 * its inputs from DALParameters, picks a StatisticsTableInformation (by entity type or through
 * GetDataStatisticsTableFromFilter), builds a Select on the provider's empty select, and writes it
 * into the DbCommand with PrepareCommand. The shared helpers add the date range, action,
 * include/exclude id and bandwidth filters, so every precalculated query is limited to the same
 * filter dimensions. Returning early after PrepareCommand is what keeps the base implementation
 * from running as well.
 */
using BeldaTia.Common.Data;
using System.Data.Common;
using BeldaTia.Dal.QueryBuilder;
using BeldaTia.Dal.Util;
using System;

namespace BeldaTia.Dal
{
    /// <summary>
    /// This class is implementation of DbAdaptor for PreCalculated database.
    /// </summary>
    internal class DbAdaptorPreCalculated : DbAdaptor
    {
        /// <summary>
        /// The provider is handed to the base class, and the Prepare methods reach it through
        /// providerInstance to get empty selects.
        /// </summary>
        public DbAdaptorPreCalculated(DbProviderBase provider)
            : base(provider)
        {
        }

        /// <summary>
        /// Counts entities from a precalculated table only when the filter restricts to the same
        /// entity kind being counted. For example, counting domains with a domain-only filter reads
        /// the domains statistics table, while counting domains under a user filter falls through
        /// to the base query.
        /// </summary>
        protected override void PrepareGetCount(DbCommand command, DALParameters parameters)
        {
            // The entity type and filter are looked up in the parameter bag by their Type keys, so
            // the caller must have stored them under those keys.
            EntityType entityType = parameters.GetEnumData<EntityType>(typeof(EntityType));
            DataFilter dataFilter = parameters.GetData<DataFilter>(typeof(DataFilter));

            // Every matched case returns at once after preparing the command; a failed filter
            // check breaks out to the base call below.
            switch (entityType)
            {
                case EntityType.Category:
                    if (DataFilterUtils.AppliesOnlyToCategories(dataFilter))
                    {
                        PrepareGetCountHelper(StatisticsTables.CategoriesStatisticsTableInfo, command, dataFilter, entityType);
                        return;
                    }

                    break;

                case EntityType.Domain:
                    if (DataFilterUtils.AppliesOnlyToDomains(dataFilter))
                    {
                        PrepareGetCountHelper(StatisticsTables.DomainsStatisticsTableInfo, command, dataFilter, entityType);
                        return;
                    }

                    break;

                case EntityType.Site:
                    if (DataFilterUtils.AppliesOnlyToSites(dataFilter))
                    {
                        PrepareGetCountHelper(StatisticsTables.SitesStatisticsTableInfo, command, dataFilter, entityType);
                        return;
                    }
                    break;

                case EntityType.User:
                    if (DataFilterUtils.AppliesOnlyToUsers(dataFilter))
                    {
                        PrepareGetCountHelper(StatisticsTables.UsersStatisticsTableInfo, command, dataFilter, entityType);
                        return;
                    }
                    break;
            }

            // Reached for entity types without a case here, or when the filter names other entity
            // kinds.
            base.PrepareGetCount(command, parameters);
        }

        /// <summary>
        /// Builds paged, sorted per-entity statistics from a precalculated table, but only for the
        /// Activity, Bandwidth and BlockedActivity statistics and only when the filter applies just
        /// to the requested entity kind.
        /// </summary>
        protected override void PrepareGetEntitiesStatistics(DbCommand command, DALParameters parameters)
        {
            EntityType entityType = parameters.GetEnumData<EntityType>(typeof(EntityType));
            StatisticInfo statisticsInfo = parameters.GetEnumData<StatisticInfo>(typeof(StatisticInfo));
            DataFilter dataFilter = parameters.GetData<DataFilter>(typeof(DataFilter));
            PageInfo pageInfo = parameters.GetData<PageInfo>(typeof(PageInfo));
            SortInfo sortInfo = parameters.GetData<SortInfo>(typeof(SortInfo));

            // Any other StatisticInfo value skips the switch and goes straight to the base
            // implementation.
            if (statisticsInfo == StatisticInfo.Activity || statisticsInfo == StatisticInfo.Bandwidth || statisticsInfo == StatisticInfo.BlockedActivity)
            {
                switch (entityType)
                {
                    case EntityType.Category:
                        if (DataFilterUtils.AppliesOnlyToCategories(dataFilter))
                        {
                            PrepareGetEntitiesStatisticsHelper(StatisticsTables.CategoriesStatisticsTableInfo, command, entityType, dataFilter, statisticsInfo, pageInfo, sortInfo);
                            return;
                        }
                        break;

                    case EntityType.Domain:
                        if (DataFilterUtils.AppliesOnlyToDomains(dataFilter))
                        {
                            PrepareGetEntitiesStatisticsHelper(StatisticsTables.DomainsStatisticsTableInfo, command, entityType, dataFilter, statisticsInfo, pageInfo, sortInfo);
                            return;
                        }
                        break;

                    case EntityType.Site:
                        if (DataFilterUtils.AppliesOnlyToSites(dataFilter))
                        {
                            PrepareGetEntitiesStatisticsHelper(StatisticsTables.SitesStatisticsTableInfo, command, entityType, dataFilter, statisticsInfo, pageInfo, sortInfo);
                            return;
                        }
                        break;

                    case EntityType.User:
                        if (DataFilterUtils.AppliesOnlyToUsers(dataFilter))
                        {
                            PrepareGetEntitiesStatisticsHelper(StatisticsTables.UsersStatisticsTableInfo, command, entityType, dataFilter, statisticsInfo, pageInfo, sortInfo);
                            return;
                        }
                        break;
                }
            }

            // Shared fallback for unsupported statistics, entity types or filters that reach past
            // one entity kind.
            base.PrepareGetEntitiesStatistics(command, parameters);
        }

        /// <summary>
        /// Builds time-bucketed chart rows (year, time value, metric) from a precalculated table,
        /// grouping by the two result aliases.
        /// </summary>
        protected override void PrepareGetChartData(DbCommand command, DALParameters parameters)
        {
            TimeScaleType timeScaleType = parameters.GetEnumData<TimeScaleType>(typeof(TimeScaleType));
            Metric callMetric = parameters.GetEnumData<Metric>(typeof(Metric));
            DataFilter dataFilter = parameters.GetData<DataFilter>(typeof(DataFilter));

            // A null table means the filter cannot be answered from precalculated data, and the
            // base query is used.
            StatisticsTableInformation? tableInfo = GetDataStatisticsTableFromFilter(dataFilter);
            if (tableInfo != null)
            {
                // The year is extracted from the table's date column so buckets from different
                // years with the same time value stay apart.
                Aggregator yearAggr = new Aggregator(tableInfo.Value.DateColumn, DbNames.ResultColumnYear).ExtractYear();

                // Only hourly, daily and monthly scales are handled here; any other scale falls
                // through to the base query even when a table was found.
                if (timeScaleType == TimeScaleType.Hourly || timeScaleType == TimeScaleType.Daily || timeScaleType == TimeScaleType.Monthly)
                {
                    Select select = providerInstance.GetEmptySelect();
                    select.AddAggregator(yearAggr);
                    // QueryHelper turns the date column into the bucket value for the chosen
                    // scale, which the GroupBy below refers to by its result alias.
                    select.AddAggregator(QueryHelper.CalculateTimeValueAggregator(timeScaleType, tableInfo.Value.DateColumn));
                    select.AddAggregator(GetAggregatorForMetric(dataFilter, tableInfo.Value, callMetric));
                    select.From(tableInfo.Value.Table);
                    select.Where(tableInfo.Value.DateColumn).IsBetween(dataFilter.DateRange.Start, dataFilter.DateRange.End);
                    // Grouping uses the aliases, not the raw expressions, so the aliases set on
                    // the two aggregators above must match these names.
                    select.GroupBy(DbNames.ResultColumnYear, DbNames.ResultColumnTime);
                    AddGeneralFiltersToSelect(tableInfo.Value, dataFilter, select);
                    select.PrepareCommand(command);
                    return;
                }
            }

            // Reached when no precalculated table fits or the time scale is not one of the three
            // handled above.
            base.PrepareGetChartData(command, parameters);
        }

        /// <summary>
        /// Produces one total for the requested metric over the filter's date range from a
        /// precalculated table.
        /// </summary>
        protected override void PrepareCalculateSum(DbCommand command, DALParameters parameters)
        {
            Metric callMetric = parameters.GetEnumData<Metric>(typeof(Metric));
            DataFilter dataFilter = parameters.GetData<DataFilter>(typeof(DataFilter));

            StatisticsTableInformation? tableInfo = GetDataStatisticsTableFromFilter(dataFilter);
            if (tableInfo != null)
            {
                // When the filter asks for blocked traffic and the metric is plain activity, the
                // metric is switched so the sum reads the blocks column rather than hits plus
                // blocks.
                if (dataFilter.Include != null && dataFilter.Include.Action == ActionType.Blocked && callMetric == Metric.Activity)
                {
                    callMetric = Metric.BlockedActivity;
                }

                Select select = providerInstance.GetEmptySelect();
                // A single aggregate with no GroupBy gives one row holding the total.
                select.AddAggregator(GetAggregatorForMetric(dataFilter, tableInfo.Value, callMetric));
                select.From(tableInfo.Value.Table);
                select.Where(tableInfo.Value.DateColumn).IsBetween(dataFilter.DateRange.Start, dataFilter.DateRange.End);
                AddGeneralFiltersToSelect(tableInfo.Value, dataFilter, select);
                select.PrepareCommand(command);
                return;
            }
            // Used when GetDataStatisticsTableFromFilter finds no matching table.
            base.PrepareCalculateSum(command, parameters);
        }

        /// <summary>
        /// Finds the date with the highest value of the requested metric inside the filter's date
        /// range.
        /// </summary>
        protected override void PrepareCalculatePeekDay(DbCommand command, DALParameters parameters)
        {
            Metric callMetric = parameters.GetEnumData<Metric>(typeof(Metric));
            DataFilter dataFilter = parameters.GetData<DataFilter>(typeof(DataFilter));

            StatisticsTableInformation? tableInfo = GetDataStatisticsTableFromFilter(dataFilter);
            if (tableInfo != null)
            {
                Select select = providerInstance.GetEmptySelect();
                // The date column is selected and grouped on, so each row is one day's total.
                select.AddColumn(tableInfo.Value.DateColumn);
                select.AddAggregator(GetAggregatorForMetric(dataFilter, tableInfo.Value, callMetric));
                select.From(tableInfo.Value.Table);
                select.Where(tableInfo.Value.DateColumn).IsBetween(dataFilter.DateRange.Start, dataFilter.DateRange.End);
                AddGeneralFiltersToSelect(tableInfo.Value, dataFilter, select);
                

                // GroupBy returns the statement on which ordering and paging are chained.
                SelectStatement statement = select.GroupBy(tableInfo.Value.DateColumn);
                // Descending order by the metric's expression puts the busiest day first, and the
                // result is then paged with arguments 1 and 1.
                statement.OrderDesc(GetPeekDaySortColumn(callMetric, tableInfo)).Paged(1, 1);
                select.PrepareCommand(command);
                return;
            }
            base.PrepareCalculatePeekDay(command, parameters);
        }

        /// <summary>
        /// Counts hits either from the detailed activity log table for bandwidth event log filters,
        /// or from a precalculated table; real file type filters always go to the base query.
        /// </summary>
        protected override void PrepareGetHitsCount(DbCommand command, DALParameters parameters)
        {
            DataFilter dataFilter = parameters.GetData<DataFilter>(typeof(DataFilter));

            if (!DataFilterUtils.AppliesToRealFileTypes(dataFilter))
            {
                // This branch and the else branch below are exclusive: bandwidth event log filters
                // never use the statistics tables here.
                if (DataFilterUtils.AppliesOnlyToBandwidthEventLog(dataFilter))
                {
                    // If the detailed table for the filter does not exist, nothing is prepared
                    // here and the base query handles the request.
                    if (DoesDetailedDataTableExists(dataFilter))
                    {
                        // The table name is derived from the range start date only, so the count
                        // reads the single table that start date maps to.
                        string tableName = GetDetailedActivityLogTableName(dataFilter.DateRange.Start);

                        Select select = providerInstance.GetEmptySelect();
                        // Counting the constant "0" counts rows, so each detailed log row is one
                        // hit.
                        select.AddAggregator(new Aggregator("0").BigCount());
                        select.From(tableName);

                        // The static base helper adds the detailed activity filters for this table
                        // before any name join is added.
                        DbAdaptor.AddDetailedActivityFiltersToSelect(tableName, select, dataFilter, false);
                        if (!String.IsNullOrEmpty(dataFilter.NameFilter))
                        {
                            // A name filter needs the sites table, joined on the detail table's
                            // site id, because the detail log holds ids only.
                            select.InnerJoin(DbNames.TableSites, GetFullColumnName(tableName, DbNames.ColumnDetailActivitylogsSiteId),
                                                DbNames.ColumnSitesId);

                            if (dataFilter.ShouldMatchNameFilterExactly)
                            {
                                select.Where(DbNames.ColumnSitesName).IsEqualTo(dataFilter.NameFilter);
                            }
                            else
                            {
                                select.Where(DbNames.ColumnSitesName).ContainsString(dataFilter.NameFilter);
                            }
                        }

                        select.PrepareCommand(command);
                        return;
                    }
                }
                else
                {
                    StatisticsTableInformation? tableInfo = GetDataStatisticsTableFromFilter(dataFilter);
                    // Name filters are not supported on this path, so a filter with a name goes to
                    // the base query even when a table exists.
                    if (tableInfo != null && String.IsNullOrEmpty(dataFilter.NameFilter))
                    {
                        Select select = providerInstance.GetEmptySelect();
                        // The sum follows the filter's action: hits, blocks, or both added
                        // together (see GetHitsSumAggregator).
                        select.AddAggregator(GetHitsSumAggregator(dataFilter, tableInfo.Value, DbNames.ResultColumnHits));
                        select.From(tableInfo.Value.Table);
                        select.Where(tableInfo.Value.DateColumn).IsBetween(dataFilter.DateRange.Start, dataFilter.DateRange.End);
                        AddGeneralFiltersToSelect(tableInfo.Value, dataFilter, select);
                        select.PrepareCommand(command);
                        return;
                    }
                }
            }

            // Fallback for real file types, a missing detailed table, or a filter with no usable
            // precalculated table.
            base.PrepareGetHitsCount(command, parameters);
        }

        /// <summary>
        /// Rank has no precalculated form and is always delegated unchanged.
        /// </summary>
        protected override void PrepareGetRank(DbCommand command, DALParameters parameters)
        {
            base.PrepareGetRank(command, parameters);
        }

        #region Helpers

        /// <summary>
        /// Chooses what a hits sum adds up from the filter's include action: allowed sums hits,
        /// blocked sums blocks, and anything else (including no include part) sums hits plus
        /// blocks. For a row with 5 hits and 2 blocks that gives 5, 2 or 7.
        /// </summary>
        private static Aggregator GetHitsSumAggregator(DataFilter dataFilter, StatisticsTableInformation tableInfo, string alias = null)
        {
            if (dataFilter.Include != null && dataFilter.Include.Action == ActionType.Allowed)
            {
                return new Aggregator(tableInfo.HitsColumn, alias).Sum();
            }
            else if (dataFilter.Include != null && dataFilter.Include.Action == ActionType.Blocked)
            {
                return new Aggregator(tableInfo.BlocksColumn, alias).Sum();
            }
            else
            {
                // The column expression is passed as raw SQL text, so both column names end up
                // inside a single SUM.
                return new Aggregator(string.Format("{0} + {1}", tableInfo.HitsColumn, tableInfo.BlocksColumn), alias).Sum();
            }
        }

        /// <summary>
        /// Returns the ORDER BY expression for the peak day query, mostly the result alias that
        /// GetAggregatorForMetric gives the same metric.
        /// </summary>
        private static string GetPeekDaySortColumn(Metric callMetric, StatisticsTableInformation? tableInfo)
        {
            // Metrics not listed in the switch keep the string "1" as the sort expression.
            string peekColumn = "1";
            switch (callMetric)
            {
                case Metric.Activity:
                    peekColumn = DbNames.ResultColumnActivity;
                    break;
                case Metric.BlockedActivity:
                    peekColumn = DbNames.ResultColumnBlockedHits;
                    break;
                case Metric.Bandwidth:
                    // Bandwidth is sorted by the full SUM expression instead of an alias; this
                    // dereferences tableInfo, so the caller must pass a non-null value, as
                    // PrepareCalculatePeekDay does.
                    peekColumn = string.Format("SUM({0} + {1})", tableInfo.Value.DownloadColumn, tableInfo.Value.UploadColumn);
                    break;
                case Metric.DownloadedBandwidth:
                    peekColumn = DbNames.ResultColumnDownloaded;
                    break;
                case Metric.UploadedBandwidth:
                    peekColumn = DbNames.ResultColumnUploaded;
                    break;
            }

            return peekColumn;
        }

        /// <summary>
        /// Maps a filter to the one precalculated table that can answer it, or null when none can,
        /// which callers treat as "use the base query".
        /// </summary>
        private static StatisticsTableInformation? GetDataStatisticsTableFromFilter(DataFilter dataFilter)
        {
            // Only browse and allowed actions (or no include part) can be served; any other
            // action, such as blocked, returns null here.
            if (dataFilter.Include != null && dataFilter.Include.Action != ActionType.Browse &&
                dataFilter.Include.Action != ActionType.Allowed)
            {
                return null;
            }

            // Bandwidth constraint filters have no precalculated form.
            if (DataFilterUtils.AppliesToConstraintBandwidth(dataFilter))
            {
                return null;
            }

            // The checks run in a fixed order (users, domains, sites, categories) and the first
            // match wins.
            if (DataFilterUtils.AppliesOnlyToUsers(dataFilter))
            {
                return StatisticsTables.UsersStatisticsTableInfo;
            }
            if (DataFilterUtils.AppliesOnlyToDomains(dataFilter))
            {
                return StatisticsTables.DomainsStatisticsTableInfo;
            }
            if (DataFilterUtils.AppliesOnlyToSites(dataFilter))
            {
                return StatisticsTables.SitesStatisticsTableInfo;
            }
            // Categories are used only when the include part names exactly one category id; zero
            // or several ids return null.
            if (DataFilterUtils.AppliesOnlyToCategories(dataFilter) &&
                dataFilter.Include != null && dataFilter.Include.CategoryIds != null &&
                dataFilter.Include.CategoryIds.Count == 1)
            {
                return StatisticsTables.CategoriesStatisticsTableInfo;
            }
            // Filters that fit none of the entity checks cannot be served from precalculated
            // tables.
            return null;
        }

        /// <summary>
        /// Builds the SUM aggregator for a metric, each with its own result alias, with bandwidth
        /// as download plus upload.
        /// </summary>
        private static Aggregator GetAggregatorForMetric(DataFilter filter, StatisticsTableInformation tableInfo, Metric metric)
        {
            Aggregator result;
            switch (metric)
            {
                case Metric.Bandwidth:
                    result = new Aggregator(
                        string.Format("{0} + {1}", tableInfo.DownloadColumn, tableInfo.UploadColumn),
                        DbNames.ResultColumnBandwidth).
                        Sum();
                    break;
                case Metric.DownloadedBandwidth:
                    result = new Aggregator(tableInfo.DownloadColumn, DbNames.ResultColumnDownloaded).Sum();
                    break;
                case Metric.UploadedBandwidth:
                    result = new Aggregator(tableInfo.UploadColumn, DbNames.ResultColumnUploaded).Sum();
                    break;
                case Metric.BlockedActivity:
                    result = new Aggregator(tableInfo.BlocksColumn, DbNames.ResultColumnBlockedHits).Sum();
                    break;
                // Activity and any metric not listed fall back to the action-dependent hits sum
                // under the activity alias.
                default:
                    result = GetHitsSumAggregator(filter, tableInfo, DbNames.ResultColumnActivity);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Counts the distinct entity ids in the precalculated table within the date range and the
        /// general filters.
        /// </summary>
        private void PrepareGetCountHelper(StatisticsTableInformation tableInfo, DbCommand command,
            DataFilter callDataFilter, EntityType callEntityType)
        {
            Select select = providerInstance.GetEmptySelect();
            // Distinct matters because the table holds one row per entity per date, so one entity
            // seen on three days still counts once.
            select.AddAggregator(new Aggregator(tableInfo.IdColumn)).
                Distinct().Count();
            select.From(tableInfo.Table).
                Where(tableInfo.DateColumn).IsBetween(callDataFilter.DateRange.Start, callDataFilter.DateRange.End);

            AddGeneralFiltersToSelect(tableInfo, callDataFilter, select);
            // The main entity table is joined only for a name filter, since names live there and
            // not in the statistics table.
            if (!String.IsNullOrEmpty(callDataFilter.NameFilter))
            {
                select.InnerJoin(tableInfo.Main.Table, tableInfo.IdColumn, tableInfo.Main.IdColumn);
                QueryHelper.CompleteNameFilter(select, callDataFilter.NameFilter, callEntityType, callDataFilter.ShouldMatchNameFilterExactly);
            }

            select.PrepareCommand(command);
        }

        /// <summary>
        /// Applies the action, include ids, exclude ids and bandwidth filters in that order, all
        /// against the same precalculated table.
        /// </summary>
        private static void AddGeneralFiltersToSelect(StatisticsTableInformation tableInfo, DataFilter callDataFilter, Select select)
        {
            AddActionFilterToSelect(tableInfo, callDataFilter, select);
            AddIncludeIdsFilterToSelect(tableInfo, callDataFilter, select);
            AddExcludeIdsFilterToSelect(tableInfo, callDataFilter, select);
            AddBandwidthFilterToSelect(tableInfo, callDataFilter, select);
        }

        /// <summary>
        /// Builds the per-entity statistics list: id and name from the main table, aggregates from
        /// the statistics table, grouped per entity, then sorted and paged.
        /// </summary>
        private void PrepareGetEntitiesStatisticsHelper(StatisticsTableInformation tableInfo, DbCommand command,
            EntityType callEntityType, DataFilter callDataFilter, StatisticInfo callStatisticsInfo,
            PageInfo callPageInfo, SortInfo callSortInfo)
        {
            Select select = providerInstance.GetEmptySelect();
            // Id and name come from the main table so they can be listed in GroupBy beside the
            // aggregates.
            select.AddColumn(tableInfo.Main.IdColumn);
            select.AddColumn(tableInfo.Main.NameColumn);
            select.From(tableInfo.Table).
                InnerJoin(tableInfo.Main.Table, tableInfo.IdColumn, tableInfo.Main.IdColumn);
            select.Where(tableInfo.DateColumn).IsBetween(callDataFilter.DateRange.Start, callDataFilter.DateRange.End);

            // Each statistic adds its own aggregate columns; the outer caller only passes the
            // three values handled here.
            switch (callStatisticsInfo)
            {
                case StatisticInfo.Bandwidth:
                    select.AddAggregator(tableInfo.DownloadColumn, DbNames.ResultColumnDownloaded).Sum();
                    select.AddAggregator(tableInfo.UploadColumn, DbNames.ResultColumnUploaded).Sum();
                    break;
                case StatisticInfo.Activity:
                    //Hits
                    select.AddAggregator(GetHitsSumAggregator(callDataFilter, tableInfo, DbNames.ResultColumnHits));
                    select.AddAggregator(tableInfo.BlocksColumn, DbNames.ResultColumnBlockedHits).Sum();
                    // Surf time exists for users only; it is summed from the surf time table
                    // joined on user id and the same date, as a left outer join so users without
                    // surf time rows stay in the result.
                    if (callEntityType == EntityType.User)
                    {
                        select.AddAggregator(DbNames.ColumnUserSurfTimeSurfTime, DbNames.ResultColumnSurfTime).Sum();
                        select.LeftOuterJoinWithConstraints(DbNames.TableUserSurfTime, tableInfo.IdColumn, DbNames.ColumnUserSurfTimeUserId).
                            AddConstraint(ConstraintType.And, tableInfo.DateColumn, Comparison.Equals, DbNames.ColumnUserSurfTimeDate);
                        // The user id filters are applied again to the surf time table's user id
                        // column, with the first flag set to true and the second selecting include
                        // (true) or exclude (false).
                        if (callDataFilter != null && callDataFilter.Include != null)
                        {
                            QueryHelper.AddIdsFilterToSelect(DbNames.ColumnUserSurfTimeUserId, callDataFilter.Include.UserIds, select, true, true);
                        }
                        if (callDataFilter != null && callDataFilter.Exclude != null)
                        {
                            QueryHelper.AddIdsFilterToSelect(DbNames.ColumnUserSurfTimeUserId, callDataFilter.Exclude.UserIds, select, true, false);
                        }

                        // Surf time ordering is added here because CompleteSorting only knows the
                        // hits and bandwidth expressions.
                        if (SortColumns.SurfTime == callSortInfo.SortColumn)
                        {
                            if (callSortInfo.SortDirection == SortOrder.Descending)
                            {
                                select.OrderDesc(DbNames.ResultColumnSurfTime);
                            }
                            else
                            {
                                select.OrderAsc(DbNames.ResultColumnSurfTime);
                            }
                        }
                    }
                    break;
                case StatisticInfo.BlockedActivity:
                    select.AddAggregator(tableInfo.BlocksColumn, DbNames.ResultColumnBlockedHits).Sum();
                    select.AddAggregator(tableInfo.HitsColumn, DbNames.ResultColumnHits).Sum();
                    break;
            }

            // General filters are added after the per-statistic joins so they apply to the joined
            // query.
            AddGeneralFiltersToSelect(tableInfo, callDataFilter, select);
            
            // Called even with an empty name filter, so QueryHelper has to handle that case.
            QueryHelper.CompleteNameFilter(select, callDataFilter.NameFilter, callEntityType, callDataFilter.ShouldMatchNameFilterExactly);

            // Grouping by the main id and name gives one row per entity with its summed
            // statistics.
            select.GroupBy(tableInfo.Main.IdColumn, tableInfo.Main.NameColumn);

            // CompleteSorting adds the primary order; the name ordering below is added after it
            // and so only breaks ties.
            CompleteSorting(callDataFilter, tableInfo, callSortInfo, select, callEntityType);

            //if sorting is not by name complete also additional sorting, as Firebird otherwise
            //leaves entity lists not sorted approperiatly 
            if (callSortInfo.SortColumn != SortColumns.Name)
            {
                select.OrderAsc(QueryHelper.GetSpecificNameColumn(callEntityType));
            }

            // Paging comes after all ordering so each page is cut from the fully sorted list.
            QueryHelper.CompletePageing(select, callPageInfo);

            select.PrepareCommand(command);
        }

        /// <summary>
        /// Adds the primary ORDER BY for entity statistics, using SUM expressions for hits and
        /// bandwidth and QueryHelper for any other sort column.
        /// </summary>
        private static void CompleteSorting(DataFilter dataFilter, StatisticsTableInformation tableInfo, SortInfo callSortInfo, Select select, EntityType entityType)
        {
            // For non-user entities a surf time sort is rewritten to a hits sort on callSortInfo
            // itself before the checks below.
            if (callSortInfo.SortColumn == SortColumns.SurfTime && entityType != EntityType.User)
            {
                //There is not surf time for other entities except users, use hits sorting
                callSortInfo.SortColumn = SortColumns.Hits;
            }

            // The hits sort mirrors GetHitsSumAggregator: allowed sorts by hits, blocked by
            // blocks, otherwise by hits plus blocks.
            if (callSortInfo.SortColumn == SortColumns.Hits)
            {
                //Hits
                string columnName = tableInfo.HitsColumn;
                if (dataFilter.Include != null && dataFilter.Include.Action == ActionType.Allowed)
                {
                    columnName = tableInfo.HitsColumn;
                }
                else if (dataFilter.Include != null && dataFilter.Include.Action == ActionType.Blocked)
                {
                    columnName = tableInfo.BlocksColumn;
                }
                else
                {
                    columnName = string.Format("{0} + {1}", tableInfo.HitsColumn, tableInfo.BlocksColumn);
                }
                // The expression is wrapped in SUM so it sorts by the grouped total, for example
                // SUM(hits + blocks).
                columnName = String.Format("SUM({0})", columnName);
                if (callSortInfo.SortDirection == SortOrder.Descending)
                {
                    select.OrderDesc(columnName);
                }
                else
                {
                    select.OrderAsc(columnName);
                }
            }
            else if (callSortInfo.SortColumn == SortColumns.Bandwidth)
            {
                // Bandwidth sorts by the grouped total of download plus upload.
                string columnName = String.Format("SUM({0} + {1})", tableInfo.DownloadColumn, tableInfo.UploadColumn);

                if (callSortInfo.SortDirection == SortOrder.Descending)
                {
                    select.OrderDesc(columnName);
                }
                else
                {
                    select.OrderAsc(columnName);
                }
            }
            else
            {
                // Covers the remaining sort columns, such as name.
                QueryHelper.CompleteSortingForEntitiesStatistics(select, callSortInfo, entityType);
            }
        }

        /// <summary>
        /// Adds exclusion conditions on the table's id column for each id list of the exclude part;
        /// all four lists target the same id column, so only the list matching the table's entity
        /// kind fits it.
        /// </summary>
        private static void AddExcludeIdsFilterToSelect(StatisticsTableInformation tableInfo, DataFilter callDataFilter, Select select, bool allowNull = false)
        {
            if (callDataFilter.Exclude != null)
            {
                QueryHelper.AddIdsFilterToSelect(tableInfo.IdColumn, callDataFilter.Exclude.CategoryIds, select, allowNull, false);
                QueryHelper.AddIdsFilterToSelect(tableInfo.IdColumn, callDataFilter.Exclude.UserIds, select, allowNull, false);
                QueryHelper.AddIdsFilterToSelect(tableInfo.IdColumn, callDataFilter.Exclude.DomainIds, select, allowNull, false);
                QueryHelper.AddIdsFilterToSelect(tableInfo.IdColumn, callDataFilter.Exclude.SiteIds, select, allowNull, false);
            }
        }

        /// <summary>
        /// Same as the exclude helper but with include conditions; a missing include part adds
        /// nothing.
        /// </summary>
        private static void AddIncludeIdsFilterToSelect(StatisticsTableInformation tableInfo, DataFilter callDataFilter, Select select, bool allowNull = false)
        {
            if (callDataFilter.Include != null)
            {
                QueryHelper.AddIdsFilterToSelect(tableInfo.IdColumn, callDataFilter.Include.CategoryIds, select, allowNull, true);
                QueryHelper.AddIdsFilterToSelect(tableInfo.IdColumn, callDataFilter.Include.UserIds, select, allowNull, true);
                QueryHelper.AddIdsFilterToSelect(tableInfo.IdColumn, callDataFilter.Include.DomainIds, select, allowNull, true);
                QueryHelper.AddIdsFilterToSelect(tableInfo.IdColumn, callDataFilter.Include.SiteIds, select, allowNull, true);
            }
        }

        /// <summary>
        /// Keeps only rows with some allowed hits or some blocks, depending on the include action;
        /// any other action adds no condition.
        /// </summary>
        private static void AddActionFilterToSelect(StatisticsTableInformation tableInfo, DataFilter callDataFilter, Select select)
        {
            if (callDataFilter.Include != null && callDataFilter.Include.Action == ActionType.Allowed)
            {
                select.And(tableInfo.HitsColumn).IsGreaterThan(0);
            }
            else if (callDataFilter.Include != null && callDataFilter.Include.Action == ActionType.Blocked)
            {
                select.And(tableInfo.BlocksColumn).IsGreaterThan(0);
            }
        }

        /// <summary>
        /// Passes the table's download and upload columns to the shared base bandwidth filter.
        /// </summary>
        private static void AddBandwidthFilterToSelect(StatisticsTableInformation tableInfo, DataFilter callDataFilter, Select select)
        {
            DbAdaptor.AddBandwidthFilterToSelect(callDataFilter, select, tableInfo.DownloadColumn,
            tableInfo.UploadColumn);
        }
        #endregion
    }
}
