/*
 * Renders a Select as SQL Server text piece by piece. SqlAddColumns writes the select list
 * starting with "SELECT", and the other SqlAdd overrides append FROM, joins, WHERE, GROUP BY and
 * ORDER BY. SqlAddPaging wraps or edits whatever the builder holds when it is called, so the rest
 * of the statement must already be there. An Aggregator column is built by wrapping an inner
 * formula from GetInternalFunction in an aggregate from GetAggregatorFunction. ORDER BY, GROUP BY
 * and WHERE repeat that expression instead of using a select-list alias. Constraint values are
 * bound as command parameters, except set lists, column references and NULL tests.
 */
using System;
using System.Data.Common;
using System.Linq;
using System.Text;

using BeldaTia.Dal.QueryBuilder;

namespace BeldaTia.Dal.SqlServer
{
    internal class SqlSelect : Select
    {
        public SqlSelect(params string[] columns) : base(columns) { }

        /// <summary>
        /// Returns the same expression the select list uses for an Aggregator, without its alias;
        /// e.g. Sum over ExtractYear of Date gives SUM(DATEPART(YEAR, Date)).
        /// </summary>
        public override string CalculateFormulae(Aggregator aggregator)
        {
            string inner = GetInternalFunction(aggregator);
            return GetAggregatorFunction(aggregator.Type, inner);
        }

        /// <summary>
        /// Appends each join with its ON clause: the primary FromColumn = ToColumn pair when both
        /// are set, then each usable additional condition.
        /// </summary>
        protected override void SqlAddJoins(StringBuilder builder)
        {
            if (this.joins.Count > 0)
            {
                foreach (Join join in this.joins.Values)
                {
                    if (string.IsNullOrEmpty(join.Alias))
                    {
                        // A join without an alias names a table, which gets the NOLOCK hint, e.g.
                        // INNER JOIN Users WITH (NOLOCK) ON ...
                        builder.AppendFormat("\n\t{0} {1} WITH (NOLOCK) ON ",
                                             GetJoinType(join.Type),
                                             join.FromTable);
                    }
                    else
                    {
                        // With an alias, FromTable is wrapped in parentheses as a derived table
                        // and gets no hint, e.g. LEFT OUTER JOIN (SELECT ...) AS t ON ...
                        builder.AppendFormat("\n\t{0} ({1}) AS {2} ON ",
                                             GetJoinType(join.Type),
                                             join.FromTable,
                                             join.Alias);
                    }

                    // Tracks whether the ON clause already holds a condition, so that only the
                    // conditions after it get an AND or OR connector.
                    var wasConstraintAdded = false;
                    if (!String.IsNullOrEmpty(join.FromColumn) && !String.IsNullOrEmpty(join.ToColumn))
                    {
                        builder.AppendFormat("{0} = {1}", join.FromColumn, join.ToColumn);
                        wasConstraintAdded = true;
                    }

                    // A condition that lacks either column is skipped and leaves the connector
                    // state unchanged.
                    foreach (var condition in join.AdditionalConditions)
                    {
                        if (!String.IsNullOrEmpty(condition.FromColumn) && !String.IsNullOrEmpty(condition.ToColumn))
                        {
                            builder.Append(" ");

                            if (wasConstraintAdded)
                            {
                                // isFirst is false here, so an And or Or condition gets " AND " or
                                // " OR "; e.g. a.x = b.y followed by an Or condition c.z > 5 gives
                                // "a.x = b.y  OR c.z > 5".
                                SqlAddConstraintType(builder, condition.Type, false);
                            }

                            builder.Append(condition.FromColumn);
                            // Join conditions use the basic operator set, which has no LIKE, IN or
                            // NULL forms, and ToColumn is written as raw SQL text rather than as a
                            // parameter.
                            SqlAddBasicConstraintComparison(builder, condition.Comparison);
                            builder.Append(condition.ToColumn);

                            wasConstraintAdded = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the finished statement for paging. BETWEEN paging keeps rows startIndex to
        /// startIndex + count - 1 by the ROWNUM column that SqlAddColumns adds; e.g. startIndex 21
        /// and count 10 give BETWEEN 21 AND 30. ROW_NUMBER counts from 1, so startIndex is 1-based.
        /// Skip paging keeps every row from startIndex on, with Int64.MaxValue as the upper bound.
        /// In other cases a positive count becomes a TOP clause.
        /// </summary>
        protected override void SqlAddPaging(StringBuilder builder)
        {
            if (this.HasPaging())
            {
                string pagingString = string.Empty;

                if (this.IsPagingBetween())
                {
                    pagingString = string.Format(
                        "SELECT * FROM (\n\t {0} \n\t) AS PagingHelper \n\t WHERE PagingHelper.ROWNUM BETWEEN {1} AND {2}",
                        builder.ToString(), startIndex.ToString(), (startIndex + count - 1).ToString());

                    // Clearing and re-appending replaces the statement with its wrapped form; the
                    // outer SELECT * also returns the ROWNUM column.
                    builder.Clear();
                    builder.Append(pagingString);

                    return;
                }

                if (this.IsPagingSkip())
                {
                    pagingString = string.Format(
                        "SELECT * FROM (\n\t {0} \n\t) AS PagingHelper \n\t WHERE PagingHelper.ROWNUM BETWEEN {1} AND {2}",
                        builder.ToString(), startIndex, (Int64.MaxValue).ToString());

                    builder.Clear();
                    builder.Append(pagingString);

                    return;
                }

                // A count of zero or less adds no TOP, so the query returns every row.
                if (count > 0)
                {
                    // Index 7 falls right after the "SELECT\n" that SqlAddColumns writes, so count
                    // 10 gives "SELECT\n TOP 10 \t..."; this relies on that prefix being at
                    // position 0.
                    builder.Insert(7, string.Format(" TOP {0} ", count));
                }
            }
        }

        /// <summary>
        /// With BETWEEN or skip paging the ordering goes inside ROW_NUMBER() OVER instead, and an outer
        /// ORDER BY on the inner query would be invalid SQL.
        /// </summary>
        protected override void SqlAddOrderBy(StringBuilder builder)
        {
            if (!this.IsPagingBetween() && !this.IsPagingSkip())
            {
                ComposeOrderByString(builder);
            }
        }

        /// <summary>
        /// Called only from SqlAddColumns, so the ORDER BY list goes inside ROW_NUMBER() OVER (...)
        /// even when SqlAddOrderBy leaves it out.
        /// </summary>
        private void SqlAddPagingOrderBy(StringBuilder builder)
        {
            ComposeOrderByString(builder);
        }

        /// <summary>
        /// Writes ORDER BY and resolves each name through the select list. A name equal to a column
        /// alias (ordinal comparison, first match wins) is replaced by that column's expression, so
        /// the clause also works inside ROW_NUMBER() OVER (...), where select-list aliases are not
        /// visible. A name with no match is written as given.
        /// </summary>
        private void ComposeOrderByString(StringBuilder builder)
        {
            if (this.orderBys.Count > 0)
            {
                builder.Append("\nORDER BY\n\t");

                for (int i = 0; i < this.orderBys.Count; i++)
                {
                    if (i != 0)
                    {
                        builder.Append(",");
                    }

                    OrderBy orderBy = orderBys[i];
                    string orderByExpression = orderBy.ColumnName;
                    ColumnBase orderColumn = columns.Where(col => col.Alias != null 
                        && col.Alias.Equals(orderBy.ColumnName)).FirstOrDefault();
                    if (orderColumn != null)
                    {
                        if (orderColumn is Aggregator)
                        {
                            Aggregator agg = orderColumn as Aggregator;
                            // Aggregators resolve case by case: a type with a formula gives
                            // AGG(formula), a type alone gives AGG(column name), a formula alone
                            // gives the formula, and Identity with None keeps the alias; e.g.
                            // alias Total on Sum of Hits orders by SUM(Hits).
                            if (agg.Type != AggregatorType.Identity && agg.InternalFunction != FormulaType.None)
                            {
                                orderByExpression = GetAggregatorFunction(agg.Type, GetInternalFunction(agg));
                            }
                            else if (agg.Type != AggregatorType.Identity)
                            {
                                orderByExpression = GetAggregatorFunction(agg.Type, orderColumn.Name);
                            }
                            else if (agg.InternalFunction != FormulaType.None)
                            {
                                orderByExpression = GetInternalFunction(agg);
                            }
                        }
                        else
                        {
                            // A plain aliased column orders by its underlying name.
                            orderByExpression = orderColumn.Name;
                        }
                    }

                    // Each entry is written as " expr ASC " or " expr DESC ", separated by commas.
                    builder.AppendFormat(" {0} {1} ",
                                         orderByExpression,
                                         orderBys[i].Ascending ? "ASC" : "DESC"
                                         );
                }
            }
        }

        /// <summary>
        /// Writes GROUP BY and resolves names against column aliases as ComposeOrderByString does,
        /// because SQL Server does not accept select-list aliases in GROUP BY.
        /// </summary>
        protected override void SqlAddGroupBy(StringBuilder builder)
        {
            if (this.groupBys.Count > 0)
            {
                builder.Append("\nGROUP BY\n\t");

                for (int i = 0; i < this.groupBys.Count; i++)
                {
                    if (i != 0)
                    {
                        builder.Append(",");
                    }

                    string groupByColumnName = groupBys[i];
                    string groupByColumnJoinedName = groupByColumnName;
                    ColumnBase groupColumn = columns.Where(col => col.Alias != null
                        && col.Alias.Equals(groupByColumnName)).FirstOrDefault();

                    if (groupColumn != null)
                    {
                        if (groupColumn is Aggregator)
                        {
                            Aggregator agg = groupColumn as Aggregator;
                            if (agg.Type != AggregatorType.Identity)
                            {
                                groupByColumnJoinedName = GetAggregatorFunction(agg.Type, groupByColumnName);
                            }
                            else if (agg.InternalFunction != FormulaType.None)
                            {
                                // An Identity aggregator with a formula groups by that formula;
                                // e.g. alias Year on ExtractYear of Date gives GROUP BY
                                // DATEPART(YEAR, Date).
                                groupByColumnJoinedName = GetInternalFunction(agg);
                            }
                        }
                        else
                        {
                            // A plain aliased column groups by its underlying name; a name with no
                            // match is written as given.
                            groupByColumnJoinedName = groupColumn.Name;
                        }
                    }

                    builder.AppendFormat(" {0}", groupByColumnJoinedName);
                }
            }
        }

        /// <summary>
        /// Appends one constraint: its connector from SqlAddConstraintType, then, unless it only
        /// closes a group, the left-hand expression, the operator and the value. parameterIndex is
        /// shared by reference across all the statement's constraints, so each FormatParameterName
        /// call continues from the same counter.
        /// </summary>
        private void SqlAddConstraint(DbCommand command, StringBuilder builder, Constraint constraint, bool isFirst, ref int parameterIndex)
        {
            SqlAddConstraintType(builder, constraint.Type, isFirst);

            if (constraint.Type != ConstraintType.CloseParenthesis)
            {
                if (constraint.Comparison == Comparison.Between)
                {
                    // Between takes two names in order. The first is bound to Value as the lower
                    // bound and the second to Value2 as the upper bound, written as lower <= expr
                    // AND expr <= upper, inclusive at both ends.
                    var startValueParamName = FormatParameterName(constraint.Column, ref parameterIndex);
                    var endValueParamName = FormatParameterName(constraint.Column, ref parameterIndex);

                    builder.Append(string.Format("{1} <= {0} AND {0} <= {2}\n\t",
                        GetConstraintValue(constraint),
                        startValueParamName,
                        endValueParamName));


                    DbParameter parameter;

                    // Parameters are added in the order their names were taken, start before end.
                    parameter = command.CreateParameter();
                    parameter.ParameterName = startValueParamName;
                    parameter.Value = constraint.Value;
                    command.Parameters.Add(parameter);

                    parameter = command.CreateParameter();
                    parameter.ParameterName = endValueParamName;
                    parameter.Value = constraint.Value2;
                    command.Parameters.Add(parameter);
                }
                else if (constraint.Comparison == Comparison.InSet)
                {
                    //Dinamically built sets are not parametrized

                    builder.Append(GetConstraintValue(constraint));
                    SqlAddConstraintComparison(builder, constraint);
                    if (constraint.Value != DBNull.Value)
                    {
                        // Value is written verbatim inside parentheses, e.g. Value "1,2,3" gives
                        // "Col IN (1,2,3)", so it must already be a valid SQL list.
                        builder.AppendFormat("({0})\n\t", constraint.Value);
                    }
                }
                else if (constraint.Comparison == Comparison.NotInSet)
                {
                    //Dinamically built sets are not parametrized

                    builder.Append(GetConstraintValue(constraint));
                    SqlAddConstraintComparison(builder, constraint);
                    if (constraint.Value != DBNull.Value)
                    {
                        // Same as InSet but with NOT IN; e.g. Value "4,5" gives "Col NOT IN
                        // (4,5)".
                        builder.AppendFormat("({0})\n\t", constraint.Value);
                    }
                }
                else
                {
                    // With Equals or NotEquals, a DBNull Value becomes IS NULL or IS NOT NULL
                    // through SqlAddConstraintComparison and gets no parameter.
                    builder.Append(GetConstraintValue(constraint));
                    SqlAddConstraintComparison(builder, constraint);
                    if (constraint.Value != DBNull.Value)
                    {
                        // A ColumnBase value compares against another column by its name, with no
                        // parameter.
                        if (constraint.Value is ColumnBase)
                        {
                            builder.Append((constraint.Value as ColumnBase).Name);
                        }
                        else
                        {
                            // Any other value is bound as a new parameter.
                            var paramName = FormatParameterName(constraint.Column, ref parameterIndex);
                            builder.Append(paramName);
                            DbParameter parameter = command.CreateParameter();
                            parameter.ParameterName = paramName;
                            parameter.Value = constraint.Value;
                            command.Parameters.Add(parameter);
                        }
                        if (constraint.Comparison == Comparison.Like)
                        {
                            // Like needs a string Value; the cast throws InvalidCastException for
                            // any other type.
                            var str = (string) constraint.Value;
                            // A pattern containing '@' gets ESCAPE bound to '@' as another
                            // parameter, so '@' makes the wildcard after it literal; e.g. "50@%"
                            // matches the text "50%".
                            if (str.Contains('@'))
                            {
                                builder.Append(" ESCAPE ");

                                var paramName = FormatParameterName(constraint.Column, ref parameterIndex);
                                builder.Append(paramName);
                                DbParameter parameter = command.CreateParameter();
                                parameter.ParameterName = paramName;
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
        /// Operator set for join conditions: the six relational comparisons only, with no NULL
        /// handling because both sides are column expressions.
        /// </summary>
        private static void SqlAddBasicConstraintComparison(StringBuilder builder, Comparison comparison)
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
        /// Operator for WHERE constraints. Equals and NotEquals against DBNull become IS NULL and
        /// IS NOT NULL, because = NULL never matches under SQL NULL rules. Between has no case
        /// here, since SqlAddConstraint writes it itself.
        /// </summary>
        private static void SqlAddConstraintComparison(StringBuilder builder, Constraint constraint)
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
            }
        }

        /// <summary>
        /// Writes the connector before a constraint. isFirst drops a leading AND or OR, so WHERE
        /// never starts with one. A parenthesis type opens a group, and its constraint supplies the
        /// group's first condition; CloseParenthesis only closes the group. E.g. [And a = 1,
        /// OrParenthesis b = 2, And c = 3, CloseParenthesis] gives a = ... OR ( b = ... AND c = ...
        /// ).
        /// </summary>
        private static void SqlAddConstraintType(StringBuilder builder, ConstraintType constraintType, bool isFirst)
        {
            switch (constraintType)
            {
                case ConstraintType.AndParenthesis:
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

                case ConstraintType.OrParenthesis:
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

                case ConstraintType.CloseParenthesis:
                    builder.Append(")\n\t");
                    break;

                case ConstraintType.And:
                    if (!isFirst)
                        builder.Append(" AND ");
                    break;

                case ConstraintType.Or:
                    if (!isFirst)
                        builder.Append(" OR ");
                    break;
            }
        }

        /// <summary>
        /// No WHERE is written when there are no constraints. Parameter numbering starts at
        /// startParameterIndex, and only the constraint at index 0 counts as first.
        /// </summary>
        protected override void SqlAddConstraints(DbCommand command, StringBuilder builder)
        {
            if (this.constraints.Count > 0)
            {
                builder.Append("\nWHERE\n\t");

                int parameterIndex = this.startParameterIndex;
                for (int i = 0; i < this.constraints.Count; i++)
                {
                    SqlAddConstraint(command, builder, this.constraints[i], i == 0, ref parameterIndex);
                }
            }
        }

        /// <summary>
        /// Writes FROM with tables separated by commas. A name containing a space, newline or tab
        /// is treated as an expression such as a subquery and is only parenthesized; a plain name
        /// gets WITH (NOLOCK). E.g. Users with alias u gives " Users WITH (NOLOCK)  AS u".
        /// </summary>
        protected override void SqlAddTables(StringBuilder builder)
        {
            builder.Append("\nFROM\n\t");

            int i = 0;
            foreach (var table in this.tables.Values)
            {
                if (i != 0)
                {
                    builder.Append(",");
                }

                if (table.Name.IndexOfAny(new [] { ' ', '\n', '\t' }) >= 0)
                {
                    builder.AppendFormat(" ({0})", table.Name);
                }
                else
                {
                    builder.AppendFormat(" {0} WITH (NOLOCK) ", table.Name);
                }

                if (!string.IsNullOrEmpty(table.Alias))
                {
                    builder.AppendFormat(" AS {0}", table.Alias);
                }

                i++;
            }
        }

        /// <summary>
        /// Writes SELECT and the select list. It must be the first text in the builder, because
        /// SqlAddPaging inserts TOP at index 7. Aggregators are written by ParseAggregate, and
        /// other columns as Name or Name AS Alias.
        /// </summary>
        protected override void SqlAddColumns(StringBuilder builder)
        {
            builder.Append("SELECT\n\t");
            for (int i = 0; i < this.columns.Count; i++)
            {
                if (i != 0)
                {
                    builder.Append(",");
                }

                builder.Append(" ");

                string columnString = this.columns[i].Name;

                if (this.columns[i] is Aggregator)
                {
                    columnString = ParseAggregate((Aggregator)this.columns[i]);
                }
                else
                {
                    if (!string.IsNullOrEmpty(this.columns[i].Alias))
                    {
                        columnString = string.Format("{0} AS {1}", this.columns[i].Name, this.columns[i].Alias);
                    }
                }

                builder.Append(columnString);
            }

            // For BETWEEN or skip paging, adds a ROWNUM column numbered in ORDER BY order; the
            // outer query from SqlAddPaging filters on it.
            if (this.IsPagingBetween() || this.IsPagingSkip())
            {
                builder.Append(", ROW_NUMBER() OVER (");
                SqlAddPagingOrderBy(builder);
                builder.Append(") AS ROWNUM");
            }
        }

        /// <summary>
        /// Gives the left-hand side of a constraint. An Aggregator column is written as its full
        /// expression without alias, since aliases are not visible in WHERE; other columns are
        /// written by Name. A null constraint gives an empty string.
        /// </summary>
        private static string GetConstraintValue(Constraint constraint)
        {
            if (constraint == null)
            {
                return string.Empty;
            }

            if (constraint.Column is Aggregator)
            {
                return GetAggregatorFunction(((Aggregator)constraint.Column).Type, GetInternalFunction((Aggregator)constraint.Column));
            }

            return constraint.Column.Name;
        }

        /// <summary>
        /// Builds the select-list text for an Aggregator. With an alias, an expression that
        /// contains a space and does not end in ')' is parenthesized before AS; e.g. StrCat of
        /// FirstName with LastName under alias FullName gives (FirstName + LastName) AS FullName,
        /// while SUM(Hits) becomes SUM(Hits) AS Total.
        /// </summary>
        private static string ParseAggregate(Aggregator aggColumn)
        {
            string innerColumn = GetInternalFunction(aggColumn);

            string aggFunc = GetAggregatorFunction(aggColumn.Type, innerColumn);

            string aggString = aggFunc;
            if (!string.IsNullOrEmpty(aggColumn.Alias))
            {
                if (aggFunc.IndexOfAny(new [] { ' ' }) >= 0 && aggFunc[aggFunc.Length - 1] != ')')
                {
                    aggString = string.Format("({0}) AS {1}", aggFunc, aggColumn.Alias);
                }
                else
                {
                    aggString = string.Format("{0} AS {1}", aggFunc, aggColumn.Alias);
                }
            }

            return aggString;
        }

        /// <summary>
        /// Builds the inner expression. Values are inserted as raw SQL text, not as parameters, so
        /// each must already be a literal or expression valid for SQL Server. When a formula's
        /// argument count does not match, the result is the bare column name.
        /// </summary>
        private static string GetInternalFunction(Aggregator aggColumn)
        {
            string innerColumn = aggColumn.Name;
            switch (aggColumn.InternalFunction)
            {
                case FormulaType.IifEqual:
                    //Requires three arguments: 1) the value to compare with, 2) the value to return when equals and 3) the value to return when not equals
                    if (aggColumn.Values.Count == 3)
                    {
                        innerColumn = string.Format("( CASE WHEN {0} = {1} THEN {2} ELSE {3} END )",
                            aggColumn.Name, aggColumn.Values[0], aggColumn.Values[1], aggColumn.Values[2]);
                    }
                    break;

                case FormulaType.IifLessThan:
                    //Requires three arguments: 1) the value to compare with, 2) the value to return when lesser and 3) the value to return when greater
                    if (aggColumn.Values.Count == 3)
                    {
                        innerColumn = string.Format("( CASE WHEN {0} < {1} THEN {2} ELSE {3} END )",
                            aggColumn.Name, aggColumn.Values[0], aggColumn.Values[1], aggColumn.Values[2]);
                    }
                    break;

                case FormulaType.IifGraterThan:
                    //Requires three arguments: 1) the value to compare with, 2) the value to return when greater and 3) the value to return when lesser
                    if (aggColumn.Values.Count == 3)
                    {
                        innerColumn = string.Format("( CASE WHEN {0} > {1} THEN {2} ELSE {3} END )",
                            aggColumn.Name, aggColumn.Values[0], aggColumn.Values[1], aggColumn.Values[2]);
                    }
                    break;

                case FormulaType.Case:
                    //Requires a total of even pairs of parameters: 1) value_comparison_n and 2) value_return_n

                    if (aggColumn.Values.Count > 0 && aggColumn.Values.Count % 2 == 0)
                    {
                        // E.g. Values [1, 'A', 2, 'B'] give CASE Col WHEN 1 THEN 'A' WHEN 2 THEN
                        // 'B' END, spread over lines with tabs.
                        StringBuilder caseBuilder = new StringBuilder();
                        caseBuilder.AppendFormat("\tCASE {0}\n", aggColumn.Name);
                        for (int i = 0; i < aggColumn.Values.Count; i += 2)
                        {
                            caseBuilder.AppendFormat("\t\tWHEN {0} THEN {1}\n", aggColumn.Values[i], aggColumn.Values[i + 1]);
                        }
                        caseBuilder.Append("\tEND\n");

                        innerColumn = caseBuilder.ToString();
                    }
                    break;

                case FormulaType.Nullif:
                    //Requires one argument: the value to evaluate for NULLIF
                    if (aggColumn.Values.Count == 1)
                    {
                        innerColumn = string.Format("NULLIF({0}, {1})", aggColumn.Name, aggColumn.Values[0]);
                    }
                    break;

                case FormulaType.Distinct:
                    //Requires no argument: the form SELECT DISTINCT is converted into this 
                    innerColumn = string.Format("DISTINCT {0}", aggColumn.Name);
                    break;

                // DATEDIFF counts whole days from the day-zero base date, and DATEADD adds them
                // back onto it, which drops the time part.
                case FormulaType.ExtractDate:
                    //Requires no argument: the effect is to convert datetime expressions to midnight of the same date
                    innerColumn = string.Format("DATEADD(DAY, 0, DATEDIFF(DAY, 0, {0}))", aggColumn.Name);
                    break;

                // Subtracts the column's whole-day count from the column itself, leaving only its
                // time of day on the base date.
                case FormulaType.ExtractTime:
                    //Requires no argument: the effect is to convert datetime expressions to 01.01.1900 of the same time
                    innerColumn = string.Format("DATEADD(DAY, 0-DATEDIFF(DAY, 0, {0}), {0})", aggColumn.Name);
                    break;

                case FormulaType.ExtractYear:
                    //Requires no argument: the effect is to convert datetime expressions to the year of the same time
                    innerColumn = string.Format("DATEPART(YEAR, {0})", aggColumn.Name);
                    break;

                case FormulaType.ExtractMonth:
                    //Requires no argument: the effect is to convert datetime expressions to the month of the same time
                    innerColumn = string.Format("DATEPART(MONTH, {0})", aggColumn.Name);
                    break;

                // dbo.ISOweek is not a built-in function; a scalar function with that name must
                // exist in the database.
                case FormulaType.ExtractWeek:
                    //Requires no argument: the effect is to convert datetime expressions to the week of the same time
                    innerColumn = string.Format("dbo.ISOweek({0})", aggColumn.Name);
                    break;

                case FormulaType.ExtractYearday:
                    //Requires no argument: the effect is to convert datetime expressions to the day of the year of the same time
                    innerColumn = string.Format("DATEPART(DAYOFYEAR, {0})", aggColumn.Name);
                    break;

                case FormulaType.ExtractHour:
                    //Requires no argument: the effect is to convert datetime expressions to the hour part of the same time
                    innerColumn = string.Format("DATEPART(HOUR, {0})", aggColumn.Name);
                    break;

                case FormulaType.ExtractMinute:
                    //Requires no argument: the effect is to convert datetime expressions to the minute part of the same time
                    innerColumn = string.Format("DATEPART(MINUTE, {0})", aggColumn.Name);
                    break;

                // DATEDIFF(MINUTE, start, end) gives end minus start, so the result is positive
                // when the column is later than Values[0].
                case FormulaType.DateDiffMinute:
                    //Requires one argument: the date to compare with
                    if (aggColumn.Values.Count == 1)
                    {
                        innerColumn = string.Format("DATEDIFF(MINUTE, {0}, {1})", aggColumn.Values[0], aggColumn.Name);
                    }
                    break;

                // Uses +, so both the column and the argument must be strings to concatenate
                // rather than add.
                case FormulaType.StrCat:
                    //Requires one argument: the string value to concatenate with, at the end
                    if (aggColumn.Values.Count == 1)
                    {
                        innerColumn = string.Format("{0} + {1}", aggColumn.Name, aggColumn.Values[0]);
                    }
                    break;
            }
            return innerColumn;
        }

        /// <summary>
        /// Wraps the inner expression in the aggregate; Identity and any unlisted value return it
        /// unchanged. BigCount uses COUNT_BIG, which returns bigint instead of int.
        /// </summary>
        private static string GetAggregatorFunction(AggregatorType aggType, string innerColumn)
        {
            string aggColumn = innerColumn;

            switch (aggType)
            {
                case AggregatorType.Sum:
                    aggColumn = string.Format("SUM({0})", innerColumn);
                    break;

                case AggregatorType.Count:
                    aggColumn = string.Format("COUNT({0})", innerColumn);
                    break;

                case AggregatorType.BigCount:
                    aggColumn = string.Format("COUNT_BIG({0})", innerColumn);
                    break;

                case AggregatorType.Average:
                    aggColumn = string.Format("AVG({0})", innerColumn);
                    break;

                case AggregatorType.Max:
                    aggColumn = string.Format("MAX({0})", innerColumn);
                    break;

                case AggregatorType.Min:
                    aggColumn = string.Format("MIN({0})", innerColumn);
                    break;

                case AggregatorType.Identity:

                default:
                    aggColumn = innerColumn;
                    break;
            }

            return aggColumn;
        }

        /// <summary>
        /// Outer and LeftOuter both map to LEFT OUTER JOIN; any other value gives INNER JOIN.
        /// </summary>
        private static string GetJoinType(JoinType type)
        {
            string joinType = "INNER JOIN";

            switch (type)
            {
                case JoinType.Outer:
                case JoinType.LeftOuter:
                    joinType = "LEFT OUTER JOIN";
                    break;

                case JoinType.RightOuter:
                    joinType = "RIGHT OUTER JOIN";
                    break;
            }

            return joinType;
        }
    }
}
