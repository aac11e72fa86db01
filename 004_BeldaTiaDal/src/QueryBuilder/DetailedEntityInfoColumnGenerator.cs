/*
 * Builds the column list for detailed web-request queries and applies it to a Select. The
 * constructor rejects any table selector that DetailedTableSelectorValidator refuses.
 * AddColumnsToSelect then lets each handler add itself to the query: the row's own fields from
 * GenerateNonEntitySelectedColumns first, then the entity lookups from
 * GenerateEntitySelectedColumns. When ID filtering is requested, the ID column carries a
 * DistinctIDJoinBehaviour, which joins the query to a grouped inner select.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class DetailedEntityInfoColumnGenerator
    {
        /// <summary>
        /// The alias under which the type column is selected. DetailedSortingBehavior sorts the
        /// result type by this same alias rather than by the raw column name.
        /// </summary>
        public static string ResultTypeColumn
        {
            get { return DbNames.ResultColumnAction; }
        }

        ITableSelector tableSelector;
        EntityTypeTableSelectorFactory entityInfoTableSelectorFactory;
        DetailedColumnSelectorForEntityType columnSelector;


        public DetailedEntityInfoColumnGenerator(ITableSelector tableSelector)
        {
            ValidateTableSelector(tableSelector);

            this.tableSelector = tableSelector;
            entityInfoTableSelectorFactory = new EntityTypeTableSelectorFactory();
            columnSelector = new DetailedColumnSelectorForEntityType(tableSelector, false, false);
        }

        private void ValidateTableSelector(ITableSelector tableSelector)
        {
            var validator = new DetailedTableSelectorValidator();
            if (!validator.ValidateTableSelector(tableSelector))
            {
                // Thrown from the constructor, so no generator is ever created for a selector the
                // validator refuses.
                throw new ArgumentException("unable to generate get web requests for non details table selector");
            }
        }

        public List<ISelectedColumnHandler> GenerateEntitySelectedColumns()
        {
            // In the order DbAdaptor.ReadGetWebRequests reads them: categories, real type, computer,
            // policy, site, user and MIME type.
            return new List<ISelectedColumnHandler>() { 
                columnSelector.GetColumnDataForKey(EntityType.Category),
                columnSelector.GetColumnDataForKey(EntityType.Realtype),
                columnSelector.GetColumnDataForKey(EntityType.Computer),
                columnSelector.GetColumnDataForKey(EntityType.Policy),
                columnSelector.GetColumnDataForKey(EntityType.Site),
                columnSelector.GetColumnDataForKey(EntityType.SpecificUser),
                columnSelector.GetMimeTypesSelectedColumn(tableSelector, false, false) };
        }

        /// <summary>
        /// shouldFilterID changes only how the ID column is built; the other six columns are the
        /// same either way. When it is true, provider, filterWrapper and command go to
        /// DistinctIDJoinBehaviour, which uses the provider and the command to build its inner
        /// query, so they must not be null in that case.
        /// </summary>
        public List<ISelectedColumnHandler> GenerateNonEntitySelectedColumns(bool shouldFilterID,
            DbProviderBase provider, DataFilterWrapperBase filterWrapper, DbCommand command)
        {
            var columns = new List<ISelectedColumnHandler>();

            if (shouldFilterID)
            {
                var idColumn = new SelectedColumnHandler(tableSelector.GetTableIdColumnName(), false);
                // Joins the outer query to an inner select that keeps the smallest ID of each
                // user, site and date group, so only one row of each such group survives.
                var joinColumn = new DistinctIDJoinBehaviour(provider, tableSelector, filterWrapper, command);

                idColumn.AddJoin(joinColumn);

                columns.Add(idColumn);
            }
            else
            {
                columns.Add(new SelectedColumnHandler(tableSelector.GetTableIdColumnName(), false));
            }

            columns.Add(new SelectedColumnHandler(tableSelector.GetDateColumnName(), false));
            columns.Add(new SelectedColumnHandler(tableSelector.GetDownloadColumnName(), false));
            columns.Add(new SelectedColumnHandler(tableSelector.GetUploadColumnName(), false));
            // Only the type column is renamed, to ResultTypeColumn; the others are selected under
            // their own names.
            columns.Add(new SelectedColumnHandler(tableSelector.GetTypeColumnName(), ResultTypeColumn, false));
            columns.Add(new SelectedColumnHandler(tableSelector.GetColumnForKey("reputation"), false));
            columns.Add(new SelectedColumnHandler(tableSelector.GetColumnForKey("fullurl"), false));

            return columns;
        }

        /// <summary>
        /// The optional arguments default to null, which only works while shouldFilterID stays
        /// false. Handlers run in list order, so the row fields come before the entity columns in
        /// the select list.
        /// </summary>
        public void AddColumnsToSelect(Select select, bool shouldFilterID = false,
            DbProviderBase provider = null, DataFilterWrapperBase filterWrapper = null, DbCommand command = null)
        {
            var resultColumns = new List<ISelectedColumnHandler>(
                GenerateNonEntitySelectedColumns(shouldFilterID, provider, filterWrapper, command));

            resultColumns.AddRange(GenerateEntitySelectedColumns());

            foreach (var selectedColumn in resultColumns)
            {
                selectedColumn.ComputeSelectForColumn(select);
            }
        }
    }
}
