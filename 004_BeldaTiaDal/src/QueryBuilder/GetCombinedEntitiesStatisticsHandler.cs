/*
 * Builds one SQL query that combines statistics for two related entity kinds and reads its rows
 * back into EntityData items. The caller's entity type picks a primary and a secondary kind, and
 * each kind has its own precalculated-statistics context, table selector and column selectors.
 * PrepareCommand builds a select for each kind, tags every row with an application-info flag and
 * unions the secondary select onto the primary one. It then wraps the union in an outer select
 * named result, which adds the composed statistic columns, name filtering, paging and sorting.
 * GetData reads each row's flag, entity info and statistic-specific fields in that order.
 */
using BeldaTia.Common.Data;
using BeldaTia.Dal.QueryBuilder.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class GetCombinedEntitiesStatisticsHandler : IDataHandler
    {
        /// <summary>
        /// callEntityType keeps the caller's type, which the row readers receive; the primary and
        /// secondary types are derived from it by SetEntityTypes.
        /// </summary>
        DalEntityType primaryEntityType, secondaryEntityType, callEntityType;
        private DataFilter dataFilter;
        private PageInfo pageInfo;
        private SortInfo sortInfo;
        private DbProviderBase provider;
        private ColumnSelector<KeyTuple<DalEntityType, StatisticInfo>> columnSelectorForStatisticInfo, secondaryColumnSelectorForStatisticInfo;
        private ColumnSelectorForEntityType columnSelectorForEntityType, secondaryColumnSelectorForEntityType;
        PrecalculatedEntitiesStatisticsContext precalculatedContext, secondaryPrecalculatedContext;
        private ITableSelector secondaryTableSelector;
        /// <summary>
        /// Fixed for the handler's lifetime; it selects both the outer finisher and the reader
        /// branch used for every row.
        /// </summary>
        protected StatisticInfo statisticInfo;
        protected ITableSelector tableSelector;

        public GetCombinedEntitiesStatisticsHandler(DalEntityType entityType, StatisticInfo statisticInfo, 
            DataFilter dataFilter, PageInfo pageInfo, SortInfo sortInfo, DbProviderBase provider)
        {
            // SetEntityTypes must run before the contexts are created, because they are built for
            // the derived primary and secondary types.
            callEntityType = entityType;
            SetEntityTypes();
            this.statisticInfo = statisticInfo;
            this.dataFilter = dataFilter;
            this.pageInfo = pageInfo;
            this.sortInfo = sortInfo;
            this.provider = provider;

            // The primary table selector comes from this context and must be set before
            // PrepareColumnSelectors, which reads its type column name.
            precalculatedContext = new PrecalculatedEntitiesStatisticsContext(statisticInfo, dataFilter, primaryEntityType);
            tableSelector = precalculatedContext.GetTableSelector();

            secondaryPrecalculatedContext = new PrecalculatedEntitiesStatisticsContext(statisticInfo, dataFilter, secondaryEntityType);
            secondaryTableSelector = secondaryPrecalculatedContext.GetTableSelector();
            PrepareColumnSelectors();

            // Initialize comes last because it needs the column selectors built just above. Each
            // context gets a finisher context built on its own table selector.
            precalculatedContext.Initialize(new EntitiesStatisticsFinisherContext(tableSelector), tableSelector,
                columnSelectorForStatisticInfo, columnSelectorForEntityType, provider);
            secondaryPrecalculatedContext.Initialize(new EntitiesStatisticsFinisherContext(secondaryTableSelector), secondaryTableSelector,
                secondaryColumnSelectorForStatisticInfo, secondaryColumnSelectorForEntityType, provider);
        }

        /// <summary>
        /// This constructor uses the given table selector for the primary context and builds
        /// the contexts and the secondary table selector before PrepareColumnSelectors.
        /// </summary>
        public GetCombinedEntitiesStatisticsHandler(DalEntityType entityType, StatisticInfo statisticInfo, DataFilter dataFilter,
            PageInfo pageInfo, SortInfo sortInfo, DbProviderBase provider, ITableSelector tableSelector)
        {
            callEntityType = entityType;
            SetEntityTypes();
            this.statisticInfo = statisticInfo;
            this.dataFilter = dataFilter;
            this.pageInfo = pageInfo;
            this.sortInfo = sortInfo;
            this.provider = provider;
            // This selector takes the place of the one the primary context would supply. It feeds
            // the primary column selectors, the finisher context and the primary calculator.
            this.tableSelector = tableSelector;

            precalculatedContext = new PrecalculatedEntitiesStatisticsContext(statisticInfo, dataFilter, primaryEntityType);
            secondaryPrecalculatedContext = new PrecalculatedEntitiesStatisticsContext(statisticInfo, dataFilter, secondaryEntityType);
            secondaryTableSelector = secondaryPrecalculatedContext.GetTableSelector();
            PrepareColumnSelectors();

            precalculatedContext.Initialize(new EntitiesStatisticsFinisherContext(this.tableSelector), this.tableSelector,
                columnSelectorForStatisticInfo, columnSelectorForEntityType, provider);
            secondaryPrecalculatedContext.Initialize(new EntitiesStatisticsFinisherContext(secondaryTableSelector), secondaryTableSelector,
                secondaryColumnSelectorForStatisticInfo, secondaryColumnSelectorForEntityType, provider);
        }

        private void PrepareColumnSelectors()
        {
            // Only ApplicationCategory paired with BlockedAction or BlockedPolicyTypes gets a
            // handler here, which exposes the type column under the action result name. No other
            // entity and statistic pair is registered.
            columnSelectorForStatisticInfo = new ColumnSelector<KeyTuple<DalEntityType, StatisticInfo>>();
            columnSelectorForStatisticInfo.AddColumnHandler(new KeyTuple<DalEntityType, StatisticInfo>(DalEntityType.ApplicationCategory, StatisticInfo.BlockedAction),
                new SelectedColumnHandler(tableSelector.GetTypeColumnName(), DbNames.ResultColumnAction, true));
            columnSelectorForStatisticInfo.AddColumnHandler(new KeyTuple<DalEntityType, StatisticInfo>(DalEntityType.ApplicationCategory, StatisticInfo.BlockedPolicyTypes),
                new SelectedColumnHandler(tableSelector.GetTypeColumnName(), DbNames.ResultColumnAction, true));

            // Built separately so that the secondary handlers read the secondary table selector's
            // type column and not the primary one.
            secondaryColumnSelectorForStatisticInfo = new ColumnSelector<KeyTuple<DalEntityType, StatisticInfo>>();
            secondaryColumnSelectorForStatisticInfo.AddColumnHandler(new KeyTuple<DalEntityType, StatisticInfo>(DalEntityType.ApplicationCategory, StatisticInfo.BlockedAction),
                new SelectedColumnHandler(secondaryTableSelector.GetTypeColumnName(), DbNames.ResultColumnAction, true));
            secondaryColumnSelectorForStatisticInfo.AddColumnHandler(new KeyTuple<DalEntityType, StatisticInfo>(DalEntityType.ApplicationCategory, StatisticInfo.BlockedPolicyTypes),
                new SelectedColumnHandler(secondaryTableSelector.GetTypeColumnName(), DbNames.ResultColumnAction, true));

            columnSelectorForEntityType = new ColumnSelectorForEntityType(tableSelector, true);
            secondaryColumnSelectorForEntityType = new ColumnSelectorForEntityType(secondaryTableSelector, true);
        }

        /// <summary>
        /// Application maps to Site and Policy, and ApplicationType maps to SiteType and
        /// PolicyType. Any other type leaves both fields at the default DalEntityType value.
        /// </summary>
        private void SetEntityTypes()
        {

            if (callEntityType == DalEntityType.Application)
            {
                primaryEntityType = DalEntityType.Site;
                secondaryEntityType = DalEntityType.Policy;
            }
            else if (callEntityType == DalEntityType.ApplicationType)
            {
                primaryEntityType = DalEntityType.SiteType;
                secondaryEntityType = DalEntityType.PolicyType;
            }
        }

        public void PrepareCommand(DbCommand command)
        {
            // Both calculators are created before either select, each bound to its own context's
            // table selector, action filtering and id handlers.
            ActivitySelectCalculator activitySelectCalculator = GetActivitySelectCalculator(true);
            ActivitySelectCalculator secondaryactivitySelectCalculator = GetActivitySelectCalculator(false);

            Select activitySelect = GetActivitySelect(command, activitySelectCalculator, primaryEntityType, precalculatedContext);
            
            // Cleared so that the secondary select starts from empty command text instead of the
            // text left by building the primary select.
            command.CommandText = "";
            Select secondaryactivitySelect = GetActivitySelect(command, secondaryactivitySelectCalculator, secondaryEntityType, secondaryPrecalculatedContext);
            
            // The secondary select's SQL is left in CommandText, and that text is then appended to
            // the primary select as a union.
            secondaryactivitySelect.PrepareCommand(command);
            activitySelect.AddUnion(command.CommandText);
            // Writes the primary select, union included, into the command and wraps it as the
            // inner table of the final select. The next line then replaces CommandText with the
            // final SQL.
            Select resultSelect = CalculateResultSelect(command, activitySelect, activitySelectCalculator);
            resultSelect.PrepareCommand(command);
        }

        /// <summary>
        /// IsDataTypeConditionNeeded is true only when the context does not use precalculated data.
        /// Each calculator starts with a new, empty list of extra column handlers.
        /// </summary>
        private ActivitySelectCalculator GetActivitySelectCalculator(bool isPrimary)
        {
            if (isPrimary)
            {
                return new ActivitySelectCalculator(provider, dataFilter, primaryEntityType, tableSelector,
                    precalculatedContext.GetActionFiltering(), precalculatedContext.GetIdsHandlersFactory(),
                    new List<ISelectedColumnHandler>(), precalculatedContext.GetTableSourceHandler(tableSelector))
                {
                    IsDataTypeConditionNeeded = !precalculatedContext.ShouldUsePrecalculated
                };
            }
            else
            {
                return new ActivitySelectCalculator(provider, dataFilter, secondaryEntityType, secondaryTableSelector,
                    secondaryPrecalculatedContext.GetActionFiltering(), secondaryPrecalculatedContext.GetIdsHandlersFactory(),
                    new List<ISelectedColumnHandler>(), secondaryPrecalculatedContext.GetTableSourceHandler(secondaryTableSelector))
                {
                    IsDataTypeConditionNeeded = !secondaryPrecalculatedContext.ShouldUsePrecalculated
                };
            }
        }

        /// <summary>
        /// The same name, result, serves as the derived-table alias and as the prefix of the table
        /// selector's qualified columns. That way, the outer columns address the union's columns.
        /// </summary>
        private Select CalculateResultSelect(DbCommand command, Select select, ActivitySelectCalculator selectCalculator)
        {
            string resultTableName = "result";
            Select resultSelect = null;
            select.PrepareCommand(command);
            resultSelect = selectCalculator.ComputeSelectFromInnerSelect(command.CommandText, resultTableName);

            UnionResultTableSelectorFactory factory = new UnionResultTableSelectorFactory(resultTableName);
            ITableSelector resultTableSelector = factory.GetTableSelector();

            CombinedEntitiesStatisticsFinisherContext combinedContext = new CombinedEntitiesStatisticsFinisherContext(resultTableSelector);
            // Adds the outer columns for the handler's statistic; a statistic the combined
            // finisher context does not register throws here.
            combinedContext.CompleteResultQuery(statisticInfo, resultSelect, resultTableSelector);

            // Name filtering, paging and sorting all act on the outer select, so they apply to the
            // union of both entity kinds as one set.
            CustomNameFiltering generalNameFiltering = new CustomNameFiltering(resultTableName, DbNames.ColumnCommonName);
            generalNameFiltering.AddNameFilter(resultSelect, dataFilter);
            DefaultPageingBehavior pageingBehaviorGeneral = new DefaultPageingBehavior(pageInfo);
            pageingBehaviorGeneral.CompletePageing(resultSelect);
            combinedContext.AddSorting(resultSelect, sortInfo, resultTableSelector);
            return resultSelect;
        }

        /// <summary>
        /// Both contexts pass through here; when the context is the secondary one, the secondary
        /// table selector is used for unwrapped selects.
        /// </summary>
        protected virtual Select GetActivitySelect(DbCommand command, ActivitySelectCalculator selectCalculator,
            DalEntityType type, PrecalculatedEntitiesStatisticsContext context)
        {
            Select innerSelect = selectCalculator.ComputeSelect(command);
            context.GetSelectedColumns(innerSelect);
            context.AddConstraintsToSelect(innerSelect);
            Select select = null;
            ITableSelector selectedTableSelector = context == secondaryPrecalculatedContext ? secondaryTableSelector : tableSelector;
            // The inner select is wrapped in a derived table unless the context uses precalculated
            // data, or the type is ApplicationCategory with Security, BlockedAction, BlockedPolicy
            // or BlockedPolicyTypes. For example, Site with Bandwidth and no precalculation is
            // wrapped and read through ResultTableSelector. ApplicationCategory with Security
            // keeps the inner select and its context's own table selector.
            if (!(type == DalEntityType.ApplicationCategory && (statisticInfo == StatisticInfo.Security || 
                statisticInfo == StatisticInfo.BlockedAction || statisticInfo == StatisticInfo.BlockedPolicy || 
                statisticInfo == StatisticInfo.BlockedPolicyTypes)) &&
                !context.ShouldUsePrecalculated)
            {
                // ComputeSelectFromInnerSelect takes the inner query as text, so that text must be
                // written into the command first.
                innerSelect.PrepareCommand(command);
                select = selectCalculator.ComputeSelectFromInnerSelect(command.CommandText, DbNames.ResultTabel);
                selectedTableSelector = new ResultTableSelector();
            }
            else
            {
                select = innerSelect;
            }

            PrepareSelectForApplicationInfo(select, type);
            context.AddResultColumnsToSelect(select, selectedTableSelector);
            return select;
        }
        /// <summary>
        /// Site kinds get the constant 0 and policy kinds get 1, placed at the front of the select.
        /// The reader takes this flag before the entity info. Other types get no flag column.
        /// </summary>
        protected void PrepareSelectForApplicationInfo(Select select, DalEntityType type)
        {
            if (type == DalEntityType.Site || type == DalEntityType.SiteType)
                select.AddColumnToFront("0", DbNames.ColumnIsApplicationInfo);
            else if (type == DalEntityType.Policy || type == DalEntityType.PolicyType)
                select.AddColumnToFront("1", DbNames.ColumnIsApplicationInfo);
        }

        /// <summary>
        /// A null reader leaves the list empty. fieldNumber is passed by reference so that each
        /// helper advances it past the fields it consumed. This ties the order of these reads to
        /// the column order of the query.
        /// </summary>
        private void ReadGetCombinedEntitiesStatistics(IDataReader reader, List<EntityData> resultEntities)
        {
            if (reader == null)
            {
                return;
            }

            int rowCount = 0;
            while (reader.Read())
            {
                rowCount++;
                var item = new EntityData();
                int fieldNumber = 0;
                try
                {
                    item.Data = null;
                    item.IsApplicationInfo = QueryReaderHelper.ReadApplicationInfo(reader, ref fieldNumber);
                    item.Data = QueryReaderHelper.ReadEntityInfo(reader, ref fieldNumber);

                    // Rows without entity info are skipped and never added to the result.
                    if (item.Data == null)
                    {
                        continue;
                    }

                    // A statistic without a case here still adds the item, with only the flag and
                    // entity info filled.
                    switch (statisticInfo)
                    {
                        case StatisticInfo.Bandwidth:
                            item.Bandwidth = QueryReaderHelper.ReadBandwidthData(reader, ref fieldNumber);
                            break;
                        case StatisticInfo.Activity:
                            item.Activity = QueryReaderHelper.ReadActivityData(reader, callEntityType, ref fieldNumber);                            
                            break;
                        case StatisticInfo.BlockedPolicy:
                            item.Blocked = QueryReaderHelper.ReadBlockedPolicyData(reader, callEntityType, ref fieldNumber);
                            break;
                        case StatisticInfo.BlockedAction:
                            item.Blocked = QueryReaderHelper.ReadBlockedActionData(reader, callEntityType, ref fieldNumber);
                            break;
                        case StatisticInfo.BlockedPolicyTypes:
                            item.Blocked = QueryReaderHelper.ReadBlockedPolicyTypeData(reader, callEntityType, ref fieldNumber);
                            break;
                        case StatisticInfo.Security:
                            item.Security = QueryReaderHelper.ReadSecurityData(reader, callEntityType, ref fieldNumber); 
                            break;
                    }
                    resultEntities.Add(item);
                }
                catch (InvalidCastException e)
                {
                    // An InvalidCastException is logged and drops only the current row; other
                    // exceptions leave the loop and reach the caller.
                    Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Failed to parse sql result on GetEntitiesStatistics call. {0}", e);
                }
            }
        }

        /// <summary>
        /// Always returns a List of EntityData, which is empty when the reader is null or yields no
        /// usable rows.
        /// </summary>
        public object GetData(IDataReader reader)
        {
            var list = new List<EntityData>();
            ReadGetCombinedEntitiesStatistics(reader, list);
            return list;
        }
    }
}
