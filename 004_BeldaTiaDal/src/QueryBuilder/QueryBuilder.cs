using System;
using System.Linq;

namespace BeldaTia.Dal.QueryBuilder
{
    public enum Comparison
    {
        Equals,
        NotEquals,
        Less,
        LessEquals,
        Greater,
        GreaterEquals
    }

    public enum JoinType
    {
        Inner,
        LeftOuter,
        RightOuter
    }

    public enum ConstraintType
    {
        And,
        Or,
        AndExpression,
        OrExpression
    }

    public enum AggregateFunction
    {
        Sum,
        Max,
        Min,
        Count,
        Avg,
        StDev
    }

    public enum TableLocks
    {
        Exclusive
    }


    public interface IFormulaSupport
    {
        bool SupportForSum { get; }
        bool SupportForMax { get; }
        bool SupportForMin { get; }
        bool SupportForAvg { get; }
        bool SupportForStDev { get; }
        bool SupportForWeightedAvg { get; }
        bool SupportForCount { get; }
    }

    /// <summary>
    /// Column representation of SQL
    /// </summary>
    public class ColumnBase
    {
        /// <summary>
        /// Optional alias of the column
        /// </summary>
        public string Alias { get; set; }
        /// <summary>
        /// Column's name
        /// </summary>
        public string Name { get; set; }

        public ColumnBase(string name)
        {
            // Keeps only the last segment of a dotted name, so "t.col" becomes Name and Alias
            // "col".
            string[] parts = name.Split('.');

            if (parts.Length > 1)
            {
                name = parts[parts.Length - 1];
            }

            // Quotes are stripped, so identifiers stay unquoted when the SQL is generated.
            this.Name = name.Replace("\"", "");
            this.Alias = name.Replace("\"", "");
        }

        /// <summary>
        /// This overload keeps the dots in the name. A null name or alias throws here.
        /// </summary>
        public ColumnBase(string name, string alias)
        {
            this.Name = name.Replace("\"", "");
            this.Alias = alias.Replace("\"", "");
        }
    }

    /// <summary>
    /// Aggregate column is used in SQL select statement
    /// </summary>
    public class Aggregator : ColumnBase, IFormulaSupport
    {
        /// <summary>
        /// The used aggregation function
        /// </summary>
        public AggregateFunction Aggregate { get; set; }

        #region IFormulaSupport Members (explicit implementation)

        /// <summary>
        /// Every IFormulaSupport member returns true, so an Aggregator claims support for every
        /// aggregate formula.
        /// </summary>
        bool IFormulaSupport.SupportForSum { get { return true; } }

        bool IFormulaSupport.SupportForMax { get { return true; } }

        bool IFormulaSupport.SupportForMin { get { return true; } }

        bool IFormulaSupport.SupportForAvg { get { return true; } }

        bool IFormulaSupport.SupportForStDev { get { return true; } }

        bool IFormulaSupport.SupportForWeightedAvg { get { return true; } }

        bool IFormulaSupport.SupportForCount { get { return true; } }

        #endregion

        public Aggregator(string name) : base(name) { }

        public Aggregator(string name, string alias)
            : base(name, alias)
        {
        }

        /// <summary>
        /// Each "%%" in the formula is replaced with the current name. For example, Name "x" with
        /// "ROUND(%%,2)" becomes "ROUND(x,2)". A null or empty formula leaves the name as it is.
        /// </summary>
        internal void TryAddFormula(string formula)
        {
            if (!string.IsNullOrEmpty(formula))
            {
                var column = formula.Replace("%%", this.Name);

                // Name is overwritten, so a second call substitutes into the formula already
                // applied.
                this.Name = column;
            }
        }
    }

    /// <summary>
    /// Table representation in SQL
    /// </summary>
    public class Table
    {
        /// <summary>
        /// Optional alias of the table
        /// </summary>
        public string Alias { get; set; }
        /// <summary>
        /// Table's name
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// Join representation in SQL
    /// </summary>
    public class Join
    {
        /// <summary>
        /// The join's type
        /// </summary>
        public JoinType Type { get; set; }
        /// <summary>
        /// From table of the join
        /// </summary>
        public string FromTable { get; set; }
        /// <summary>
        /// Schema's alias for the from table
        /// </summary>
        public string TableAlias { get; set; }
        /// <summary>
        /// From column in the join
        /// </summary>
        public string FromColumn { get; set; }
        /// <summary>
        /// To column in the join
        /// </summary>
        public string ToColumn { get; set; }
        /// <summary>
        /// Comparison comparason of the join's equality
        /// </summary>
        public Comparison Comparison { get; set; }

        /// <summary>
        /// Optional precondition (where) to the join
        /// </summary>
        public Constraint FirstConstraint { get; set; }

        /// <summary>
        /// Sets and rebuild the common join
        /// </summary>
        /// <param name="type"></param>
        /// <param name="fromTable"></param>
        /// <param name="fromColumn"></param>
        /// <param name="toColumn"></param>
        public Join(string fromTable, string fromColumn, string toColumn, JoinType type)
        {
            this.Type = type;
            this.FromTable = fromTable;
            this.FromColumn = fromColumn;
            this.ToColumn = toColumn;
            this.Comparison = Comparison.Equals;
        }

        /// <summary>
        /// Sets and rebuild the common join
        /// </summary>
        /// <param name="type"></param>
        /// <param name="fromTable"></param>
        /// <param name="fromColumn"></param>
        /// <param name="toColumn"></param>
        public Join(string fromTable, string tableAlias, string fromColumn, string toColumn, JoinType type)
        {
            this.Type = type;
            this.FromTable = fromTable;
            this.TableAlias = tableAlias;
            this.FromColumn = fromColumn;
            this.ToColumn = toColumn;
            this.Comparison = Comparison.Equals;
        }

        /// <summary>
        /// Sets the optional preconstrait of the join
        /// </summary>
        /// <param name="constraintType"></param>
        /// <param name="parameter"></param>
        /// <param name="comparison"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public Join AddConstraint(ConstraintType constraintType, string firstParameter, Comparison comparison, string secondParameter, params object[] parameters)
        {
            // The first constraint becomes the root and constraintType is ignored. Later
            // constraints are chained onto it with their type.
            if (this.FirstConstraint == null)
            {
                this.FirstConstraint = new Constraint(firstParameter, comparison, secondParameter, parameters);
            }
            else
            {
                this.FirstConstraint.AddConstraint(constraintType, firstParameter, comparison, secondParameter, parameters);
            }
            return this;
        }

        /// <summary>
        /// Sets the optional preconstrait of the join
        /// </summary>
        /// <param name="constraintType"></param>
        /// <param name="parameter"></param>
        /// <param name="comparison"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public Join AddExpression(ConstraintType constraintType, string firstParameter, Comparison comparison, string secondParameter, params object[] parameters)
        {
            if (FirstConstraint == null)
            {
                FirstConstraint = new Constraint(firstParameter, comparison, secondParameter, parameters);
            }
            else
            {
                FirstConstraint.AddExpression(constraintType, firstParameter, comparison, secondParameter, parameters);
            }
            return this;
        }
    }

    /// <summary>
    /// Sets optional desc or asc order by of the statement
    /// </summary>
    public class OrderBy
    {
        /// <summary>
        /// ColumnName is used as given, with no quote stripping or alias handling.
        /// </summary>
        public string ColumnName { get; set; }
        public bool Ascending { get; set; }
    }
}
