/*
 * Builds the SQL for entity statistics into a DbCommand. A constructor fixes the entity type,
 * statistic, filter, paging, sort and provider, and picks a table selector, either resolved by the
 * precalculated context or supplied by the caller. It then registers the policy column builders
 * and initializes the context with them. PrepareGetEntitiesStatistics computes the statistics
 * select and adds its columns and constraints. It may wrap that select as an inner select over the
 * result table, then adds result columns, a name filter, paging and sorting, and writes the final
 * SQL into the command. The context serves both stages, so construction must complete before a
 * prepare call.
 */
using System.Data.Common;
using System.Collections.Generic;
using BeldaTia.Common.Data;
namespace BeldaTia.Dal.QueryBuilder 
{
    class GetEntitiesStatisticsHandler 
    {
        private EntityType entityType;
        private StatisticInfo statisticInfo;
        private DataFilter dataFilter;
        private PageInfo pageInfo;
        private SortInfo sortInfo;
        private DbProviderBase provider;
        private ColumnSelector<KeyTuple<EntityType, StatisticInfo>> columnSelectorForStatisticInfo;
        private ColumnSelectorForEntityType columnSelectorForEntityType;
        private NameFilteringFactory nameFilteringFactory;
        private PrecalculatedEntitiesStatisticsContext precalculatedContext;
        private ITableSelector tableSelector;

        public GetEntitiesStatisticsHandler(EntityType entityType, StatisticInfo statisticInfo, DataFilter dataFilter, PageInfo pageInfo, SortInfo sortInfo, DbProviderBase provider)
        {
            this.entityType = entityType;
            this.statisticInfo = statisticInfo;
            this.dataFilter = dataFilter;
            this.pageInfo = pageInfo;
            this.sortInfo = sortInfo;
            this.provider = provider;
            // The context is created first because it resolves the table selector.
            // PrepareColumnSelectors must come after that, since the builders capture
            // tableSelector.
            precalculatedContext = new PrecalculatedEntitiesStatisticsContext(statisticInfo, dataFilter, entityType);
            
            tableSelector = precalculatedContext.GetTableSelector(this.dataFilter, this.entityType, this.statisticInfo);
            PrepareColumnSelectors();
            precalculatedContext.Initialize(new EntitiesStatisticsFinisherContext(tableSelector), tableSelector, columnSelectorForStatisticInfo, columnSelectorForEntityType, provider);
        }

        /// <summary>
        /// This overload uses the given table selector instead of the one resolved by the
        /// precalculated context.
        /// </summary>
        public GetEntitiesStatisticsHandler(EntityType entityType, StatisticInfo statisticInfo, DataFilter dataFilter, PageInfo pageInfo, SortInfo sortInfo, DbProviderBase provider, ITableSelector tableSelector)
        {
            this.entityType = entityType;
            this.statisticInfo = statisticInfo;
            this.dataFilter = dataFilter;
            this.pageInfo = pageInfo;
            this.sortInfo = sortInfo;
            this.provider = provider;
            // The caller's selector replaces the one the context would resolve. It is assigned
            // before PrepareColumnSelectors, so the builders and the context both receive it.
            this.tableSelector = tableSelector;
            precalculatedContext = new PrecalculatedEntitiesStatisticsContext(statisticInfo, dataFilter, entityType);
            PrepareColumnSelectors();
            precalculatedContext.Initialize(new EntitiesStatisticsFinisherContext(tableSelector), tableSelector, columnSelectorForStatisticInfo, columnSelectorForEntityType, provider);
        }

        private void PrepareColumnSelectors()
        {
            columnSelectorForStatisticInfo = new ColumnSelector<KeyTuple<EntityType, StatisticInfo>>();
            // Registers builders keyed by (POLICY, BLOCKED_ACTIONS) and (POLICY,
            // BLOCKED_POLICY_TYPES). The first selects the activity type column; the second
            // selects the policy type through a left join to the policies table.
            columnSelectorForStatisticInfo.AddColumnBuilder<PolicyBlockedActionColumnBuilder>(new KeyTuple<EntityType, StatisticInfo>(EntityType.POLICY, StatisticInfo.BLOCKED_ACTIONS), new PolicyBlockedActionColumnBuilder(tableSelector));
            columnSelectorForStatisticInfo.AddColumnBuilder<PolicyBlockedPolicyTypeColumnBuilder>(new KeyTuple<EntityType, StatisticInfo>(EntityType.POLICY, StatisticInfo.BLOCKED_POLICY_TYPES), new PolicyBlockedPolicyTypeColumnBuilder(tableSelector));
            columnSelectorForEntityType = new ColumnSelectorForEntityType(tableSelector, true);
        }
        
        public void ChangeColumnSelectors(ColumnSelector<KeyTuple<EntityType, StatisticInfo>> entityTypeStatisticInfoColumnSelector, ColumnSelectorForEntityType entityTypeColumnSelector, EntitiesStatisticsFinisherContext finisherContext)
        {
            this.columnSelectorForStatisticInfo = entityTypeStatisticInfoColumnSelector;
            this.columnSelectorForEntityType = entityTypeColumnSelector;
        }

        public virtual void PrepareGetEntitiesStatistics(DbCommand command)
        {

            // Starts with an empty list of extra selected columns. The action filtering, id
            // handler factory and table source all come from the context for this filter, entity
            // type and statistic.
            ActivitySelectCalculator selectCalculator = new ActivitySelectCalculator(provider, dataFilter, entityType,
                tableSelector,
                precalculatedContext.GetActionFiltering(dataFilter, entityType, statisticInfo),
                precalculatedContext.GetIdsHandlersFactory(dataFilter, entityType, statisticInfo),
                new List<ISelectedColumnHandler>(),
                precalculatedContext.GetTableSourceHandler(dataFilter, entityType, statisticInfo, tableSelector));
            PrepareGetEntitiesStatistics(command, selectCalculator);
        }
        
        public virtual void PrepareGetEntitiesStatistics(DbCommand command, ActivitySelectCalculator selectCalculator)
        {
            // Builds the base select. The statistic's columns and constraints are then added onto
            // this same object in place.
            Select statisticSelect = selectCalculator.ComputeSelect(command);
            precalculatedContext.GetSelectedColumns(dataFilter, entityType, statisticInfo, statisticSelect);
            precalculatedContext.AddConstraintsToSelect(dataFilter, entityType, statisticInfo, statisticSelect);
            Select selectResult = null;
            ITableSelector resultTableSelector = tableSelector;
            // Policy statistics for blocked actions, blocked policy types, infected users and new
            // users blocked use the statistics select directly. For example, POLICY with
            // BLOCKED_ACTIONS skips the wrapping, while any other entity type, or POLICY with
            // another statistic, goes on to the precalculation check.
            if (entityType != EntityType.POLICY ||
                (statisticInfo != StatisticInfo.BLOCKED_ACTIONS &&
                statisticInfo != StatisticInfo.BLOCKED_POLICY_TYPES &&
                statisticInfo != StatisticInfo.INFECTED_USERS &&
                statisticInfo != StatisticInfo.NEW_USERS_BLOCKED)) {
                // Without precalculated statistics, the statistics select is wrapped as an inner
                // select named by DbNames.ResultTabel. All later columns are then read through a
                // ResultTableSelector instead of the original table selector.
                if (!precalculatedContext.ShouldUsePrecalculatedStatistics(dataFilter, entityType, statisticInfo)) {
                    // PrepareCommand must run first so that command.CommandText holds the inner
                    // SQL used to build the wrapping select.
                    statisticSelect.PrepareCommand(command);
                    selectResult = selectCalculator.ComputeSelectFromInnerSelect(command.CommandText, DbNames.ResultTabel);
                    resultTableSelector = new ResultTableSelector();
                }
                else {
                    selectResult = statisticSelect;
                }
            }
            else {
                selectResult = statisticSelect;
            }

            // Every step from here uses resultTableSelector, so result columns, name filtering and
            // sorting refer to the wrapped table whenever wrapping happened.
            precalculatedContext.AddResultColumnsToSelect(dataFilter, entityType, statisticInfo, selectResult, resultTableSelector);
            nameFilteringFactory = new NameFilteringFactory(resultTableSelector, dataFilter);

            nameFilteringFactory.AddNameFilterToSelect(selectResult, new EntityTypeWrapperBase(entityType));
            DefaultPageingBehavior pageingCalculator = new DefaultPageingBehavior(pageInfo);
            // Paging is applied to the final select before sorting is added to it.
            pageingCalculator.CompletePageing(selectResult);
            precalculatedContext.AddSorting(selectResult, sortInfo, entityType, dataFilter, statisticInfo, resultTableSelector);

            // Writes the final SQL into the command, replacing the inner SQL it may hold from the
            // wrapping step.
            selectResult.PrepareCommand(command);
        }

        /// <summary>
        /// Builds a sorting behavior that sorts by the entity's name column. Its configurable
        /// selector takes the entity's id column and this handler's hits column, and the sort
        /// columns dictionary is filled from that selector before returning.
        /// </summary>
        private SortingBehavior CreateSortingBehavior(EntityType entity, StatisticInfo statisticInfo, DataFilter filter) 
        {
            SortingBehavior behavior = null;
            string sortColumn = EntityTableColumnSelector.GetColumnNameByEntity(entity);
            ConfigurableTableSelector tableSelector = new ConfigurableTableSelector();
            tableSelector.SetTableIdColumnName(EntityTableColumnSelector.GetIdColumnNameByEntity(entity));
            tableSelector.SetHitsColumnName(this.tableSelector.GetHitsColumnName());

           behavior = new EntitiesStatisticsSorting(tableSelector, sortColumn, DbNames.ColumnPoliciesPolicytype, entity, statisticInfo, filter);
           behavior.CreateSortColumnsDictionary(tableSelector);
            return behavior;
        }

    }
}
