/*
 * Renders query-builder constraints and aggregate columns as SQL Server text. SqlAddConstraint
 * writes one WHERE condition into a StringBuilder in four steps: the AND/OR or parenthesis prefix
 * from SqlAddConstraintType, the column expression from GetConstraintValue, the operator from
 * SqlAddConstraintComparison, and finally either a named DbParameter added to the command or
 * literal text. The caller owns a parameterIndex counter passed by ref, and FormatParameterName
 * advances it for every parameter so that names stay unique within one statement. ParseAggregate
 * combines GetInternalFunction and GetAggregatorFunction into a column expression with an optional
 * alias.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using BeldaTia.Dal.QueryBuilder;

namespace BeldaTia.Dal.SqlServer
{
    internal static class SqlCommandHelper
    {
        /// <summary>
        /// Appends one condition and registers its values as parameters. parameterIndex must keep
        /// growing across the whole statement. If it restarted, a name already on the command would
        /// come up again, and the Contains check would then keep the older parameter and its value.
        /// </summary>
        public static void SqlAddConstraint(DbCommand command, StringBuilder builder, Constraint constraint, bool isFirst, ref int parameterIndex)
        {
            SqlAddConstraintType(builder, constraint.Type, isFirst);

            // A close parenthesis has no column or value, so nothing is written after the ")".
            if (constraint.Type == ConstraintType.CloseParenthesis)
            {
                return;
            }
            if (constraint.Comparison == Comparison.Between)
            {
                // Two names are drawn in order, so the lower bound gets the smaller index. For
                // column t.Time starting at index 0, the text is "@t_Time_0000 <= t.Time AND
                // t.Time <= @t_Time_0001" and the index ends at 2. Value is the inclusive lower
                // bound and Value2 the inclusive upper bound.
                string param1 = FormatParameterName(constraint.Column, ref parameterIndex);
                string param2 = FormatParameterName(constraint.Column, ref parameterIndex);
                builder.Append(string.Format("{1} <= {0} AND {0} <= {2}\n\t", GetConstraintValue(constraint), param1, param2));

                DbParameter p1 = command.CreateParameter();
                p1.ParameterName = param1;
                p1.Value = constraint.Value;
                // A parameter whose name already exists on the command is not added, so the value
                // registered first under that name is the one used.
                if (!command.Parameters.Contains(p1.ParameterName))
                    command.Parameters.Add(p1);

                p1 = command.CreateParameter();
                p1.ParameterName = param2;
                p1.Value = constraint.Value2;
                if (!command.Parameters.Contains(p1.ParameterName))
                    command.Parameters.Add(p1);
            }
            else if (constraint.Comparison == Comparison.InSet || constraint.Comparison == Comparison.NotInSet)
            {
                // For IN and NOT IN, the value is written verbatim into the SQL text inside
                // parentheses, so it must already be a formatted list such as 1,2,3; no parameter
                // is created. With a DBNull value, the operator is written without any set.
                builder.Append(GetConstraintValue(constraint));
                SqlAddConstraintComparison(builder, constraint);
                if (constraint.Value != DBNull.Value)
                {
                    builder.AppendFormat("({0})\n\t", constraint.Value);
                }
            }
            else
            {
                builder.Append(GetConstraintValue(constraint));
                SqlAddConstraintComparison(builder, constraint);
                // With a DBNull value, the comparison has already become IS NULL or IS NOT NULL.
                // No value, parameter or trailing separator follows.
                if (constraint.Value != DBNull.Value)
                {
                    // Where column = column case
                    if (constraint.Value is ColumnBase)
                    {
                        // A column value is written by its name, so the condition compares two
                        // columns rather than a column and a parameter.
                        builder.Append((constraint.Value as ColumnBase).Name);
                    }
                    else
                    {
                        string param = FormatParameterName(constraint.Column, ref parameterIndex);
                        builder.Append(param);

                        DbParameter p1 = command.CreateParameter();
                        p1.ParameterName = param;
                        p1.Value = constraint.Value;
                        if (!command.Parameters.Contains(p1.ParameterName))
                            command.Parameters.Add(p1);
                    }

                    if (constraint.Comparison == Comparison.Like)
                    {
                        // This cast assumes a Like value is a string. If the pattern contains '@',
                        // an ESCAPE clause is added with its own parameter holding '@', so '@'
                        // makes the next character literal; for example "50@%" matches the text
                        // "50%". NotLike does not get this clause.
                        string s = (string)constraint.Value;
                        if (s.Contains('@'))
                        {
                            builder.Append(" ESCAPE ");
                            string param = FormatParameterName(constraint.Column, ref parameterIndex);
                            builder.Append(param);

                            DbParameter p1 = command.CreateParameter();
                            p1.ParameterName = param;
                            p1.Value = '@';
                            if (!command.Parameters.Contains(p1.ParameterName))
                                command.Parameters.Add(p1);
                        }
                    }

                    builder.Append("\n\t");
                }
            }
        }

        /// <summary>
        /// isFirst suppresses the leading AND or OR so the first condition does not start with an
        /// operator. Parenthesis types open a group, prefixed with AND or OR unless first, and
        /// CloseParenthesis always writes ")". Any other type appends nothing.
        /// </summary>
        public static void SqlAddConstraintType(StringBuilder builder, ConstraintType constraintType, bool isFirst)
        {
            switch (constraintType)
            {
                case ConstraintType.AndParenthesis:
                    if (!isFirst) builder.Append("\n\t AND (");
                    else builder.Append("(");
                    builder.Append("\n\t");
                    break;
                case ConstraintType.OrParenthesis:
                    if (!isFirst) builder.Append("\n\t OR (");
                    else builder.Append("(");
                    builder.Append("\n\t");
                    break;
                case ConstraintType.CloseParenthesis:
                    builder.Append(")\n\t");
                    break;
                case ConstraintType.And:
                    if (!isFirst)
                    {
                        builder.Append(" AND ");
                    }
                    break;
                case ConstraintType.Or:
                    if (!isFirst)
                    {
                        builder.Append(" OR ");
                    }
                    break;
            }
        }

        private static string FormatParameterName(ColumnBase column, ref int parameterIndex)
        {
            // The alias contain the original column name and we always want this one not the "replacement"
            string columnName = column.Name;
			if (column is NullReplacementColumn)
			{
				columnName = column.Alias;
			}
            return string.Format("@{0}_{1:x4}", columnName.Replace('.', '_').Replace("\"", "").Replace("-", "_"), parameterIndex++);
        }

        /// <summary>
        /// An Aggregator column is rendered as its full expression through ParseAggregate, which
        /// includes " AS alias" when the aggregator has an alias. Any other column uses its name,
        /// and a null constraint gives an empty string.
        /// </summary>
        private static string GetConstraintValue(Constraint constraint)
        {
            if (constraint == null)
                return string.Empty;
            if (constraint.Column is Aggregator)
            {
                return ParseAggregate((Aggregator)constraint.Column);
            }
            return constraint.Column.Name;
        }

        /// <summary>
        /// Maps the operator without any null handling. Like, NotLike, InSet, NotInSet and Between
        /// append nothing here.
        /// </summary>
        public static void SqlAddBasicConstraintComparison(StringBuilder builder, Comparison comparison)
        {
            switch (comparison)
            {
                case Comparison.Equals:
                    builder.Append(" = ");
                    break;
                case Comparison.NotEquals:
                    builder.Append(" <> ");
                    break;
                case Comparison.GreaterOrEquals:
                    builder.Append(" >= ");
                    break;
                case Comparison.GreaterThan:
                    builder.Append(" > ");
                    break;
                case Comparison.LessOrEquals:
                    builder.Append(" <= ");
                    break;
                case Comparison.LessThan:
                    builder.Append(" < ");
                    break;
                case Comparison.Like:
                case Comparison.NotLike:
                    break;
            }
        }

        /// <summary>
        /// Unlike SqlAddBasicConstraintComparison, this looks at the value. Equals and NotEquals
        /// against DBNull become IS NULL and IS NOT NULL, because a plain comparison with NULL is
        /// never true under SQL Server's default settings. Between writes nothing, because
        /// SqlAddConstraint builds the whole range itself.
        /// </summary>
        public static void SqlAddConstraintComparison(StringBuilder builder, Constraint constraint)
        {
            switch (constraint.Comparison)
            {
                case Comparison.Equals:
                    if (constraint.Value == DBNull.Value)
                    {
                        builder.Append(" IS NULL ");
                    }
                    else
                    {
                        builder.Append(" = ");
                    }
                    break;
                case Comparison.NotEquals:
                    if (constraint.Value == DBNull.Value)
                    {
                        builder.Append(" IS NOT NULL ");
                    }
                    else
                    {
                        builder.Append(" <> ");
                    }
                    break;
                case Comparison.GreaterOrEquals:
                    builder.Append(" >= ");
                    break;
                case Comparison.GreaterThan:
                    builder.Append(" > ");
                    break;
                case Comparison.LessOrEquals:
                    builder.Append(" <= ");
                    break;
                case Comparison.LessThan:
                    builder.Append(" < ");
                    break;
                case Comparison.Like:
                    builder.Append(" LIKE ");
                    break;
                case Comparison.NotLike:
                    builder.Append(" NOT LIKE ");
                    break;
                case Comparison.InSet:
                    builder.Append(" IN ");
                    break;
                case Comparison.NotInSet:
                    builder.Append(" NOT IN ");
                    break;
                case Comparison.Between:
                    break;
            }
        }

        /// <summary>
        /// Wraps the inner formula in the aggregate function and adds the alias. The expression is
        /// put in parentheses before AS only when it contains a space and does not end in ')'. For
        /// example, a StrCat with Identity and alias full gives "(a + b) AS full", while SUM(x)
        /// with alias total gives "SUM(x) AS total". Without an alias, the expression is returned
        /// bare.
        /// </summary>
        public static string ParseAggregate(Aggregator aggColumn)
        {
            string internalFunction = GetInternalFunction(aggColumn);
            string outerFunction = GetAggregatorFunction(aggColumn.Type, internalFunction);

            string computedCol = outerFunction;
            if (!string.IsNullOrEmpty(aggColumn.Alias))
            {
                if((outerFunction.IndexOfAny(new char[]{' '}) >= 0) && (outerFunction[outerFunction.Length-1] != ')'))
                {
                    computedCol = string.Format("({0}) AS {1}", outerFunction, aggColumn.Alias);
                }
                else
                {
                    computedCol = string.Format("{0} AS {1}", outerFunction, aggColumn.Alias);
                }
            }

            return computedCol;
        }

        /// <summary>
        /// Each formula type wraps the column name in SQL text, and Values are inserted verbatim as
        /// SQL fragments, not as parameters. If a formula's Values count does not match what it
        /// needs, or the type is not listed, the plain column name is returned unchanged.
        /// </summary>
        public static string GetInternalFunction(Aggregator aggColumn)
        {
            string internalColumn = aggColumn.Name;

            switch (aggColumn.InternalFunction)
            {
				case FormulaType.IfIsNotNull:
                    if (aggColumn.Values.Count == 2)
                    {
                        internalColumn = string.Format("( CASE WHEN {0} IS NOT NULL THEN {1} ELSE {2} END )",
                            aggColumn.Name,
                            aggColumn.Values[0],
                            aggColumn.Values[1]);
                    }
                    break;
                case FormulaType.IifEqual:
                    if (aggColumn.Values.Count == 3)
                    {
                        internalColumn = string.Format("( CASE WHEN {0} = {1} THEN {2} ELSE {3} END )",
                            aggColumn.Name,
                            aggColumn.Values[0],
                            aggColumn.Values[1],
                            aggColumn.Values[2]);
                    }
                    break;
                case FormulaType.IifLessThan:
                    if (aggColumn.Values.Count == 3)
                    {
                        internalColumn = string.Format("( CASE WHEN {0} < {1} THEN {2} ELSE {3} END )",
                            aggColumn.Name,
                            aggColumn.Values[0],
                            aggColumn.Values[1],
                            aggColumn.Values[2]);
                    }
                    break;
                case FormulaType.IifGraterThan:
                    if (aggColumn.Values.Count == 3)
                    {
                        internalColumn = string.Format("( CASE WHEN {0} > {1} THEN {2} ELSE {3} END )",
                            aggColumn.Name,
                            aggColumn.Values[0],
                            aggColumn.Values[1],
                            aggColumn.Values[2]);
                    }
                    break;
				case FormulaType.Case:
                    // Needs at least one pair, and the values must come in pairs
                    if (aggColumn.Values.Count > 0 && aggColumn.Values.Count % 2 == 0)
                    {
                        StringBuilder caseBuilder = new StringBuilder();
                        // For column c with Values a, 1, b, 2, this produces CASE c WHEN a THEN 1
                        // WHEN b THEN 2 END.
                        caseBuilder.AppendFormat("\tCASE {0}\n", aggColumn.Name);
                        for (int i = 0; i < aggColumn.Values.Count; i += 2)
                        {
                            caseBuilder.AppendFormat("\t\tWHEN {0} THEN {1}\n", aggColumn.Values[i], aggColumn.Values[i + 1]);
                        }
                        caseBuilder.Append("\tEND\n");
                        internalColumn = caseBuilder.ToString();
                    }
                    break;
				case FormulaType.Nullif:
                    if (aggColumn.Values.Count == 1)
                    {
                        internalColumn = string.Format("NULLIF({0}, {1})",
                            aggColumn.Name,
                            aggColumn.Values[0]);
                    }
                    break;
                case FormulaType.Distinct:
                    internalColumn = string.Format("DISTINCT {0}",
                        aggColumn.Name);
                    break;
				case FormulaType.ExtractDate:
                    // Counting the whole days from day zero and adding them back drops the time
                    // part, which leaves midnight of the same date.
                    internalColumn = string.Format("DATEADD(DAY, 0, DATEDIFF(DAY, 0, {0}))", aggColumn.Name);
                    break;
				case FormulaType.ExtractTime:
                    // Subtracting the whole days from the value leaves only the time of day,
                    // expressed as a date-time on day zero.
                    internalColumn = string.Format("DATEADD(DAY, 0-DATEDIFF(DAY, 0, {0}), {0})", aggColumn.Name);
                    break;
				case FormulaType.ExtractYear:
                    internalColumn = string.Format("DATEPART(YEAR, {0})", aggColumn.Name);
                    break;
				case FormulaType.ExtractMonth:
                    internalColumn = string.Format("DATEPART(MONTH, {0})", aggColumn.Name);
                    break;
				case FormulaType.ExtractWeek:
                    // Relies on a scalar function named ISOweek existing in the dbo schema of the
                    // target database.
                    internalColumn = string.Format("dbo.ISOweek({0})", aggColumn.Name);
                    break;
				case FormulaType.ExtractYearday:
                    internalColumn = string.Format("DATEPART(DAYOFYEAR, {0})", aggColumn.Name);
                    break;
				case FormulaType.ExtractHour:
                    internalColumn = string.Format("DATEPART(HOUR, {0})", aggColumn.Name);
                    break;
				case FormulaType.ExtractMinute:
                    internalColumn = string.Format("DATEPART(MINUTE, {0})", aggColumn.Name);
                    break;
				case FormulaType.DateDiffMinute:
                    if (aggColumn.Values.Count == 1)
                    {
                        // Values[0] is the start and the column is the end, so the result is
                        // positive when the column holds the later time.
                        internalColumn = string.Format("DATEDIFF(MINUTE, {0}, {1})",
                            aggColumn.Values[0],
                            aggColumn.Name);
                    }
                    break;
				case FormulaType.StrCat:
                    if (aggColumn.Values.Count == 1)
                    {
                        internalColumn = string.Format("{0} + {1}",
                            aggColumn.Name,
                            aggColumn.Values[0]);
                    }
                    break;
                case FormulaType.Trim:

                    internalColumn = string.Format("LTRIM(RTRIM({0}))", aggColumn.Name);
                    break;
            }

            return internalColumn;
        }

        /// <summary>
        /// Identity, List and any unlisted type return the inner expression with no aggregate.
        /// BigCount uses COUNT_BIG, which returns bigint instead of int.
        /// </summary>
        public static string GetAggregatorFunction(AggregatorType aggType, string innerColumn)
        {
            string colFormat = innerColumn;

            switch (aggType)
            {
                case AggregatorType.Sum:
                    colFormat = string.Format("SUM({0})", innerColumn);
                    break;
                case AggregatorType.Count:
                    colFormat = string.Format("COUNT({0})", innerColumn);
                    break;
                case AggregatorType.BigCount:
                    colFormat = string.Format("COUNT_BIG({0})", innerColumn);
                    break;
                case AggregatorType.Average:
                    colFormat = string.Format("AVG({0})", innerColumn);
                    break;
                case AggregatorType.Max:
                    colFormat = string.Format("MAX({0})", innerColumn);
                    break;
                case AggregatorType.Min:
                    colFormat = string.Format("MIN({0})", innerColumn);
                    break;
                case AggregatorType.Identity:
                case AggregatorType.List:
                default:
                    colFormat = innerColumn;
                    break;
            }

            return colFormat;
        }

        /// <summary>
        /// Returns the bool itself, unlike SqlUpdate.GetBoolean, which returns the text 1 or 0.
        /// </summary>
        public static object GetBoolean(bool booleanValue)
        {
            return booleanValue;
        }
    }
}
