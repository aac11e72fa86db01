/*
 * Turns query-builder objects into Firebird SQL text. SqlAddConstraint builds the WHERE clause one
 * constraint at a time. It writes the AND/OR/parenthesis connector with SqlAddConstraintType, the
 * left side with GetConstraintValue and the operator with SqlAddConstraintComparison, then either
 * inlines the right-hand value or adds a DbParameter to the command. Parameter names come from
 * FormatParameterName and share one counter passed by ref, so a caller building a whole clause
 * must pass the same int to every call to keep the names unique. Aggregate columns are rendered by
 * ParseAggregate, which nests the GetInternalFunction formula inside the GetAggregatorFunction
 * call.
 */
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Data.Common;
using Type = BeldaTia.Dal.QueryBuilder.ConstraintType;
using Comparison = BeldaTia.Dal.QueryBuilder.Comparison;
using BeldaTia.Dal.QueryBuilder;

namespace BeldaTia.Dal.Firebird
{
    internal static class FBCommandHelper
    {
        /// <summary>
        /// Appends one constraint to builder and registers its parameters on command. isFirst only
        /// suppresses the leading AND/OR connector. parameterIndex advances once for each parameter
        /// created, so the caller must carry it across all constraints of the same statement. A
        /// close-parenthesis constraint writes only ')' and nothing else.
        /// </summary>
        public static void SqlAddConstraint(DbCommand command, StringBuilder builder, Constraint constraint, bool isFirst, ref int parameterIndex) 
        {
            SqlAddConstraintType(builder, constraint.Type, isFirst);
            // Close-parenthesis constraints carry no column or value, so everything below is
            // skipped for them.
            if(constraint.Type != Type.CloseParenthesis)
            {
                // Between binds both bounds as parameters and takes two consecutive indexes.
                // Example: column T.Price with index 3 gives '@T_Price_0003 <= T.Price AND T.Price
                // <= @T_Price_0004'. Value is bound to the first name and Value2 to the second,
                // and the index ends at 5.
                if (constraint.Comparison == Comparison.Between)
                {
                    string firstParameterName = FormatParameterName(constraint.Column, ref parameterIndex);
                    string secondParameterName = FormatParameterName(constraint.Column, ref parameterIndex);
                    builder.Append(string.Format("{1} <= {0} AND {0} <= {2}\n\t", GetConstraintValue(constraint), firstParameterName, secondParameterName));

                    var parameter = command.CreateParameter();
                    parameter.ParameterName = firstParameterName;
                    parameter.Value = constraint.Value;
                    command.Parameters.Add(parameter);

                    parameter = command.CreateParameter();
                    parameter.ParameterName = secondParameterName;
                    parameter.Value = constraint.Value2;
                    command.Parameters.Add(parameter);
                }
                else if (constraint.Comparison == QueryBuilder.Comparison.InSet || constraint.Comparison == QueryBuilder.Comparison.NotInSet)
                {
                    // For IN and NOT IN, Value is written verbatim inside parentheses rather than
                    // bound, so it must already be a comma-separated SQL list. DBNull leaves just
                    // the operator with nothing after it.
                    builder.Append(GetConstraintValue(constraint));
                    SqlAddConstraintComparison(builder, constraint);
                    if (constraint.Value != System.DBNull.Value)
                    {
                        builder.AppendFormat("({0})\n\t", constraint.Value);
                    }
                }
                else 
                {
                    builder.Append(GetConstraintValue(constraint));
                    SqlAddConstraintComparison(builder, constraint);
                    // DBNull has already become IS NULL or IS NOT NULL in
                    // SqlAddConstraintComparison, so no right-hand side and no trailing newline
                    // are written.
                    if (constraint.Value != System.DBNull.Value)
                    {
                        // A column value compares two columns, so its name is written as SQL
                        // rather than bound.
                        if (constraint.Value is ColumnBase)
                        {
                            builder.Append((constraint.Value as ColumnBase).Name);
                        }
                        else if(constraint.Value.GetType().Equals(typeof(string)))
                        {
                            // Strings are bound as parameters, using their ToString form.
                            string parameterName = FormatParameterName(constraint.Column, ref parameterIndex);
                            builder.Append(parameterName);
                            var parameter = command.CreateParameter();
                            parameter.ParameterName = parameterName;
                            parameter.Value = constraint.Value.ToString();
                            command.Parameters.Add(parameter);
                        }
                        else if (constraint.Value.GetType().Equals(typeof(long)) || constraint.Value.GetType().Equals(typeof(int)))
                        {
                            // int and long values are inlined as literal text, with no parameter
                            // and no index consumed. Other numeric types, such as short or
                            // decimal, fall through to the parameter branch below.
                            builder.Append(constraint.Value);
                        }
                        else
                        {
                            // Every other value type is bound as a parameter with its value
                            // unchanged.
                            string parameterName = FormatParameterName(constraint.Column, ref parameterIndex);
                            builder.Append(parameterName);
                            var parameter = command.CreateParameter();
                            parameter.ParameterName = parameterName;
                            parameter.Value = constraint.Value;
                            command.Parameters.Add(parameter);
                        }
                        // For LIKE, the value is read as a string. When it contains '@', an ESCAPE
                        // clause is added whose own parameter holds the '@' character, so '@' in
                        // the pattern marks the next % or _ as a literal. Example: the pattern
                        // a@%% matches text that starts with 'a%'.
                        if (constraint.Comparison == QueryBuilder.Comparison.Like)
                        {
                            var valueString = (string)constraint.Value;
                            if (valueString.Contains('@'))
                            {
                                builder.Append(" ESCAPE ");
                                var parameterName = FormatParameterName(constraint.Column, ref parameterIndex);
                                builder.Append(parameterName);
                                var parameter = command.CreateParameter();
                                parameter.ParameterName = parameterName;
                                parameter.Value = '@';
                                command.Parameters.Add(parameter);
                            }
                        }
                        builder.Append("\n\t");
                    }
                }
            }
        }

        /// <summary>
        /// Writes only the six plain comparison operators. Unlike SqlAddConstraintComparison, it
        /// has no NULL handling, and LIKE, IN, Between or any other value appends nothing.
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
            }
        }

        /// <summary>
        /// Writes the operator between column and value. Equals and NotEquals switch to IS NULL and
        /// IS NOT NULL when Value is DBNull, because '= NULL' never matches in SQL;
        /// SqlAddConstraint relies on this and then writes no right-hand side. Between appends
        /// nothing here, because SqlAddConstraint writes its own text for it.
        /// </summary>
        public static void SqlAddConstraintComparison(StringBuilder builder, Constraint constraint) 
        {
            switch (constraint.Comparison) 
            {
                case Comparison.Equals:
                    if (constraint.Value == System.DBNull.Value) 
                    {
                        builder.Append(" IS NULL ");
                    }
                    else
                    {
                        builder.Append(" = ");
                    }
                    break;
                case Comparison.NotEquals:
                    if (constraint.Value == System.DBNull.Value) 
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
            }
        }
        
        /// <summary>
        /// Writes the connector that comes before a constraint. When isFirst is true the leading
        /// AND/OR is dropped, so the first constraint after WHERE starts cleanly, but an opening
        /// parenthesis is still written. Example: And, when not first, appends ' AND '.
        /// AndParenthesis, when not first, appends a newline and tab, ' AND (', then another
        /// newline and tab. CloseParenthesis ignores isFirst.
        /// </summary>
        public static void SqlAddConstraintType(StringBuilder builder, Type constraintType, bool isFirst) 
        {
            switch (constraintType) 
            {
                case Type.AndParenthesis:
                    if (!isFirst) 
                    { 
                        builder.Append("\n\t AND (");
                    } 
                    else 
                    {
                        builder.Append("(");
                    }
                    builder.Append("\n\t");
                    break;
                case Type.OrParenthesis:
                    if (!isFirst) 
                    { 
                        builder.Append("\n\t OR (");
                    } 
                    else 
                    {
                        builder.Append("(");
                    }
                    builder.Append("\n\t");
                    break;
                case Type.CloseParenthesis:
                    builder.Append(")\n\t");
                    break;
                case Type.And:
                    if (!isFirst)
                    {
                        builder.Append(" AND ");
                    }
                    break;
                case Type.Or:
                    if (!isFirst)
                    {
                        builder.Append(" OR ");
                    }
                    break;
            }

        }

        private static string FormatParameterName(ColumnBase column, ref int parameterIndex)
        {
            var name = column.Name;
            // A null-replacement column's Name can hold a whole ISNULL(...) expression, set by
            // NullReplacementColumnNameFilteringClause, so its Alias is used for the name instead.
            if (column is NullReplacementColumn)
            {
                name = column.Alias;
            }

            name = name.Replace('.', '_').Replace("\"", "").Replace("-", "_");
            return string.Format(@"@{0}_{1:x4}", name, parameterIndex++);
        }

        /// <summary>
        /// Returns the SQL text for the left side of a constraint: a rendered aggregate, a
        /// null-replacement expression, or the plain column name.
        /// </summary>
        private static string GetConstraintValue(Constraint constraint) 
        {
            if (constraint == null) 
            {
                return string.Empty;
            }
            else if (constraint.Column is Aggregator) 
            {
                return ParseAggregate(constraint.Column as Aggregator);
            }
            else if (constraint.Column is NullReplacementColumn) 
            {
                // The ISNULL(...) text written into the column name is rewritten as the equivalent
                // COALESCE(...) for Firebird.
                return constraint.Column.Name.Replace("ISNULL", "COALESCE");
            }
            else 
            {
                return constraint.Column.Name;
            }
        }

        /// <summary>
        /// Escape prefix used by EscapeCharacters. A single quote is escaped by doubling it, as SQL
        /// string literals require.
        /// </summary>
        public static string EscapeSequence = @"'";

        /// <summary>
        /// Sequences that EscapeCharacters(string) prefixes with EscapeSequence, applied in list
        /// order.
        /// </summary>
        public static List<string> SpecialCharactersList = new List<string>() 
        {
            @"'",
        };

        /// <summary>
        /// Applies each entry of SpecialCharactersList to the value in turn. Example: O'Neil
        /// becomes O''Neil.
        /// </summary>
        private static string EscapeCharacters(string oldValue) 
        {
            var value = oldValue;
            foreach (var item in SpecialCharactersList)
            {
                var updatedValueAfterEscape = value;
                value = EscapeCharacters(updatedValueAfterEscape, item, EscapeSequence);
            }
            return value;
        }

        /// <summary>
        /// Prefixes every occurrence of characterSequence with escapeCharacter. string.Replace does
        /// not rescan the text it inserts, so doubling a quote does not repeat endlessly.
        /// </summary>
        public static string EscapeCharacters(string oldValue, string characterSequence, string escapeCharacter) 
        {
            var replacementBase = string.Format("{0}{1}", escapeCharacter, characterSequence);
            var newValue = oldValue.Replace(characterSequence, replacementBase);
            return newValue;
        }


        /// <summary>
        /// Renders an aggregate column. The inner formula from GetInternalFunction is wrapped in
        /// the aggregate function, then an alias is added when one is set. An expression that
        /// contains a space but does not end in ')' is put in parentheses before AS. Example:
        /// StrCat with no aggregate gives 'a || b', which becomes '(a || b) AS total'. By contrast,
        /// 'sum(a)' ends in ')' and becomes 'sum(a) AS total'.
        /// </summary>
        public static string ParseAggregate(Aggregator aggColumn) 
        {
            var internalArguments = GetInternalFunction(aggColumn);

            var parsedAggregator = GetAggregatorFunction(aggColumn.Type, internalArguments);
            var parsedAggregatorWithAlias = parsedAggregator;
            if (!string.IsNullOrEmpty(aggColumn.Alias))
            {
                if (parsedAggregator.IndexOfAny(new[] { ' ' }) >= 0 && parsedAggregator[parsedAggregator.Length - 1] != ')')
                {
                    parsedAggregatorWithAlias = string.Format("({0}) AS {1}", parsedAggregator, aggColumn.Alias);
                }
                else
                {
                    parsedAggregatorWithAlias = string.Format("{0} AS {1}", parsedAggregator, aggColumn.Alias);
                }
            }
            return parsedAggregatorWithAlias;
        }

        /// <summary>
        /// Expands the inner formula around the column name. Values are inserted verbatim as SQL
        /// text, not bound. When a formula's Values count does not match what it needs, or the
        /// formula is not listed, the plain column name is returned unchanged.
        /// </summary>
        public static string GetInternalFunction(Aggregator aggColumn) 
        {
            var resultParams = aggColumn.Name;
            switch (aggColumn.InternalFunction) 
            {
                case FormulaType.IfIsNotNull:
                    {
                        if (aggColumn.Values.Count == 2)
                        {
                            resultParams = string.Format("iif({0} IS NOT NULL, {1}, {2})", aggColumn.Name, aggColumn.Values[0], aggColumn.Values[1]);
                        }
                        break;
                    }
                case FormulaType.IifEqual:
                    {
                        if (aggColumn.Values.Count == 3)
                        {
                            resultParams = string.Format("iif({0} = {1}, {2}, {3})", aggColumn.Name, aggColumn.Values[0], aggColumn.Values[1], aggColumn.Values[2]);
                        }
                        break;
                    }
                case FormulaType.IifLessThan:
                    {
                        if (aggColumn.Values.Count == 3)
                        {
                            resultParams = string.Format("iif({0} < {1}, {2}, {3})", aggColumn.Name, aggColumn.Values[0], aggColumn.Values[1], aggColumn.Values[2]);
                        }
                        break;
                    }
                case FormulaType.IifGraterThan:
                    {
                        if (aggColumn.Values.Count == 3)
                        {
                            resultParams = string.Format("iif({0} > {1}, {2}, {3})", aggColumn.Name, aggColumn.Values[0], aggColumn.Values[1], aggColumn.Values[2]);
                        }
                        break;
                    }
                case FormulaType.Case:
                    {
                        // CASE needs a non-empty, even number of values, read as WHEN/THEN pairs,
                        // and adds no ELSE. Example: Values [1, 'A', 2, 'B'] on column S give CASE
                        // S WHEN 1 THEN 'A' WHEN 2 THEN 'B' END, laid out with tabs and newlines.
                        if (aggColumn.Values.Count > 0 && (aggColumn.Values.Count % 2 == 0))
                        {
                            StringBuilder parsedCaseCase = new StringBuilder();
                            parsedCaseCase.AppendFormat("\tCASE {0}\n", aggColumn.Name);
                            for (int i = 0; i < aggColumn.Values.Count; i += 2)
                            {
                                parsedCaseCase.AppendFormat("\t\tWHEN {0} THEN {1}\n", aggColumn.Values[i], aggColumn.Values[i + 1]);
                            }
                            parsedCaseCase.Append("\tEND\n");
                            resultParams = parsedCaseCase.ToString();
                        }
                        break;
                    }
                case FormulaType.Nullif:
                    {
                        if (aggColumn.Values.Count == 1)
                        {
                            resultParams = string.Format("nullif({0}, {1})", aggColumn.Name, aggColumn.Values[0]);
                        }
                        break;
                    }
                case FormulaType.Distinct:
                    {
                        resultParams = string.Format("distinct {0}", aggColumn.Name);
                        break;
                    }
                case FormulaType.ExtractDate:
                    {
                        resultParams = string.Format("CAST({0} AS DATE)", aggColumn.Name);
                        break;
                    }
                case FormulaType.ExtractTime:
                    {
                        resultParams = string.Format("CAST({0} AS TIME)", aggColumn.Name);
                        break;
                    }
                case FormulaType.ExtractYear:
                    {
                        resultParams = string.Format("EXTRACT(YEAR FROM {0})", aggColumn.Name);
                        break;
                    }
                case FormulaType.ExtractMonth:
                    {
                        resultParams = string.Format("EXTRACT(MONTH FROM {0})", aggColumn.Name);
                        break;
                    }
                case FormulaType.ExtractWeek:
                    {
                        resultParams = string.Format("EXTRACT(WEEK FROM {0})", aggColumn.Name);
                        break;
                    }
                case FormulaType.ExtractYearday:
                    {
                        // Firebird's YEARDAY counts January 1 as 0, so 1 is added to make the
                        // result 1-based.
                        resultParams = string.Format("EXTRACT(YEARDAY FROM {0}) + 1", aggColumn.Name);
                        break;
                    }
                case FormulaType.ExtractHour:
                    {
                        resultParams = string.Format("EXTRACT(HOUR FROM {0})", aggColumn.Name);
                        break;
                    }
                case FormulaType.ExtractMinute:
                    {
                        resultParams = string.Format("EXTRACT(MINUTE FROM {0})", aggColumn.Name);
                        break;
                    }
                case FormulaType.StrCat:
                    {
                        if (aggColumn.Values.Count == 1)
                        {
                            resultParams = string.Format("{0} || {1}", aggColumn.Name, aggColumn.Values[0]);
                        }
                        break;
                    }
                case FormulaType.DateDiffMinute:
                    {
                        if (aggColumn.Values.Count == 1)
                        {
                            // Subtracting two Firebird timestamps yields days as a decimal, so
                            // multiplying by 24*60 gives minutes. Example: a difference of 0.25
                            // days gives 360.
                            resultParams = string.Format("({0}-{1})*24*60", aggColumn.Name, aggColumn.Values[0]);
                        }
                        break;
                    }
                case FormulaType.Trim:
                    {
                        resultParams = string.Format("TRIM({0})", aggColumn.Name);
                        break;
                    }
            }
            return resultParams;
        }

        /// <summary>
        /// Wraps the inner expression in the aggregate function for aggType. Count and BigCount
        /// both become count(...). Any other type, including none, returns the inner expression
        /// unchanged.
        /// </summary>
        public static string GetAggregatorFunction(AggregatorType aggType, string innerColumn)
        {
            string result = innerColumn;
            switch (aggType)
            {
                case AggregatorType.Sum:
                    {
                        result = string.Format("sum({0})", innerColumn);
                        break;
                    }
                case AggregatorType.Count:
                case AggregatorType.BigCount:
                    {
                        result = string.Format("count({0})", innerColumn);
                        break;
                    }
                case AggregatorType.Average:
                    {
                        result = string.Format("avg({0})", innerColumn);
                        break;
                    }
                case AggregatorType.Max:
                    {
                        result = string.Format("max({0})", innerColumn);
                        break;
                    }
                case AggregatorType.Min:
                    {
                        result = string.Format("min({0})", innerColumn);
                        break;
                    }
                case AggregatorType.List:
                    {
                        result = string.Format("list({0})", innerColumn);
                        break;
                    }
                default:
                    {
                        result = innerColumn;
                        break;
                    }
            }

            return result;
        }

        /// <summary>
        /// Booleans are stored as the characters T and F. The result is a char, so callers building
        /// SQL text add their own quotes, as FBUpdate.GetBoolean does.
        /// </summary>
        public static object GetBoolean(bool booleanValue)
        {
            return booleanValue ? 'T' : 'F';
        }

    }
}
