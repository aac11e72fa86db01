/*
 * Builds a three-level SQL query that measures surf time from detailed activity logs by counting
 * matched minute rows. DailySurfTimeCalculator asks an ActivitySelectCalculator for a select over
 * the minutes table joined to the detailed log. DailySurfTimeCalculatorFinisher then adds the
 * columns for each level: minute and user id in the innermost select, a per-user count of minutes
 * named as surf time in the middle one, and a sum of those counts in the outer one. Each level is
 * rendered into the shared DbCommand before the next level wraps its CommandText, so the three
 * steps must run in this order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Supplies the column lists for the three levels. The aliases come from the static properties
    /// below, so the names written by an inner level are the same names read by the level wrapping
    /// it.
    /// </summary>
    class DailySurfTimeCalculatorFinisher
    {        
        private ITableSelector tableSelector;

        public static string selectedUserIdColumnName
        {
            get
            {
                return DbNames.ResultColumnUserId;
            }
        }

        public static string selectedMinutesColumnName
        {
            get
            {
                return DbNames.ResultColumnMinute;
            }
        }

        public static string selectedSurfTimeColumnName
        {
            get
            {
                return DbNames.ResultColumnSurfTime;
            }
        }

        /// <summary>
        /// Throws ArgumentException for any selector that DetailedTableSelectorValidator does not
        /// accept, because the minute columns are only selected against a detailed activity log
        /// table.
        /// </summary>
        public DailySurfTimeCalculatorFinisher(ITableSelector tableSelector)
        {
            DetailedTableSelectorValidator validator = new DetailedTableSelectorValidator();
            if (!validator.ValidateTableSelector(tableSelector))
            {
                throw new ArgumentException("unable to use provided table selector, must use detailed activity log table for daily surf time calculator");
            }
            
            this.tableSelector = tableSelector;
        }

        public List<ISelectedColumnHandler> GetInnerSelectColumns()
        {
            return new List<ISelectedColumnHandler>(){
                                                            new SelectedColumnHandler(DbNames.ColumnMinutesMinute, selectedMinutesColumnName, true),
                                                            new SelectedColumnHandler(this.tableSelector.GetUserIdColumnName(), selectedUserIdColumnName, true),
                                                     };
        }

        /// <summary>
        /// Counts the minute column for each user id and labels the count with the surf time name.
        /// For example, a user matched by 42 minute rows gets surf time 42.
        /// </summary>
        public List<ISelectedColumnHandler> GetCountSelectedColumns()
        {
            return new List<ISelectedColumnHandler>(){
                                                            new SelectedColumnHandler(selectedUserIdColumnName, true),
                                                            new SimpleCountAggregatorHandler(selectedMinutesColumnName, selectedSurfTimeColumnName)
                                                     };
        }

        /// <summary>
        /// Sums the per-user counts into a single value, passing an empty string as the alias.
        /// </summary>
        public List<ISelectedColumnHandler> GetSurftTimeSumSelectedColumns()
        {
            return new List<ISelectedColumnHandler>(){
                                                            new SumAggregatorHandler(selectedSurfTimeColumnName, String.Empty)
                                                     };
        }

        /// <summary>
        /// Each handler writes its own column into select, in list order.
        /// </summary>
        public void AddColumnsToSelect(Select select, List<ISelectedColumnHandler> columnList)
        {
            foreach (ISelectedColumnHandler column in columnList)
            {
                column.ComputeSelectForColumn(select);
            }
        }
    }

    class DailySurfTimeCalculator : ISurfTimeSelectCalculator
    {
        DbProviderBase provider;
        ActivitySelectCalculator activitySelectCalculator;
        DataFilterWrapperBase filterWrapper;
        ITableSelector tableSelector;
        DailySurfTimeCalculatorFinisher finisher;

        /// <summary>
        /// filter must be non-null because its DateRange.Start is read here. The same tableSelector
        /// instance is shared by the activity calculator, the minutes source handler and the
        /// finisher, and both the source handler and the finisher validate it.
        /// </summary>
        public DailySurfTimeCalculator(DbProviderBase provider, DataFilter filter)
        {
            this.provider = provider;
            this.filterWrapper = new DataFilterWrapperBase(filter);
                        
            this.tableSelector = new DetailedTableSelector(filter.DateRange.Start);
            this.activitySelectCalculator = new ActivitySelectCalculator(this.provider, filterWrapper, (EntityTypeWrapperBase)null, tableSelector, new ActionFilteringAlwaysAllow(), new IdsDetailedFilterHandlerFactory(), new List<ISelectedColumnHandler>(), new MinutesTableSourceHandler(tableSelector));
            this.finisher = new DailySurfTimeCalculatorFinisher(tableSelector);
        }

        public Select ComputeSelectForSurfTime(DbCommand command)
        {
            //unable to generate simple union because additional parameters are added to builder
            Select selectRes1 = activitySelectCalculator.ComputeSelect(command);                                    
            this.finisher.AddColumnsToSelect(selectRes1, this.finisher.GetInnerSelectColumns());
            // Renders the inner select into command, passing the count of parameters already on
            // it. The next step reads command.CommandText as its inner query.
            selectRes1.PrepareCommand(command, command.Parameters.Count);

            // Wraps the rendered inner query as a derived table under the result table name.
            Select selectRes2 = this.activitySelectCalculator.ComputeSelectFromInnerSelect(command.CommandText, DbNames.ResultTabel);
            this.finisher.AddColumnsToSelect(selectRes2, this.finisher.GetCountSelectedColumns());
            selectRes2.PrepareCommand(command, command.Parameters.Count);

            // The outer level wraps the middle query under a second table name. It is returned
            // unrendered, and the caller renders it.
            Select selectRes3 = this.activitySelectCalculator.ComputeSelectFromInnerSelect(command.CommandText, DbNames.OtherResultTable);
            this.finisher.AddColumnsToSelect(selectRes3, this.finisher.GetSurftTimeSumSelectedColumns());
            return selectRes3;
        }
    }
}
