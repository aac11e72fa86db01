/*
 * Runs the shared entity-statistics pipeline with StatisticInfo.TypesOfUsers and supplies its own
 * two-level query. The inner select from ActivitySelectCalculator takes the precalculated
 * context's columns and is rendered into the command. It then becomes the derived table of an
 * outer select, which gets application info, result columns, name filtering, paging and sorting
 * before being rendered over it.
 */
using System.Data.Common;
using System.Data;
using BeldaTia.Dal.QueryBuilder.DataExtraction;
using BeldaTia.Common.Data;
using BeldaTia.Dal.QueryBuilder.Interfaces;

namespace BeldaTia.Dal.QueryBuilder
{
    class SecurityStatisticsHandler : GetEntitiesStatisticsHandler, IDataHandler
    {
        public SecurityStatisticsHandler(
            DataFilter filter,
            PageInfo pageInfo,
            SortInfo sortInfo,
            DalEntityType entityType,
            DbProviderBase provider)
            : base(entityType, StatisticInfo.TypesOfUsers, filter, pageInfo, sortInfo, provider)
        {
        }

        /// <summary>
        /// Explicit interface members forward to the GetData and PrepareCommand inherited from
        /// GetEntitiesStatisticsHandler.
        /// </summary>
        object IDataHandler.GetData(IDataReader reader)
        {
            return this.GetData(reader);
        }

        void IDataHandler.PrepareCommand(DbCommand command)
        {
            this.PrepareCommand(command);
        }


        protected override void PrepareGetEntitiesStatistics(DbCommand command, ActivitySelectCalculator selectCalculator)
        {
            Select innerSelect = selectCalculator.ComputeSelect(command);
            this.precalculatedContext.GetSelectedColumns(innerSelect);
            // Renders the inner select so its text can be read back on the next line as the
            // derived table.
            innerSelect.PrepareCommand(command);
            Select outerSelect = selectCalculator.ComputeSelectFromInnerSelect(command.CommandText, DbNames.ResultTabel);
            // Result columns, name filtering and sorting all resolve names against the derived
            // table through this selector.
            ResultTableSelector resultTableSelector = new ResultTableSelector();
            this.PrepareSelectForApplicationInfo(outerSelect, entityType);

            this.precalculatedContext.AddResultColumnsToSelect(outerSelect, resultTableSelector);

            AddNameFiltering(outerSelect, resultTableSelector);
            AddPagingBehaviour(outerSelect);

            this.precalculatedContext.AddSorting(outerSelect, this.sortInfo, resultTableSelector);

            // Replaces the inner SQL in the command with the complete outer query.
            outerSelect.PrepareCommand(command);
        }

        private void AddPagingBehaviour(Select select)
        {
            DefaultPageingBehavior pageingBehavior = new DefaultPageingBehavior(this.pageInfo);
            pageingBehavior.CompletePageing(select);
        }


        private void AddNameFiltering(Select select, ResultTableSelector resultTableSelector)
        {
            NameFilteringFactory factory = new NameFilteringFactory(resultTableSelector, this.dataFilter);
            factory.AddNameFilterToSelect(select, new EntityTypeWrapperBase(entityType));
        }
    }
}
