/*
 * Builds one condition of a SELECT filter fluently. A static factory (Where, And, Or,
 * AndExpression, OrExpression) creates a Constraint tied to a SelectStatement, with a connective
 * type and a column or aggregator. A comparison method then fills in the operator and values,
 * passes the constraint to the statement through AddConstraint, and returns the statement so calls
 * can chain. CloseExpression adds a bare closing-parenthesis constraint directly. The read-only
 * properties expose the stored column, type, comparison and values.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    public class Constraint 
    {
        private ConstraintType type;
        /// <summary>
        /// Every constructor overwrites this initial empty-named column.
        /// </summary>
        private ColumnBase column = new ColumnBase("");
        private SelectStatement select;
        private Comparison comparison;
        private object value1;
        /// <summary>
        /// Only IsBetween sets value2, so for every other comparison Value2 returns null.
        /// </summary>
        private object value2;
        

        /// <summary>
        /// This constructor and the Aggregator one leave type at ConstraintType's default value,
        /// and store the Select argument in the SelectStatement field.
        /// </summary>
        public Constraint(string column , Select select)
        {
            this.column = new ColumnBase(column);
            this.select = select;
        }
        
        /// <summary>
        /// The aggregator goes into the same field as a plain column name and is returned by
        /// Column.
        /// </summary>
        public Constraint( Aggregator aggregator, Select select )
        {
            this.column = aggregator;
            this.select = select;
        }

        public Constraint(ConstraintType type, string column, SelectStatement select) 
        {
            this.column = new ColumnBase(column);
            this.select = select;
            this.type = type;
        }

        public Constraint(ConstraintType type, Aggregator aggregator, SelectStatement select) 
        {
            this.column = aggregator;
            this.select = select;
            this.type = type;
        }

        #region Usable constraint setups
        /// <summary>
        /// Wraps the text in % on both sides so it matches anywhere: "net" becomes "%net%". Any %
        /// or _ already in val is kept and also acts as a LIKE wildcard.
        /// </summary>
        public SelectStatement ContainsString( string val )
        {
            comparison = Comparison.Like;
            value1 = string.Format("%{0}%" , val);
            // Registration happens here, so each comparison call adds this instance to the
            // statement. A second call on the same instance overwrites comparison and values and
            // adds the same object again.
            select.AddConstraint(this);
            return select;
        }

        /// <summary>
        /// Leading % only, so it matches values ending with the text: "com" becomes "%com".
        /// </summary>
        public SelectStatement EndsWith(string val)
        {
            comparison = Comparison.Like;
            value1 = string.Format("%{0}", val);
            select.AddConstraint(this);
            return select;
        }

        public SelectStatement StartsWith(string val)
        {
            comparison = Comparison.Like;
            value1 = string.Format("{0}%", val);
            select.AddConstraint(this);
            return select;
        }

        /// <summary>
        /// This is the only comparison that uses both values. val1 and val2 are stored in that
        /// order as Value and Value2, with no check on which is lower.
        /// </summary>
        public SelectStatement IsBetween(object val1, object val2)
        {
            comparison = Comparison.Between;
            value1 = val1;
            value2 = val2;
            select.AddConstraint(this);
            return select;
        }

        public SelectStatement IsEqualTo(object val)
        {
            comparison = Comparison.Equals;
            value1 = val;
            select.AddConstraint(this);
            return select;
        }

        public SelectStatement IsGreaterThan(object val)
        {
            comparison = Comparison.GreaterThan;
            value1 = val;
            select.AddConstraint(this);
            return select;
        }

        public SelectStatement IsGreaterThanOrEqualTo(object val)
        {
            comparison = Comparison.GreaterOrEquals;
            value1 = val;
            select.AddConstraint(this);
            return select;
        }

        public SelectStatement IsLessThan(object val)
        {
            comparison = Comparison.LessThan;
            value1 = val;
            select.AddConstraint(this);
            return select;
        }

        public SelectStatement IsLessThanOrEqualTo(object val)
        {
            comparison = Comparison.LessOrEquals;
            value1 = val;
            select.AddConstraint(this);
            return select;
        }

        public SelectStatement IsNotEqualTo(object val)
        {
            comparison = Comparison.NotEquals;
            value1 = val;
            select.AddConstraint(this);
            return select;
        }

        /// <summary>
        /// A null test is encoded as NotEquals with DBNull.Value as the value, not as a comparison
        /// of its own. IsNull mirrors this with Equals.
        /// </summary>
        public SelectStatement IsNotNull()
        {
            comparison = Comparison.NotEquals;
            value1 = System.DBNull.Value;
            select.AddConstraint(this);
            return select;
        }

        public SelectStatement IsNull()
        {
            comparison = Comparison.Equals;
            value1 = System.DBNull.Value;
            select.AddConstraint(this);
            return select;
        }

        /// <summary>
        /// Unlike the three helpers above, this stores the pattern as given, so the caller supplies
        /// any wildcards.
        /// </summary>
        public SelectStatement Like(string val)
        {
            comparison = Comparison.Like;
            value1 = val;
            select.AddConstraint(this);
            return select;
        }

        public SelectStatement NotLike(string val)
        {
            comparison = Comparison.NotLike;
            value1 = val;
            select.AddConstraint(this);
            return select;
        }

        /// <summary>
        /// The set arrives as one string and is stored unchanged as Value, with no parsing or
        /// quoting.
        /// </summary>
        public SelectStatement InSet(string selectSet)
        {
            comparison = Comparison.InSet;
            value1 = selectSet;
            select.AddConstraint(this);
            return select;
        }

        public SelectStatement NotInSet(string selectSet)
        {
            comparison = Comparison.NotInSet;
            value1 = selectSet;
            select.AddConstraint(this);
            return select;
        }

        public static Constraint And( SelectStatement select, string column)
        {
            return new Constraint(ConstraintType.And, column, select);
        }

        public static Constraint And( SelectStatement select, Aggregator column)
        {
            return new Constraint(ConstraintType.And, column, select);
        }

        public static Constraint Or( SelectStatement select, string column)
        {
            return new Constraint(ConstraintType.Or, column, select);
        }

        public static Constraint Or( SelectStatement select, Aggregator column)
        {
            return new Constraint(ConstraintType.Or, column, select);
        }

        /// <summary>
        /// Where builds exactly the same And constraint as And.
        /// </summary>
        public static Constraint Where( SelectStatement select, string column)
        {
            return new Constraint(ConstraintType.And, column, select);
        }

        public static Constraint Where( SelectStatement select, Aggregator column)
        {
            return new Constraint(ConstraintType.And, column, select);
        }

        /// <summary>
        /// The group opened here is ended by CloseExpression.
        /// </summary>
        public static Constraint AndExpression( SelectStatement select, string column)
        {
            return new Constraint(ConstraintType.AndParenthesis, column, select);
        }

        public static Constraint AndExpression( SelectStatement select, Aggregator column)
        {
            return new Constraint(ConstraintType.AndParenthesis, column, select);
        }

        public static Constraint OrExpression( SelectStatement select, string column)
        {
            return new Constraint(ConstraintType.OrParenthesis, column, select);
        }

        public static Constraint OrExpression( SelectStatement select, Aggregator column)
        {
            return new Constraint(ConstraintType.OrParenthesis, column, select);
        }

        /// <summary>
        /// The column name is empty and no comparison method is called, so comparison and values
        /// stay at their defaults. Unlike the other factories, this one registers itself and
        /// returns the statement.
        /// </summary>
        public static SelectStatement CloseExpression( SelectStatement select)
        {
            Constraint c = new Constraint(ConstraintType.CloseParenthesis, string.Empty, select);
            select.AddConstraint(c);
            return select;
        }
        #endregion

        public ColumnBase Column 
        {
            get
            {
                return column;
            }
        }

        public ConstraintType Type
        {
            get
            {
                return type;
            }
        }

        public Comparison Comparison
        {
            get
            {
                return comparison;
            }
        }

        public object Value
        {
            get
            {
                return value1;
            }
        }

        public object Value2
        {
            get
            {
                return value2;
            }
        }
    }
}
