/*
 * Chooses, for each step of an entities statistics query, between precalculated tables and the
 * default table path, then delegates to the matching builder. A statistic takes the precalculated
 * path only if it is Activity, Bandwidth or PoliciesDetails and the behavior factory accepts the
 * filter and entity type. On that path, per-statistic behaviors build columns and constraints, and
 * the factory supplies the table source, ids handlers and action filtering. Otherwise
 * EntitiesStatisticsFinisherContext and default handlers are used. Initialize is called before the
 * column, constraint, result and default sorting steps, since it fills the dictionary and
 * selectors those steps read.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class PrecalculatedEntitiesStatisticsContext
    {
        /// <summary>
        /// Created with fixed flags in the constructor. It decides whether precalculated tables
        /// apply to a filter and entity type, and supplies their selectors and handlers.
        /// </summary>
        PrecalculatedBehaviorFactory precalculatedBehaviorFactory;
        Dictionary<StatisticInfo, IPrecalculatedEntitiesStatisticsBehavior> behaviorDictionary;
        ColumnSelector<KeyTuple<EntityType, StatisticInfo>> entityTypeStatisticInfoColumnSelector;
        ColumnSelectorForEntityType entityTypeColumnSelector;
        EntitiesStatisticsFinisherContext finisherContext;

        /// <summary>
        /// Only creates the factory; the behavior dictionary, selectors and finisher context stay
        /// null until Initialize.
        /// </summary>
        public PrecalculatedEntitiesStatisticsContext(StatisticInfo statisticInfo, DataFilter filter, EntityType entityType)
        {
            this.precalculatedBehaviorFactory = new PrecalculatedBehaviorFactory(true, true, false);
        }

        public void Initialize(EntitiesStatisticsFinisherContext finisherContext, ITableSelector tableSelector, ColumnSelector<KeyTuple<EntityType, StatisticInfo>> entityTypeStatisticInfoColumnSelector, ColumnSelectorForEntityType entityTypeColumnSelector, DbProviderBase provider)
        {
            this.finisherContext = finisherContext;
            // Behaviors are registered for exactly the three statistics the private check accepts,
            // so each dictionary lookup made after that check finds an entry. All three share the
            // table selector passed here.
            behaviorDictionary = new Dictionary<StatisticInfo, IPrecalculatedEntitiesStatisticsBehavior>();
            behaviorDictionary.Add(StatisticInfo.Activity, new PrecalculatedActivityBehavior(tableSelector, provider));
            behaviorDictionary.Add(StatisticInfo.Bandwidth, new PrecalculatedBandwidthBehavior(tableSelector));
            behaviorDictionary.Add(StatisticInfo.PoliciesDetails, new PrecalculatedBlockedPolicyBehavior(tableSelector));
            this.entityTypeColumnSelector = entityTypeColumnSelector;
            this.entityTypeStatisticInfoColumnSelector = entityTypeStatisticInfoColumnSelector;
        }

        /// <summary>
        /// Checks the statistic only; the public overload also asks the factory about the filter
        /// and entity type.
        /// </summary>
        private bool ShouldUsePrecalculatedStatistics(StatisticInfo statisticInfo)
        {
            return (statisticInfo== StatisticInfo.Activity) || (statisticInfo == StatisticInfo.Bandwidth) || (statisticInfo == StatisticInfo.PoliciesDetails); 
        }

        public bool ShouldUsePrecalculatedStatistics(DataFilter filter, EntityType entityType, StatisticInfo statisticInfo)
        {
            return ShouldUsePrecalculatedStatistics(statisticInfo) && precalculatedBehaviorFactory.ShouldUsePrecalculated(filter, entityType);
        }

        /// <summary>
        /// Depends on the statistic alone: Activity, Bandwidth and PoliciesDetails get the
        /// factory's selector for the filter and entity type, and any other statistic gets a
        /// DefaultTableSelector.
        /// </summary>
        public ITableSelector GetTableSelector(DataFilter filter, EntityType entityType, StatisticInfo statisticInfo)
        {
            ITableSelector tableSelector = null;
            if (ShouldUsePrecalculatedStatistics(statisticInfo))
            {
                tableSelector = precalculatedBehaviorFactory.GetTableSelector(filter, entityType);
            }
            else
            {
                tableSelector = new DefaultTableSelector();
            }
            return tableSelector;
        }

        /// <summary>
        /// Uses the same two-part test as the public ShouldUsePrecalculatedStatistics. When it
        /// fails, an entity column and the finisher's aggregate columns are added instead.
        /// </summary>
        public void GetSelectedColumns(DataFilter filter, EntityType entityType, StatisticInfo statisticInfo, Select select)
        {   
            if (ShouldUsePrecalculatedStatistics(statisticInfo) && precalculatedBehaviorFactory.ShouldUsePrecalculated(filter, entityType))
            {
                behaviorDictionary[statisticInfo].AddSelectedColumnsToSelect(select, entityType, filter, statisticInfo);
            }
            else
            {
                AddSelectedColumnsForDefaultTable(filter, entityType, statisticInfo, select);
            }
        }

        /// <summary>
        /// First looks up a column handler keyed by the (entity type, statistic) pair, and falls
        /// back to the one for the entity type alone when that returns null. The entity column is
        /// added before the finisher's columns.
        /// </summary>
        private void AddSelectedColumnsForDefaultTable(DataFilter filter, EntityType entityType, StatisticInfo statisticInfo, Select select)
        {
            ISelectedColumnHandler selectedColumn = entityTypeStatisticInfoColumnSelector.GetColumnDataForKey(new KeyTuple<EntityType, StatisticInfo>(entityType, statisticInfo));
            if (selectedColumn == null)
            {
                selectedColumn = entityTypeColumnSelector.GetColumnDataForKey(entityType);
            }
            List<ISelectedColumnHandler> selectedColumns = new List<ISelectedColumnHandler>();
            selectedColumns.Add(selectedColumn);
            selectedColumns.AddRange(finisherContext.GetColumnsForStatistic(statisticInfo, filter, entityType));
            foreach (var item in selectedColumns)
            {
                item.ComputeSelectForColumn(select);
            }
        }

        /// <summary>
        /// On the precalculated path the registered behaviors add no constraints; otherwise the
        /// finisher's constraints apply.
        /// </summary>
        public void AddConstraintsToSelect(DataFilter filter, EntityType entityType, StatisticInfo statisticInfo, Select select)
        {
            if (ShouldUsePrecalculatedStatistics(statisticInfo) && precalculatedBehaviorFactory.ShouldUsePrecalculated(filter, entityType))
            {
                behaviorDictionary[statisticInfo].AddConstraintsToSelect(select, entityType, filter, statisticInfo);
            }
            else
            {
                finisherContext.AddFinisherConstraints(statisticInfo, select, filter, entityType);
            }
        }

        /// <summary>
        /// Only the default path adds result columns; for precalculated queries this step adds
        /// nothing.
        /// </summary>
        public void AddResultColumnsToSelect(DataFilter filter, EntityType entityType, StatisticInfo statisticInfo, Select select, ITableSelector tableSelector)
        {
            if (!ShouldUsePrecalculatedStatistics(statisticInfo) || !precalculatedBehaviorFactory.ShouldUsePrecalculated(filter, entityType))
            {
                finisherContext.CompleteResultQuery(statisticInfo, select, filter, entityType, tableSelector);
            }
        }

        /// <summary>
        /// Precalculated sorting uses the entity's name column with an empty string as the second
        /// column name. Default sorting builds its own selector.
        /// </summary>
        public void AddSorting(Select select, SortInfo sortInfo, EntityType entityType, DataFilter filter, StatisticInfo statisticInfo, ITableSelector tableSelector)
        {
            SortingBehavior sortingBehavior = null;
            if (ShouldUsePrecalculatedStatistics(statisticInfo) && precalculatedBehaviorFactory.ShouldUsePrecalculated(filter, entityType))
            {
                EntityTypeTableSelectorFactory entityTypeTableSelectorFactory = new EntityTypeTableSelectorFactory();
                EntityTypeTableSelector selectorForEntityType = entityTypeTableSelectorFactory.GetTableSelectorForEntityType(entityType);
                sortingBehavior = new PrecalculatedEntitiesStatisticsSorting(tableSelector, selectorForEntityType.NameColumnName, string.Empty, entityType, statisticInfo, filter);    
            }
            else
            {
                sortingBehavior = CreateDefaultSortingBehavior(entityType, filter, statisticInfo, tableSelector);
            }
            sortingBehavior.AddSort(select, sortInfo);
        }

        /// <summary>
        /// Builds a ConfigurableTableSelector holding the entity's id column and the hits column of
        /// the given selector. It passes the entity column name and the policy-type column to
        /// EntitiesStatisticsSorting and fills its sort column dictionary before returning.
        /// </summary>
        private SortingBehavior CreateDefaultSortingBehavior(EntityType entity, DataFilter filter, StatisticInfo statisticInfo, ITableSelector tableSelector)
        {
            SortingBehavior sortingBehavior = null;
            string policyColumnName = EntityTableColumnSelector.GetColumnNameByEntity(entity);
            ConfigurableTableSelector configurableTableSelector = new ConfigurableTableSelector();
            configurableTableSelector.SetTableIdColumnName(EntityTableColumnSelector.GetIdColumnNameByEntity(entity));
            configurableTableSelector.SetHitsColumnName(tableSelector.GetHitsColumnName());
            sortingBehavior = new EntitiesStatisticsSorting(configurableTableSelector, policyColumnName, DbNames.ColumnPoliciesPolicytype, entity, statisticInfo, filter);
            sortingBehavior.CreateSortColumnsDictionary(configurableTableSelector);

            return sortingBehavior;
        }

        /// <summary>
        /// Both paths wrap the filter in DataFilterWrapperBase; on the precalculated path the
        /// factory chooses the table source handler.
        /// </summary>
        public ITableSourceHandler GetTableSourceHandler(DataFilter filter, EntityType entityType, StatisticInfo statisticInfo, ITableSelector tableSelector)
        {
            if (ShouldUsePrecalculatedStatistics(statisticInfo) && precalculatedBehaviorFactory.ShouldUsePrecalculated(filter, entityType))
            {
                return precalculatedBehaviorFactory.GetTableSourceHandler(new DataFilterWrapperBase(filter), tableSelector);
            }
            return new DefaultTableSourceHandler(tableSelector, new DataFilterWrapperBase(filter));
        }

        /// <summary>
        /// Precalculated queries get their ids handler factory from the behavior factory, given the
        /// wrapped filter and entity type; other queries get an IdsFilterHandlerFactory.
        /// </summary>
        public IIdsHandlerFactory GetIdsHandlersFactory(DataFilter filter, EntityType entityType, StatisticInfo statisticInfo)
        {
            if (ShouldUsePrecalculatedStatistics(statisticInfo) && precalculatedBehaviorFactory.ShouldUsePrecalculated(filter, entityType))
            {
                return precalculatedBehaviorFactory.GetIdsHandlerFactory(new DataFilterWrapperBase(filter), new EntityTypeWrapperBase(entityType));
            }
            return new IdsFilterHandlerFactory();
        }

        /// <summary>
        /// Action filtering follows the same two-part test: the factory's filtering for
        /// precalculated queries, DefaultActionFiltering otherwise.
        /// </summary>
        public IActionFiltering GetActionFiltering(DataFilter filter, EntityType entityType, StatisticInfo statisticInfo)
        {
            if (ShouldUsePrecalculatedStatistics(statisticInfo) && precalculatedBehaviorFactory.ShouldUsePrecalculated(filter, entityType))
            {
                return precalculatedBehaviorFactory.GetActionFiltering(new DataFilterWrapperBase(filter), new EntityTypeWrapperBase(entityType));
            }
            return new DefaultActionFiltering();
        }
    }
}
