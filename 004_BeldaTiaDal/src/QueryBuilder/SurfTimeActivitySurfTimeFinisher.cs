/*
 * Supplies the outer select columns of the surf-time query, read from the inner query's result
 * table: user, domain, surf time, start time and each category ID column, in that order.
 * SurfTimeSortingBehavior calls the same getters to sort, and each call builds a new handler for
 * the same column.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class SurfTimeActivitySurfTimeFinisher
    {
        ITableSelector tableSelector;
        EntityTableColumnSelector entityColumnSelector;

        public SurfTimeActivitySurfTimeFinisher(ITableSelector tableSelector)
        {
            this.tableSelector = tableSelector;
            this.entityColumnSelector = new EntityTableColumnSelector(tableSelector, true, true);
        }

        public List<ISelectedColumnHandler> GetSelectedSurfTimeCountColumns()
        {
            List<ISelectedColumnHandler> resultColumns = new List<ISelectedColumnHandler>();
            resultColumns.Add(GetUserColumnSelector());
            resultColumns.Add(GetDomainColumnSelector());
            resultColumns.Add(GetSurfTimeColumnSelector());
            resultColumns.Add(GetStartTimeColumnSelector());
            resultColumns.AddRange(GetCategoriesColumnSelectors());
            return resultColumns;
        }

        public ISelectedColumnHandler GetDomainColumnSelector()
        {
            return entityColumnSelector.GetColumnDataForKey(EntityType.Domain);
        }

        public ISelectedColumnHandler GetUserColumnSelector()
        {
            return entityColumnSelector.GetColumnDataForKey(EntityType.SpecificUser);
        }

        public ISelectedColumnHandler GetSurfTimeColumnSelector()
        {
            // Counts the constant 0, which gives a count of rows rather than of any column's
            // values, under the surf time column name.
            return new SimpleCountAggregatorHandler("0", DailySurfTimeCalculatorFinisher.selectedSurfTimeColumnName);
        }

        public ISelectedColumnHandler GetStartTimeColumnSelector()
        {
            // Takes the earliest value of the minutes column, found through the key that
            // SurfTimeActivityFinisher registered on the result table selector.
            return new MinColumnAggregatorHandler(tableSelector.GetColumnForKey(SurfTimeActivityFinisher.MinutesColumnKey), DbNames.ResultColumnStartTime);
        }

        public List<ISelectedColumnHandler> GetCategoriesColumnSelectors()
        {
            List<ISelectedColumnHandler> resultColumns = new List<ISelectedColumnHandler>();
            // These are the same category columns the inner select chose, so each one is carried
            // through to the result.
            foreach (var categoryIdColumn in tableSelector.GetTableCategoriesIdColumnNames())
            {
                resultColumns.Add(new SelectedColumnHandler(categoryIdColumn, true));
            }
            return resultColumns;
        }
    }
}
