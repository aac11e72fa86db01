/*
 * Describes one selected column: a name, an optional alias, an aggregate type, an optional inner
 * function and that function's arguments. Aggregator is filled through chained calls that each set
 * a field and return the same instance. For example, new Aggregator(name,
 * alias).Count().Distinct() gives Type Count with InternalFunction Distinct. Only one aggregate
 * type and one inner function are held at a time, so a later call of the same kind replaces the
 * earlier one.
 */
using System;
using System.Collections.Generic;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Base class for a selected column with an optional alias
    /// </summary>
    public class ColumnBase
    {
        /// <summary>
        /// Public fields; the one-argument constructor leaves Alias null rather than empty.
        /// </summary>
        public string Name;
        public string Alias;

        public ColumnBase(string name)
        {
            Name = name;
        }

        public ColumnBase(string name, string alias)
        {
            Name = name;
            Alias = alias;
        }
    }

    /// <summary>
    /// Column with an aggregate type and an optional internal function
    /// </summary>
    public class Aggregator : ColumnBase
    {
        public AggregatorType Type;
        public FormulaType InternalFunction;
        /// <summary>
        /// Arguments of InternalFunction, in call order. Every function that takes arguments clears
        /// this list first, except Case, which appends; functions without arguments leave the list
        /// as it was.
        /// </summary>
        public List<object> Values = new List<object>();

        public Aggregator(string columnName)
            : base(columnName)
        {
        }

        public Aggregator(string columnName, string alias)
            : base(columnName, alias)
        {
        }

        #region aggregate types

        public Aggregator Sum()
        {
            Type = AggregatorType.Sum;
            return this;
        }

        public Aggregator Count()
        {
            Type = AggregatorType.Count;
            return this;
        }

        public Aggregator BigCount()
        {
            Type = AggregatorType.BigCount;
            return this;
        }

        public Aggregator Max()
        {
            Type = AggregatorType.Max;
            return this;
        }

        public Aggregator Min()
        {
            Type = AggregatorType.Min;
            return this;
        }

        public Aggregator Average()
        {
            Type = AggregatorType.Average;
            return this;
        }

        #endregion

        #region internal functions

        /// <summary>
        /// Stores the three arguments at indexes 0, 1 and 2, replacing any earlier values; the
        /// other two Iif methods lay them out the same way.
        /// </summary>
        public Aggregator IifEqual(object value1, object value2, object value3)
        {
            InternalFunction = FormulaType.IifEqual;
            Values.Clear();
            Values.Add(value1);
            Values.Add(value2);
            Values.Add(value3);
            return this;
        }

        public Aggregator IifLessThan(object value1, object value2, object value3)
        {
            InternalFunction = FormulaType.IifLessThan;
            Values.Clear();
            Values.Add(value1);
            Values.Add(value2);
            Values.Add(value3);
            return this;
        }

        public Aggregator IifGraterThan(object value1, object value2, object value3)
        {
            InternalFunction = FormulaType.IifGraterThan;
            Values.Clear();
            Values.Add(value1);
            Values.Add(value2);
            Values.Add(value3);
            return this;
        }

        public Aggregator Nullif(object value)
        {
            InternalFunction = FormulaType.Nullif;
            Values.Clear();
            Values.Add(value);
            return this;
        }

        /// <summary>
        /// Does not clear Values, so two Case calls leave two KeyValuePair entries, each with the
        /// condition as Key and the result as Value. Values left from an earlier function stay
        /// ahead of them; for example, Nullif(x).Case(c, v) gives [x, (c, v)].
        /// </summary>
        public Aggregator Case(string whenCondition, object thenValue)
        {
            InternalFunction = FormulaType.Case;
            Values.Add(new KeyValuePair<string, object>(whenCondition, thenValue));
            return this;
        }

        /// <summary>
        /// Sets only InternalFunction, so arguments from an earlier call are kept; each Extract
        /// method behaves the same way.
        /// </summary>
        public Aggregator Distinct()
        {
            InternalFunction = FormulaType.Distinct;
            return this;
        }

        public Aggregator ExtractDate()
        {
            InternalFunction = FormulaType.ExtractDate;
            return this;
        }

        public Aggregator ExtractYear()
        {
            InternalFunction = FormulaType.ExtractYear;
            return this;
        }

        public Aggregator ExtractMonth()
        {
            InternalFunction = FormulaType.ExtractMonth;
            return this;
        }

        public Aggregator ExtractWeek()
        {
            InternalFunction = FormulaType.ExtractWeek;
            return this;
        }

        public Aggregator ExtractYearDay()
        {
            InternalFunction = FormulaType.ExtractYearday;
            return this;
        }

        public Aggregator ExtractHour()
        {
            InternalFunction = FormulaType.ExtractHour;
            return this;
        }

        public Aggregator ExtractMinute()
        {
            InternalFunction = FormulaType.ExtractMinute;
            return this;
        }

        public Aggregator ExtractTime()
        {
            InternalFunction = FormulaType.ExtractTime;
            return this;
        }

        /// <summary>
        /// Replaces any earlier arguments with dateStart as the only value.
        /// </summary>
        public Aggregator DateDiffMinute(object dateStart)
        {
            InternalFunction = FormulaType.DateDiffMinute;
            Values.Clear();
            Values.Add(dateStart);
            return this;
        }

        public Aggregator Strcat(string catValue)
        {
            InternalFunction = FormulaType.StrCat;
            Values.Clear();
            Values.Add(catValue);
            return this;
        }

        #endregion
    }
}
