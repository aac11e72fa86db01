/*
 * Renders a SQL Server UPDATE statement from the base class's table, newValues and constraints. It
 * writes the table name with an optional alias, then a SET list, then a WHERE clause whose
 * conditions and parameters come from SqlCommandHelper.
 */
using System.Data.Common;
using System.Text;
using BeldaTia.Dal.QueryBuilder;

namespace BeldaTia.Dal.SqlServer
{
    internal class SqlUpdate : Update
    {
        public SqlUpdate() : base() { }
        public SqlUpdate(string tableName) : base(tableName) { }
        public SqlUpdate(string tableName, string alias) : base(tableName, alias) { }

        protected override void SqlAddTable(StringBuilder builder)
        {
            builder.AppendFormat("UPDATE {0}", table.Name);
            if (!string.IsNullOrEmpty(table.Alias))
            {
                builder.AppendFormat(" AS {0}", table.Alias);
            }
            builder.Append("\n\t");
        }

        protected override void SqlAddSetters(StringBuilder builder)
        {
            builder.Append("\nSET ");
            foreach (string key in newValues.Keys)
            {
                builder.AppendFormat(" {0} = {1},", key, newValues[key]);
            }
            // Removes the comma after the last assignment; with no new values, it removes the
            // space after SET instead. Values are written as given, not as parameters.
            builder.Remove(builder.Length - 1, 1);
            builder.Append("\n\t");
        }

        protected override void SqlAddConstraints(DbCommand command, StringBuilder builder)
        {
            if (constraints.Count > 0)
            {
				builder.Append("\nWHERE ");
				// Parameter numbering restarts at 0 for each statement, and only the constraint at
				// index 0 is marked as first.
				int parameterIndex = 0;
                for (int i = 0; i < constraints.Count; i++)
                {
                    SqlCommandHelper.SqlAddConstraint(command, builder, constraints[i], i == 0, ref parameterIndex);
                }
            }
        }

        protected override string GetBoolean(bool boolValue)
        {
            if (boolValue)
                return "1";
            else
                return "0";
        }
    }
}
