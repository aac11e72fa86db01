/*
 * Turns the columns, tables, joins, constraints, grouping, ordering and paging collected by a
 * SelectStatement into the text of a DbCommand. PrepareCommand fixes the order of the clauses and
 * leaves each clause's syntax to a dialect subclass through the abstract SqlAdd methods.
 * FormatCommandText and FormatParameterName are the overridable hooks.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public abstract class Select : SelectStatement
    {
        protected int startParameterIndex;

        public Select(params string[] columns)
            : base(columns)
        {
        }

        #region public interface methods

        /// <summary>
        /// Validate runs first, so a builder without columns or tables throws before the command is
        /// touched. The clause writers then append in SQL order, and SqlAddConstraints is the only
        /// step handed the command itself.
        /// </summary>
        public void PrepareCommand(DbCommand command)
        {
            // validating that all the necessary elements are initzialized
            this.Validate();

            var builder = new StringBuilder();

            // header section
            this.SqlAddColumns(builder);

            // tables section
            this.SqlAddTables(builder);

            // join section
            this.SqlAddJoins(builder);

            // constraint section
            this.SqlAddConstraints(command, builder);

            // group by section
            this.SqlAddGroupBy(builder);

            // order by section
            this.SqlAddOrderBy(builder);

            // paging section
            this.SqlAddPaging(builder);

            // set command's text
            command.CommandText = this.FormatCommandText(builder.ToString());
        }

        /// <summary>
        /// Sets the first parameter number used by FormatParameterName. The one-argument overload
        /// leaves the field at its last value, which is zero for a new builder.
        /// </summary>
        public void PrepareCommand(DbCommand command, int startParamIndex)
        {
            this.startParameterIndex = startParamIndex;

            PrepareCommand(command);

        }

        #endregion

        #region virtual functions

        /// <summary>
        /// Last touch to the whole statement before it is set on the command; the text is kept as
        /// it is unless the dialect needs more.
        /// </summary>
        protected virtual string FormatCommandText(string commandText)
        {
            return commandText;
        }

        protected virtual string FormatParameterName(ColumnBase column, ref int parameterIndex)
        {
            return string.Format("@{0}_{1:x4}", column.Name.Replace('.', '_').Replace("\"", "").Replace("-","_"), parameterIndex++);
        }

        #endregion

        public abstract string CalculateFormulae(Aggregator aggregator);

        protected virtual void Validate()
        {
            if (this.columns.Count < 1)
                throw new Exception("No column set");

            if (this.tables.Count < 1)
                throw new Exception("No tables set");
        }

        protected abstract void SqlAddJoins(StringBuilder builder);
        protected abstract void SqlAddPaging(StringBuilder builder);
        protected abstract void SqlAddOrderBy(StringBuilder builder);
        protected abstract void SqlAddGroupBy(StringBuilder builder);
        protected abstract void SqlAddConstraints(DbCommand command, StringBuilder builder);
        protected abstract void SqlAddTables(StringBuilder builder);
        protected abstract void SqlAddColumns(StringBuilder builder);

        /// <summary>
        /// Prepares the command and runs it on whatever connection and transaction the caller
        /// attached.
        /// </summary>
        public virtual object ExecuteScalar(DbCommand command)
        {
            this.PrepareCommand(command);
            return command.ExecuteScalar();
        }

        public virtual IDataReader ExecuteReader(DbCommand command)
        {
            this.PrepareCommand(command);
            return command.ExecuteReader();
        }

        /// <summary>
        /// Paged(21, 20) is a between page. Paged(1, 20) is a top-only page, since a start index of
        /// 1 or less skips no rows.
        /// </summary>
        public bool IsPagingBetween()
        {
            return this.startIndex > 1 && this.count > 0;
        }

        public bool IsPagingSkip()
        {
            return this.startIndex > 1;
        }

        public bool IsPagingTop()
        {
            return this.count > 0;
        }


    }
}
