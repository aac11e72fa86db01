/*
 * Adds a name filter to a Select by joining the named entity's table into the query and matching
 * that table's name column against the filter text. SimpleNameFilteringClause joins the entity
 * table directly on one column of the queried table. DoubleJoinTableNameFilteringClause overrides
 * only the join step, so that an interim table is joined first. AddClauseToSelect always runs the
 * join step before it adds the WHERE condition, because the condition refers to the joined table.
 */
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class SimpleNameFilteringClause : INameFilteringClause
    {
        /// <summary>
        /// Column of the queried table that is joined to the id column of the entity table.
        /// </summary>
        private string joiningColumnName;
        private string nameFilter;
        private bool isExactMatch;

        protected string JoiningColumnName
        {
            get { return joiningColumnName; }
        }

        public SimpleNameFilteringClause(string joiningColumnName, string nameFilter, bool isExactMatch)
        {
            this.joiningColumnName = joiningColumnName;
            this.nameFilter = nameFilter;
            this.isExactMatch = isExactMatch;
        }

        /// <summary>
        /// An exact match compares with IsEqualTo; otherwise ContainsString is used with the filter
        /// exactly as stored. Any escaping must therefore already have been applied by whoever
        /// built the clause.
        /// </summary>
        public virtual void AddClauseToSelect(Select select, EntityTypeTableSelector tableSelector)
        {
            CompleteDependecies(select, tableSelector);

            if (isExactMatch)
            {
                select.Where(tableSelector.NameColumnName)
                    .IsEqualTo(nameFilter);
            }
            else
            {
                select.Where(tableSelector.NameColumnName)
                    .ContainsString(nameFilter);
            }
        }

        protected virtual void CompleteDependecies(Select select, EntityTypeTableSelector tableSelector)
        {
            select.InnerJoin(tableSelector.TableName, joiningColumnName, tableSelector.IdColumnName);
        }
    }

    internal class DoubleJoinTableNameFilteringClause : SimpleNameFilteringClause
    {
        private string joiningTableName;
        private string joiningInterimTableColumnName;
        private string joiningColumnNameForInterimTable;

        public DoubleJoinTableNameFilteringClause(string joiningColumnName, string nameFilter, bool isExactMatch,
            string joiningTableName, string joiningInterimTableColumnName, string joiningColumnNameForInterimTable)
            : base(joiningColumnName, nameFilter, isExactMatch)
        {
            this.joiningTableName = joiningTableName;
            this.joiningInterimTableColumnName = joiningInterimTableColumnName;
            this.joiningColumnNameForInterimTable = joiningColumnNameForInterimTable;
        }

        /// <summary>
        /// The interim table is joined first, from the queried table's column to the interim
        /// column. The entity table is then joined on JoiningColumnName, which here belongs to the
        /// interim table, so the two joins must keep this order.
        /// </summary>
        protected override void CompleteDependecies(Select select, EntityTypeTableSelector tableSelector)
        {
            select.InnerJoin(joiningTableName, joiningInterimTableColumnName, joiningColumnNameForInterimTable);
            select.InnerJoin(tableSelector.TableName, JoiningColumnName, tableSelector.IdColumnName);
        }
    }
}
