/*
 * Fluent statement building. Statement keeps an ordered list of constraints and hands each Where,
 * And, Or or expression call, together with itself, to the matching static Constraint factory.
 * UpdateStatement adds a target table and a map from column to SQL value text. Update validates
 * the statement, then asks subclass overrides to write the table, setters and constraints, in that
 * order, into the command text.
 */
using System;
using System.Text;
using System.Data.Common;
using System.Collections.Generic;
using Type = BeldaTia.Dal.QueryBuilder.ConstraintType;
using Comparison = BeldaTia.Dal.QueryBuilder.Comparison;

namespace BeldaTia.Dal.QueryBuilder
{
    public class Statement
    {
        /// <summary>
        /// Constraints in the order they were added. The WHERE clause is written in this order, and
        /// the first constraint gets no leading connector.
        /// </summary>
        protected List<Constraint> constraints = new List<Constraint>();
        
        public Statement() 
        {
        }


        public void AddConstraint(Constraint constraint)
        {
            this.constraints.Add(constraint);
        }


        /// <summary>
        /// Each builder method passes this statement and the column to the same-named Constraint
        /// factory, then returns the resulting Constraint for chaining.
        /// </summary>
        public Constraint Where(string column) 
        {
            return Constraint.Where(this, column);
        }

        public Constraint Where(Aggregator column)
        {
            return Constraint.Where(this, column);
        }

        public Constraint Where(NullReplacementColumn column)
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
        /// Returns the statement, not a Constraint, so the chain continues at statement level after
        /// a parenthesised group is closed.
        /// </summary>
        public Statement CloseExpression()
        {
            return Constraint.CloseExpression(this);
        }

    }


    public abstract class UpdateStatement : Statement 
    {
        protected Table table;
        /// <summary>
        /// Maps column name to SQL value text. A later AddSetter for the same column replaces the
        /// earlier value.
        /// </summary>
        protected Dictionary<string, string> newValues = new Dictionary<string, string>();

        public UpdateStatement() 
        {
        }

        public UpdateStatement(string tableName, string alias = null) 
        {
            this.table = new Table { Name = tableName, Alias = alias };
        }


        public UpdateStatement SetTable(string tableName, string alias = null) 
        {
            this.table = new Table { Name = tableName, Alias = alias };
            return this;
        }

        /// <summary>
        /// newValue is SQL text written as is into the SET clause, so string values must carry
        /// their own quotes.
        /// </summary>
        public UpdateStatement AddSetter(string column, string newValue) 
        {
            this.newValues[column] = newValue;
            return this;

        }

        /// <summary>
        /// Stores the boolean text produced by the subclass, such as 'T' in quotes for Firebird.
        /// </summary>
        public UpdateStatement AddSetter(string column, bool boolValue)
        {
            this.newValues[column] = GetBoolean(boolValue);
            return this;
        }

        protected abstract string GetBoolean(bool boolValue);
    }

    public abstract class Update : UpdateStatement
    {
        public Update()
        {

        }

        public Update(string tableName) 
            : base(tableName)
        {

        }

        public Update(string tableName, string alias)
            : base(tableName, alias)
        {

        }

        /// <summary>
        /// Validates first, so no text is produced for an incomplete update, then writes the table,
        /// the SET list and the WHERE clause in that order. Constraints may add parameters to
        /// command, so this same command must be the one executed.
        /// </summary>
        public void PrepareCommand(DbCommand command)
        {
            Validate();

            StringBuilder builder = new StringBuilder();
            SqlAddTable(builder);
            SqlAddSetters(builder);
            SqlAddConstraints(command, builder);

            command.CommandText = builder.ToString();
        }

        /// <summary>
        /// Throws when the table name is null or empty, or when no setter was added.
        /// </summary>
        protected virtual void Validate()
        {
            if (String.IsNullOrEmpty(this.table.Name))
            {
                throw new Exception("No table set for 'Update' command");
            }
            if (this.newValues.Count == 0)
            {
                throw new Exception("Nothing to set for 'Update' command");
            }
        }

        protected abstract void SqlAddTable(StringBuilder builder);

        protected abstract void SqlAddSetters(StringBuilder builder);

        protected abstract void SqlAddConstraints(DbCommand command, StringBuilder builder);

        /// <summary>
        /// Returns the count reported by DbCommand.ExecuteNonQuery, which is normally the number of
        /// affected rows.
        /// </summary>
        public virtual int ExecuteNonQuery(DbCommand command)
        {
            this.PrepareCommand(command);
            return command.ExecuteNonQuery();
        }

    }
}
