/*
 * Adds a join that removes repeated rows from a detailed activity query. AddJoin builds an inner
 * query over the same filtered activity, groups it by user, site and date, and keeps the minimum
 * row ID of each group. It then inner-joins the outer query on that ID. The inner SQL text is
 * produced on the caller's DbCommand, which is shared with the outer query being built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public class DistinctIDJoinBehaviour : IJoiningBehavior
    {
        private DbProviderBase provider;
        private MinColumnAggregatorHandler aggregatorHandler;
        private ITableSelector tableSelector;
        private DataFilterWrapperBase filterWrapper;
        private DbCommand command;


        public DistinctIDJoinBehaviour(DbProviderBase provider, ITableSelector tableSelector, DataFilterWrapperBase filterWrapper, DbCommand command)
        {
            // A MIN over the table's ID column, selected under DbNames.ColumnCommonID, gives the
            // one ID each group keeps.
            this.aggregatorHandler = new MinColumnAggregatorHandler(tableSelector.GetTableIdColumnName(), DbNames.ColumnCommonID);
            this.provider = provider;
            this.tableSelector = tableSelector;
            this.filterWrapper = filterWrapper;
            this.command = command;
        }

        public bool IsJoinedAllowed()
        {
            return true;
        }

        public void AddJoin(Select select)
        {
            var innerSelectCommand = CreateInnerSelect();

            // Example: if three rows share the same user, site and date, the inner query yields
            // only the smallest of their IDs, and the inner join drops the other two from the
            // outer result.
            var tableIdColumn = String.Format("{0}.{1}", DbNames.UserActivityUniqueEntries, DbNames.ColumnCommonID);
            select.InnerJoin(innerSelectCommand, DbNames.UserActivityUniqueEntries, tableSelector.GetTableIdColumnName(), tableIdColumn);
        }

        private string CreateInnerSelect()
        {
            var innerSelect = provider.GetEmptySelect();
            var actionFiltering = new DefaultActionFiltering();
            var filterFactory = new IdsDetailedFilterHandlerFactory();

            // Built with the same arguments GetWebRequestsHandler uses: the site entity type,
            // detailed ID filters, the detailed date source and no extra columns. The inner query
            // therefore applies the same filter as the outer one.
            var activitySelectCalculator = new ActivitySelectCalculator(
                provider,
                filterWrapper,
                new EntityTypeWrapperBase(EntityType.Site),
                tableSelector,
                actionFiltering,
                filterFactory,
                new List<ISelectedColumnHandler>(),
                new DetailedDateTableSourceHandler(tableSelector));

            innerSelect = activitySelectCalculator.ComputeSelect(command);
            aggregatorHandler.ComputeSelectForColumn(innerSelect);

            var siteAndDateColumns = new string[] { tableSelector.GetUserIdColumnName(), tableSelector.GetSiteIdColumnName(), tableSelector.GetDateColumnName()};
            innerSelect.GroupBy(siteAndDateColumns);
            
            // Preparing writes the inner SQL into the shared command. Its parameters are then
            // cleared, and only the text is returned to be embedded in the outer query.
            innerSelect.PrepareCommand(command);

            command.Parameters.Clear();

            return command.CommandText;
        }
    }
}
