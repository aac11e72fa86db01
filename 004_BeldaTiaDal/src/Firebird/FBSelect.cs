namespace BeldaTia.Dal.Firebird
{
	using System;
	using System.Collections.Generic;
	using System.Data.Common;
	using System.Linq;
	using System.Text;
	using System.Text.RegularExpressions;

	using BeldaTia.Dal.QueryBuilder;

	/// <summary>
	/// FB select query builder.
	/// </summary>
	public class FBSelect : Select
	{
		/// <summary>
		/// List of special characters that need to be escaped.
		/// </summary>
		public static List<string> SpecialCharactersList = new List<string>() { "'" };

		/// <summary>
		/// Character sequence used to escape special characters in strings.
		/// </summary>
		public static string EscapeSequence = "'";

		/// <summary>
		/// Initializes a new instance of the <see cref="FBSelect"/> class.
		/// </summary>
		/// <param name="columns">The columns.</param>
		public FBSelect(params string[] columns)
			: base(columns)
		{
		}

		/// <summary>
		/// Column and alias names the statistics database shares with SQL Server that are reserved
		/// words in Firebird (Date, Time, Hour, Minute, Year). The schema creates those columns
		/// quoted, in upper case.
		/// </summary>
		private static readonly Regex ReservedWordIdentifiers = new Regex(@"'(?:[^']|'')*'|""[^""]*""|\b(Date|Time|Hour|Minute|Year)\b");

		/// <summary>
		/// Quotes the reserved-word names: UsersStatistics.Date becomes UsersStatistics."DATE". The
		/// functions and keywords this class writes are in upper case, and string literals and
		/// quoted names are left as they are, so only the names coming from DbNames change and a
		/// text already quoted (an inner select) stays the same.
		/// </summary>
		protected override string FormatCommandText(string commandText)
		{
			// Literals and already quoted names match the first two alternatives and come back
			// unchanged. Only group 1 hits are quoted. The match is case-sensitive and bounded by
			// word edges, so "DATE" in a cast and "DateFrom" stay as they are.
			return ReservedWordIdentifiers.Replace(commandText,
				match => match.Groups[1].Success ? string.Format("\"{0}\"", match.Groups[1].Value.ToUpperInvariant()) : match.Value);
		}

		/// <summary>
		/// Inserts a given aggregate function to generate a formula.
		/// </summary>
		/// <param name="aggregator">The aggregator.</param>
		/// <returns>
		/// The given aggregator function.
		/// </returns>
		public override string CalculateFormulae(Aggregator aggregator)
		{
			// Unlike ParseAggregate, this adds no alias, so the result can sit inside a larger
			// expression.
			string function = GetInternalFunction(aggregator);
			return GetAggregatorFunction(aggregator.Type, function);
		}

		/// <summary>
		/// Writes the SQL part of the builder regardning the joins in the SQL statement.
		/// </summary>
		/// <param name="builder">The builder.</param>
		protected override void SqlAddJoins(StringBuilder builder)
		{
			if (this.joins.Count > 0)
			{
				// Append a special construct for each of the joins;
				foreach (Join join in this.joins.Values)
				{
					// Append the specifier for the join type and alias
					if (string.IsNullOrEmpty(join.Alias))
					{
						builder.AppendFormat("\n\t{0} {1} ON ", GetJoinType(join.Type), join.FromTable);
					}
					else
					{
						// With an alias, FromTable is wrapped in parentheses and used as a derived
						// table.
						builder.AppendFormat("\n\t{0} ({1}) AS {2} ON ", GetJoinType(join.Type), join.FromTable, join.Alias);
					}

					// Tracks whether a condition has been written for this join. The first
					// condition then gets no AND/OR, even when the base columns are empty and an
					// additional constraint comes first.
					bool joinConstraint = false;

					// Add the basic columns
					if (!string.IsNullOrEmpty(join.FromColumn) && !string.IsNullOrEmpty(join.ToColumn))
					{
						builder.AppendFormat("{0} = {1}", join.FromColumn, join.ToColumn);
						joinConstraint = true;
					}

					// Append all of the custom constraints
					foreach (Join.JoinConstraint constraint in join.AdditionalConditions)
					{
						if (!string.IsNullOrEmpty(constraint.FromColumn) && !string.IsNullOrEmpty(constraint.ToColumn))
						{
							// Add a whitespace to separate from the other element
							builder.Append(" ");

							if (joinConstraint)
							{
								SqlAddConstraintType(builder, constraint.Type, false);
							}

							builder.Append(constraint.FromColumn);
							SqlAddBasicConstraintComparison(builder, constraint.Comparison);
							builder.Append(constraint.ToColumn);

							// Flag to indicate that not all basic columns are empty
							// and we need to add a general constraint type to distinct
							// if we have more than 1 constraint. This flag is important if the
							// initial constraint is empty.
							joinConstraint = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds the paging part.
		/// </summary>
		/// <param name="builder">The builder.</param>
		protected override void SqlAddPaging(StringBuilder builder)
		{
			if (IsPagingBetween())
			{
				// ROWS takes 1-based bounds that include both ends, so startIndex 11 and count 10
				// give ROWS 11 TO 20.
				int endIndex = startIndex + count - 1;
				builder.Append(string.Format("\nROWS {0} TO {1}", startIndex, endIndex));
				return;
			}

			if (IsPagingSkip())
			{
				// SKIP takes the number of rows to leave out, while startIndex is 1-based, so
				// startIndex 11 gives SKIP 10. Offset 7 is just past the "SELECT\n" written by
				// SqlAddColumns, because FIRST and SKIP must follow SELECT directly. This relies
				// on the column part being written before paging.
				builder.Insert(7, string.Format("SKIP {0} ", startIndex - 1));
				return;
			}

			if (IsPagingTop())
			{
				// Uses the same offset as SKIP, because the row limit must directly follow SELECT.
				builder.Insert(7, string.Format("FIRST {0} ", count));
				return;
			}
		}

		/// <summary>
		/// Writes the SQL part of the builder regarding the order by statement.
		/// </summary>
		/// <param name="builder">The builder.</param>
		protected override void SqlAddOrderBy(StringBuilder builder)
		{
			if (this.orderBys.Count > 0)
			{
				builder.Append("\nORDER BY\n\t");

				for (int index = 0; index < this.orderBys.Count; index++)
				{
					if (index != 0)
					{
						builder.Append(",");
					}

					// Each entry is written as " column ASC " or " column DESC ", with commas
					// between entries.
					builder.AppendFormat(" {0} {1} ", this.orderBys[index].ColumnName,
						this.orderBys[index].Ascending ? "ASC" : "DESC");
				}
			}
		}

		/// <summary>
		/// Writes the SQL part of the builder regarding the group by statement.
		/// </summary>
		/// <param name="builder">The builder.</param>
		protected override void SqlAddGroupBy(StringBuilder builder)
		{
			if (this.groupBys.Count > 0)
			{
				builder.Append("\nGROUP BY\n\t");

				for (int index = 0; index < this.groupBys.Count; index++)
				{
					if (index != 0)
					{
						builder.Append(",");
					}

					builder.AppendFormat(" {0}", this.groupBys[index]);
				}
			}
		}

		/// <summary>
		/// Adds a constraint to the list.
		/// </summary>
		/// <param name="command">The command.</param>
		/// <param name="builder">The builder.</param>
		/// <param name="constraint">The constraint.</param>
		/// <param name="isFirst">if set to <c>true</c> then is the first constraint.</param>
		/// <param name="parameterIndex">Index of the parameter used to save the current state of the pramater list.</param>
		private void SqlAddConstraint(DbCommand command, StringBuilder builder, Constraint constraint, bool isFirst, ref int parameterIndex)
		{
			SqlAddConstraintType(builder, constraint.Type, isFirst);

			// A closing parenthesis carries no condition. Every other type, including the opening
			// parenthesis types, writes its own condition after the connector.
			if (constraint.Type != ConstraintType.CloseParenthesis)
			{
				if (constraint.Comparison == Comparison.Between)
				{
					// Both names come from the shared index, so they differ even though the column
					// is the same.
					string paramName = FormatParameterName(constraint.Column, ref parameterIndex);
					string param2Name = FormatParameterName(constraint.Column, ref parameterIndex);

					// Placeholder 0 is the column or aggregate, 1 the lower parameter and 2 the
					// upper one. Both bounds are inclusive.
					builder.Append(string.Format("{1} <= {0} AND {0} <= {2}\n\t", GetConstraintValue(constraint), paramName, param2Name));

					DbParameter param = command.CreateParameter();
					param.ParameterName = paramName;
					param.Value = constraint.Value;
					command.Parameters.Add(param);
					param = command.CreateParameter();
					param.ParameterName = param2Name;
					param.Value = constraint.Value2;
					command.Parameters.Add(param);
				}
				else if (constraint.Comparison == Comparison.InSet || constraint.Comparison == Comparison.NotInSet)
				{
					builder.Append(GetConstraintValue(constraint));
					SqlAddConstraintComparison(builder, constraint);
					if (constraint.Value != DBNull.Value)
					{
						// Don't parameterize as lists don't run the query optimizer like native SQL
						builder.AppendFormat("({0})\n\t", constraint.Value);
					}
				}
				else
				{
					builder.Append(GetConstraintValue(constraint));
					SqlAddConstraintComparison(builder, constraint);
					// A DBNull value writes no right-hand side. For Equals and NotEquals the
					// comparison has already become IS NULL or IS NOT NULL.
					if (constraint.Value != DBNull.Value)
					{
						if (constraint.Value is ColumnBase)
						{
							// A column reference compares two columns, e.g. a.Id = b.Id, without a
							// parameter.
							builder.Append((constraint.Value as ColumnBase).Name);
						}
						else if (constraint.Value.GetType().Equals(typeof(string)))
						{
							// Quotes are doubled so the value stays one literal: O'Neil becomes
							// 'O''Neil'.
							string escapecedString = EscapeCharacters(constraint.Value.ToString());
							builder.AppendFormat("'{0}'", escapecedString);
						}
						else if (constraint.Value.GetType().Equals(typeof(long)) ||
							constraint.Value.GetType().Equals(typeof(int)))
						{
							// only long and int are not parameterized to avoid '@param is neither cast nor known value' errors in ASA
							builder.Append(constraint.Value);
						}
						else
						{
							// Any value other than a column reference, string, int or long goes
							// through a parameter.
							string paramName = FormatParameterName(constraint.Column, ref parameterIndex);
							builder.Append(paramName);

							DbParameter param = command.CreateParameter();
							param.ParameterName = paramName;
							param.Value = constraint.Value;
							command.Parameters.Add(param);
						}

						// Register the ESCAPE '@' after the LIKE statement
						// if a special character was added
						if (constraint.Comparison == Comparison.Like)
						{
							string value = (string)constraint.Value;
							// Only a pattern containing '@' gets an ESCAPE clause. The '@' is
							// bound as its own parameter.
							if (value.Contains('@'))
							{
								builder.Append(" ESCAPE ");

								string paramName = FormatParameterName(constraint.Column, ref parameterIndex);
								builder.Append(paramName);

								DbParameter param = command.CreateParameter();
								param.ParameterName = paramName;
								param.Value = '@';
								command.Parameters.Add(param);
							}
						}

						// Add a whitespace
						builder.Append("\n\t");
					}
				}
			}
		}

		/// <summary>
		/// Appends the constraint comparison information.
		/// </summary>
		/// <param name="builder">The builder.</param>
		/// <param name="comparison">The comparison.</param>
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
		/// Appends the constraint comparison information.
		/// </summary>
		/// <param name="builder">The builder.</param>
		/// <param name="constraint">The constraint.</param>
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
		/// Appends the constraint type information.
		/// </summary>
		/// <param name="builder">The builder.</param>
		/// <param name="constraintType">Type of the constraint.</param>
		/// <param name="isFirst">if set to <c>true</c> [is first].</param>
		private static void SqlAddConstraintType(StringBuilder builder, ConstraintType constraintType, bool isFirst)
		{
			switch (constraintType)
			{
				case ConstraintType.AndParenthesis:
					// The first constraint opens its group without a leading AND/OR.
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

		/// <summary>
		/// Writes the SQL part of the builder regarding where statment.
		/// </summary>
		/// <param name="command">The command.</param>
		/// <param name="builder">The builder.</param>
		protected override void SqlAddConstraints(DbCommand command, StringBuilder builder)
		{
			if (this.constraints.Count > 0)
			{
				builder.Append("\nWHERE\n\t");

				// The index is passed by ref through all constraints, so every parameter name in
				// the command is unique, starting at startParameterIndex.
				int parameterIndex = startParameterIndex;
				for (int index = 0; index < this.constraints.Count; index++)
				{
					// Only the first constraint leaves out its AND/OR connector.
					SqlAddConstraint(command, builder, this.constraints[index], index == 0, ref parameterIndex);
				}
			}
		}

		/// <summary>
		/// Escapes the characters.
		/// </summary>
		/// <param name="oldValue">The old value.</param>
		/// <returns>String with special characters replaced.</returns>
		public static string EscapeCharacters(string oldValue)
		{
			string newValue = oldValue;

			foreach (string character in SpecialCharactersList)
			{
				// Each listed sequence is prefixed with EscapeSequence. With the quote in both
				// lists, quotes are doubled.
				newValue = EscapeCharacters(newValue, character, EscapeSequence);
			}

			return newValue;
		}

		/// <summary>
		/// Escapes the characters.
		/// </summary>
		/// <param name="oldValue">The old value.</param>
		/// <param name="characterSequence">The character sequence.</param>
		/// <param name="escapeCharacter">The escape character.</param>
		/// <returns>New string with the special characters replaced.</returns>
		public static string EscapeCharacters(string oldValue, string characterSequence, string escapeCharacter)
		{
			string replacedString = string.Format("{0}{1}", escapeCharacter, characterSequence);

			// Replace makes a single pass, so the inserted escape text is not escaped again.
			string escapedValue = oldValue.Replace(characterSequence, replacedString);

			return escapedValue;
		}

		/// <summary>
		/// Writes the SQL part of the builder regarding the tables in the SQL statement.
		/// </summary>
		/// <param name="builder">The builder.</param>
		protected override void SqlAddTables(StringBuilder builder)
		{
			builder.Append("\nFROM\n\t");

			int index = 0;
			foreach (Table table in tables.Values)
			{
				if (index != 0)
				{
					// Several tables form a comma list and are related only by conditions in
					// WHERE.
					builder.Append(",");
				}

				// A name containing whitespace is query text rather than a plain table, so it is
				// wrapped in parentheses.
				if (table.Name.IndexOfAny(new char[] { ' ', '\n', '\t' }) >= 0)
				{
					// a stored procedure or such
					builder.AppendFormat(" ({0})", table.Name);
				}
				else
				{
					builder.AppendFormat(" {0}", table.Name);
				}

				if (!string.IsNullOrEmpty(table.Alias))
				{
					builder.AppendFormat(" AS {0}", table.Alias);
				}

				index++;
			}
		}

		/// <summary>
		/// Writes the SQL part of the builder regarding the columns to be returned in the SQL statement.
		/// </summary>
		/// <param name="builder">The builder.</param>
		protected override void SqlAddColumns(StringBuilder builder)
		{
			builder.Append("SELECT\n\t");

			for (int index = 0; index < this.columns.Count; index++)
			{
				if (index != 0)
				{
					builder.Append(",");
				}

				builder.Append(" ");

				string column = this.columns[index].Name;

				if (this.columns[index] is Aggregator)
				{
					// An aggregator adds its own alias through ParseAggregate. Other columns get
					// their alias here.
					column = ParseAggregate((Aggregator)this.columns[index]);
				}
				else if (!string.IsNullOrEmpty(this.columns[index].Alias))
				{
					column = string.Format("{0} AS {1}", this.columns[index].Name, this.columns[index].Alias);
				}

				builder.Append(column);
			}
		}

		/// <summary>
		/// Gets the value of the constraint.
		/// </summary>
		/// <param name="constraint">The constraint.</param>
		/// <returns>String representation of the constraint value.</returns>
		private static string GetConstraintValue(Constraint constraint)
		{
			// A null constraint yields an empty left side.
			if (constraint == null)
			{
				return string.Empty;
			}

			// Despite the name, this returns the left-hand expression of the comparison, that is
			// the column or aggregate, not the compared value.
			if (constraint.Column is Aggregator)
			{
				// concatenate the database function
				return ParseAggregate((Aggregator)constraint.Column);
			}

			return constraint.Column.Name;
		}

		/// <summary>
		/// Parses the aggregate with specific formula.
		/// </summary>
		/// <param name="aggColumn">The agg column.</param>
		/// <returns>Formatted aggregate string.</returns>
		private static string ParseAggregate(Aggregator aggColumn)
		{
			string function = GetInternalFunction(aggColumn);
			string resultFunction = GetAggregatorFunction(aggColumn.Type, function);

			string finalClause = resultFunction;

			if (!string.IsNullOrEmpty(aggColumn.Alias))
			{
				// An expression that contains a space and does not end in ')' is wrapped before
				// the alias, so the alias covers all of "EXTRACT(YEARDAY FROM x) + 1" or "a || b".
				// A CASE text ends with a newline, so it is wrapped too.
				if (resultFunction.IndexOfAny(new char[] { ' ' }) >= 0 && resultFunction[resultFunction.Length - 1] != ')')
				{
					finalClause = string.Format("({0}) AS {1}", resultFunction, aggColumn.Alias);
				}
				else
				{
					finalClause = string.Format("{0} AS {1}", resultFunction, aggColumn.Alias);
				}
			}

			return finalClause;
		}

		/// <summary>
		/// Gets the internal function.
		/// </summary>
		/// <param name="aggColumn">The agg column.</param>
		/// <returns>Empty if the columns is incorrect else the corresponding function.</returns>
		private static string GetInternalFunction(Aggregator aggColumn)
		{
			string result = aggColumn.Name;
			// A formula with the wrong number of values falls back silently to the bare column
			// name, e.g. IifEqual with two values.
			switch (aggColumn.InternalFunction)
			{
				case FormulaType.IifEqual:
					if (aggColumn.Values.Count == 3)
					{
						result = string.Format("iif({0} = {1}, {2}, {3})", aggColumn.Name, aggColumn.Values[0], aggColumn.Values[1],
							aggColumn.Values[2]);
					}
					break;
				case FormulaType.IifLessThan:
					if (aggColumn.Values.Count == 3)
					{
						result = string.Format("iif({0} < {1}, {2}, {3})", aggColumn.Name, aggColumn.Values[0], aggColumn.Values[1],
							aggColumn.Values[2]);
					}
					break;
				case FormulaType.IifGraterThan:
					if (aggColumn.Values.Count == 3)
					{
						result = string.Format("iif({0} > {1}, {2}, {3})", aggColumn.Name, aggColumn.Values[0], aggColumn.Values[1],
							aggColumn.Values[2]);
					}
					break;
				case FormulaType.Case:
					// Values are read as WHEN/THEN pairs, so the count must be even and non-zero.
					// Four values give two WHEN branches.
					if (aggColumn.Values.Count > 0 && (aggColumn.Values.Count % 2) == 0)
					{
						StringBuilder caseValue = new StringBuilder();
						caseValue.AppendFormat("\tCASE {0}\n", aggColumn.Name);
						for (int i = 0; i < aggColumn.Values.Count; i += 2)
						{
							caseValue.AppendFormat("\t\tWHEN {0} THEN {1}\n", aggColumn.Values[i], aggColumn.Values[i + 1]);
						}

						caseValue.Append("\tEND\n");

						result = caseValue.ToString();
					}
					break;
				case FormulaType.Nullif:
					if (aggColumn.Values.Count == 1)
					{
						result = string.Format("nullif({0}, {1})", aggColumn.Name, aggColumn.Values[0]);
					}
					break;
				case FormulaType.Distinct:
					// Combined with Count, this gives count(distinct x).
					result = string.Format("distinct {0}", aggColumn.Name);
					break;
				case FormulaType.ExtractDate:
					result = string.Format("CAST({0} AS DATE)", aggColumn.Name);
					break;
				case FormulaType.ExtractTime:
					result = string.Format("CAST({0} AS TIME)", aggColumn.Name);
					break;
				case FormulaType.ExtractYear:
					result = string.Format("EXTRACT(YEAR FROM {0})", aggColumn.Name);
					break;
				case FormulaType.ExtractMonth:
					result = string.Format("EXTRACT(MONTH FROM {0})", aggColumn.Name);
					break;
				case FormulaType.ExtractWeek:
					result = string.Format("EXTRACT(WEEK FROM {0})", aggColumn.Name);
					break;
				case FormulaType.ExtractYearday:
					// YEARDAY counts 1 January as 0. Adding 1 makes it day 1.
					result = string.Format("EXTRACT(YEARDAY FROM {0}) + 1", aggColumn.Name);
					break;
				case FormulaType.ExtractHour:
					result = string.Format("EXTRACT(HOUR FROM {0})", aggColumn.Name);
					break;
				case FormulaType.ExtractMinute:
					result = string.Format("EXTRACT(MINUTE FROM {0})", aggColumn.Name);
					break;
				case FormulaType.StrCat:
					if (aggColumn.Values.Count == 1)
					{
						result = string.Format("{0} || {1}", aggColumn.Name, aggColumn.Values[0]);
					}
					break;
				case FormulaType.DateDiffMinute:
					if (aggColumn.Values.Count == 1)
					{
						// Subtracting two timestamps gives days, so multiplying by 24*60 gives
						// minutes. A gap of 0.5 days becomes 720.
						result = string.Format("({0}-{1})*24*60", aggColumn.Name, aggColumn.Values[0]);
					}

					break;
			}

			return result;
		}

		/// <summary>
		/// Gets the aggregator function.
		/// </summary>
		/// <param name="aggType">Type of the agg.</param>
		/// <param name="innerColumn">The inner column.</param>
		/// <returns></returns>
		private static string GetAggregatorFunction(AggregatorType aggType, string innerColumn)
		{
			string result = innerColumn;

			switch (aggType)
			{
				case AggregatorType.Sum:
					result = string.Format("sum({0})", innerColumn);
					break;

				case AggregatorType.Count:
				// BigCount writes the same count() as Count.
				case AggregatorType.BigCount:
					result = string.Format("count({0})", innerColumn);
					break;

				case AggregatorType.Average:
					result = string.Format("avg({0})", innerColumn);
					break;

				case AggregatorType.Max:
					result = string.Format("max({0})", innerColumn);
					break;

				case AggregatorType.Min:
					result = string.Format("min({0})", innerColumn);
					break;

				case AggregatorType.Identity:
				// Identity and any unlisted type return the inner expression unchanged.
				default:
					result = innerColumn;
					break;
			}

			return result;
		}

		/// <summary>
		/// Gets the type of the join.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>Join type string.</returns>
		private static string GetJoinType(JoinType type)
		{
			// Plain Outer is written as LEFT OUTER. Any other unlisted type falls back to INNER
			// JOIN.
			string result = "INNER JOIN";

			switch (type)
			{
				case JoinType.Outer:
				case JoinType.LeftOuter:
					result = "LEFT OUTER JOIN";
					break;
				case JoinType.RightOuter:
					result = "RIGHT OUTER JOIN";
					break;
			}

			return result;
		}
	}
}
