/*
 * Chooses the columns of the inner surf-time query and the selector used to read its result. The
 * inner columns are the daily surf-time calculator's columns, the domain ID column and every
 * category ID column of the detailed table. The result selector wraps the same table and adds a
 * key for the minutes column, so the outer query can find that column through MinutesColumnKey.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    class SurfTimeActivityFinisher
    {
        public static string MinutesColumnKey
        {
            get { return "minutes_key"; }
        }

        DailySurfTimeCalculatorFinisher dailySurfTimeFinisher;
        DetailedIdColumnForEntityTypeRetriever detailedEntityIdRetriever;
        DetailedTableSelector tableSelector;

        public SurfTimeActivityFinisher(DetailedTableSelector tableSelector)
        {
            dailySurfTimeFinisher = new DailySurfTimeCalculatorFinisher(tableSelector);
            // Initialize is called before the retriever is queried for the domain column.
            detailedEntityIdRetriever = new DetailedIdColumnForEntityTypeRetriever(tableSelector, true);
            detailedEntityIdRetriever.Initialize();
            this.tableSelector = tableSelector;
        }

        public List<ISelectedColumnHandler> GetSelectedActivityLogsColumns()
        {
            List<ISelectedColumnHandler> resultColumns = new List<ISelectedColumnHandler>();
            resultColumns.AddRange(dailySurfTimeFinisher.GetInnerSelectColumns());
            resultColumns.Add(detailedEntityIdRetriever.GetColumnDataForKey(EntityType.Domain));
            foreach (var categoryIdColumn in tableSelector.GetTableCategoriesIdColumnNames())
            {
                resultColumns.Add(new SelectedColumnHandler(categoryIdColumn, true));
            }
            return resultColumns;
        }

        public ITableSelector GetResultTableSelector()
        {
            var resultTableSelector = new ResultTableSelector(tableSelector);
            // Maps MinutesColumnKey to the minutes column name, which
            // SurfTimeActivitySurfTimeFinisher looks up to compute the start time.
            resultTableSelector.AddColumnNameByKey(MinutesColumnKey, DailySurfTimeCalculatorFinisher.selectedMinutesColumnName);
            return resultTableSelector;
        }
    }
}
