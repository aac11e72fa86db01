using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Keeps the parts of a SELECT, which a derived class renders into SQL text.
    /// </summary>
    public abstract class SelectStatement
    {
        /// <summary>
        /// A value of zero in either field means no paging, as HasPaging shows.
        /// </summary>
        protected int startIndex;
        protected int count;

        protected List<ColumnBase> columns = new List<ColumnBase>();

        /// <summary>
        /// Keyed by name or inner query text, so adding the same table twice keeps only the first.
        /// </summary>
        protected Dictionary<string, Table> tables = new Dictionary<string, Table>();
        /// <summary>
        /// Keyed by table name, or by alias in the aliased joins, so a second join to the same
        /// table is ignored.
        /// </summary>
        protected Dictionary<string, Join> joins = new Dictionary<string, Join>();

        protected List<Constraint> constraints = new List<Constraint>();

        protected List<OrderBy> orderBys = new List<OrderBy>();
        protected List<string> groupBys = new List<string>();

        #region public interface functions

        /// <summary>
        /// Holds one lock at most, and a later AddTableLock call replaces the earlier one.
        /// </summary>
        protected TableLocks? tableLocks = null;

        /// <summary>
        /// Creating an object and set the select columns at once.
        /// </summary>
        /// <param name="columns">Optional column collection</param>
        public SelectStatement() { }

        public SelectStatement(params string[] columns)
        {
            foreach (var column in columns)
            {
                this.columns.Add(new ColumnBase(column));
            }
        }

        /// <summary>
        /// Sets a constrait to the statement
        /// </summary>
        /// <param name="constraint">Constraint object which holds the specific formulation</param>
        internal void AddConstraint(Constraint constraint)
        {
            this.constraints.Add(constraint);
        }

        /// <summary>
        /// Used to get/set transaction locks. Only supported in Firebird.
        /// </summary>
        /// <param name="tableLock"></param>
        public void AddTableLock(TableLocks tableLock)
        {
            tableLocks = tableLock;
        }

        /// <summary>
        /// Add a simple column
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        public SelectStatement AddColumn(string column)
        {
            this.columns.Add(new ColumnBase(column));

            return this;
        }

        /// <summary>
        /// Add a simple column with given alias
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        public SelectStatement AddColumn(string column, string alias)
        {
            this.columns.Add(new ColumnBase(column, alias));

            return this;
        }

        /// <summary>
        /// Inserts a column into the statement.
        /// </summary>
        /// <param name="column">Column to be inserted</param>
        /// <returns></returns>
        public SelectStatement AddColumn(ColumnBase column)
        {
            if (column != null)
                this.columns.Add(column);

            return this;
        }

        /// <summary>
        /// Inserts an aggregator with a simple column.
        /// </summary>
        /// <returns></returns>
        public Aggregator AddAggregator(string baseColumn)
        {
            var newcolumn = new Aggregator(baseColumn);

            this.columns.Add(newcolumn);

            return newcolumn;
        }

        /// <summary>
        /// Inserts an aggregator with a simple column.
        /// </summary>
        /// <returns></returns>
        public Aggregator AddAggregator(string baseColumn, string alias)
        {
            var newcolumn = new Aggregator(baseColumn, alias);

            this.columns.Add(newcolumn);

            return newcolumn;
        }

        /// <summary>
        /// Inserts a made aggregator into the statement.
        /// </summary>
        /// <param name="column">Column with aggregation</param>
        /// <returns></returns>
        public Aggregator AddAggregator(Aggregator aggColumn)
        {
            if (aggColumn == null)
            {
                return null;
            }

            this.columns.Add(aggColumn);

            return aggColumn;
        }

        /// <summary>
        /// Sets a table to be included in the statement.
        /// </summary>
        /// <param name="table">Tablename to be included</param>
        /// <returns>Returns itself</returns>
        public SelectStatement From(string table)
        {
            if (!this.tables.ContainsKey(table))
                this.tables.Add(table, new Table() { Name = table, Alias = string.Empty });

            return this;
        }

        /// <summary>
        /// The inner query text itself is the key, so two identical subqueries with different
        /// aliases keep only the first.
        /// </summary>
        public SelectStatement FromInner(string innerQuery, string alias)
        {
            if (!this.tables.ContainsKey(innerQuery))
                this.tables.Add(innerQuery, new Table() { Name = innerQuery, Alias = alias });

            return this;
        }

        public SelectStatement InnerJoin(string fromTable, string fromColumn, string toColumn)
        {
            if (!joins.ContainsKey(fromTable))
            {
                Join join = new Join(fromTable, fromColumn, toColumn, JoinType.Inner);

                this.joins.Add(fromTable, join);
            }

            return this;
        }

        /// <summary>
        /// Set an inner join on 2 tables
        /// </summary>
        /// <param name="fromTable"></param>
        /// <param name="fromColumnList">List of columns on the fromTable to bind with OR operator.</param>
        /// <param name="toColumn"></param>
        /// <returns></returns>
        public SelectStatement InnerJoin(string fromTable, IList<string> fromColumnList, string toColumn)
        {
            // Throws when fromColumnList is empty. The extra columns are ORed against the same
            // target column.
            if (!joins.ContainsKey(fromTable))
            {
                Join join = new Join(fromTable, fromColumnList[0], toColumn, JoinType.Inner);
                for (int i = 1; i < fromColumnList.Count; i++)
                {
                    join = join.AddConstraint(ConstraintType.Or, fromColumnList[i], Comparison.Equals, toColumn);
                }

                this.joins.Add(fromTable, join);
            }
            return this;
        }

        /// <summary>
        /// Adds an inner join to the sql where the columns equals one other.
        /// </summary>
        /// <param name="fromTable"></param>
        /// <param name="fromColumnList"></param>
        /// <param name="toColumnList"></param>
        /// <returns></returns>
        public SelectStatement InnerJoinOneToOne(string fromTable, IList<string> fromColumnList, IList<string> toColumnList)
        {
            // A count mismatch is only logged. Surplus columns on the longer list are dropped, and
            // an empty list throws on index 0.
            if (fromColumnList.Count != toColumnList.Count)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "from column list count is different than to column list count, in inner join");
            }

            if (!joins.ContainsKey(fromTable))
            {
                Join join = new Join(fromTable, fromColumnList[0], toColumnList[0], JoinType.Inner);
                for (int i = 1; i < Math.Min(fromColumnList.Count, toColumnList.Count); i++)
                {
                    join = join.AddConstraint(ConstraintType.And, fromColumnList[i], Comparison.Equals, toColumnList[i]);
                }

                this.joins.Add(fromTable, join);
            }
            return this;
        }


        /// <summary>
        /// Adds an inner join to the sql where the columns equals an OR comparison to one other column.
        /// </summary>
        /// <param name="fromTable"></param>
        /// <param name="fromColumnList"></param>
        /// <param name="toColumnList"></param>
        /// <returns></returns>
        public SelectStatement InnerJoinOneToMany(string fromTable, string fromColumn, IList<string> toColumnList)
        {
            // An empty list is logged and the join is skipped, and the statement is still
            // returned.
            if (toColumnList.Count < 1)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "to column list must containt at least a joining column");
            }
            else if (!joins.ContainsKey(fromTable))
            {
                Join join = new Join(fromTable, fromColumn, toColumnList[0], JoinType.Inner);
                for (int i = 1; i < toColumnList.Count; i++)
                {
                    join = join.AddConstraint(ConstraintType.Or, fromColumn, Comparison.Equals, toColumnList[i]);
                }

                this.joins.Add(fromTable, join);
            }
            return this;
        }

        /// <summary>
        /// Set an inner join on 2 tables
        /// </summary>
        /// <param name="fromTable"></param>
        /// <param name="fromColumn"></param>
        /// <param name="toColumn"></param>
        /// <returns></returns>
        public SelectStatement InnerJoin(string fromTable, string tableAlias, string fromColumn, string toColumn)
        {
            // Keyed by alias, so one table can be joined several times under different aliases.
            if (!this.joins.ContainsKey(tableAlias))
            {
                Join join = new Join(fromTable, tableAlias, fromColumn, toColumn, JoinType.Inner);

                this.joins.Add(tableAlias, join);
            }
            return this;
        }

        /// <summary>
        /// Set a left outer join on 2 tables
        /// </summary>
        /// <param name="fromTable"></param>
        /// <param name="fromColumn"></param>
        /// <param name="toColumn"></param>
        /// <returns></returns>
        public SelectStatement LeftOuterJoin(string fromTable, string fromColumn, string toColumn)
        {
            if (!this.joins.ContainsKey(fromTable))
            {
                Join join = new Join(fromTable, fromColumn, toColumn, JoinType.LeftOuter);

                this.joins.Add(fromTable, join);
            }

            return this;
        }

        /// <summary>
        /// Set a left outer join on 2 tables. Join is in a one to one relationship
        /// </summary>
        /// <param name="fromTable"></param>
        /// <param name="fromColumnList"></param>
        /// <param name="toColumnList"></param>
        /// <returns></returns>
        public SelectStatement LeftOuterJoinOneToOne(string fromTable, IList<string> fromColumnList, IList<string> toColumnList)
        {
            if (fromColumnList.Count != toColumnList.Count)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "from column list count is different than to column list count, in inner join");
            }
            if (!joins.ContainsKey(fromTable))
            {
                Join join = new Join(fromTable, fromColumnList[0], toColumnList[0], JoinType.LeftOuter);
                for (int i = 1; i < Math.Min(fromColumnList.Count, toColumnList.Count); i++)
                {
                    join = join.AddConstraint(ConstraintType.And, fromColumnList[i], Comparison.Equals, toColumnList[i]);
                }

                this.joins.Add(fromTable, join);
            }

            return this;
        }

        /// <summary>
        /// Set a left outer join on 2 tables. Join is in a one to one relationship
        /// </summary>
        /// <param name="fromTable"></param>
        /// <param name="fromColumnList"></param>
        /// <param name="toColumnList"></param>
        /// <returns></returns>
        public SelectStatement LeftOuterJoinOneToOne(string fromTable, string alias, IList<string> fromColumnList, IList<string> toColumnList)
        {
            if (fromColumnList.Count != toColumnList.Count)
            {
                Log.Trace.TraceEvent(TraceEventType.Warning, 0, "from column list count is different than to column list count, in inner join");
            }
            // Keyed by alias, so one table can be joined several times under different aliases.
            if (!joins.ContainsKey(alias))
            {
                Join join = new Join(fromTable, alias, fromColumnList[0], toColumnList[0], JoinType.LeftOuter);
                for (int i = 1; i < Math.Min(fromColumnList.Count, toColumnList.Count); i++)
                {
                    join = join.AddConstraint(ConstraintType.And, fromColumnList[i], Comparison.Equals, toColumnList[i]);
                }

                this.joins.Add(alias, join);
            }

            return this;
        }

        /// <summary>
        /// Set a left outer join on 2 tables with additional constraints
        /// </summary>
        /// <param name="fromTable"></param>
        /// <param name="fromColumn"></param>
        /// <param name="toColumn"></param>
        /// <returns>Join object for additional constraints setting</returns>
        public Join LeftOuterJoinWithConstraints(string fromTable, string fromColumn, string toColumn)
        {
            // Returns the join already registered when one exists, so any constraints added then
            // go onto the earlier join even if its type differs.
            if (!joins.ContainsKey(fromTable))
            {
                Join join = new Join(fromTable, fromColumn, toColumn, JoinType.LeftOuter);

                this.joins.Add(fromTable, join);

                return join;
            }
            else
            {
                return joins[fromTable];
            }
        }

        /// <summary>
        /// Set a right outer join on 2 tables
        /// </summary>
        /// <param name="fromTable"></param>
        /// <param name="fromColumn"></param>
        /// <param name="toColumn"></param>
        /// <returns></returns>
        public SelectStatement RightOuterJoin(string fromTable, string fromColumn, string toColumn)
        {
            if (!this.joins.ContainsKey(fromTable))
            {
                Join join = new Join(fromTable, fromColumn, toColumn, JoinType.RightOuter);

                this.joins.Add(fromTable, join);
            }

            return this;
        }

        /// <summary>
        /// Add an already made join
        /// </summary>
        /// <param name="joinSelect"></param>
        /// <returns></returns>
        public SelectStatement AddJoin(Join joinSelect)
        {
            // A null join throws here, because its FromTable is read.
            if (!joins.ContainsKey(joinSelect.FromTable))
            {
                this.joins.Add(joinSelect.FromTable, joinSelect);
            }
            return this;
        }

        /// <summary>
        /// Stores the values without checking them. How startIndex is read depends on the derived
        /// SQL renderer.
        /// </summary>
        public SelectStatement Paged(int startIndex, int count)
        {
            this.startIndex = startIndex;
            this.count = count;
            return this;
        }

        public Constraint Where(string column)
        {
            return Constraint.Where(this, column);
        }

        public Constraint Where(Aggregator column)
        {
            return Constraint.Where(this, column);
        }

        public Constraint And(string column)
        {
            return Constraint.And(this, column);
        }

        public Constraint And(Aggregator column)
        {
            return Constraint.And(this, column);
        }

        public Constraint Or(string column)
        {
            return Constraint.Or(this, column);
        }

        public Constraint Or(Aggregator column)
        {
            return Constraint.Or(this, column);
        }

        public Constraint AndExpression(string column)
        {
            return Constraint.AndExpression(this, column);
        }

        public Constraint AndExpression(Aggregator column)
        {
            return Constraint.AndExpression(this, column);
        }

        public Constraint OrExpression(string column)
        {
            return Constraint.OrExpression(this, column);
        }

        public Constraint OrExpression(Aggregator column)
        {
            return Constraint.OrExpression(this, column);
        }

        /// <summary>
        /// Termintates the aggregated constraint sequence in the query.
        /// </summary>
        /// <returns>The quer</returns>
        public SelectStatement CloseExpression()
        {
            // Ends a group opened with AndExpression or OrExpression and returns the statement so
            // chaining can go on.
            return Constraint.CloseExpression(this);
        }

        /// <summary>
        /// Column names are taken as given and in order. Duplicates are not removed.
        /// </summary>
        public SelectStatement GroupBy(params string[] columns)
        {
            this.groupBys.AddRange(columns);

            return this;
        }

        public SelectStatement OrderAsc(params string[] columns)
        {
            foreach (var column in columns)
            {
                this.orderBys.Add(new OrderBy() { ColumnName = column, Ascending = true });
            }

            return this;
        }

        public SelectStatement OrderDesc(params string[] columns)
        {
            foreach (var column in columns)
            {
                this.orderBys.Add(new OrderBy() { ColumnName = column, Ascending = false });
            }

            return this;
        }

        /// <summary>
        /// Paging counts as set when either value is positive, so Paged(0, 0) means unpaged.
        /// </summary>
        public bool HasPaging()
        {
            return (this.count > 0 || this.startIndex > 0);
        }

        #endregion
    }
}
